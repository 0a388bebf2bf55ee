// Part of the Unity engine stand-in: Object.Instantiate as a deep copy of an object tree. Scripts get their
// serialized fields copied (Unity's rule), engine components their state; references into the copied tree
// point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Copies a GameObject tree in two passes. CopyTree first makes every object, its transform and
	/// blank components, recording each original in map; then each component's fields are copied,
	/// with references looked up in map so they point at the copies. Waking is held between
	/// BeginBuild and EndBuild, so Awake runs on the copies once every field is set and before
	/// Instantiate returns. Host.buildingAsset is set to 0 for the copy and restored afterwards,
	/// even if copying throws.
	/// </summary>
	internal sealed class Cloner
	{
		readonly Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Cloner cloner = new Cloner();
			int asset = Host.buildingAsset;
			Host.buildingAsset = 0;
			Host.BeginBuild();
			GameObject copy;
			try
			{
				copy = cloner.CopyTree(source, null);
				copy.name = source.name + "(Clone)";
				copy.transform.localPos = position ?? source.transform.position;
				copy.transform.localRot = rotation ?? source.transform.rotation;
				foreach (KeyValuePair<Object, Object> pair in cloner.map)
					if (pair.Key is Component from) cloner.CopyComponent(from, (Component)pair.Value);
			}
			finally
			{
				Host.buildingAsset = asset;
				Host.EndBuild();
			}
			return cloner.map[original];
		}

		GameObject CopyTree(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.activeSelf = source.activeSelf;
			copy.layer = source.layer;
			copy.tag = source.tag;
			if (parent != null)
			{
				copy.transform.SetParentRaw(parent);
				copy.transform.localPos = source.transform.localPos;
				copy.transform.localRot = source.transform.localRot;
			}
			copy.transform.localScl = source.transform.localScl;
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, copy.transform);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			return copy;
		}

		void CopyComponent(Component from, Component to)
		{
			if (from is Transform) return;
			if (from is Behaviour fb) ((Behaviour)to).enabledState = fb.enabledState;
			if (from is MonoBehaviour)
			{
				foreach (FieldInfo f in Serialization.SerializedFields(from.GetType()))
					f.SetValue(to, CopyValue(f.GetValue(from), 0));
			}
			else
			{
				CopyAllFields(from, to);
				to.CopyFrom(from);
			}
			to.OnAdded();
			Host.ComponentAdded(to);
		}

		/// <summary>Copies an engine component's own fields (not those of Behaviour and Component), mapping references.</summary>
		void CopyAllFields(Component from, Component to)
		{
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized) f.SetValue(to, CopyValue(f.GetValue(from), 0));
		}

		Object Map(Object o)
		{
			if ((object)o != null && map.TryGetValue(o, out Object copy)) return copy;
			return o;
		}

		object CopyValue(object value, int depth)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			if (value is Object o) return Map(o);
			if (value.GetType().IsValueType) return value;
			if (depth > 8 || value is Delegate) return value;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), depth + 1), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, depth + 1));
				return copy;
			}
			if (value is IDictionary dictionary && value.GetType().IsGenericType)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
				foreach (DictionaryEntry e in dictionary) copy[CopyValue(e.Key, depth + 1)] = CopyValue(e.Value, depth + 1);
				return copy;
			}
			Type t = value.GetType();
			if (!Serialization.IsSerializableType(t)) return value;
			// Unity's serializer makes a class without a parameterless constructor without calling one.
			object clone = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized) f.SetValue(clone, CopyValue(f.GetValue(value), depth + 1));
			return clone;
		}
	}
}
