// Level builder: the intro (`start`). SceneStepManager boots the game from here and keeps its own object; the intro
// scene with its overview and focus cameras, the start screen, the start and reset buttons, the horn, the panda
// handing out ice creams to the pig and the hippo, the logo lamp, and the "intro" sound dictionary, loaded by the
// DynamicSoundLoader from soundsdata/intro. The intro clip on the intro scene's object waves the panda at 3 s.
// Touchable objects: StartButton (live after the wave), ResetButton (shown at the wave), Horn.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Play
{
	public static class StartLevel
	{
		/// <summary>Seconds into the intro clip when the panda waves (start button live, reset button shown).</summary>
		const float PandaWaveTime = 3f;

		static readonly Dictionary<string, float> introSounds = new Dictionary<string, float>
		{
			{ "music", 30f }, { "horn", 0.8f }, { "buscome", 2f }, { "pandahello1", 1f }, { "pandahello2", 1f }, { "piglick", 0.5f },
			{ "hippolick", 0.5f }, { "pighappy", 1f }, { "hippohappy", 1f }, { "hippolaugh1", 0.7f }, { "hippolaugh2", 0.7f },
			{ "foot", 0.2f }, { "pigsound", 0.5f }, { "pigjump", 0.6f }, { "hipporun", 1f }
		};

		public static void Build()
		{
			// SceneStepManager keeps its object alone: a reloaded copy destroys the whole object.
			GameObject stepManager = Play.Build.Object("SceneStepManager");

			Camera main = Play.Build.Camera("Main Camera", null, new Vector3(0, 1, -16), new Vector3(0, 1, 0), true);

			GameObject intro = Play.Build.Object("IntroScene");
			Camera startCamera = Play.Build.PoseCamera("IntroStartCamera", intro, new Vector3(0, 1, -16), new Vector3(0, 1, 0));
			Camera focusCamera = Play.Build.PoseCamera("IntroFocusCamera", intro, new Vector3(0, 0.5f, -10), new Vector3(0, 0.5f, 0));

			GameObject start = Play.Build.Object("StartButton", null, new Vector3(0, -3, 0));
			Play.Build.Box(start, new Vector3(3, 1.2f, 0.2f));
			UnityInputDetectorBehaviour startInput = start.AddComponent<UnityInputDetectorBehaviour>();

			// The reset icon pops up to 0.32 of its size at the wave.
			GameObject reset = Play.Build.Object("ResetButton", null, new Vector3(8, -4, 0));
			reset.transform.localScale = Vector3.one * 0.32f;
			Play.Build.Box(reset, new Vector3(3, 3, 0.2f));
			reset.AddComponent<MeshRenderer>();
			reset.AddComponent<UnityInputDetectorBehaviour>();
			ResetButton resetButton = reset.AddComponent<ResetButton>();

			GameObject startScreen = Play.Build.Object("StartScreen", null, new Vector3(0, 1, -5));
			Play.Build.Object("StartScreenImage", startScreen).AddComponent<MeshRenderer>();
			IntroStartScreen introStartScreen = startScreen.AddComponent<IntroStartScreen>();

			UnityEvent onPandaWave = new UnityEvent();
			onPandaWave.AddListener(resetButton.ShowButton);
			IntroScene introScene = Play.Build.Add<IntroScene>(intro, ("startCamera", startCamera), ("sceneType", SceneType.IntroScene),
				("focusCamera", focusCamera), ("focusDelay", 1f), ("busSoundDelay", 0.5f), ("startButton", startInput),
				("startScreen", introStartScreen), ("OnPandaWaveHandle", onPandaWave));
			// The intro's sound events reach the sound helper through the animation event receiver.
			GameObject soundHelper = Play.Build.Object("IntroSoundHelper", intro);
			soundHelper.AddComponent<IntroSoundHelper>();
			Play.Build.Add<AnimationEventReceiver>(intro, ("receiver", soundHelper));
			Animation introAnimation = intro.AddComponent<Animation>();
			introAnimation.AddClip(IntroClip());
			introAnimation.playAutomatically = true;

			Play.Build.Add<SceneStepManager>(stepManager, ("sceneToStart", introScene));

			BuildScenery();
			BuildSounds(main);
		}

		/// <summary>
		/// The intro: the pig and the hippo walk up (feet), the panda waves and says hello, hands out the ice creams,
		/// and the animals lick, cheer and laugh.
		/// </summary>
		static AnimationClip IntroClip()
		{
			AnimationClip clip = Play.Build.Clip("intro", 6f, false, (PandaWaveTime, "OnPandaWave"));
			foreach ((float time, string sound) in new[] { (0.4f, "OnFootHitGround"), (0.8f, "OnFootHitGround"), (1.2f, "OnHippoRun"),
				(1.6f, "OnPigSound"), (2.2f, "OnPigJump"), (4.0f, "OnPigLick"), (4.3f, "OnHippoLick"), (4.8f, "OnPigHappy"),
				(5.0f, "OnHippoHappy"), (5.4f, "OnHippoLaugh"), (PandaWaveTime, "OnPandaWave") })
				clip.AddEvent(time, "OnAnimationEvent", sound);
			return clip;
		}

		/// <summary>The horn, the panda with the two ice creams it hands to the pig and the hippo, and the logo lamp.</summary>
		static void BuildScenery()
		{
			GameObject horn = Play.Build.Object("Horn", null, new Vector3(-6, 3, 0));
			Play.Build.Box(horn, new Vector3(1.5f, 1.5f, 0.2f));
			horn.AddComponent<UnityInputDetectorBehaviour>();
			Animation hornAnimation = horn.AddComponent<Animation>();
			hornAnimation.AddClip(new AnimationClip("idle", 1f, true));
			hornAnimation.AddClip(new AnimationClip("music", 1f, false));
			Play.Build.Add<IntroHorn>(horn, ("startSoundTime", 2f));

			GameObject panda = Play.Build.Object("Panda", null, new Vector3(0, 0, 1));
			GameObject pandaLeftHand = Play.Build.Object("PandaLeftHand", panda, new Vector3(0.8f, 1, 0));
			GameObject pandaRightHand = Play.Build.Object("PandaRightHand", panda, new Vector3(-0.8f, 1, 0));
			GameObject pig = IntroAnimal("Pig", new Vector3(-3, -0.5f, 1));
			GameObject hippo = IntroAnimal("Hippo", new Vector3(3, -0.5f, 1));
			GameObject counter = Play.Build.Object("Counter", null, new Vector3(0, -1, 0.5f));
			GameObject icecreamForPig = Play.Build.Object("IcecreamForPig", counter, new Vector3(-0.5f, 0, 0));
			GameObject icecreamForHippo = Play.Build.Object("IcecreamForHippo", counter, new Vector3(0.5f, 0, 0));
			Play.Build.Add<IntroIcecreamController>(counter, ("pandaTakeIcecreamTime", 3.5f), ("PandaGiveIcecreamTime", 3.9f),
				("icecreamForPig", icecreamForPig), ("icecreamForHippo", icecreamForHippo), ("pandaLeftHand", pandaLeftHand.transform),
				("pandaRightHand", pandaRightHand.transform), ("pigHand", pig.transform.Find("PigHand")),
				("hippoHand", hippo.transform.Find("HippoHand")));

			GameObject lamp = Play.Build.Object("IntroLogoLamp", null, new Vector3(0, 4, 1));
			lamp.AddComponent<SpriteRenderer>();
			Play.Build.Add<IntroLogoLamp>(lamp, ("on", new Sprite { name = "lampon" }), ("off", new Sprite { name = "lampoff" }),
				("startDelay", 0.5f));
		}

		static GameObject IntroAnimal(string name, Vector3 position)
		{
			GameObject animal = Play.Build.Object(name, null, position);
			Play.Build.Object(name + "Hand", animal, new Vector3(0, 1, -0.3f));
			animal.AddComponent<Animator>();
			animal.AddComponent<IntroAnimal>();
			return animal;
		}

		/// <summary>The "intro" dictionary near the camera, loaded when the DynamicSoundLoader reaches it.</summary>
		static void BuildSounds(Camera main)
		{
			Play.Build.SoundDictionary("IntroSounds", null, new Vector3(0, 1, -8), "intro", "intro", introSounds.Keys);
			Play.Build.Add<DynamicSoundLoader>(Play.Build.Object("DynamicSoundLoader"), ("referenceObject", main.transform));
		}

		/// <summary>
		/// The assets these levels and the boot load by path: the intro's sound data and a blank placeholder for
		/// every texture that IcecreamTextureHelper loads.
		/// </summary>
		public static void RegisterPrefabs()
		{
			Host.RegisterPrefab("soundsdata/intro", () => Play.Build.SoundData(introSounds));

			foreach (AddOnSutffType addOn in Enum.GetValues(typeof(AddOnSutffType)))
				Placeholder("texture/decoration/", addOn.ToString().ToLower());
			foreach (IcecreamBallType ballType in Enum.GetValues(typeof(IcecreamBallType)))
			{
				foreach (string colors in new[] { "2color", "3color" })
				{
					Placeholder("texture/balltype/", ballType.ToString().ToLower() + colors);
					Placeholder("texture/containertype/", ballType.ToString().ToLower() + colors);
				}
			}
			foreach (TasteType taste in Enum.GetValues(typeof(TasteType)))
			{
				Placeholder("texture/tastetype/", taste.ToString().ToLower());
				Placeholder("texture/icecreamtexture/", taste.ToString().ToLower());
			}
		}

		/// <summary>A blank texture named like its file: the game matches textures by name.</summary>
		static void Placeholder(string folder, string name)
		{
			Host.RegisterAsset(folder + name, () => new Texture2D(4, 4, TextureFormat.RGB24, false) { name = name });
		}
	}
}
