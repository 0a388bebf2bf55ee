// Level builder for `kitchenlevel`: KitchenScene with the blender (button, lid, blade, splash, the new taste), the
// container with its two pages (taste containers, add-on boxes) on a rail that swipes and swaps, ShowNewTasteScene
// and BakeTextureScene, the kitchen's sound dictionaries. Also the prefabs the level loads by path.
//
// Layout (Main Camera at (0, 0, -10) looking along +z): the blender stands at the back (z = 3) above the middle, its
// button at its front right; the taste page (8 containers) runs along the bottom at z = 0; the add-on page lies 20
// units to its right on the same rail, which slides 20 to the left to show it. Pieces are dragged on a plane at
// z = -2 in front of everything; a piece released there falls onto the destroyer below, a piece whose camera ray
// meets the blender goes in. Names to touch: Taste<Type>, AddOn<Type>, BlenderButton, SwipePanel (page swipes).
using System.Collections.Generic;
using UnityEngine;

namespace Play
{
	public static class KitchenLevel
	{
		// The default save data's kitchen: taste container ids 0..7 and the add-on types.
		static readonly TasteType[] tastes =
		{
			TasteType.Vanilla, TasteType.Chocolate, TasteType.Strawberry, TasteType.Mango,
			TasteType.Blueberry, TasteType.Grape, TasteType.Tea, TasteType.Peach
		};
		static readonly AddOnSutffType[] addOns = { AddOnSutffType.Chocolate, AddOnSutffType.Cookie };

		const float PageWidth = 20f;
		const string TastePrefabPath = "play/kitchenlevel/originaltaste";
		const string BallSoundPrefix = "ball";
		const string AddOnSoundPrefix = "decoration";

		public static void Build()
		{
			// The kitchen dictionary comes first so the sound loader activates it before KitchenScene plays its music.
			Camera main = Play.Build.Camera("Main Camera", null, new Vector3(0, 0, -10), new Vector3(0, 0, 0), true);
			BuildSounds(main);

			GameObject scene = Play.Build.Object("KitchenScene");
			Camera startCamera = Play.Build.PoseCamera("KitchenCamera", scene, new Vector3(0, 0, -10), new Vector3(0, 0, 0));
			Camera focusCamera = Play.Build.PoseCamera("FocusCamera", scene, new Vector3(0, 1.5f, -5), new Vector3(0, 1.5f, 3));

			GameObject dragPlane = Play.Build.Object("DragPlane", scene, new Vector3(0, 0, -2));
			Collider[] dragColliders = { Play.Build.Box(dragPlane, new Vector3(60, 30, 0.1f)) };

			NewTaste newTaste = BuildBlender(scene);
			TasteContainerManager containerManager;
			SwapPageDragChecker dragChecker = BuildContainer(scene, dragColliders, out containerManager);
			Play.Build.Add<KitchenScene>(scene, ("sceneType", SceneType.KitchenScene), ("startCamera", startCamera),
				("dragChecker", dragChecker), ("focusCamera", focusCamera));

			// Pieces dropped outside the blender fall from the drag plane onto this.
			GameObject destroyer = Play.Build.Object("PieceDestroyer", null, new Vector3(0, -12, -2));
			Play.Build.Box(destroyer, new Vector3(80, 2, 2), null, true);
			destroyer.AddComponent<ObjectDestroier>();

			// ShowNewTasteScene: the new taste flies to the show position in front of the show camera, whose
			// background fades its shadow in and turns on the ice-cream camera.
			Vector3 show = new Vector3(0, 1.5f, -1);
			GameObject showScene = Play.Build.Object("ShowNewTasteScene");
			Camera showCamera = Play.Build.PoseCamera("ShowCamera", showScene, show + new Vector3(0, 0, -4), show);
			GameObject showPosition = Play.Build.Object("ShowPosition", showScene, show);
			Camera backGroundCamera = Play.Build.Camera("ShowBackGround", showScene, show + new Vector3(0, 0, -4), show);
			backGroundCamera.enabled = false;
			GameObject backGround = backGroundCamera.gameObject;
			SpriteRenderer shadow = Play.Build.Object("ShowShadow", backGround, new Vector3(0, 0, 8)).AddComponent<SpriteRenderer>();
			ShowNewTasteBackGround showBackGround = Play.Build.Add<ShowNewTasteBackGround>(backGround,
				("shadows", new[] { shadow }), ("icecreamCamera", backGroundCamera));
			Play.Build.Add<ShowNewTasteScene>(showScene, ("sceneType", SceneType.ShowNewTasteScene), ("startCamera", showCamera),
				("taste", newTaste), ("backGround", showBackGround), ("showPosition", showPosition.transform));

			// BakeTextureScene: its helper renders the bake camera's texture (looking at the show position) to a PNG.
			GameObject bakeScene = Play.Build.Object("BakeTextureScene");
			Camera bakeCamera = Play.Build.Camera("BakeCamera", bakeScene, show + new Vector3(0, 0, -2), show);
			bakeCamera.targetTexture = new RenderTexture(256, 256, 24);
			bakeCamera.enabled = false;
			Play.Build.Add<BakeTextureHelper>(bakeCamera.gameObject, ("overrideCamera", bakeCamera));
			Play.Build.Add<BakeTextureScene>(bakeScene, ("sceneType", SceneType.BakeTextureScene), ("taste", newTaste),
				("containerManager", containerManager));
		}

