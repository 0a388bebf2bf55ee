// Simulated touches and keys: finds an object by name, presses the screen point where it shows, and runs frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Play
{
	public static class Player
	{
		public const float FrameTime = 1f / 60f;
		public static bool quit;

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Game.Frame();
		}

		public static void Wait(float seconds) { Frames(Math.Max(1, (int)Math.Ceiling(seconds / FrameTime))); }

		public static void Press(string name)
		{
			Input.mousePosition = ScreenPointOf(name);
			Input.SetMouseButton(true);
			Frames(1);
		}

		public static void Move(string name)
		{
			Input.mousePosition = ScreenPointOf(name);
			Frames(1);
		}

		public static void Release()
		{
			Input.SetMouseButton(false);
			Frames(1);
		}

		public static void Tap(string name)
		{
			Press(name);
			Release();
		}

		/// <summary>Presses the first object, moves the finger to the second over a few frames, and lifts it.</summary>
		public static void Drag(string from, string to) { Drag(ScreenPointOf(from), ScreenPointOf(to)); }

		/// <summary>The same between two screen points.</summary>
		public static void Drag(Vector3 a, Vector3 b)
		{
			Input.mousePosition = a;
			Input.SetMouseButton(true);
			Frames(1);
			const int steps = 10;
			for (int i = 1; i <= steps; i++)
			{
				Input.mousePosition = Vector3.Lerp(a, b, i / (float)steps);
				Frames(1);
			}
			Release();
		}

		public static void Key(KeyCode key)
		{
			Input.SetKey(key, true);
			Frames(1);
			Input.SetKey(key, false);
			Frames(1);
		}

		/// <summary>Runs one typed command; false when it is not understood.</summary>
		public static bool Run(string line)
		{
			string[] parts = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return true;
			try
			{
				switch (parts[0])
				{
					case "tap" when parts.Length == 2: Tap(parts[1]); return true;
					case "press" when parts.Length == 2: Press(parts[1]); return true;
					case "move" when parts.Length == 2: Move(parts[1]); return true;
					case "release": Release(); return true;
					case "drag" when parts.Length == 3: Drag(parts[1], parts[2]); return true;
					case "wait" when parts.Length == 2 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds): Wait(seconds); return true;
					case "key" when parts.Length == 2 && parts[1] == "escape": Key(KeyCode.Escape); return true;
					case "quit": quit = true; return true;
				}
			}
			catch (ArgumentException e)
			{
				Console.WriteLine(e.Message);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The active object of that name (or "Parent/Child" path) with an enabled collider, last created first, and the
		/// screen point of its collider's centre through the first on-screen camera whose nearest hit there is that
		/// collider (colliders without a UnityInputDetectorBehaviour are looked through, as the game sets it).
		/// </summary>
		public static Vector3 ScreenPointOf(string name)
		{
			Collider target = Find(name);
			if (target == null) throw new ArgumentException("no object to touch: " + name);
			Vector3 center = target is BoxCollider box ? target.transform.TransformPoint(box.center)
				: target is SphereCollider sphere ? target.transform.TransformPoint(sphere.center) : target.transform.position;
			foreach (Camera camera in Cameras())
			{
				Vector3 p = camera.WorldToScreenPoint(center);
				if (camera.targetTexture != null || p.z <= 0 || p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height) continue;
				foreach (RaycastHit hit in Physics.RaycastAll(camera.ScreenPointToRay(p), Mathf.Infinity, ~0))
				{
					if (hit.collider == target) return new Vector3(p.x, p.y, 0);
					if (hit.collider.GetComponent<UnityInputDetectorBehaviour>() != null) break;
				}
			}
			throw new ArgumentException("not on screen: " + name);
		}

		static IEnumerable<Camera> Cameras()
		{
			Camera main = Camera.main;
			if (main != null) yield return main;
			foreach (Camera c in Camera.allCameras)
				if (c != main) yield return c;
		}

		public static Collider Find(string name)
		{
			string[] path = name.Split('/');
			Collider found = null;
			foreach (Collider c in UnityEngine.Object.FindObjectsOfType(typeof(Collider)))
			{
				if (!c.enabled || !Matches(c.transform, path)) continue;
				found = c;
			}
			return found;
		}

		static bool Matches(Transform t, string[] path)
		{
			for (int i = path.Length - 1; i >= 0; i--)
			{
				if (t == null || t.gameObject.name != path[i]) return false;
				t = t.parent;
			}
			return true;
		}
	}
}
