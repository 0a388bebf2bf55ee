/*
 * Parents page tests. Opening the page from the intro, turning music off, and checking that the
 * choice is written to savedata.xml and applied to the intro's music volume. Also the intro's
 * reset button, which restores the shipped save and empties the baked texture folder.
 */
using System.IO;
using System.Linq;
using LorleMex.ParentsPage.InfoPopUp;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The parents page, and the intro's reset button.</summary>
	public class ParentsPageTests : GameTest
	{
		static AudioSource IntroMusic()
		{
			// Takes the first AudioVolumeControl marked isMusic. Enumerable.First throws if the
			// intro holds none.
			return Object.FindObjectsOfType(typeof(AudioVolumeControl)).Cast<AudioVolumeControl>().First(c => c.isMusic).GetComponent<AudioSource>();
		}

		[Fact]
		public void TurningMusicOffOnTheParentsPageIsSavedAndSilencesTheIntro()
		{
			ToIntro();
			Player.Tap("ParentsButton");
			Assert.True(WaitFor(() => Player.Find("MusicToggle") != null && !CustomLoader.IsLoading()));
			// The parents page is level index 6, and its info text begins with the deployment
			// platform's name.
			Assert.Equal(6, Application.loadedLevel);
			TextMesh details = ((CsInfoPopUpText)Object.FindObjectOfType(typeof(CsInfoPopUpText))).GetComponentsInChildren<TextMesh>()[0];
			Assert.StartsWith(PlatformChecker.GetData().deploymentPlatform.ToString(), details.text);

			Player.Tap("MusicToggle");
			Assert.False(IcecreamSaveDataManager.MusicEnabled);
			Assert.Contains("<musicEnabled>false</musicEnabled>", File.ReadAllText(Path.Combine(Data, "savedata.xml")));

			Player.Tap("CloseButton");
			Assert.True(WaitFor(() => Scene is IntroScene && !CustomLoader.IsLoading()));
			Assert.True(CsMainScreenOverlay.IsOverlayOnScreen());
			Assert.False(CsMainScreenOverlay.IsScreenCovering());
			// Four seconds later the intro music is playing at volume 0 rather than stopped.
			// Turning music back on through IntroIcecreamConnector raises the volume within a
			// second.
			Player.Wait(4f);
			Assert.True(IntroMusic().isPlaying);
			Assert.Equal(0f, IntroMusic().volume);

			new IntroIcecreamConnector().SetMusicEnabled(true);
			Player.Wait(1f);
			Assert.True(IntroMusic().volume > 0f);
		}

		[Fact]
		public void TheResetButtonWipesTheSaveAndTheBakedTextures()
		{
			ToIntro();
			// Money and a filled container change the save first, so the reset has something to
			// undo. The file must then match the shipped default text exactly.
			IcecreamSaveDataManager.AddMoney(25);
			ShopTests.Fill(1, 11);
			string defaultData = File.ReadAllText(Path.Combine(Host.resourcesFolder, "savedata", "savedata.xml"));

			Player.Tap("ResetButton");

			Assert.Equal(defaultData, File.ReadAllText(Path.Combine(Data, "savedata.xml")));
			Assert.Empty(Directory.GetFiles(Path.Combine(Data, "texture")));
			Assert.Equal(0, IcecreamSaveDataManager.GetMoney());
		}
	}
}
