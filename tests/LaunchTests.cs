/*
 * Checks the first launch. ToIntro must leave a save file in the data folder, the in-game UI, the
 * intro music, the overlay and the reset button. Tapping Start must then load the loader, an empty
 * level and the shop level, in that order. A second test checks that the intro's animation events
 * played a pandahello sound.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Launch and intro, and the intro's animation events.</summary>
	public class LaunchTests : GameTest
	{
		[Fact]
		public void TheIntroComesUpAndItsStartButtonGoesThroughTheLoaderToTheShop()
		{
			ToIntro();
			Assert.True(File.Exists(Path.Combine(Data, "savedata.xml")));
			Assert.NotNull(InGameUI.instance);
			Assert.True(SoundManager.IsPlaying("music", "intro"));
			Assert.True(CsMainScreenOverlay.IsOverlayOnScreen());
			Assert.True(Player.Find("ResetButton") != null);

			List<string> levels = new List<string>();
			// Records each level name that Host.LevelLoaded reports. The handler is removed after
			// the wait, so levels that other tests load never reach the list.
			System.Action<string, bool> record = (name, additive) => levels.Add(name);
			Host.LevelLoaded += record;
			Player.Tap("StartButton");
			Assert.True(WaitFor(() => Scene is MakeIcecreamScene && !CustomLoader.IsLoading()));
			Host.LevelLoaded -= record;
			Assert.Equal(new[] { "icecreamloader", "empty", "icecreamlevel" }, levels);
		}

		[Fact]
		public void TheIntrosAnimationEventsReachItsSoundHelper()
		{
			ToIntro();
			// Matches by name prefix with a nonzero playCount, so any source with that name
			// counts.
			Assert.Contains(Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>(),
				s => s.name.StartsWith("pandahello") && s.playCount > 0);
		}
	}
}
