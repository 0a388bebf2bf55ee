/*
 * Navigation tests. Home pressed twice from the shop returns to the intro and keeps the shop page
 * and the balls for the next start. Back in the kitchen returns to the shop. Escape quits only
 * from the intro when no other page covers it, and anywhere else it acts like Home.
 */
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Home, and the device back key.</summary>
	public class NavigationTests : GameTest
	{
		[Fact]
		public void HomeKeepsThePageAndTheIcecreamForTheNextStart()
		{
			ShopTests.ToShop();
			ShopTests.MakeBall();
			ShopTests.Swipe("SwipeRight", "SwipeLeft", 1);
			int balls = IcecreamBall.GetIcecreamBalls().Count;

			// The first Home tap leaves the shop scene in place. A second tap half a second later
			// goes to the intro.
			Player.Tap("HomeButton");
			Assert.True(Scene is MakeIcecreamScene);
			Player.Wait(0.5f);
			Player.Tap("HomeButton");
			Assert.True(WaitFor(() => Scene is IntroScene && !CustomLoader.IsLoading()));

			Player.Wait(4f);
			Player.Tap("StartButton");
			Assert.True(WaitFor(() => Scene is MakeIcecreamScene && !CustomLoader.IsLoading()));
			// The shop reopens on page 1, where the earlier swipe left it, with the same number of
			// balls.
			Assert.Equal(1, CameraDrag.Instance.currentSightNum);
			Assert.Equal(balls, IcecreamBall.GetIcecreamBalls().Count);
		}

		[Fact]
		public void BackInTheKitchenReturnsToTheShop()
		{
			KitchenTests.ToKitchen();
			Player.Tap("BackButton");
			Assert.True(WaitFor(() => Scene is MakeIcecreamScene && !CustomLoader.IsLoading()));
		}

		[Fact]
		public void TheBackKeyQuitsOnlyAnUncoveredIntroAndElsewhereActsAsHome()
		{
			ToIntro();
			Player.Tap("ParentsButton");
			// Escape, pressed while the parents page is still loading, must not quit. The page
			// still comes up with its CloseButton.
			Player.Key(KeyCode.Escape);
			Assert.False(Application.quitRequested);
			Assert.True(WaitFor(() => Player.Find("CloseButton") != null && !CustomLoader.IsLoading()));
			Player.Tap("CloseButton");
			Assert.True(WaitFor(() => Scene is IntroScene && !CustomLoader.IsLoading()));
			Player.Wait(1f);
			// After closing the parents page and waiting a second, Escape on the bare intro sets
			// quitRequested. The flag is then reset so later tests start clear.
			Player.Key(KeyCode.Escape);
			Assert.True(Application.quitRequested);
			Application.quitRequested = false;

			ShopTests.ToShop();
			// In the shop, two Escapes half a second apart act like two Home taps and end on the
			// intro without quitting.
			Player.Key(KeyCode.Escape);
			Player.Wait(0.5f);
			Player.Key(KeyCode.Escape);
			Assert.True(WaitFor(() => Scene is IntroScene && !CustomLoader.IsLoading()));
			Assert.False(Application.quitRequested);
		}
	}
}