		/// <summary>The blender, a child of KitchenScene, and the new taste it makes: its collider catches released pieces.</summary>
		static NewTaste BuildBlender(GameObject scene)
		{
			GameObject blender = Play.Build.Object("Blender", scene, new Vector3(0, 2, 3));
			blender.layer = LayerMask.NameToLayer("raycastreceiver");
			Play.Build.Box(blender, new Vector3(4, 5, 3), null, true);

			GameObject waitPosition = Play.Build.Object("TasteWaitPosition", blender, new Vector3(0, 2, 0));
			GameObject jarBottom = Play.Build.Object("JarBottom", blender, new Vector3(0, -2, 0));
			Play.Build.Box(jarBottom, new Vector3(3, 0.4f, 3));
			Play.Build.Add<OriginalTasteSoundHelper>(jarBottom, ("allowSound", true));

			GameObject taste = Play.Build.Object("NewTaste", blender, new Vector3(0, -1, 0));
			Play.Build.Object("NewTasteBall", taste).AddComponent<MeshRenderer>();
			NewTaste newTaste = taste.AddComponent<NewTaste>();

			GameObject lid = Play.Build.Object("BlenderLid", blender, new Vector3(0, 2.5f, 0));
			GameObject lidOpen = Play.Build.Object("LidOpenRotation", blender, new Vector3(0, 2.5f, 0));
			lidOpen.transform.localEulerAngles = new Vector3(-70, 0, 0);
			Play.Build.Add<BlenderLid>(lid, ("lidOpenRotation", lidOpen.transform));

			GameObject blade = Play.Build.Object("BlenderBlade", blender, new Vector3(0, -1.5f, 0));
			Play.Build.Add<BlenderBlade>(blade, ("acceleration", 1800f), ("maxSpeed", 1440f), ("rotateAxis", Vector3.up),
				("bladeModel", Play.Build.Object("BladeModel", blade)));

			// The crumbs sit beside the splash, not under it: its own particles all start with the splash.
			GameObject splash = Play.Build.Object("BlenderSplash", blender, new Vector3(0, -0.5f, 0));
			Play.Build.Add<BlenderSplash>(splash, ("minSpeed", 0.2f), ("maxSpeed", 2f), ("minEmitRate", 0f), ("maxEmitRate", 40f),
				("frontSplash", Play.Build.Object("FrontSplash", splash, new Vector3(0, 0, -0.5f)).AddComponent<MeshRenderer>()),
				("rearSplash", Play.Build.Object("RearSplash", splash, new Vector3(0, 0, 0.5f)).AddComponent<MeshRenderer>()),
				("cookie", Crumbs("CookieCrumbs", blender)), ("chocolate", Crumbs("ChocolateChips", blender)));

			GameObject button = Play.Build.Object("BlenderButton", blender, new Vector3(2.5f, -2.8f, -1.5f));
			Play.Build.Box(button, new Vector3(1, 1, 0.5f));
			button.AddComponent<UnityInputDetectorBehaviour>();
			BlenderButton blenderButton = Play.Build.Add<BlenderButton>(button,
				("buttonRenderer", Play.Build.Object("ButtonLight", button).AddComponent<MeshRenderer>()), ("hintInterval", 0.5f));

			Animation shake = blender.AddComponent<Animation>();
			shake.AddClip(Play.Build.Clip("shake", 0.5f, true));
			Play.Build.Add<BlenderShakeController>(blender, ("button", blenderButton), ("shakeAnimation", shake));

			Play.Build.Add<Blender>(blender, ("tasteWaitPosition", waitPosition.transform), ("maxTasteCount", 3),
				("maxAddOnCount", 3), ("newTaste", newTaste), ("splashRiseSpeed", 1f), ("splashFallSpeed", 0.5f));
			return newTaste;
		}

