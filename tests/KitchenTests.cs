using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>A new taste blended in the kitchen, baked and put into the chosen shop container.</summary>
	public class KitchenTests : GameTest
	{
		/// <summary>The kitchen, reached by a quick tap on the shop's empty container 3.</summary>
		internal static void ToKitchen()
		{
			ShopTests.ToShop();
			IcecreamContainerData data = IcecreamSaveDataManager.GetContainerData().First(d => d.containerId == 3);
			if (data.ballCount > 0)
			{
				ToIntro();
				data.ballCount = 0;
				ShopTests.ToShop();
			}
			ShopTests.Swipe("SwipeRight", "SwipeLeft", 1);
			Player.Tap("Container3");
			Assert.True(WaitFor(() => Scene is KitchenScene && !CustomLoader.IsLoading()));
			Assert.Equal(3, IcecreamSaveDataManager.chosenContainerId);
		}

		[Fact]
		public void ABlendedTasteIsBakedAndFillsTheChosenContainer()
		{
			ToKitchen();
			Player.Drag("TasteVanilla", "Blender");
			Player.Wait(0.6f);
			Player.Drag("TasteMango", "Blender");
			Player.Wait(0.6f);
			Player.Drag("SwipePanel", "TasteVanilla");
			Player.Wait(1f);
			// A box whose data is set again still gives one piece a touch.
			AddOnStuffBox box = Player.Find("AddOnChocolate").GetComponent<AddOnStuffBox>();
			box.Data = box.Data;
			Player.Press("AddOnChocolate");
			Assert.Single(box.GetComponentsInChildren<AddOnStuff>());
			Player.Drag("AddOnChocolate", "Blender");
			Player.Wait(2f);
			Player.Press("BlenderButton");
			Player.Wait(2f);
			Player.Release();
			Assert.True(WaitFor(() => Scene is MakeIcecreamScene && !CustomLoader.IsLoading()));

			Assert.True(new Texture2D(2, 2, TextureFormat.RGB24, false).LoadImage(File.ReadAllBytes(Path.Combine(Data, "texture", "3"))));
			IcecreamContainerData saved = IcecreamSaveDataManager.GetContainerData().First(d => d.containerId == 3);
			Assert.Equal(11, saved.ballCount);
			Assert.Equal(new[] { TasteType.Vanilla, TasteType.Mango }, saved.tasteTypes);
			Assert.Equal(new[] { AddOnSutffType.Chocolate }, saved.addOnTypes);
			Assert.Contains("<ballCount>11</ballCount>", File.ReadAllText(Path.Combine(Data, "savedata.xml")));
			Assert.Equal(1, CameraDrag.Instance.currentSightNum);
		}
	}
}
