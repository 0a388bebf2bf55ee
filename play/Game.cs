// Registers the levels (in build order) and prefabs, points the engine stand-in at the data folders, loads the
// first level and prints level loads and scene changes.
using System;
using System.IO;
using UnityEngine;

namespace Play
{
	public static class Game
	{
		static bool booted;
		static GameScene lastScene;

		/// <summary>Boots the game once per process, as the player does: the game's statics live until it ends.</summary>
		public static void Boot(string dataFolder)
		{
			if (booted) return;
			booted = true;
			Directory.CreateDirectory(dataFolder);
			Application.persistentDataPath = dataFolder;
			Host.resourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
			Host.LevelLoaded += (name, additive) => Host.log((additive ? "level added: " : "level loaded: ") + name);

			Host.RegisterLevel("start", StartLevel.Build);
			Host.RegisterLevel("empty", () => { });
			Host.RegisterLevel("icecreamlevel", IcecreamLevel.Build);
			Host.RegisterLevel("kitchenlevel", KitchenLevel.Build);
			Host.RegisterLevel("ingameui", IngameUiLevel.Build);
			Host.RegisterLevel("icecreamloader", LoaderLevel.Build);
			Host.RegisterLevel("CsParentsPageLandscape", () => ParentsPageLevel.Build(true));
			Host.RegisterLevel("CsParentsPagePortrait", () => ParentsPageLevel.Build(false));
			Prefabs.Register();

			Host.LoadFirstLevel("start");
		}

		/// <summary>Runs one frame and prints a change of the current scene.</summary>
		public static void Frame()
		{
			Host.Step(Player.FrameTime);
			GameScene scene = SceneStepManager.GetCurrentScene();
			if (scene != lastScene)
			{
				lastScene = scene;
				if (scene != null) Host.log("scene: " + scene.GetSceneType());
			}
		}
	}
}
