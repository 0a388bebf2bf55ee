// Level builder: the in-game UI (`ingameui`), added once at boot and kept for the whole run. Its root holds InGameUI
// with the Home, Back and Done buttons and the page dots, seen by its own untagged camera far above the game's
// worlds, the "ui" sounds, and the two loaders that must exist once for the run: GameSceneLoader (its static
// handlers would be removed by a destroyed copy) and BackButtonHandler (the device back key in every level).
// The ads managers get a root of their own. Touchable objects: HomeButton, BackButton, DoneButton.
using UnityEngine;

namespace Play
{
	public static class IngameUiLevel
	{
		/// <summary>Where the page dot template is registered: a prefab, so its script does not wake in the level.</summary>
		const string PagePointPath = "play/ingameui/pagehelperpoint";

		public static void Build()
		{
			GameObject root = Play.Build.Object("InGameUI", null, new Vector3(0, 500, 0));
			root.AddComponent<InGameUI>();
			root.AddComponent<GameSceneLoader>();
			root.AddComponent<BackButtonHandler>();
			Play.Build.Camera("UICamera", root, new Vector3(0, 500, -10), new Vector3(0, 500, 0));

			// The camera sees 5.77 units up and 10.26 to the side at the buttons' depth. A button is shown at local
			// y -1 below its anchor at the top edge, and Done hides by sliding up to local y 1, off the screen.
			GameObject home = Button<UIHomeButton>("HomeButton", Anchor(root, "HomeAnchor", -9f), UIButtonType.Home);
			Play.Build.Set(home.GetComponent<UIHomeButton>(), "r", home.GetComponent<Renderer>());
			Button<UIBackButton>("BackButton", Anchor(root, "BackAnchor", -7.2f), UIButtonType.Back);
			GameObject done = Button<UIDoneButton>("DoneButton", Anchor(root, "DoneAnchor", 9f), UIButtonType.Done);
			Animation doneAnimation = done.AddComponent<Animation>();
			foreach (string clip in new[] { "wavedown", "clicked", "shake" }) doneAnimation.AddClip(new AnimationClip(clip, 0.5f, false));
			Play.Build.Set(done.GetComponent<UIDoneButton>(), "clickEffect", Play.Build.Object("ClickEffect", done).AddComponent<ParticleSystem>());

			Play.Build.Add<PagePositionHelper>(Play.Build.Object("PageHelper", root, new Vector3(0, -5, 0)),
				("pointPrefab", ((GameObject)Resources.Load(PagePointPath)).GetComponent<PageHelperPoint>()));

			// Registered at once with its clips: it lives in no level that a DynamicSoundLoader measures from.
			GameObject sounds = Play.Build.Object("UISounds", root);
			foreach (string name in new[] { "home", "done" }) Play.Build.Source(name, sounds).gameObject.AddComponent<AudioVolumeControl>();
			Play.Build.Add<SoundDictionaryContainer>(sounds, ("dictionaryName", "ui"), ("registerAudioSourcesOnStart", true));

			// SuperAwesomeManager keeps this whole object, so the billing manager that both ads managers read every
			// frame lives on with it.
			GameObject ads = Play.Build.Object("Ads");
			ads.AddComponent<OpenIABManagerLoader>();
			ads.AddComponent<OpenIABEventManagerLoader>();
			ads.AddComponent<SuperAwesomeManagerLoader>();
		}

		/// <summary>The page dot template that PagePositionHelper copies.</summary>
		public static void RegisterPrefabs()
		{
			Host.RegisterPrefab(PagePointPath, PagePoint);
		}

		static GameObject Anchor(GameObject root, string name, float x)
		{
			return Play.Build.Object(name, root, new Vector3(x, 5.6f, 0));
		}

		static GameObject Button<T>(string name, GameObject anchor, UIButtonType type) where T : UIButton
		{
			GameObject button = Play.Build.Object(name, anchor, new Vector3(0, -1, 0));
			Play.Build.Box(button, new Vector3(1.4f, 1.4f, 0.2f));
			button.AddComponent<MeshRenderer>();
			button.AddComponent<UnityInputDetectorBehaviour>();
			Play.Build.Add<T>(button, ("type", type));
			return button;
		}

		/// <summary>The page dot template: a dot whose material blends to the highlighted look.</summary>
		static GameObject PagePoint()
		{
			GameObject point = Play.Build.Object("PageHelperPoint");
			Play.Build.Object("Dot", point).AddComponent<MeshRenderer>();
			Play.Build.Add<PageHelperPoint>(point, ("shopMaterial", new Material { name = "PageDotShop" }),
				("kitchenMaterial", new Material { name = "PageDotKitchen" }));
			return point;
		}
	}
}
