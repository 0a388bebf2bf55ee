/*
 * Drives the shop through a simulated player. The helpers write a filled container into the save
 * data at the intro, start the shop and turn the camera between sights. The tests then drag balls
 * onto the icecream, add syrup, sprinkles and a decoration, and take a customer through eating and
 * paying. Each test starts from ToShop, so container 0 holds five vanilla balls and the camera
 * faces sight 0. Results are checked in the live components and also in the saved data and the
 * save file.
 */
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Make, decorate, eat and pay, in the shop.</summary>
	public class ShopTests : GameTest
	{
		/// <summary>At the intro, fills a shop container as the kitchen would: a taste, balls and a baked texture.</summary>
		internal static void Fill(int containerId, int balls)
		{
			// First throws if the save data has no container with this id. Save runs last so the
			// changed taste and ball count are stored before the shop starts.
			IcecreamContainerData data = IcecreamSaveDataManager.GetContainerData().First(d => d.containerId == containerId);
			data.tasteTypes = new[] { TasteType.Vanilla };
			data.ballCount = balls;
			Directory.CreateDirectory(Path.Combine(Data, "texture"));
			File.WriteAllBytes(Path.Combine(Data, "texture", containerId.ToString()), new Texture2D(8, 8, TextureFormat.RGB24, false).EncodeToPNG());
			IcecreamSaveDataManager.Save();
		}

		/// <summary>The shop with container 0 filled, after the loader has gone and the customer stands at the window.</summary>
		internal static void ToShop()
		{
			ToIntro();
			// Fill has to run before StartButton is tapped, so that the shop opens with the filled
			// container.
			Fill(0, 5);
			Player.Tap("StartButton");
			Assert.True(WaitFor(() => Scene is MakeIcecreamScene && !CustomLoader.IsLoading()));
			Player.Wait(5f);
			if (CameraDrag.Instance.currentSightNum != 0) Swipe("SwipeLeft", "SwipeRight", 0);
		}

		internal static void Swipe(string from, string to, int sight)
		{
			// Drags once a second until the camera reports the wanted sight, with no limit on the
			// number of tries.
			while (CameraDrag.Instance.currentSightNum != sight)
			{
				Player.Drag(from, to);
				Player.Wait(1f);
			}
		}

		static IcecreamContainer Container(int id)
		{
			// Looks the container up among live scene objects, so assertions can compare the
			// component's data with the saved data.
			return Object.FindObjectsOfType(typeof(IcecreamContainer)).Cast<IcecreamContainer>().First(c => c.Data.containerId == id);
		}

		/// <summary>
		/// Counts T on the icecream and its active children, so a count taken before and after an
		/// action shows what was added.
		/// </summary>
		static int OnIcecream<T>() where T : Component { return Icecream.Instance.GetComponentsInChildren<T>().Length; }

		internal static void MakeBall()
		{
			// One drag from the container to the release panel takes out one ball, and the wait
			// lets it land before anything is counted.
			Player.Drag("Container0", "ReleasePanel");
			Player.Wait(1.5f);
		}

		[Fact]
		public void ABallPulledFromAContainerLandsOnTheIcecream()
		{
			ToShop();
			int balls = Container(0).Data.ballCount, price = Build.Get<int>(Icecream.Instance, "price");
			int onIcecream = IcecreamBall.GetIcecreamBalls().Count;

			MakeBall();

			// The ball count must drop by one on the live container and also in the save data, for
			// example from 5 to 4.
			Assert.Equal(balls - 1, Container(0).Data.ballCount);
			Assert.Equal(balls - 1, IcecreamSaveDataManager.GetContainerData().First(d => d.containerId == 0).ballCount);
			Assert.Equal(onIcecream + 1, IcecreamBall.GetIcecreamBalls().Count);
			Assert.True(Build.Get<int>(Icecream.Instance, "price") > price);
			Assert.True(Icecream.Instance.IcecreamMade);
		}

		[Fact]
		public void SyrupSprinklesAndDecorationsStayOnTheIcecream()
		{
			ToShop();
			MakeBall();
			int syrup = OnIcecream<SyrupMetaBall>(), sprinkles = OnIcecream<Sprinkle>(), decorations = OnIcecream<IcecreamDecoration>();

			// Syrup, sprinkles and the candy box sit at sights 2, 3 and 4, reached by swiping the
			// opposite way from ToShop.
			Swipe("SwipeRight", "SwipeLeft", 2);
			Player.Press("SyrupBottle0");
			Player.Move("ReleasePanel");
			Player.Wait(1.5f);
			Player.Release();
			Swipe("SwipeRight", "SwipeLeft", 3);
			Player.Press("SprinkleBottle0");
			Player.Move("ReleasePanel");
			Player.Wait(0.6f);
			// A sprinkle that meets a ball sticks to it only half of the time, so the bottle is shaken until one does.
			for (int i = 0; i < 10 && OnIcecream<Sprinkle>() == sprinkles; i++)
			{
				Player.Move("BallBlock");
				Player.Wait(0.1f);
				Player.Move("ReleasePanel");
				Player.Wait(0.1f);
			}
			Player.Release();
			Swipe("SwipeRight", "SwipeLeft", 4);
			// The decoration is the spawned clone in the candy box, found by its path.
			Player.Drag("CandyBox/Decoration(Clone)", "ReleasePanel");
			Player.Wait(2f);

			Assert.True(OnIcecream<SyrupMetaBall>() > syrup);
			Assert.True(OnIcecream<Sprinkle>() > sprinkles);
			Assert.True(OnIcecream<IcecreamDecoration>() > decorations);
		}

		[Fact]
		public void TheCustomerEatsPaysAndTheNextOneComes()
		{
			ToShop();
			MakeBall();
			MakeBall();
			// The customer is kept so the final assertion can check that a customer of another
			// type takes its place.
			IcecreamAnimal customer = IcecreamAnimalManager.AnimalInstance;
			int money = IcecreamSaveDataManager.GetMoney();
			Player.Tap("DoneButton");
			Assert.True(WaitFor(() => Scene is EatIcecreamScene, 3f));
			Player.Wait(2.5f);
			// After the first bite the other ball falls onto the cone and waits there for its touch.
			Player.Tap("BallBlock");
			Player.Wait(1.5f);
			// The second tap eats the ball that fell onto the cone, and only then does the cash
			// register scene follow.
			Player.Tap("BallBlock");
			Assert.True(WaitFor(() => Scene is CashRegisterScene));
			int price = IcecreamSaveDataManager.currentIcecreamPrice;
			Assert.True(price > 0);

			// The cash pile may exist before it can be used, so the test waits until it is present
			// and also enabled.
			Assert.True(WaitFor(() => Player.Find("CashPile") != null && Player.Find("CashPile").enabled));
			Player.Drag("CashPile", "CashRegister");
			Assert.True(WaitFor(() => IcecreamSaveDataManager.GetMoney() == money + price, 3f));
			// The new total must reach the file as well. For example, 100 held plus a price of 30
			// gives <money>130</money> in savedata.xml.
			Assert.Contains("<money>" + (money + price) + "</money>", File.ReadAllText(Path.Combine(Data, "savedata.xml")));

			Assert.True(WaitFor(() => Scene is MakeIcecreamScene && IcecreamAnimalManager.AnimalInstance != null));
			Assert.NotEqual(customer.Type, IcecreamAnimalManager.AnimalInstance.Type);
		}
	}
}
