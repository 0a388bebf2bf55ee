// Helpers for the level and prefab builders: objects, components with their serialized fields set by name, and
// the plain engine parts (cameras, colliders, sound sources and dictionaries, clips).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Play
{
	public static class Build
	{
		public static GameObject Object(string name, GameObject parent = null, Vector3? localPosition = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.localPosition = localPosition ?? Vector3.zero;
			return go;
		}

		/// <summary>Adds a component and sets its fields or properties by name (private and inherited ones too).</summary>
		public static T Add<T>(GameObject go, params (string name, object value)[] fields) where T : Component
		{
			T c = go.AddComponent<T>();
			foreach ((string name, object value) in fields) Set(c, name, value);
			return c;
		}

		public static void Set(object target, string name, object value)
		{
			MemberInfo member = Member(target, name);
			if (member is FieldInfo field) field.SetValue(target, value);
			else ((PropertyInfo)member).SetValue(target, value);
		}

		public static T Get<T>(object target, string name)
		{
			MemberInfo member = Member(target, name);
			return (T)(member is FieldInfo field ? field.GetValue(target) : ((PropertyInfo)member).GetValue(target));
		}

		/// <summary>The field, or else the property, of that name on the target's class or the nearest base class.</summary>
		static MemberInfo Member(object target, string name)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				MemberInfo member = (MemberInfo)t.GetField(name, flags) ?? t.GetProperty(name, flags);
				if (member != null) return member;
			}
			throw new ArgumentException(target.GetType().Name + " has no field " + name);
		}

		/// <summary>A camera at a position looking at a point; the main one is tagged "MainCamera".</summary>
		public static Camera Camera(string name, GameObject parent, Vector3 position, Vector3 lookAt, bool main = false)
		{
			GameObject go = Object(name, parent);
			go.transform.position = position;
			go.transform.LookAt(lookAt);
			if (main) go.tag = "MainCamera";
			return go.AddComponent<Camera>();
		}

		/// <summary>A camera that only gives a pose: TargetCamera untags and disables it.</summary>
		public static Camera PoseCamera(string name, GameObject parent, Vector3 position, Vector3 lookAt)
		{
			Camera camera = Camera(name, parent, position, lookAt);
			camera.gameObject.AddComponent<TargetCamera>();
			return camera;
		}

		public static BoxCollider Box(GameObject go, Vector3 size, Vector3? center = null, bool trigger = false)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = size;
			box.center = center ?? Vector3.zero;
			box.isTrigger = trigger;
			return box;
		}

		public static SphereCollider Sphere(GameObject go, float radius, bool trigger = false)
		{
			SphereCollider sphere = go.AddComponent<SphereCollider>();
			sphere.radius = radius;
			sphere.isTrigger = trigger;
			return sphere;
		}

		/// <summary>
		/// A sound dictionary: a source per sound, each with a volume control (the "music" source follows the music
		/// volume), whose clips come from the soundsdata/dataName prefab when a DynamicSoundLoader reaches it. No source
		/// loops before the game plays it, so a clip arriving does not start it before the game's fade-in.
		/// </summary>
		public static GameObject SoundDictionary(string name, GameObject parent, Vector3 localPosition, string dataName, string dictionaryName,
			IEnumerable<string> sounds)
		{
			GameObject go = Object(name, parent, localPosition);
			foreach (string sound in sounds)
			{
				GameObject source = Object(sound, go);
				source.AddComponent<AudioSource>();
				Add<AudioVolumeControl>(source, ("isMusic", sound == "music"));
			}
			Add<SoundDictionaryContainer>(go, ("dataName", dataName), ("dictionaryName", dictionaryName));
			return go;
		}

		/// <summary>A source that has its clip already: half a second of the same name.</summary>
		public static AudioSource Source(string name, GameObject parent)
		{
			AudioSource source = Object(name, parent).AddComponent<AudioSource>();
			source.clip = new AudioClip(name, 0.5f);
			return source;
		}

		/// <summary>A soundsdata prefab: a SoundHolder with a clip of each name and length (seconds).</summary>
		public static GameObject SoundData(Dictionary<string, float> lengths)
		{
			Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
			foreach (KeyValuePair<string, float> sound in lengths) clips[sound.Key] = new AudioClip(sound.Key, sound.Value);
			GameObject data = Object("SoundData");
			data.AddComponent<SoundHolder>().ResetSounds(clips);
			return data;
		}

		/// <summary>A legacy animation clip with events at the given times (seconds, method name).</summary>
		public static AnimationClip Clip(string name, float length, bool loop, params (float time, string function)[] events)
		{
			AnimationClip clip = new AnimationClip(name, length, loop);
			foreach ((float time, string function) in events) clip.AddEvent(time, function);
			return clip;
		}
	}
}
