// Level builder: the ice-cream shop (icecreamlevel), and the prefabs it loads by path.
// Two worlds: the shop, seen by the main camera on the CameraDrag rig (five sights 10 apart along x: containers at
// sights 0-1, syrup at 2, sprinkles at 3, decoration boxes at 4; the cash register left of sight 0), and the ice
// cream, far off at x = 1000, seen by the ice-cream camera that draws it over the shop. A point on the release panel
// (4 in front of the main camera) maps to the same screen point 4 in front of the ice-cream camera, above the cone.
// Touchable objects: Container0..Container3 (ball containers; 0-1 at sight 0, 2-3 at sight 1), ReleasePanel (drop
// balls, bottles and decorations over it), SwipeLeft/SwipeRight (drag one to the other to change sight),
// SyrupBottle0/1, SprinkleBottle0/1, CandyBox/Decoration(Clone) (also ChocolateBox, FruitBox, FlagBox), BallBlock
// (a ball on the ice cream; tap it to feed the animal), CashPile, CashRegister.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Play
{
	public static class IcecreamLevel
	{
		const float SightSpacing = 10f;
		static readonly Vector3 icecreamWorld = new Vector3(1000, 0, 0);
		const string Template = "play/icecreamlevel/";
		const string EffectPrefix = "note";

		static readonly string[] shopSounds =
		{
			"music", "done", "pickball", "ballbuild1", "ballbuild2", "ballbuild3", "ballbuild4", "ballvariation1",
			"ballvariation2", "balldrop", "poursyrup", "poursprinkle", "confetti", "draweropen", "drawerclose",
			"coinone", "cointwo", "coinseveral"
		};
		static readonly string[] effectDictionaries = { "balleffect", "syrupeffect", "sprinkleeffect", "decorationeffect" };
		static readonly string[] decorationTypes = { "Candy", "Chocolate", "Fruit", "Flag" };
		const int DecorationAmount = 3;

		public static void Build()
		{
			int touchpanel = LayerMask.NameToLayer("touchpanel");

			// Sound first: the "shop" dictionary is the first one the loader activates, before the music is asked for.
			Camera main = Play.Build.Camera("Main Camera", null, Vector3.zero, Vector3.forward, true);
			GameObject sounds = Play.Build.Object("Sounds", null, new Vector3(15, 0, 5));
			Play.Build.SoundDictionary("shop", sounds, Vector3.zero, "shop", "shop", shopSounds);
			foreach (string dictionary in effectDictionaries)
				Play.Build.SoundDictionary(dictionary, sounds, Vector3.zero, DataName(dictionary), dictionary, EffectNames());
			Play.Build.Add<DynamicSoundLoader>(sounds, ("referenceObject", main.transform));

			// The sights and the camera rig with what moves with the view.
			GameObject sightsRoot = Play.Build.Object("Sights");
			MakeIcecreamSight[] sights = new MakeIcecreamSight[5];
			for (int i = 0; i < sights.Length; i++)
				sights[i] = Play.Build.Object("Sight" + i, sightsRoot, new Vector3(i * SightSpacing, 0, 0)).AddComponent<MakeIcecreamSight>();

			GameObject rig = Play.Build.Object("CameraRig");
			Camera shopCamera = Play.Build.PoseCamera("ShopCamera", rig, Vector3.zero, Vector3.forward);
			Camera eatCamera = Play.Build.PoseCamera("EatCamera", rig, new Vector3(0, -0.3f, 2), new Vector3(0, -0.3f, 3));
			GameObject dragPlane = Play.Build.Object("DragPlane", rig, new Vector3(0, 0, 4.5f));
			Collider dragCollider = Play.Build.Box(dragPlane, new Vector3(40, 20, 0.05f));
			GameObject releasePanel = Play.Build.Object("ReleasePanel", rig, new Vector3(0, 0.8f, 4));
			Play.Build.Box(releasePanel, new Vector3(4, 6, 0.1f));
			releasePanel.AddComponent<IcecreamReleasePanel>();
			GameObject swipePanel = Play.Build.Object("SwipePanel", rig, new Vector3(0, 0, 6));
			Play.Build.Box(swipePanel, new Vector3(20, 12, 0.1f));
			CameraDragChecker dragChecker = swipePanel.AddComponent<CameraDragChecker>();
			Play.Build.Box(Play.Build.Object("SwipeLeft", swipePanel, new Vector3(-3, 2.8f, 0)), new Vector3(1, 1, 0.1f));
			Play.Build.Box(Play.Build.Object("SwipeRight", swipePanel, new Vector3(3, 2.8f, 0)), new Vector3(1, 1, 0.1f));
			GameObject burp = Play.Build.Object("BurpHelper", rig, new Vector3(0, 0, 7));
			for (int i = 0; i < 2; i++)
			{
				GameObject splash = Play.Build.Object("BurpSplash" + i, burp, new Vector3(i * 0.6f - 0.3f, 0, 0));
				splash.AddComponent<SpriteRenderer>();
				splash.AddComponent<BurpSplash>();
			}
			burp.AddComponent<BurpHelper>();

			// The ice-cream world: its camera (and the syrup camera), the ice cream's places, the lean check points and
			// a destroyer far below for what falls off.
			GameObject helper = Play.Build.Object("IcecreamHelper", null, icecreamWorld);
			Camera icecreamCamera = Play.Build.Camera("IcecreamCamera", helper, icecreamWorld, icecreamWorld + Vector3.forward);
			Camera syrupCamera = Play.Build.Camera("SyrupCamera", helper, icecreamWorld, icecreamWorld + Vector3.forward);
			Play.Build.Add<IcecreamHelper>(helper,
				("icecreamInScreenPosition", Play.Build.Object("IcecreamInScreen", helper, new Vector3(0, -1.6f, 4)).transform),
				("icecreamOffScreenPosition", Play.Build.Object("IcecreamOffScreen", helper, new Vector3(0, -6, 4)).transform),
				("icecreamCamera", icecreamCamera));
			Transform[] leanChecker =
			{
				Play.Build.Object("LeanCenter", helper, new Vector3(0, 0, 8)).transform,
				Play.Build.Object("LeanLeft", helper, new Vector3(-0.8f, 0, 8)).transform,
				Play.Build.Object("LeanRight", helper, new Vector3(0.8f, 0, 8)).transform
			};
			Destroyer(Play.Build.Object("IcecreamDestroyer", helper, new Vector3(0, -20, 4)), true);
			// Balls dropped outside the release panel fall in the shop.
			Destroyer(Play.Build.Object("ShopDestroyer", null, new Vector3(15, -8, 5)), false);

			// The ice cream: a root, kept across levels; the balls become its children.
			GameObject icecream = Play.Build.Object("Icecream", null, icecreamWorld + new Vector3(0, -6, 4));
			GameObject cone = Play.Build.Object("Cone", icecream);
			cone.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
			Play.Build.Add<IcecreamBall2DCollider>(cone, ("cone", true));
			GameObject coneEat = Play.Build.Object("ConeEat", icecream);
			coneEat.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
			Play.Build.Add<Icecream>(icecream, ("syrupParent", Play.Build.Object("Syrups", icecream).transform),
				("coneCollider", cone.GetComponent<Collider2D>()), ("coneEatCollider", coneEat.GetComponent<Collider2D>()));

			// The customer's way: its depth per animal type, the windows (one per sight), the cash register's window.
			GameObject way = Play.Build.Object("AnimalWayPoints", null, new Vector3(0, -1.5f, 8));
			GameObject entrance = Play.Build.Object("AnimalEntrance", way, new Vector3(-9, 0, 0));
			entrance.transform.LookAt(entrance.transform.position - Vector3.forward);
			Transform[] windows = new Transform[sights.Length];
			for (int i = 0; i < windows.Length; i++) windows[i] = Play.Build.Object("Window" + i, way, new Vector3(i * SightSpacing, 0, 0)).transform;
			GameObject eyeFollow = Play.Build.Object("EyeFollowPanel", null, new Vector3(15, 0, 3));
			Play.Build.Box(eyeFollow, new Vector3(80, 12, 0.1f));
			eyeFollow.layer = LayerMask.NameToLayer("raycastreceiver");
			Play.Build.Add<AnimalWayPointHelper>(way, ("zValues", new float[] { 8, 8, 8.5f, 9, 8.5f, 8 }),
				("animalInitPosition", entrance.transform), ("windowPositions", windows),
				("purchaseWindowPosition", Play.Build.Object("PurchaseWindow", way, new Vector3(-11, 0, 0)).transform),
				("nearPurchaseWindowPosition", Play.Build.Object("NearPurchaseWindow", way, new Vector3(-7, 0, 0)).transform),
				("animalLeavePosition", Play.Build.Object("AnimalExit", way, new Vector3(-22, 0, 0)).transform),
				("eyeFollowCollider", eyeFollow.GetComponent<Collider>()), ("leanChecker", leanChecker));

			// Containers, two at each of the first two sights.
			GameObject containerRoot = Play.Build.Object("Containers");
			IcecreamBall ballPrefab = ((GameObject)Resources.Load(Template + "ball")).GetComponent<IcecreamBall>();
			for (int i = 0; i < 4; i++)
			{
				int sight = i / 2;
				GameObject container = Play.Build.Object("IcecreamContainer" + i, containerRoot,
					new Vector3(sight * SightSpacing + (i % 2 == 0 ? -3.8f : 3.8f), -1.2f, 5));
				GameObject panel = Play.Build.Object("Container" + i, container);
				Play.Build.Box(panel, new Vector3(2, 1.5f, 0.5f));
				panel.layer = touchpanel;
				panel.AddComponent<UnityInputDetectorBehaviour>();
				panel.AddComponent<CameraDragBlock>();
				GameObject info = Play.Build.Object("InfoPanel", container, new Vector3(0, 1, 0));
				Play.Build.Add<IcecreamContainerInfoPanel>(info,
					("plusRenderer", Play.Build.Object("Plus", info).AddComponent<MeshRenderer>()),
					("hint", Play.Build.Object("Hint", info).AddComponent<ParticleSystem>()));
				GameObject models = Play.Build.Object("Models", container);
				GameObject[] fills = new GameObject[IcecreamSaveDataManager.MaxContainerBallCount];
				for (int j = 0; j < fills.Length; j++) fills[j] = Play.Build.Object("Fill" + (j + 1), models).AddComponent<MeshRenderer>().gameObject;
				Play.Build.Add<IcecreamAnimationHelper>(models, ("models", fills));
				Animation hint = container.AddComponent<Animation>();
				hint.AddClip(Play.Build.Clip("hint", 0.5f, false));
				Play.Build.Add<IcecreamContainer>(container, ("hintDelay", 3f), ("sightId", sight),
					("data", new IcecreamContainerData { containerId = i }), ("dragColliders", new List<Collider> { dragCollider }),
					("ballPrefab", ballPrefab), ("ballReleasePlane", releasePanel.transform), ("soundEffectName", EffectPrefix),
					("containerAnimation", hint));
			}
			IcecreamContainerManager containerManager = containerRoot.AddComponent<IcecreamContainerManager>();

			// Syrup bottles at sight 2 and sprinkle bottles at sight 3, each side of the release panel.
			GameObject syrupRoot = Play.Build.Object("SyrupBottles");
			SyrupMetaBall syrupPrefab = ((GameObject)Resources.Load(Template + "syrup")).GetComponent<SyrupMetaBall>();
			Color[][] syrupColors = { new[] { new Color(0.4f, 0.2f, 0.1f, 1), new Color(0.6f, 0.3f, 0.15f, 1) }, new[] { new Color(1, 0.4f, 0.6f, 1), new Color(1, 0.2f, 0.3f, 1) } };
			for (int i = 0; i < 2; i++)
			{
				GameObject bottle = Bottle("SyrupBottle" + i, syrupRoot, 2, i);
				SyrupEmitter emitter = Play.Build.Add<SyrupEmitter>(Play.Build.Object("Nozzle", bottle, new Vector3(0, 0.9f, 0)),
					("colors", syrupColors[i]), ("syrupPrefab", syrupPrefab), ("soundEffectName", EffectPrefix));
				Play.Build.Add<SyrupBottle>(bottle, ("shakeDelay", 1f + i * 0.3f), ("emitter", emitter));
			}
			SyrupBottleManager syrupManager = syrupRoot.AddComponent<SyrupBottleManager>();

			GameObject sprinkleRoot = Play.Build.Object("SprinkleBottles");
			SprinkleType[] sprinkleTypes = { SprinkleType.Chocolate1, SprinkleType.Chocolate2 };
			for (int i = 0; i < 2; i++)
			{
				GameObject bottle = Bottle("SprinkleBottle" + i, sprinkleRoot, 3, i);
				SprinkleEmitter emitter = Play.Build.Add<SprinkleEmitter>(Play.Build.Object("Nozzle", bottle, new Vector3(0, 0.9f, 0)),
					("type", sprinkleTypes[i]), ("soundEffectName", EffectPrefix), ("timeDuration", 0.1f), ("triggerSpeed", 1f));
				Play.Build.Add<SprinkleBottle>(bottle, ("shakeDelay", 1f + i * 0.3f), ("emitter", emitter));
			}
			SprinkleBottleManager sprinkleManager = sprinkleRoot.AddComponent<SprinkleBottleManager>();
			// Sprinkles go back under the pool when their ball goes; it is out of every camera's way, below the ice cream.
			Play.Build.Add<ObjectsPoolerScript>(Play.Build.Object("SprinklePool", null, icecreamWorld + new Vector3(0, -40, 4)),
				("pooledObject", Resources.Load(Template + "sprinkle")), ("willGrow", true));

			// Decoration boxes at sight 4; the decoration waiting in a box is the box's child.
			GameObject decorationRoot = Play.Build.Object("Decorations");
			IcecreamDecoration decorationPrefab = ((GameObject)Resources.Load(Template + "decoration")).GetComponent<IcecreamDecoration>();
			Type boxType = typeof(DecorationBox).GetNestedType("BoxType", BindingFlags.NonPublic);
			for (int i = 0; i < decorationTypes.Length; i++)
			{
				GameObject box = Play.Build.Object(decorationTypes[i] + "Box", decorationRoot,
					new Vector3(4 * SightSpacing + (i < 2 ? -3.8f : 3.8f), i % 2 == 0 ? 0.6f : -1.6f, 5));
				Play.Build.Object("Model", box).AddComponent<Animation>().AddClip(Play.Build.Clip("shake", 0.5f, false));
				Play.Build.Add<DecorationBox>(box, ("shakeDelay", 1f + i * 0.3f), ("sightId", 4), ("type", Enum.Parse(boxType, decorationTypes[i])),
					("decorationAmount", DecorationAmount), ("decorationPrefab", decorationPrefab),
					("decorationTran", Play.Build.Object("Slot", box, new Vector3(0, 0.5f, -0.2f)).transform), ("dragPlane", dragCollider),
					("soundEffectName", EffectPrefix), ("decorationParent", box.transform));
			}
			DecorationManager decorationManager = decorationRoot.AddComponent<DecorationManager>();

			Play.Build.Add<CameraDrag>(rig, ("dragPlane", dragPlane.transform), ("liftLimit", sights[0].transform),
				("rightLimit", sights[sights.Length - 1].transform), ("sights", sights), ("cameraMoveDetector", dragChecker),
				("pageHelperChecker", rig.transform), ("syrupCamera", syrupCamera));

			// The four scenes of the shop.
			Play.Build.Add<IcecreamScene>(Play.Build.Object("IcecreamScene"), ("startCamera", shopCamera),
				("sceneType", SceneType.IcecreamScene), ("containerManager", containerManager));
			GameObject make = Play.Build.Object("MakeIcecreamScene");
			GravityController gravity = make.AddComponent<GravityController>();
			Play.Build.Add<ShopDoneButtonHintHelper>(make, ("hintInterval", 5f));
			Play.Build.Add<MakeIcecreamScene>(make, ("startCamera", shopCamera), ("sceneType", SceneType.MakeIcecreamScene),
				("gravityController", gravity), ("containerManager", containerManager), ("syrupManager", syrupManager),
				("sprinkleManager", sprinkleManager), ("decorationManager", decorationManager));

			GameObject eat = Play.Build.Object("EatIcecreamScene");
			SpriteRenderer shadow = Play.Build.Object("Shadow", eat, new Vector3(0, -2, 6)).AddComponent<SpriteRenderer>();
			shadow.color = new Color(0, 0, 0, 0);
			GameObject confetti = Play.Build.Object("Confetti", eat);
			Confetti confettiScript = Play.Build.Add<Confetti>(confetti,
				("confettiPosition", Play.Build.Object("ConfettiPosition", confetti, new Vector3(0, 3, 5)).transform),
				("confettiPrefab", Resources.Load(Template + "confetti")));
			Play.Build.Add<EatIcecreamScene>(eat, ("startCamera", eatCamera), ("sceneType", SceneType.EatIcecreamScene),
				("shadows", new[] { shadow }), ("confetti", confettiScript));

			// The cash register, left of the first sight, with the customer's coins on the desk beside it.
			GameObject pay = Play.Build.Object("CashRegisterScene", null, new Vector3(-10, 0, 0));
			GameObject pile = Play.Build.Object("CashPile", pay, new Vector3(-1.5f, -1.8f, 4));
			Play.Build.Box(pile, new Vector3(1, 0.6f, 1)).enabled = false;
			pile.AddComponent<UnityInputDetectorBehaviour>();
			Play.Build.Add<Drag>(pile, ("autoStartAndStop", false));
			Play.Build.Add<Cashes>(pile, ("tenCoin", Resources.Load(Template + "tencoin")), ("fiveCoin", Resources.Load(Template + "fivecoin")),
				("twoCoin", Resources.Load(Template + "twocoin")), ("oneCoin", Resources.Load(Template + "onecoin")), ("colliderRadius", 0.3f),
				("wayPoint", Play.Build.Object("CashWayPoint", pay, new Vector3(-1.5f, -0.5f, 3.5f)).transform));
			GameObject register = Play.Build.Object("CashRegister", pay, new Vector3(1.5f, -1.5f, 4));
			Play.Build.Box(register, new Vector3(1.5f, 1, 1));
			register.layer = LayerMask.NameToLayer("raycastreceiver");
			Play.Build.Object("Price", register, new Vector3(0, 0.7f, 0)).AddComponent<TextMesh>();
			GameObject drawer = Play.Build.Object("Drawer", register, new Vector3(0, -0.4f, 0));
			Play.Build.Add<CashRegister>(register, ("drawer", drawer),
				("drawerOpenPosition", Play.Build.Object("DrawerOpen", register, new Vector3(0, -0.4f, -0.8f)).transform),
				("drawerClosePosition", Play.Build.Object("DrawerClosed", register, new Vector3(0, -0.4f, 0)).transform),
				("coinReleasePosition", Play.Build.Object("CoinRelease", register, new Vector3(0, -0.2f, -0.8f)).transform));
			Play.Build.Add<CashRegisterScene>(pay, ("startCamera", Play.Build.PoseCamera("RegisterCamera", pay, new Vector3(-10, 0, 0), new Vector3(-10, 0, 1))),
				("sceneType", SceneType.CashRegisterScene), ("cameraDrag", rig.GetComponent<CameraDrag>()));

			// Scenery: the sky that follows the balls' colours and showers sprinkles, background walkers, clouds,
			// trees and the wind.
			GameObject sky = Play.Build.Object("Sky", null, new Vector3(15, 8, 60));
			GameObject skyQuad = Play.Build.Object("SkyQuad", sky);
			skyQuad.AddComponent<MeshFilter>();
			Play.Build.Add<SkyQuad>(skyQuad, ("currentColor", new Color(0.55f, 0.8f, 1f, 1f)));
			Play.Build.Add<BackGroundSky>(skyQuad, ("backToNornalTime", 3f));
			foreach (SprinkleType type in sprinkleTypes)
			{
				GameObject shower = Play.Build.Object("SprinkleShower" + type, sky);
				shower.AddComponent<ParticleSystem>();
				Play.Build.Add<BackGroundSprinkleEmitter>(shower, ("type", type));
			}
			sky.AddComponent<IcecreamSkyController>();

			Generator("BackGroundAnimals", -1f, 30f, true, null);
			Generator("BackGroundTraffic", -1.5f, 40f, false, new[] { "BackGroundCar" });
			Transform cloudLeft = Play.Build.Object("CloudLeft", null, new Vector3(-30, 7, 50)).transform;
			Transform cloudRight = Play.Build.Object("CloudRight", null, new Vector3(70, 7, 50)).transform;
			for (int i = 0; i < 2; i++)
				Play.Build.Add<BackGroundCloud>(Play.Build.Object("Cloud" + i, null, new Vector3(i * 40, 7 - i, 50)),
					("leftLimit", cloudLeft), ("rightLimit", cloudRight), ("speed", 0.5f + i * 0.3f));
			for (int i = 0; i < 2; i++)
			{
				GameObject tree = Play.Build.Object("Tree" + i, null, new Vector3(-5 + i * 30, -1, 20));
				tree.AddComponent<Animation>().AddClip(Play.Build.Clip("idle", 2f, true));
				Play.Build.Add<BackGroundTree>(tree, ("speed", 0.8f + i * 0.4f));
			}
			Play.Build.Object("Grass", null, new Vector3(15, -2, 15)).AddComponent<WindController>();
		}

		/// <summary>The prefabs this level loads by path, and its own templates (balls, syrup, sprinkles, ...).</summary>
		public static void RegisterPrefabs()
		{
			Host.RegisterPrefab("soundsdata/shop", () => Play.Build.SoundData(Lengths(shopSounds)));
			foreach (string dictionary in effectDictionaries)
				Host.RegisterPrefab("soundsdata/" + DataName(dictionary), () => Play.Build.SoundData(Lengths(EffectNames())));
			foreach (AnimalType type in AnimalPrefab.Types)
			{
				AnimalType t = type;
				Host.RegisterPrefab("prefab/backgroundobject/BackGround" + t, () => BackGroundAnimal(t));
			}
			Host.RegisterPrefab("prefab/backgroundobject/BackGroundCar", () => Play.Build.Add<BackGroundObject>(Play.Build.Object("BackGroundCar"), ("speed", 3f)).gameObject);

			Host.RegisterPrefab(Template + "ball", BallPrefab);
			Host.RegisterPrefab(Template + "syrup", SyrupPrefab);
			Host.RegisterPrefab(Template + "sprinkle", SprinklePrefab);
			Host.RegisterPrefab(Template + "decoration", DecorationPrefab);
			Host.RegisterPrefab(Template + "confetti", () => Play.Build.Object("ConfettiBurst").AddComponent<ParticleSystem>().gameObject);
			foreach (CashType type in Enum.GetValues(typeof(CashType)))
			{
				CashType t = type;
				Host.RegisterPrefab(Template + t.ToString().ToLower(), () => CoinPrefab(t));
			}
		}

		// ---- level parts ----

		/// <summary>A bottle that is dragged by touch, with a model that shakes; its collider blocks camera swipes.</summary>
		static GameObject Bottle(string name, GameObject parent, int sight, int side)
		{
			GameObject bottle = Play.Build.Object(name, parent, new Vector3(sight * SightSpacing + (side == 0 ? -3.8f : 3.8f), -1, 5));
			Play.Build.Box(bottle, new Vector3(0.8f, 1.6f, 0.5f));
			bottle.layer = LayerMask.NameToLayer("touchpanel");
			bottle.AddComponent<UnityInputDetectorBehaviour>();
			bottle.AddComponent<CameraDragBlock>();
			bottle.AddComponent<Drag>();
			Play.Build.Object("Model", bottle).AddComponent<Animation>().AddClip(Play.Build.Clip("shake", 0.5f, false));
			return bottle;
		}

		/// <summary>The kitchen has effect dictionaries of the same names, so the shop's sound data has its own names.</summary>
		static string DataName(string dictionary) { return dictionary == "shop" ? dictionary : "shop" + dictionary; }

		static string[] EffectNames()
		{
			string[] names = new string[9];
			for (int i = 0; i < names.Length; i++) names[i] = EffectPrefix + (i + 1);
			return names;
		}

		/// <summary>A trigger below a world: 2D balls and syrup (and, in the ice-cream world, 3D decorations and sprinkles).</summary>
		static void Destroyer(GameObject go, bool inIcecreamWorld)
		{
			BoxCollider2D box2D = go.AddComponent<BoxCollider2D>();
			box2D.size = new Vector2(80, 2);
			box2D.isTrigger = true;
			go.AddComponent<ObjectDestroier2D>();
			if (!inIcecreamWorld) return;
			Play.Build.Box(go, new Vector3(80, 2, 80), null, true);
			go.AddComponent<ObjectDestroier>();
			go.AddComponent<RecyclePlane>();
		}

		/// <summary>Sends background objects walking between its two ends, behind the shop.</summary>
		static void Generator(string name, float y, float z, bool isAnimal, string[] prefabNames)
		{
			GameObject generator = Play.Build.Object(name, null, new Vector3(-25, y, z));
			Play.Build.Add<BackGroundObjectGenerator>(generator, ("isAnimal", isAnimal), ("prefabNames", prefabNames ?? new string[0]),
				("destination", Play.Build.Object(name + "End", null, new Vector3(65, y, z)).transform));
		}

		// ---- prefabs ----

		/// <summary>The shop's clip lengths: the music lasts a minute, every other sound half a second.</summary>
		static Dictionary<string, float> Lengths(string[] names)
		{
			Dictionary<string, float> lengths = new Dictionary<string, float>();
			foreach (string name in names) lengths[name] = name == "music" ? 60f : 0.5f;
			return lengths;
		}

		/// <summary>A background animal: walks with foot-step events and hums now and then.</summary>
		static GameObject BackGroundAnimal(AnimalType type)
		{
			GameObject animal = Play.Build.Object("BackGround" + type);
			Play.Build.Add<BackGroundObject>(animal, ("speed", 2f));
			Animation walk = animal.AddComponent<Animation>();
			AnimationClip clip = new AnimationClip("walk", 1f, true);
			clip.AddEvent(0.25f, "OnAnimationEvent", "OnLeftFootGrounded");
			clip.AddEvent(0.75f, "OnAnimationEvent", "OnRightFootGrounded");
			walk.AddClip(clip);
			walk.playAutomatically = true;
			Play.Build.Add<BackGroundSoundHelper>(animal, ("leftFootSound", Play.Build.Source("leftfoot", animal)),
				("rightFootSound", Play.Build.Source("rightfoot", animal)), ("humming", Play.Build.Source("humming", animal)));
			return animal;
		}

		/// <summary>
		/// The ball: its visual is the first renderer (the bounce moves it), a touch receiver (kept off the touchpanel
		/// layer until released, so a growing ball does not cover its own container), one 2D trigger that meets the
		/// cone and the other balls, the block collider that takes the eating touch, and the syrup trigger.
		/// </summary>
		static GameObject BallPrefab()
		{
			GameObject ball = Play.Build.Object("IcecreamBall");
			ball.AddComponent<Rigidbody2D>().isKinematic = true;
			Renderer visual = Play.Build.Object("BallVisual", ball).AddComponent<MeshRenderer>();
			GameObject bounce = Play.Build.Object("BounceHelper", ball);
			Play.Build.Object("Splash", bounce).AddComponent<ParticleSystem>();
			bounce.AddComponent<IcecreamBounceHelper>();

			GameObject touch = Play.Build.Object("BallTouch", ball);
			touch.layer = LayerMask.NameToLayer("icecreamball");
			Play.Build.Sphere(touch, 0.3f, true);
			touch.AddComponent<UnityInputDetectorBehaviour>();
			touch.AddComponent<CameraDragBlock>();
			touch.AddComponent<IcecreamBallTouchReceiver>();

			GameObject collider2D = Play.Build.Object("Ball2D", ball);
			CircleCollider2D circle = collider2D.AddComponent<CircleCollider2D>();
			circle.radius = 0.3f;
			circle.isTrigger = true;
			collider2D.AddComponent<IcecreamBall2DCollider>();
			GameObject block = Play.Build.Object("BallBlock", ball);
			Play.Build.Sphere(block, 0.3f);
			GameObject syrup = Play.Build.Object("BallSyrup", ball);
			CircleCollider2D syrupCollider = syrup.AddComponent<CircleCollider2D>();
			syrupCollider.radius = 0.35f;
			syrupCollider.isTrigger = true;

			ball.AddComponent<Drag>();
			Play.Build.Add<IcecreamPhysicsHelper>(ball, ("bounceHelper", bounce.GetComponent<IcecreamBounceHelper>()), ("maxDegree", 0.2f),
				("maxDegreeSpeed", 5f));
			LayerMask mask = (1 << LayerMask.NameToLayer("touchpanel")) | (1 << LayerMask.NameToLayer("releasepanel"));
			Play.Build.Add<IcecreamBall>(ball, ("blockCollider", block.GetComponent<Collider>()), ("syrupCollider", syrupCollider),
				("mask", mask), ("ballRenderer", visual), ("eyeFollowObject", Play.Build.Object("EyeFollow", ball).transform));
			return ball;
		}

		static GameObject SyrupPrefab()
		{
			GameObject syrup = Play.Build.Object("Syrup");
			syrup.AddComponent<Rigidbody2D>();
			CircleCollider2D circle = syrup.AddComponent<CircleCollider2D>();
			circle.radius = 0.1f;
			circle.isTrigger = true;
			syrup.AddComponent<SyrupMetaBall>();
			Play.Build.Object("Drop", syrup).AddComponent<SpriteRenderer>();
			return syrup;
		}

		static GameObject SprinklePrefab()
		{
			GameObject sprinkle = Play.Build.Object("Sprinkle");
			sprinkle.AddComponent<Rigidbody>();
			Play.Build.Box(sprinkle, new Vector3(0.1f, 0.1f, 0.1f), null, true);
			sprinkle.AddComponent<Sprinkle>();
			GameObject pic = Play.Build.Object("Pic", sprinkle);
			pic.AddComponent<MeshRenderer>();
			List<string> names = new List<string>();
			foreach (SprinkleType type in Enum.GetValues(typeof(SprinkleType)))
				for (int i = 1; i <= 3; i++) names.Add("sprinkle" + type.ToString().ToLower() + i);
			Play.Build.Add<tk2dSprite>(pic, ("spriteNames", names.ToArray()));
			return sprinkle;
		}

		static GameObject DecorationPrefab()
		{
			GameObject decoration = Play.Build.Object("Decoration");
			decoration.layer = LayerMask.NameToLayer("touchpanel");
			Play.Build.Box(decoration, new Vector3(0.6f, 0.6f, 0.2f));
			Rigidbody body = decoration.AddComponent<Rigidbody>();
			body.isKinematic = true;
			body.useGravity = false;
			decoration.AddComponent<UnityInputDetectorBehaviour>();
			decoration.AddComponent<CameraDragBlock>();
			Play.Build.Add<Drag>(decoration, ("colliders", new List<Collider> { null }));
			decoration.AddComponent<IcecreamDecoration>();
			GameObject pic = Play.Build.Object("Pic", decoration);
			pic.AddComponent<MeshRenderer>();
			List<string> names = new List<string>();
			foreach (string type in decorationTypes)
				for (int i = 1; i <= DecorationAmount; i++) names.Add(type.ToLower() + i);
			Play.Build.Add<tk2dSprite>(pic, ("spriteNames", names.ToArray()));
			return decoration;
		}

		static GameObject CoinPrefab(CashType type)
		{
			GameObject coin = Play.Build.Object(type.ToString());
			coin.AddComponent<Rigidbody>();
			Play.Build.Box(coin, new Vector3(0.3f, 0.05f, 0.3f));
			Play.Build.Add<CashCoin>(coin, ("cashType", type));
			return coin;
		}
	}
}