		/// <summary>
		/// KitchenContainer, a child of KitchenScene: the rail (swipe and swap checkers) carries the container manager with
		/// the taste page at x 0 and the add-on page at x +20; the anchors it snaps to are fixed at x 0 and -20.
		/// </summary>
		static SwapPageDragChecker BuildContainer(GameObject scene, Collider[] dragColliders, out TasteContainerManager manager)
		{
			GameObject container = Play.Build.Object("KitchenContainer", scene);
			Vector3 railPosition = new Vector3(0, -3, 0);
			SwapPageTrigger tasteAnchor = Anchor("TasteAnchor", container, railPosition);
			SwapPageTrigger addOnAnchor = Anchor("AddOnAnchor", container, railPosition - new Vector3(PageWidth, 0, 0));

			// The rail's trigger (behind the shelf, like the anchors') reaches an anchor a fifth of a page before it.
			GameObject rail = Play.Build.Object("Rail", container, railPosition);
			Play.Build.Box(rail, new Vector3(14, 1, 1), new Vector3(0, 0, 6), true);
			SwapPageChecker checker = rail.AddComponent<SwapPageChecker>();
			Transform taste = tasteAnchor.transform, addOn = addOnAnchor.transform;
			SwapPageDragChecker dragChecker = Play.Build.Add<SwapPageDragChecker>(rail, ("checker", checker),
				("leftLimit", addOn), ("rightLimit", taste), ("addOnLeftLimit", taste), ("tasteRightLimit", addOn));

			GameObject panel = Play.Build.Object("SwipePanel", container, new Vector3(0, -5, 0.5f));
			panel.layer = LayerMask.NameToLayer("raycastreceiver");
			Play.Build.Box(panel, new Vector3(22, 1.2f, 0.2f));
			panel.AddComponent<SwapPageTouchPanel>();

			GameObject pages = Play.Build.Object("TasteContainers", rail);
			OriginalTaste tastePrefab = ((GameObject)Resources.Load(TastePrefabPath)).GetComponent<OriginalTaste>();
			List<OriginalTasteContainer> containers = new List<OriginalTasteContainer>();
			for (int i = 0; i < tastes.Length; i++)
			{
				GameObject go = Play.Build.Object("Taste" + tastes[i], pages, new Vector3(-8.75f + 2.5f * i, 0, 0));
				Play.Build.Box(go, new Vector3(2, 2, 1));
				go.AddComponent<UnityInputDetectorBehaviour>();
				containers.Add(Play.Build.Add<OriginalTasteContainer>(go,
					("data", new OriginalTasteData { tasteId = i, type = tastes[i] }), ("originalTastePrefab", tastePrefab),
					("tastePosition", Play.Build.Object("TastePosition", go, new Vector3(0, 1.3f, -0.5f)).transform),
					("dragColliders", dragColliders), ("tasteRenderer", Play.Build.Object("Cream", go).AddComponent<MeshRenderer>()),
					("soundName", BallSoundPrefix)));
			}
			List<AddOnStuffBox> boxes = new List<AddOnStuffBox>();
			for (int i = 0; i < addOns.Length; i++)
			{
				GameObject go = Play.Build.Object("AddOn" + addOns[i], pages, new Vector3(PageWidth - 5 + 10 * i, 0, 0));
				Play.Build.Box(go, new Vector3(3, 2, 1));
				go.AddComponent<UnityInputDetectorBehaviour>();
				boxes.Add(Play.Build.Add<AddOnStuffBox>(go, ("data", new AddOnStuffData { type = addOns[i] }),
					("addOnStuffPosition", Play.Build.Object("AddOnStuffPosition", go, new Vector3(0, 1.3f, -0.5f)).transform),
					("dragColliders", dragColliders), ("soundName", AddOnSoundPrefix)));
			}
			manager = Play.Build.Add<TasteContainerManager>(pages, ("containers", containers.ToArray()), ("boxes", boxes.ToArray()));

			Play.Build.Add<KitchenContainer>(container, ("tasteTriggers", new[] { tasteAnchor }), ("addOnTriggers", new[] { addOnAnchor }),
				("outPosition", Play.Build.Object("OutPosition", rail, new Vector3(0, -8, 0)).transform), ("containerManager", manager));
			Play.Build.Add<KitchenPageHelper>(container, ("startPoint", taste), ("endPoint", addOn), ("checkPoint", rail.transform));
			return dragChecker;
		}

		/// <summary>A fixed page anchor at the rail's height and depth; its trigger lies behind the shelf with the rail's.</summary>
		static SwapPageTrigger Anchor(string name, GameObject parent, Vector3 position)
		{
			GameObject go = Play.Build.Object(name, parent, position);
			Play.Build.Box(go, new Vector3(18, 1, 1), new Vector3(0, 0, 6), true);
			go.AddComponent<Rigidbody>().isKinematic = true;
			return go.AddComponent<SwapPageTrigger>();
		}

