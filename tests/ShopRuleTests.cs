/*
 * Shop rule tests covering camera swipes between sights, the five page dots, balls stacking and
 * squashing on the cone, and the coins a customer pays. Swipe and Drop drive the game through
 * mouse input and return once it has settled. Build.Get reads private fields by name to compare
 * with expected values.
 */
using System.Collections.Generic;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The shop's rules: swiping between sights, the page dots, balls landing and the customer's coins.</summary>
	public class ShopRuleTests : GameTest
	{
		/// <summary>
		/// Presses on SwipeRight, moves by pixels in a single step (negative goes left), holds for
		/// two frames and releases, then waits a second for the camera to snap.
		/// </summary>
		static void Swipe(float pixels)
		{
			Input.mousePosition = Player.ScreenPointOf("SwipeRight");
			Input.SetMouseButton(true);
			Player.Frames(1);
			Input.mousePosition += new Vector3(pixels, 0, 0);
			Player.Frames(2);
			Input.SetMouseButton(false);
			Player.Wait(1f);
		}

		[Fact]
		public void AShortSwipeSnapsBackAndALongOneMovesOneSightWithinTheEnds()
		{
			ShopTests.ToShop();
			// A 20-pixel swipe snaps back to sight 0 at x 0, while 300 pixels moves one sight. At
			// sight 4, a further long left swipe stays at 4, and a long right swipe goes back to
			// 3.
			Swipe(-20);
			Assert.Equal(0, CameraDrag.Instance.currentSightNum);
			Assert.Equal(0f, CameraDrag.Instance.transform.position.x, 2);
			Swipe(-300);
			Assert.Equal(1, CameraDrag.Instance.currentSightNum);
			ShopTests.Swipe("SwipeRight", "SwipeLeft", 4);
			Swipe(-300);
			Assert.Equal(4, CameraDrag.Instance.currentSightNum);
			Swipe(300);
			Assert.Equal(3, CameraDrag.Instance.currentSightNum);
		}

		[Fact]
		public void ThePageDotsBlendBetweenTheTwoNearestPages()
		{
			ShopTests.ToShop();
			PagePositionHelper dots = InGameUI.GetPageHelper();
			float first = Object.FindObjectsOfType(typeof(MakeIcecreamSight)).Cast<MakeIcecreamSight>().Min(s => s.transform.position.x);
			float last = Object.FindObjectsOfType(typeof(MakeIcecreamSight)).Cast<MakeIcecreamSight>().Max(s => s.transform.position.x);
			// Sights evenly spaced give 0.375 × 4 gaps = 1.5 pages, halfway between pages 1 and 2.
			// Those two dots each get 0.5 and the rest get 0.
			dots.SetPointPosition(first + (last - first) * 0.375f);
			float[] blends = Build.Get<List<PageHelperPoint>>(dots, "pointList")
				.Select(p => p.GetComponentInChildren<Renderer>().material.GetFloat("_Blend")).ToArray();
			Assert.Equal(new[] { 0f, 0.5f, 0.5f, 0f, 0f }, blends);
		}

		/// <summary>Pulls a ball from container 0 and lets it go over the release panel, x from the cone's centre.</summary>
		static IcecreamBall Drop(float x)
		{
			Vector3 from = Player.ScreenPointOf("Container0");
			// Offsets the cone's position by x world units and projects it through the icecream
			// camera. The drag ends at that screen x, at the release panel's height.
			Vector3 over = IcecreamHelper.Instance.IcecreamCamera.WorldToScreenPoint(Icecream.Instance.transform.Find("Cone").position + new Vector3(x, 0, 0));
			Player.Drag(from, new Vector3(over.x, Player.ScreenPointOf("ReleasePanel").y, 0));
			// The newest ball is taken to be the one just dropped.
			return IcecreamBall.GetIcecreamBalls().Last();
		}

		[Fact]
		public void ABallDroppedBetweenTwoRestsOnBothAndASlowerLandingSquashesLess()
		{
			ShopTests.ToShop();
			// Balls left by an earlier test go as a fallen ball does.
			foreach (IcecreamBall ball in IcecreamBall.GetIcecreamBalls().ToArray())
				((DestoryableObject2D)ball.GetComponentInChildren<IcecreamBall2DCollider>()).DestroyByDestroier();
			IcecreamBall left = Drop(-0.3f);
			Player.Wait(1.5f);
			Drop(0.3f);
			Player.Wait(1.5f);
			IcecreamBall between = Drop(0f);
			Player.Wait(1.5f);
			// Either contact alone would push it aside; the two of one frame together hold it up.
			Assert.True(between.transform.position.y > left.transform.position.y + 0.2f);

			// A fourth ball lands on the stack, and the largest x scale its bounce helper reaches
			// over 90 frames is the squash. Expected peak is 1 + maxDegree × speed /
			// maxDegreeSpeed; for example, a maxDegree of 0.2 at half speed gives 1.1.
			IcecreamPhysicsHelper physics = Drop(0f).GetComponent<IcecreamPhysicsHelper>();
			Transform bounce = Build.Get<IcecreamBounceHelper>(physics, "bounceHelper").transform;
			float squash = 0;
			for (int i = 0; i < 90; i++)
			{
				Player.Frames(1);
				if (bounce.localScale.x > squash) squash = bounce.localScale.x;
			}
			float speed = Build.Get<float>(physics, "speed"), fullSpeed = Build.Get<float>(physics, "maxDegreeSpeed");
			Assert.True(speed < fullSpeed);
			Assert.Equal(1 + Build.Get<float>(physics, "maxDegree") * speed / fullSpeed, squash, 3);
		}

		[Theory]
		[InlineData(47, 4, 1, 1, 0)]
		[InlineData(38, 3, 1, 1, 1)]
		public void TheCustomerPaysInTheFewestCoins(int price, int tens, int fives, int twos, int ones)
		{
			ShopTests.ToShop();
			Cashes cashes = (Cashes)Object.FindObjectOfType(typeof(Cashes));
			IcecreamSaveDataManager.currentIcecreamPrice = price;
			cashes.GetPriceAndInitializeCash();
			// Counts coins by their private cashType field.
			int Count(CashType type) => cashes.GetComponentsInChildren<CashCoin>().Count(c => Build.Get<CashType>(c, "cashType") == type);
			Assert.Equal(new[] { tens, fives, twos, ones }, new[] { Count(CashType.TenCoin), Count(CashType.FiveCoin), Count(CashType.TwoCoin), Count(CashType.OneCoin) });
			// Destroys the coins and resets the price to 0, so later shop tests start without
			// them.
			foreach (CashCoin coin in cashes.GetComponentsInChildren<CashCoin>()) Object.Destroy(coin.gameObject);
			IcecreamSaveDataManager.currentIcecreamPrice = 0;
		}
	}
}
