using System;
using System.IO;
using Play;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's statics are one process-wide state, as in the app: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// One booted game serves every test that needs it, as the game's statics live for the whole process. Each test
	/// starts from a place a player can reach and fails when a script throws.
	/// </summary>
	public abstract class GameTest : IDisposable
	{
		readonly int exceptionsBefore = Host.exceptions.Count;

		public static string Data { get; private set; }

		public static GameScene Scene { get { return SceneStepManager.GetCurrentScene(); } }

		public static void Boot()
		{
			if (Data != null) return;
			Data = Path.Combine(Path.GetTempPath(), "icecream-tests-" + Guid.NewGuid().ToString("N"));
			Host.log = _ => { };
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(Data, true);
			Game.Boot(Data);
			Player.Frames(1);
		}

		/// <summary>Runs frames until the condition holds; false when it still fails after that many seconds.</summary>
		public static bool WaitFor(Func<bool> condition, float seconds = 20f)
		{
			for (float t = 0; t < seconds; t += Player.FrameTime)
			{
				if (condition()) return true;
				Player.Frames(1);
			}
			return condition();
		}

		/// <summary>The intro freshly loaded, after its panda wave, with no load running: where a player starts.</summary>
		public static void ToIntro()
		{
			bool booting = Data == null;
			Boot();
			Assert.True(WaitFor(() => Scene != null && !CustomLoader.IsLoading()));
			if (!booting)
			{
				GameSceneLoader.LoadScene(SceneType.IntroScene);
				Assert.True(WaitFor(() => Scene is IntroScene && !CustomLoader.IsLoading()));
			}
			Player.Wait(4f);
		}

		public void Dispose()
		{
			Assert.Equal(exceptionsBefore, Host.exceptions.Count);
		}
	}
}
