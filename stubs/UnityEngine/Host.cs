// Host hooks of the Unity engine stand-in: what the Unity player does around the game's scripts. The host
// (play/, tests/) registers level and prefab builders, loads the first level and drives the frame loop with Step.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Component> engineComponents = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static readonly List<Action<float>> systems = new List<Action<float>>();
		internal static int buildingAsset;
		static int deferAwake;

		static readonly List<string> levelNames = new List<string>();
		static readonly Dictionary<string, Action> levelBuilders = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<Object>> assetBuilders = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly List<LevelLoad> levelLoads = new List<LevelLoad>();

		sealed class LevelLoad
		{
			internal string name;
			internal bool additive;
			internal AsyncOperation operation;
			internal int frame;
		}

		public static int frameCount { get; private set; }

		/// <summary>Exceptions thrown by the game's scripts; each is also written to the log, as Unity's console shows them.</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		/// <summary>Where Debug.Log output goes; standard output unless the host changes it.</summary>
		public static Action<string> log = Console.WriteLine;

		/// <summary>Raised after a level is built, with its name and whether it was added to the current one.</summary>
		public static event Action<string, bool> LevelLoaded;

		/// <summary>The folder that Resources.Load reads text assets from.</summary>
		public static string resourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>Registers a level; the order of registration is the build order.</summary>
		public static void RegisterLevel(string name, Action build)
		{
			if (!levelBuilders.ContainsKey(name)) levelNames.Add(name);
			levelBuilders[name] = build;
		}

		/// <summary>Registers a prefab that Resources.Load gives for this path; it is built once, when first loaded.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> build) { assetBuilders[path] = build; }

		/// <summary>Registers another asset (a texture, a clip) that Resources.Load gives for this path; built once.</summary>
		public static void RegisterAsset(string path, Func<Object> build) { assetBuilders[path] = build; }

		internal static int LevelIndex(string name) { return levelNames.IndexOf(name); }

		internal static Object LoadAsset(string path)
		{
			if (assets.TryGetValue(path, out Object asset) && !Object.IsNull(asset)) return asset;
			if (!assetBuilders.TryGetValue(path, out Func<Object> build)) return null;
			buildingAsset++;
			try { asset = build(); }
			finally { buildingAsset--; }
			assets[path] = asset;
			return asset;
		}

		/// <summary>Loads a level at once, as the player does with the first level.</summary>
		public static void LoadFirstLevel(string name)
		{
			Load(new LevelLoad { name = name });
		}

		internal static void QueueLevelLoad(string name, bool additive, AsyncOperation operation)
		{
			if (!levelBuilders.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				if (operation != null) operation.isDone = true;
				return;
			}
			levelLoads.Add(new LevelLoad { name = name, additive = additive, operation = operation, frame = frameCount + (operation != null ? 1 : 0) });
		}

		internal static bool IsLoadingLevel { get { return levelLoads.Count > 0; } }

		static void Load(LevelLoad load)
		{
			if (!load.additive)
			{
				foreach (GameObject go in sceneObjects.ToArray())
					if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
				Application.loadedLevelIndex = LevelIndex(load.name);
			}
			BeginBuild();
			try { levelBuilders[load.name](); }
			catch (Exception e) { ReportException(e); }
			finally { EndBuild(); }
			if (load.operation != null)
			{
				load.operation.progress = 1f;
				load.operation.isDone = true;
			}
			LevelLoaded?.Invoke(load.name, load.additive);
		}

		/// <summary>Components added between BeginBuild and EndBuild wake together at the end, once their fields are set.</summary>
		internal static void BeginBuild() { deferAwake++; }

		internal static void EndBuild()
		{
			if (--deferAwake > 0) return;
			while (pendingAwake.Count > 0)
			{
				Component[] batch = pendingAwake.ToArray();
				pendingAwake.Clear();
				foreach (Component c in batch)
					if (!c.destroyed && !c.awoken && c.gameObject.activeInHierarchy) Wake(c);
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (c.gameObject.isAsset) return;
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			if (c.HasEngineUpdate) engineComponents.Add(c);
			if (deferAwake > 0) pendingAwake.Add(c);
			else if (c.gameObject.activeInHierarchy) Wake(c);
		}

		static void Wake(Component c)
		{
			c.awoken = true;
			if (c is MonoBehaviour mb)
			{
				mb.CallMessage("Awake");
				if (!mb.destroyed && mb.enabledState && mb.gameObject.activeInHierarchy) mb.CallMessage("OnEnable");
			}
		}

		internal static void Activate(GameObject go)
		{
			if (go.isAsset) return;
			foreach (Component c in go.GetComponentsInChildren<Component>())
			{
				if (c.destroyed) continue;
				if (!c.awoken)
				{
					if (deferAwake > 0) pendingAwake.Add(c);
					else Wake(c);
				}
				else if (c is MonoBehaviour mb && mb.enabledState) mb.CallMessage("OnEnable");
			}
		}

		/// <summary>Deactivation stops the scripts' coroutines, as in Unity.</summary>
		internal static void Deactivate(GameObject go)
		{
			if (go.isAsset) return;
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			go.transform.CollectInChildren(list, false);
			foreach (MonoBehaviour mb in list)
			{
				if (!mb.awoken || mb.destroyed) continue;
				mb.StopAllCoroutines();
				if (mb.enabledState) mb.CallMessage("OnDisable");
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is GameObject go)
			{
				bool active = go.activeInHierarchy;
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c, active);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
			}
			else if (obj is Transform t)
			{
				DestroyNow(t.gameObject);
			}
			else if (obj is Component c)
			{
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb)
			{
				mb.StopAllCoroutines();
				mb.CancelInvoke();
				if (mb.awoken)
				{
					if (active && mb.enabledState) mb.CallMessage("OnDisable");
					mb.CallMessage("OnDestroy");
				}
			}
			c.destroyed = true;
		}

		/// <summary>Registers an engine-side system (tweens) that runs once a frame after the scripts' Update.</summary>
		internal static void AddSystem(Action<float> update) { systems.Add(update); }

		internal static IEnumerable<GameObject> SceneObjectsSnapshot()
		{
			foreach (GameObject go in sceneObjects.ToArray())
				if (!go.destroyed) yield return go;
		}

		internal static void ReportException(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			exceptions.Add(e);
			log(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.enabledState && mb.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// One frame: Start for new scripts, physics, Update, due invokes and coroutines, tweens, animation, sound
		/// and particles, LateUpdate, then the destroys and level loads asked for during the frame.
		/// </summary>
		public static void Step(float deltaTime)
		{
			frameCount++;
			Time.Advance(deltaTime);
			Input.BeginFrame();

			RunStarts();
			Physics.Step(deltaTime);
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (Runs(mb) && !mb.started) { mb.started = true; mb.CallMessage("Start"); }
				if (Runs(mb)) mb.CallMessage("Update");
			}
			RunInvokes();
			foreach (Coroutine c in coroutines.ToArray())
				if (c.Ready() && !c.owner.destroyed) c.Advance();
			foreach (Action<float> system in systems.ToArray())
			{
				try { system(deltaTime); }
				catch (Exception e) { ReportException(e); }
			}
			foreach (Component c in engineComponents.ToArray())
			{
				if (c.destroyed || !c.gameObject.activeInHierarchy) continue;
				try { c.EngineUpdate(deltaTime); }
				catch (Exception e) { ReportException(e); }
			}
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Runs(mb) && mb.started) mb.CallMessage("LateUpdate");

			DestroyPending();
			foreach (LevelLoad load in levelLoads.ToArray())
			{
				if (load.frame > frameCount) continue;
				levelLoads.Remove(load);
				Load(load);
			}
			// Objects destroyed in the Awake of a level just built go before any of its scripts start, as in Unity.
			DestroyPending();
			sceneObjects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			engineComponents.RemoveAll(c => c.destroyed);
			coroutines.RemoveAll(c => c.done);
		}

		static void DestroyPending()
		{
			while (pendingDestroys.Count > 0)
			{
				Object[] batch = pendingDestroys.ToArray();
				pendingDestroys.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
				{
					if (!Runs(mb) || mb.started) continue;
					mb.started = true;
					any = true;
					mb.CallMessage("Start");
				}
			}
		}

		static void RunInvokes()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.destroyed || mb.invokes.Count == 0) continue;
				foreach (MonoBehaviour.PendingInvoke i in mb.invokes.ToArray())
				{
					if (i.frame >= frameCount || i.time > Time.time || mb.destroyed) continue;
					mb.invokes.Remove(i);
					mb.CallMessage(i.methodName);
				}
			}
		}
	}
}
