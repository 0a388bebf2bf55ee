// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour, Transform):
// a plain in-process version with Unity's rules for creation, Awake/OnEnable, destruction at the end of the frame,
// Instantiate as a deep copy and the "destroyed object equals null" comparison. Not the real engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		/// <summary>Marked for destruction at the end of this frame.</summary>
		internal bool pendingDestroy;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value ?? ""; }
		}

		internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Destroys at the end of the frame; a GameObject takes its components and children with it.</summary>
		public static void Destroy(Object obj)
		{
			if (IsNull(obj) || obj.pendingDestroy) return;
			obj.pendingDestroy = true;
			Host.pendingDestroys.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			Host.DestroyNow(obj);
		}

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, position, rotation);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		/// <summary>The first active, enabled object of the type (components, interfaces included, or GameObjects).</summary>
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.SceneObjectsSnapshot())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) found.Add(c);
			}
			Array typed = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
			for (int i = 0; i < found.Count; i++) typed.SetValue(found[i], i);
			return (Object[])typed;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool keepOnLoad;
		/// <summary>Prefab assets are built by the host and never take part in the frame loop.</summary>
		internal bool isAsset;
		string objectTag = "Untagged";
		Transform objectTransform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			isAsset = Host.buildingAsset > 0;
			objectTransform = new Transform();
			objectTransform.gameObject = this;
			components.Add(objectTransform);
			if (!isAsset) Host.sceneObjects.Add(this);
		}

		public Transform transform { get { return objectTransform; } }
		public int layer { get; set; }

		public string tag
		{
			get { return objectTag; }
			set { objectTag = value; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelf) return false;
				Transform p = objectTransform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			bool isActive = activeInHierarchy;
			if (!wasActive && isActive) Host.Activate(this);
			else if (wasActive && !isActive) Host.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Host hook: adds a component of a type known only at run time.</summary>
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Serialization.FillDefaults(c);
			c.OnAdded();
			Host.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>() { return (T)(object)objectTransform.FindInChildren(typeof(T)); }

		public T[] GetComponentsInChildren<T>()
		{
			List<T> list = new List<T>();
			objectTransform.CollectInChildren(list, true);
			return list.ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Host.SceneObjectsSnapshot())
				if (go.activeInHierarchy && go.objectTag == tag) return go;
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>Calls the named method on every script of this object that has it (private ones too).</summary>
		internal void SendMessage(string methodName, object value = null, bool hasValue = false)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed)
					mb.CallMessage(methodName, value, hasValue);
		}
	}

	public class Component : Object
	{
		internal GameObject attachedGameObject;
		internal bool awoken;

		public GameObject gameObject
		{
			get { return attachedGameObject; }
			internal set { attachedGameObject = value; }
		}

		public Transform transform { get { return attachedGameObject.transform; } }

		public override string name
		{
			get { return attachedGameObject.name; }
			set { attachedGameObject.name = value; }
		}

		/// <summary>Called right after the component is added, before Awake; built-in components set up here.</summary>
		internal virtual void OnAdded() { }

		public T GetComponent<T>() { return attachedGameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return attachedGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return attachedGameObject.GetComponentsInChildren<T>(); }

		/// <summary>The nearest T on this object or its parents: the body a collider belongs to.</summary>
		internal T InSelfOrParents<T>() where T : Component
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return null;
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		/// <summary>
		/// Instantiate copies an engine component's fields (those not marked [NonSerialized]), then calls this
		/// for what a plain copy does not get right.
		/// </summary>
		internal virtual void CopyFrom(Component source) { }

		/// <summary>Hosts the engine-side parts of a component: advanced once a frame while the object is active.</summary>
		internal virtual void EngineUpdate(float deltaTime) { }
		internal virtual bool HasEngineUpdate { get { return false; } }
	}

	public class Behaviour : Component
	{
		internal bool enabledState = true;

		public bool enabled
		{
			get { return enabledState; }
			set
			{
				if (enabledState == value) return;
				enabledState = value;
				if (this is MonoBehaviour mb && awoken && gameObject.activeInHierarchy)
					mb.CallMessage(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Transform : Component
	{
		internal Vector3 localPos = Vector3.zero;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value.Normalized(); } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = (parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value).Normalized(); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		internal Vector3 lossyScale
		{
			get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}

		/// <summary>Keeps the world position, rotation and scale, as Unity's parent setter does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (value == parentTransform) return;
				// A transform cannot go under itself or its own children: the parent stays as it was.
				for (Transform t = value; t != null; t = t.parentTransform)
					if (t == this) return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				bool wasActive = gameObject.activeInHierarchy;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				bool isActive = gameObject.activeInHierarchy;
				if (!wasActive && isActive) Host.Activate(gameObject);
				else if (wasActive && !isActive) Host.Deactivate(gameObject);
			}
		}

		/// <summary>Sets the parent without keeping the world pose or waking anything (used while cloning).</summary>
		internal void SetParentRaw(Transform p)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
		}

		static float Div(float a, float b) { return Math.Abs(b) < 1e-9f ? a : a / b; }

		internal Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentTransform != null) t = t.parentTransform;
				return t;
			}
		}

		/// <summary>Host hook.</summary>
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localRot * Vector3.Scale(localScl, p) + localPos;
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRot) * (inParent - localPos);
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(dir, Vector3.up);
		}

		/// <summary>Euler angles in local space, as Unity's default Space.Self.</summary>
		public void Rotate(Vector3 eulerAngles) { localRotation = localRot * Quaternion.Euler(eulerAngles); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

		/// <summary>Host hook: the direct child with this name, or null.</summary>
		public Transform Find(string childName)
		{
			foreach (Transform c in children)
				if (c.gameObject.name == childName) return c;
			return null;
		}

		/// <summary>Unity's GetComponentInChildren looks on active objects only.</summary>
		internal Component FindInChildren(Type type)
		{
			if (!gameObject.activeInHierarchy) return null;
			Component own = gameObject.GetComponent(type);
			if (own != null) return own;
			foreach (Transform c in children)
			{
				Component found = c.FindInChildren(type);
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>Unity's GetComponentsInChildren skips inactive objects by default.</summary>
		internal void CollectInChildren<T>(List<T> list, bool activeOnly)
		{
			if (activeOnly && !gameObject.activeInHierarchy) return;
			foreach (Component c in gameObject.components)
				if (!c.destroyed && c is T t) list.Add(t);
			foreach (Transform child in children) child.CollectInChildren(list, activeOnly);
		}
	}

	/// <summary>
	/// Emulates Unity's serializer for the fields that Unity would save: public fields and [SerializeField] ones
	/// that are not static, const, readonly or [NonSerialized].
	/// </summary>
	static class Serialization
	{
		static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

		internal static FieldInfo[] SerializedFields(Type type)
		{
			if (cache.TryGetValue(type, out FieldInfo[] fields)) return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!IsSerializableType(f.FieldType)) continue;
					list.Add(f);
				}
			}
			fields = list.ToArray();
			cache[type] = fields;
			return fields;
		}

		internal static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
			if (t.Namespace == "UnityEngine" || t.Namespace == "UnityEngine.Events") return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;
		}

		/// <summary>As after loading a scene: serialized strings, arrays, lists and plain classes are never null.</summary>
		internal static void FillDefaults(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			foreach (FieldInfo f in SerializedFields(c.GetType()))
				if (f.GetValue(c) == null) f.SetValue(c, DefaultFor(f.FieldType, 0));
		}

		static object DefaultFor(Type t, int depth)
		{
			if (t == typeof(string)) return "";
			if (typeof(Object).IsAssignableFrom(t) || depth > 6) return null;
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsValueType) return null;
			object o = Activator.CreateInstance(t, true);
			foreach (FieldInfo f in SerializedFields(t))
				if (f.GetValue(o) == null) f.SetValue(o, DefaultFor(f.FieldType, depth + 1));
			return o;
		}
	}
}
