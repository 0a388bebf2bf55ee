// Stand-in for the Unity engine's player services (Application, Resources, Time, Input, Screen, Debug, WWW,
// AsyncOperation, TextAsset and the script attributes). Time and input are the simulated ones that the host sets.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static int loadedLevelIndex = -1;

		public static int loadedLevel { get { return loadedLevelIndex; } }
		public static bool isLoadingLevel { get { return Host.IsLoadingLevel; } }

		/// <summary>The folder that holds Resources/, as the editor's Assets folder does.</summary>
		public static string dataPath { get { return Path.GetDirectoryName(Path.GetFullPath(Host.resourcesFolder).TrimEnd('/', '\\')); } }

		/// <summary>Set by the host: where the save file and baked textures go.</summary>
		public static string persistentDataPath { get; set; } = Path.Combine(Environment.CurrentDirectory, "play-data");

		public static int targetFrameRate { get; set; }

		/// <summary>Host hook: set when the game asks to quit; the host ends its loop.</summary>
		public static bool quitRequested { get; set; }

		public static void LoadLevel(string name) { Host.QueueLevelLoad(name, false, null); }
		public static void LoadLevelAdditive(string name) { Host.QueueLevelLoad(name, true, null); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Host.QueueLevelLoad(name, false, op);
			return op;
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Host.QueueLevelLoad(name, true, op);
			return op;
		}

		public static void Quit()
		{
			quitRequested = true;
			Debug.Log("Application.Quit");
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, TextAsset> textAssets = new Dictionary<string, TextAsset>();
		static readonly string[] textExtensions = { ".xml", ".txt", ".bytes", ".json", ".csv" };

		/// <summary>A prefab or asset that the host registered for the path, else a text asset from the Resources folder, else null.</summary>
		public static Object Load(string path)
		{
			Object asset = Host.LoadAsset(path);
			if (asset != null) return asset;
			if (textAssets.TryGetValue(path, out TextAsset cached)) return cached;
			foreach (string ext in textExtensions)
			{
				string file = Path.Combine(Host.resourcesFolder, path + ext);
				if (!File.Exists(file)) continue;
				TextAsset text = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
				textAssets[path] = text;
				return text;
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
	}

	public class TextAsset : Object
	{
		readonly string content;
		internal TextAsset(string text) { content = text; }
		public string text { get { return content; } }
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get { return time; } }
		public static int frameCount { get { return Host.frameCount; } }

		internal static void Advance(float dt)
		{
			deltaTime = dt;
			time += dt;
		}
	}

	public enum KeyCode
	{
		Escape = 27,
		T = 116
	}

	/// <summary>Mouse, keys and tilt as the host sets them; presses and releases count in the next frame.</summary>
	public static class Input
	{
		static bool button, buttonLastFrame, buttonDown, buttonUp;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysLastFrame = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static bool multiTouchEnabled { get; set; }

		/// <summary>Host hook: presses or lifts the left mouse button (one finger).</summary>
		public static void SetMouseButton(bool pressed) { button = pressed; }

		/// <summary>Host hook: presses or lifts a key.</summary>
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed) keys.Add(key);
			else keys.Remove(key);
		}

		internal static void BeginFrame()
		{
			buttonDown = button && !buttonLastFrame;
			buttonUp = !button && buttonLastFrame;
			buttonLastFrame = button;
			keysUp.Clear();
			foreach (KeyCode k in keysLastFrame)
				if (!keys.Contains(k)) keysUp.Add(k);
			keysLastFrame.Clear();
			keysLastFrame.UnionWith(keys);
		}

		public static bool GetMouseButton(int button) { return button == 0 && Input.button; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public static class Debug
	{
		public static void Log(object message) { Host.log(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Host.log("Error: " + (message == null ? "Null" : message.ToString())); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void Break() { }
	}

	public sealed class WWW
	{
		/// <summary>Percent-encodes as Unity 4 does: letters and digits stay, a space becomes '+', the rest is %xx of its UTF-8 bytes.</summary>
		public static string EscapeURL(string s)
		{
			if (s == null) return null;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')) sb.Append(c);
				else if (c == ' ') sb.Append('+');
				else sb.Append('%').Append(b.ToString("x2"));
			}
			return sb.ToString();
		}

		public static string UnEscapeURL(string s)
		{
			if (s == null) return null;
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
