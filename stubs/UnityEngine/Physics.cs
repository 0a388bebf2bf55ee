// Stand-in for the Unity engine's physics: raycasts against box and sphere colliders, layers by name, bodies that
// fall under gravity and take forces, and trigger/collision enter messages when colliders start to overlap
// (3D and 2D). Only 2D bodies are stopped by solid colliders: they are pushed out of the overlap, with no bounce,
// friction or rotation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		int mask;

		/// <summary>The engine's built-in layers, then the game's own from 8 on.</summary>
		static readonly string[] names =
		{
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"touchpanel", "releasepanel", "raycastreceiver", "icecreamball"
		};

		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int m) { return new LayerMask { mask = m }; }
	}

	public struct RaycastHit
	{
		internal Collider hitCollider;
		internal Vector3 hitPoint;
		internal float hitDistance;

		public Collider collider { get { return hitCollider; } }
		public Vector3 point { get { return hitPoint; } }
		/// <summary>
		/// Always the collider's transform here, while Unity gives the transform of the attached
		/// Rigidbody when there is one.
		/// </summary>
		public Transform transform { get { return hitCollider == null ? null : hitCollider.transform; } }
		public float distance { get { return hitDistance; } }
	}

	public class Collider : Component
	{
		internal bool enabledState = true;
		public bool enabled { get { return enabledState; } set { enabledState = value; } }
		public bool isTrigger { get; set; }

		public Rigidbody attachedRigidbody { get { return InSelfOrParents<Rigidbody>(); } }

		internal bool Active { get { return !destroyed && enabledState && gameObject.activeInHierarchy; } }
		internal virtual bool Raycast(Ray ray, float maxDistance, out float distance) { distance = 0; return false; }
		internal virtual void WorldBounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override bool Raycast(Ray ray, float maxDistance, out float distance)
		{
			distance = 0;
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
			float tmin = 0, tmax = maxDistance;
			for (int axis = 0; axis < 3; axis++)
			{
				float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
				float da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
				float mn = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
				float mx = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
				if (Math.Abs(da) < 1e-9f)
				{
					if (oa < mn || oa > mx) return false;
					continue;
				}
				float t1 = (mn - oa) / da, t2 = (mx - oa) / da;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			// tmin starts at 0, so a ray whose origin is inside the box hits it at distance 0,
			// while Unity's raycasts do not detect a collider that contains the ray origin.
			distance = tmin;
			return true;
		}

		internal override void WorldBounds(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 w = transform.TransformPoint(corner);
				min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
				max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
			}
		}
	}

	/// <summary>Host-side collider type (the game names only Collider): a sphere in world space.</summary>
	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }

		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		internal override bool Raycast(Ray ray, float maxDistance, out float distance)
		{
			distance = 0;
			Vector3 m = ray.origin - WorldCenter;
			float r = WorldRadius;
			float b = Vector3.Dot(m, ray.direction), c = m.sqrMagnitude - r * r;
			if (c > 0 && b > 0) return false;
			float disc = b * b - c;
			if (disc < 0) return false;
			float t = -b - (float)Math.Sqrt(disc);
			// As with the box, an origin inside the sphere counts as a hit at distance 0, unlike
			// Unity.
			if (t < 0) t = 0;
			if (t > maxDistance) return false;
			distance = t;
			return true;
		}

		internal override void WorldBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 r = Vector3.one * WorldRadius;
			min = WorldCenter - r;
			max = WorldCenter + r;
		}
	}

	/// <summary>A body of unit mass.</summary>
	public class Rigidbody : Component
	{
		internal Vector3 force, angularVelocity;
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;

		public void AddForce(Vector3 force) { this.force += force; }
		/// <summary>
		/// Torque goes straight into angular velocity, scaled by 0.02, with no inertia tensor,
		/// while in Unity the change depends on the body's inertia.
		/// </summary>
		public void AddTorque(Vector3 torque) { angularVelocity += torque * 0.02f; }
		/// <summary>
		/// Empty here, while in Unity it wakes a sleeping body.
		/// </summary>
		public void WakeUp() { }

		internal void Integrate(float dt)
		{
			if (isKinematic)
			{
				force = Vector3.zero;
				return;
			}
			Vector3 v = velocity + force * dt;
			if (useGravity) v += Physics.gravity * dt;
			force = Vector3.zero;
			velocity = v;
			transform.position += v * dt;
			// Angular velocity is never damped here, while a Unity Rigidbody has an angular drag
			// of 0.05 by default.
			if (angularVelocity.sqrMagnitude > 0)
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	public sealed class Collision
	{
		internal Collider other;
		public Collider collider { get { return other; } }
	}

	public static class Physics
	{
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

		static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
			return hits.Length > 0;
		}

		/// <summary>Every enabled collider on the mask's layers that the ray meets, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in AllColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.Raycast(ray, maxDistance, out float d))
					hits.Add(new RaycastHit { hitCollider = c, hitDistance = d, hitPoint = ray.GetPoint(d) });
			}
			// Sorted nearest first here, while Unity leaves the order of RaycastAll results
			// undefined.
			hits.Sort((a, b) => a.hitDistance.CompareTo(b.hitDistance));
			return hits.ToArray();
		}

		internal static List<Collider> AllColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Host.sceneObjects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is Collider col && col.Active) list.Add(col);
			}
			return list;
		}

		/// <summary>Moves the bodies, then sends the enter messages for pairs that started to overlap.</summary>
		internal static void Step(float dt)
		{
			foreach (GameObject go in Host.sceneObjects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (c is Rigidbody rb && !rb.destroyed) rb.Integrate(dt);
					else if (c is Rigidbody2D rb2 && !rb2.destroyed) rb2.Integrate(dt);
				}
			}
			Overlaps3D();
			Physics2D.Overlaps();
		}

		static void Overlaps3D()
		{
			List<Collider> all = AllColliders();
			Vector3[] min = new Vector3[all.Count], max = new Vector3[all.Count];
			Rigidbody[] bodies = new Rigidbody[all.Count];
			for (int i = 0; i < all.Count; i++)
			{
				all[i].WorldBounds(out min[i], out max[i]);
				bodies[i] = all[i].attachedRigidbody;
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (bodies[i] == null && bodies[j] == null) continue;
					if (bodies[i] != null && bodies[i] == bodies[j]) continue;
					// Boxes are tested by their world-aligned bounds, so a rotated box reports
					// overlaps anywhere in its bounding box, and only two spheres get an exact
					// test, while Unity tests the real shapes.
					if (!Overlap(min[i], max[i], min[j], max[j])) continue;
					if (a is SphereCollider sa && b is SphereCollider sb && Vector3.Distance(sa.WorldCenter, sb.WorldCenter) > sa.WorldRadius + sb.WorldRadius) continue;
					now.Add((a, b));
					if (!contacts.Contains((a, b))) entered.Add((a, b));
				}
			}
			contacts.Clear();
			contacts.UnionWith(now);
			// Only enter messages are sent for 3D pairs, while Unity also sends Stay and Exit
			// messages.
			foreach ((Collider a, Collider b) in entered)
			{
				if (a.destroyed || b.destroyed) continue;
				if (a.isTrigger || b.isTrigger)
				{
					a.gameObject.SendMessage("OnTriggerEnter", b, true);
					b.gameObject.SendMessage("OnTriggerEnter", a, true);
				}
				else
				{
					a.gameObject.SendMessage("OnCollisionEnter", new Collision { other = b }, true);
					b.gameObject.SendMessage("OnCollisionEnter", new Collision { other = a }, true);
				}
			}
		}

		internal static bool Overlap(Vector3 minA, Vector3 maxA, Vector3 minB, Vector3 maxB)
		{
			return minA.x <= maxB.x && maxA.x >= minB.x && minA.y <= maxB.y && maxA.y >= minB.y && minA.z <= maxB.z && maxA.z >= minB.z;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }

		public Rigidbody2D attachedRigidbody { get { return InSelfOrParents<Rigidbody2D>(); } }

		internal bool Active { get { return !destroyed && enabledState && gameObject.activeInHierarchy; } }
		internal virtual void WorldBounds(out Vector2 min, out Vector2 max) { min = max = transform.position; }
	}

	/// <summary>Host-side 2D collider: a box in the XY plane.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;

		/// <summary>
		/// Uses position and scale only, so the box ignores rotation and has no offset, while
		/// Unity's BoxCollider2D turns with its transform and has an offset.
		/// </summary>
		internal override void WorldBounds(out Vector2 min, out Vector2 max)
		{
			Vector3 s = transform.lossyScale;
			Vector2 half = new Vector2(Math.Abs(size.x * s.x) * 0.5f, Math.Abs(size.y * s.y) * 0.5f);
			Vector2 c = transform.position;
			min = c - half;
			max = c + half;
		}
	}

	/// <summary>Host-side 2D collider: a circle in the XY plane.</summary>
	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		/// <summary>
		/// The centre is the transform's position, while Unity's CircleCollider2D adds an offset.
		/// </summary>
		internal Vector2 WorldCenter { get { return transform.position; } }

		internal float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			}
		}

		internal override void WorldBounds(out Vector2 min, out Vector2 max)
		{
			Vector2 r = Vector2.one * WorldRadius;
			min = WorldCenter - r;
			max = WorldCenter + r;
		}
	}

	public class Rigidbody2D : Component
	{
		internal Vector2 force;
		public Vector2 velocity { get; set; }
		public bool isKinematic { get; set; }
		public float drag { get; set; }
		public float gravityScale { get; set; } = 1f;
		public float mass { get; set; } = 1f;

		public void AddForce(Vector2 force) { this.force += force; }

		internal void Integrate(float dt)
		{
			if (isKinematic)
			{
				force = Vector2.zero;
				return;
			}
			Vector2 v = velocity + force / mass * dt + Physics2D.gravity * gravityScale * dt;
			v = v * (1f / (1f + drag * dt));
			force = Vector2.zero;
			velocity = v;
			transform.position += (Vector3)(v * dt);
		}
	}

	public sealed class Collision2D
	{
		internal Rigidbody2D otherBody;
		public Rigidbody2D rigidbody { get { return otherBody; } }
	}

	public static class Physics2D
	{
		public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

		/// <summary>Kept in a list, so messages go out in the same order on every run.</summary>
		static List<(Collider2D, Collider2D)> contacts = new List<(Collider2D, Collider2D)>();

		internal static void Overlaps()
		{
			List<Collider2D> all = new List<Collider2D>();
			foreach (GameObject go in Host.sceneObjects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is Collider2D col && col.Active) all.Add(col);
			}
			Vector2[] min = new Vector2[all.Count], max = new Vector2[all.Count];
			Rigidbody2D[] bodies = new Rigidbody2D[all.Count];
			for (int i = 0; i < all.Count; i++)
			{
				all[i].WorldBounds(out min[i], out max[i]);
				bodies[i] = all[i].attachedRigidbody;
			}
			List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					if (bodies[i] == null && bodies[j] == null) continue;
					if (bodies[i] != null && bodies[i] == bodies[j]) continue;
					if (min[i].x > max[j].x || max[i].x < min[j].x || min[i].y > max[j].y || max[i].y < min[j].y) continue;
					if (all[i] is CircleCollider2D ca && all[j] is CircleCollider2D cb && Vector2.Distance(ca.WorldCenter, cb.WorldCenter) > ca.WorldRadius + cb.WorldRadius) continue;
					now.Add((all[i], all[j]));
				}
			}
			HashSet<(Collider2D, Collider2D)> before = new HashSet<(Collider2D, Collider2D)>(contacts), after = new HashSet<(Collider2D, Collider2D)>(now);
			foreach ((Collider2D a, Collider2D b) in now)
			{
				if (before.Contains((a, b)) || a.destroyed || b.destroyed) continue;
				if (a.isTrigger || b.isTrigger)
				{
					a.gameObject.SendMessage("OnTriggerEnter2D", b, true);
					b.gameObject.SendMessage("OnTriggerEnter2D", a, true);
				}
				else
				{
					a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { otherBody = b.attachedRigidbody }, true);
					b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { otherBody = a.attachedRigidbody }, true);
				}
			}
			// Exit messages go out only for pairs with a trigger, while Unity also sends
			// OnCollisionExit2D and the Stay messages, which this stub never sends.
			foreach ((Collider2D a, Collider2D b) in contacts)
			{
				if (after.Contains((a, b)) || !(a.isTrigger || b.isTrigger)) continue;
				if (!a.destroyed && a.Active && !b.destroyed) a.gameObject.SendMessage("OnTriggerExit2D", b, true);
				if (!b.destroyed && b.Active && !a.destroyed) b.gameObject.SendMessage("OnTriggerExit2D", a, true);
			}
			contacts = now;
			foreach ((Collider2D a, Collider2D b) in now)
				if (a.Active && b.Active && !a.isTrigger && !b.isTrigger) Separate(a, b);
		}

		static Rigidbody2D Dynamic(Collider2D c)
		{
			Rigidbody2D body = c.attachedRigidbody;
			return body != null && !body.isKinematic ? body : null;
		}

		/// <summary>
		/// Moves the dynamic bodies (half each when both are) out of the overlap by the shortest way and removes the
		/// part of their velocity that points into the contact. Bounds are read again, as an earlier pair may have
		/// moved a body already.
		/// </summary>
		static void Separate(Collider2D a, Collider2D b)
		{
			Rigidbody2D bodyA = Dynamic(a), bodyB = Dynamic(b);
			if (bodyA == null && bodyB == null) return;
			Vector2 normal;
			float depth;
			if (a is CircleCollider2D ca && b is CircleCollider2D cb)
			{
				Vector2 d = ca.WorldCenter - cb.WorldCenter;
				float distance = d.magnitude;
				normal = distance > 0 ? d / distance : new Vector2(0, 1);
				depth = ca.WorldRadius + cb.WorldRadius - distance;
			}
			else
			{
				a.WorldBounds(out Vector2 minA, out Vector2 maxA);
				b.WorldBounds(out Vector2 minB, out Vector2 maxB);
				float dx = Math.Min(maxA.x - minB.x, maxB.x - minA.x), dy = Math.Min(maxA.y - minB.y, maxB.y - minA.y);
				if (dx < dy) { normal = new Vector2(minA.x + maxA.x < minB.x + maxB.x ? -1 : 1, 0); depth = dx; }
				else { normal = new Vector2(0, minA.y + maxA.y < minB.y + maxB.y ? -1 : 1); depth = dy; }
			}
			if (depth <= 0) return;
			if (bodyA != null && bodyB != null) depth *= 0.5f;
			Push(bodyA, normal, depth);
			Push(bodyB, -normal, depth);
		}

		static void Push(Rigidbody2D body, Vector2 normal, float depth)
		{
			if (body == null) return;
			body.transform.position += (Vector3)(normal * depth);
			float into = body.velocity.x * normal.x + body.velocity.y * normal.y;
			if (into < 0) body.velocity -= normal * into;
		}
	}
}
