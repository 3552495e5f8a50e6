// Stand-in for the Unity engine's physics, kept plain: rigidbodies with gravity, velocity and
// AddForce; sphere and axis-aligned box colliders; trigger and collision messages when two start to
// overlap; raycasts; CharacterController.Move.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Rigidbodies fall under gravity and accumulated force, then sphere colliders on rigidbodies
	/// are pushed out of other colliders. Enter messages go out once per new touching or
	/// overlapping pair. Raycasts and CharacterController.Move run against the same list of live
	/// colliders.
	/// </summary>
	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedBelow = 4 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true, freezeRotation;
		internal Vector3 force;
		public void AddForce(Vector3 f) { force = force + f; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		internal Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) if (t.rigidbody != null) return t.rigidbody; return null; }
		}
		internal virtual Vector3 worldCenter { get { return transform.position; } }
		internal virtual Vector3 half { get { return Vector3.zero; } }
		internal virtual float radius_ { get { return 0; } }

		/// <summary>The point of this collider nearest to p.</summary>
		internal virtual Vector3 Closest(Vector3 p)
		{
			Vector3 c = worldCenter, h = half;
			return new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
		}
		internal virtual bool Contains(Vector3 p) { return Vector3.Distance(Closest(p), p) < 1e-4f; }

		internal bool Overlaps(Collider o)
		{
			if (o.radius_ > 0) return Vector3.Distance(Closest(o.worldCenter), o.worldCenter) <= o.radius_;
			if (radius_ > 0) return o.Overlaps(this);
			Vector3 a = worldCenter, b = o.worldCenter, ha = half, hb = o.half;
			return Math.Abs(a.x - b.x) <= ha.x + hb.x && Math.Abs(a.y - b.y) <= ha.y + hb.y && Math.Abs(a.z - b.z) <= ha.z + hb.z;
		}

		/// <summary>Distance along the ray to this collider, or -1.</summary>
		internal virtual float Ray(Vector3 o, Vector3 d)
		{
			Vector3 c = worldCenter, h = half;
			float tmin = 0, tmax = float.MaxValue;
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dd[i]) < 1e-8) { if (oo[i] < lo[i] || oo[i] > hi[i]) return -1; continue; }
				float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			return tmin <= tmax ? tmin : -1;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
		internal override Vector3 worldCenter { get { return transform.position + center; } }
		internal override Vector3 half { get { return size * 0.5f; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float radius_ { get { return radius; } }
		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 d = p - worldCenter;
			return d.magnitude <= radius ? p : worldCenter + d.normalized * radius;
		}
		internal override float Ray(Vector3 o, Vector3 d)
		{
			Vector3 m = o - worldCenter;
			float b = Vector3.Dot(m, d), c = Vector3.Dot(m, m) - radius * radius, disc = b * b - c;
			if (disc < 0) return -1;
			float t = -b - (float)Math.Sqrt(disc);
			return t >= 0 ? t : -1;
		}
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2;
		internal override Vector3 half { get { return new Vector3(radius, height / 2, radius); } }

		public CollisionFlags Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			CollisionFlags flags = CollisionFlags.None;
			// Unlike Unity, whose controller sweeps, stops at obstacles and follows the layer
			// collision settings, this stub moves by the whole motion at once. It then pushes out
			// only vertically, so a side overlap is flagged but left in place.
			foreach (Collider o in Physics.Colliders().Where(o => o != this && !o.isTrigger && Overlaps(o)))
			{
				Vector3 c = worldCenter, oc = o.worldCenter, h = half, oh = o.half;
				float up = oc.y + oh.y - (c.y - h.y), down = c.y + h.y - (oc.y - oh.y);
				if (up <= down && up < h.y) { transform.position = transform.position + new Vector3(0, up, 0); flags |= CollisionFlags.CollidedBelow; }
				else if (down < h.y) { transform.position = transform.position - new Vector3(0, down, 0); flags |= CollisionFlags.Above; }
				else flags |= CollisionFlags.Sides;
			}
			return flags;
		}
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static HashSet<Tuple<Collider, Collider>> triggered = new HashSet<Tuple<Collider, Collider>>();

		static HashSet<int> ignored = new HashSet<int>();
		public static void IgnoreLayerCollision(int layer1, int layer2) { ignored.Add(layer1 * 32 + layer2); ignored.Add(layer2 * 32 + layer1); }
		static bool Ignored(Collider a, Collider b) { return ignored.Contains(a.gameObject.layer * 32 + b.gameObject.layer); }

		internal static List<Collider> Colliders() { return Engine.Live().SelectMany(g => g.components).OfType<Collider>().Where(c => !c.destroyed).ToList(); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			// Triggers are always skipped here, while Unity's raycasts hit triggers by default.
			foreach (Collider c in Colliders().Where(c => !c.isTrigger && !c.Contains(origin)))
			{
				float t = c.Ray(origin, d);
				if (t >= 0 && t < hit.distance) hit = new RaycastHit { distance = t, point = origin + d * t, collider = c };
			}
			return hit.collider != null;
		}

		internal static void Reset() { touching.Clear(); triggered.Clear(); ignored.Clear(); }

		internal static void Step()
		{
			float dt = Time.deltaTime;
			List<Collider> all = Colliders();
			foreach (Rigidbody rb in Engine.Live().Select(g => g.rigidbody).Where(r => r != null))
			{
				rb.velocity = rb.velocity + (rb.useGravity ? gravity * dt : Vector3.zero) + rb.force * (dt / rb.mass);
				rb.force = Vector3.zero;
				rb.transform.position = rb.transform.position + rb.velocity * dt;
			}
			HashSet<Tuple<Collider, Collider>> nowTouching = new HashSet<Tuple<Collider, Collider>>(), nowTriggered = new HashSet<Tuple<Collider, Collider>>();
			// Only sphere colliders with a rigidbody produce contacts in this stub; Unity also
			// collides boxes and other shapes that carry rigidbodies.
			foreach (SphereCollider s in all.OfType<SphereCollider>())
			{
				Rigidbody rb = s.attachedRigidbody;
				if (rb == null) continue;
				foreach (Collider o in all)
				{
					if (o == s || o.attachedRigidbody == rb || Ignored(s, o)) continue;
					if (s.isTrigger || o.isTrigger)
					{
						if (s.Overlaps(o)) nowTriggered.Add(Tuple.Create((Collider)s, o));
						continue;
					}
					Vector3 p = o.Closest(s.worldCenter), n = s.worldCenter - p;
					float dist = n.magnitude;
					if (dist > s.radius + 0.01f) continue;
					n = dist > 1e-5f ? n / dist : Vector3.up;
					Rigidbody orb = o.attachedRigidbody;
					Vector3 rel = rb.velocity - (orb != null ? orb.velocity : Vector3.zero);
					if (dist < s.radius) rb.transform.position = rb.transform.position + n * (s.radius - dist);
					float vn = Vector3.Dot(rel, n);
					if (vn < 0) rb.velocity = rb.velocity - n * vn;
					Vector3 vt = rb.velocity - n * Vector3.Dot(rb.velocity, n);
					rb.velocity = rb.velocity - vt * Math.Min(1, 0.5f * dt);
					Tuple<Collider, Collider> key = Tuple.Create((Collider)s, o);
					nowTouching.Add(key);
					if (!touching.Contains(key))
					{
						rb.gameObject.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = rel, collider = o });
						o.gameObject.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = rel, collider = s });
					}
				}
			}
			// OnCollisionExit goes only to the sphere's object, and no Stay messages or
			// OnTriggerExit are ever sent, unlike Unity, which sends all of these to both sides.
			foreach (Tuple<Collider, Collider> gone in touching.Where(t => !nowTouching.Contains(t) && !t.Item1.destroyed))
				gone.Item1.attachedRigidbody?.gameObject.SendMessage("OnCollisionExit", new Collision { collider = gone.Item2 });
			touching = nowTouching;
			foreach (Tuple<Collider, Collider> t in nowTriggered.Where(t => !triggered.Contains(t)))
			{
				if (t.Item1.destroyed || t.Item2.destroyed) continue;
				t.Item2.gameObject.SendMessage("OnTriggerEnter", t.Item1);
				t.Item1.gameObject.SendMessage("OnTriggerEnter", t.Item2);
			}
			triggered = nowTriggered;
		}
	}
}
