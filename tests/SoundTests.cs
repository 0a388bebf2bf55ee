/*
 * Tests SoundManager, which plays, stops and queries sounds by name inside named dictionaries, and
 * checks the results on the AudioSource objects that Source takes straight from the dictionary
 * containers in the scene. The tests cover per-call volume, the global sound setting, fading out,
 * music for each scene, the case of sound names, and the ball notes played by
 * IcecreamSoundEffectHelper.
 */
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Sounds and music through SoundManager and the dictionaries the sound loader activates.</summary>
	public class SoundTests : GameTest
	{
		internal static AudioSource Source(string dictionary, string sound)
		{
			// First throws if no loaded container has this dictionary name.
			return Object.FindObjectsOfType(typeof(SoundDictionaryContainer)).Cast<SoundDictionaryContainer>()
				.First(c => c.DictionaryName == dictionary).GetSoundDictionary()[sound];
		}

		[Fact]
		public void EachSceneHasItsMusicAndTheSettingsScaleEverySound()
		{
			ToIntro();
			AudioSource music = Source("intro", "music");
			Assert.NotNull(music.clip);
			Assert.True(SoundManager.IsPlaying("music", "intro"));
			AudioSource bus = SoundManager.Play("buscome", "intro", 0.5f);
			Assert.Equal(0.5f, bus.volume, 3);
			float musicVolume = music.volume;

			// A setting of 0 silences the bus sound but leaves the music as it was, and a setting
			// of 1 brings back the 0.5 it was played at.
			AudioVolumeControl.SetSoundVolume(0);
			Assert.Equal(0f, bus.volume);
			Assert.Equal(musicVolume, music.volume);
			AudioVolumeControl.SetSoundVolume(1);
			Assert.Equal(0.5f, bus.volume, 3);

			// Halfway through the one-second fade the volume must lie between full and silent, and
			// after 1.1 seconds the source has stopped.
			SoundManager.Stop("buscome", "intro", 1f);
			Player.Wait(0.5f);
			Assert.InRange(bus.volume, 0.01f, 0.49f);
			Player.Wait(0.6f);
			Assert.False(bus.isPlaying);

			ShopTests.ToShop();
			Assert.True(SoundManager.IsPlaying("music", "shop"));
		}

		[Fact]
		public void SoundsAreFoundByLowercaseNameInTheNamedDictionaryAndNotRestarted()
		{
			ShopTests.ToShop();
			AudioSource pick = SoundManager.Play("PickBall", "shop", 0.3f);
			Assert.Same(Source("shop", "pickball"), pick);
			Assert.Equal(0.3f, pick.volume, 3);
			// Playing a sound that is already playing returns null and does not restart it, and
			// the name also gives null in another dictionary.
			Assert.Null(SoundManager.Play("pickball", "shop"));
			Assert.Null(SoundManager.Play("pickball", "balleffect"));
			Assert.True(SoundManager.IsPlayingSound("shop"));
			SoundManager.StopAllSoundInDictionary("shop");
			Assert.False(pick.isPlaying);
		}

		[Fact]
		public void BallSoundsFollowTheShopsRhythm()
		{
			ShopTests.ToShop();
			IcecreamSoundEffectHelper.Initialize();
			// After Initialize, each call is expected to play the next note of the order 1, 3, 5,
			// 4, 2 exactly once.
			foreach (int note in new[] { 1, 3, 5, 4, 2 })
			{
				AudioSource source = Source("balleffect", "note" + note);
				int played = source.playCount;
				IcecreamSoundEffectHelper.PlayEffectSoundInShop("note", SoundEffectType.Ball);
				Assert.Equal(played + 1, source.playCount);
			}
		}
	}
}
