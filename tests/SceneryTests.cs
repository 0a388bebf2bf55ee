using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Job 17: the shop's sky, clouds and passers-by.</summary>
	public class SceneryTests : GameTest
	{
		[Fact]
		public void TheSkyTakesTheBallsColourWhileCloudsAndPassersByMove()
		{
			ShopTests.ToShop();
			SkyQuad sky = (SkyQuad)Object.FindObjectOfType(typeof(SkyQuad));
			Color normal = sky.CurrentColor;
			Transform cloud = ((BackGroundCloud)Object.FindObjectOfType(typeof(BackGroundCloud))).transform;
			Vector3 cloudAt = cloud.position;

			Player.Press("Container0");
			Player.Wait(1f);
			Assert.Equal(IcecreamTextureHelper.GetTasteColor(TasteType.Vanilla), sky.CurrentColor);
			Player.Move("ReleasePanel");
			Player.Release();
			Assert.True(WaitFor(() => sky.CurrentColor == normal, 6f));
			Assert.NotEqual(cloudAt, cloud.position);
			Assert.True(WaitFor(() => Object.FindObjectsOfType(typeof(BackGroundObject)).Length > 0, 30f));
		}
	}
}