		static ParticleSystem Crumbs(string name, GameObject parent)
		{
			ParticleSystem particles = Play.Build.Object(name, parent, new Vector3(0, -1, 0)).AddComponent<ParticleSystem>();
			particles.loop = true;
			return particles;
		}

		/// <summary>
		/// The kitchen's dictionaries, loaded by distance from the main camera: "kitchen" (music, blender, pieces) and
		/// the rhythm effects of taste pieces ("balleffect") and add-ons ("decorationeffect").
		/// </summary>
		static void BuildSounds(Camera main)
		{
			Vector3 nearCamera = new Vector3(0, 0, -8);
			Play.Build.SoundDictionary("KitchenSounds", null, nearCamera, "kitchen", "kitchen", KitchenClips().Keys);
			Play.Build.SoundDictionary("BallEffectSounds", null, nearCamera, "kitchenballeffect", "balleffect", EffectClips(BallSoundPrefix).Keys);
			Play.Build.SoundDictionary("DecorationEffectSounds", null, nearCamera, "kitchendecorationeffect", "decorationeffect",
				EffectClips(AddOnSoundPrefix).Keys);
			Play.Build.Add<DynamicSoundLoader>(Play.Build.Object("SoundLoader"), ("referenceObject", main.transform));
		}

		/// <summary>Clip lengths in seconds: blendstart lasts the second before BlenderButton starts the loop.</summary>
		static Dictionary<string, float> KitchenClips()
		{
			Dictionary<string, float> clips = new Dictionary<string, float>
			{
				{ "music", 30f }, { "blendstart", 1f }, { "blendloop", 2f }, { "blendend", 1f },
				{ "blenderopen", 0.4f }, { "blenderclose", 0.4f }, { "pickball", 0.3f }
			};
			for (int i = 1; i <= 4; i++) clips["ballbuild" + i] = 0.5f;
			return clips;
		}

		/// <summary>The kitchen's rhythm table uses notes 1..7.</summary>
		static Dictionary<string, float> EffectClips(string prefix)
		{
			Dictionary<string, float> clips = new Dictionary<string, float>();
			for (int i = 1; i <= 7; i++) clips[prefix + i] = 0.4f;
			return clips;
		}

		/// <summary>
		/// The prefabs this level loads by path: prefab/addonstuff/&lt;type&gt; for the add-on boxes, the sounds data of
		/// its dictionaries, and the taste piece template that the taste containers hold.
		/// </summary>
		public static void RegisterPrefabs()
		{
			foreach (AddOnSutffType type in addOns)
			{
				AddOnSutffType t = type;
				Host.RegisterPrefab("prefab/addonstuff/" + t, () => Piece<AddOnStuff>(t.ToString(), ("type", t)));
			}
			Host.RegisterPrefab(TastePrefabPath, () =>
			{
				GameObject piece = Piece<OriginalTaste>("OriginalTaste");
				piece.AddComponent<OriginalTasteSoundHelper>();
				return piece;
			});
			Host.RegisterPrefab("soundsdata/kitchen", () => Play.Build.SoundData(KitchenClips()));
			Host.RegisterPrefab("soundsdata/kitchenballeffect", () => Play.Build.SoundData(EffectClips(BallSoundPrefix)));
			Host.RegisterPrefab("soundsdata/kitchendecorationeffect", () => Play.Build.SoundData(EffectClips(AddOnSoundPrefix)));
		}

		/// <summary>
		/// A piece for the blender: Drag first (StuffInBlender reads it in Awake), a body that stays kinematic until it
		/// drops, a collider, a normal and a blend model. Taste pieces also carry the landing-sound flag.
		/// </summary>
		static GameObject Piece<T>(string name, params (string, object)[] fields) where T : StuffInBlender
		{
			GameObject piece = Play.Build.Object(name);
			piece.AddComponent<Drag>();
			Renderer normal = Play.Build.Object("Normal", piece).AddComponent<MeshRenderer>();
			Renderer blend = Play.Build.Object("Blend", piece).AddComponent<MeshRenderer>();
			T stuff = Play.Build.Add<T>(piece, fields);
			Play.Build.Set(stuff, "normalRenderer", normal);
			Play.Build.Set(stuff, "blendRenderer", blend);
			piece.AddComponent<Rigidbody>().isKinematic = true;
			Play.Build.Sphere(piece, 0.5f);
			return piece;
		}
	}
}
