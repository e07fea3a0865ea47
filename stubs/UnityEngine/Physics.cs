// Engine stand-in (not the engine): plain physics. Colliders are world bounds (boxes, spheres; capsules and
// character controllers as boxes); trigger contacts send OnTriggerEnter/Exit each frame; rays hit the bounds
// (a collider the ray starts inside is not hit).
// The level's floor stands at y = 0, as no level geometry is loaded.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool isEnabled = true;
		public bool isTrigger;
		public bool enabled
		{
			get { return isEnabled; }
			set { if (isEnabled != value) { isEnabled = value; if (!value) Physics.Forget(this); } }
		}
		public Bounds bounds { get { return WorldBounds(); } }
		internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }
		internal bool IsSphere(out Vector3 center, out float radius)
		{
			center = Vector3.zero; radius = 0;
			if (!(this is SphereCollider s)) return false;
			Vector3 scale = transform.lossyScale;
			center = transform.TransformPoint(s.center);
			radius = s.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
			return true;
		}
		public Vector3 ClosestPoint(Vector3 position)
		{
			if (IsSphere(out Vector3 c, out float r))
			{
				Vector3 d = position - c;
				return d.magnitude <= r ? position : c + d.normalized * r;
			}
			return WorldBounds().ClosestPoint(position);
		}
		protected Bounds BoxBounds(Vector3 center, Vector3 size)
		{
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 p = transform.TransformPoint(corner);
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Bounds WorldBounds() { return BoxBounds(center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Bounds WorldBounds()
		{
			IsSphere(out Vector3 c, out float r);
			return new Bounds(c, Vector3.one * (r * 2));
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		internal override Bounds WorldBounds() { return BoxBounds(center, new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2)); }
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : CapsuleCollider
	{
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		public CharacterController() { height = 2f; radius = 0.5f; center = new Vector3(0, 1, 0); }
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0f;
			if (isGrounded) p.y = 0f;
			velocity = Time.deltaTime > 0 ? (p - transform.position) / Time.deltaTime : Vector3.zero;
			transform.position = p;
			return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
		}
		/// <summary>
		/// Unity's SimpleMove ignores the y of speed and applies gravity; here speed.y is kept and
		/// a fixed 0.1 downward step is added on each call.
		/// </summary>
		public bool SimpleMove(Vector3 speed) { Move(speed * Time.deltaTime + Vector3.down * 0.1f); return isGrounded; }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public bool freezeRotation;
		public Vector3 velocity;
		/// <summary>
		/// The force is added straight to velocity, with no mass or time step, and nothing moves
		/// the body by velocity or gravity; Unity's default force mode scales by mass and the
		/// physics step.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Intersects(Bounds other)
		{
			return min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y && min.z <= other.max.z && max.z >= other.min.z;
		}
		public bool Contains(Vector3 p) { return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z; }
		public Vector3 ClosestPoint(Vector3 p)
		{
			return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		Vector3 dir;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
		public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
		public Vector3 GetPoint(float distance) { return origin + dir * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		/// <summary>
		/// Always the collider's own transform; in Unity it is the transform of the hit collider's
		/// rigidbody when there is one.
		/// </summary>
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		/// <summary>
		/// Only a Rigidbody on the collider's own object is found, where Unity gives the attached
		/// rigidbody, which may sit on a parent.
		/// </summary>
		public Rigidbody rigidbody { get { return collider != null ? collider.GetComponent<Rigidbody>() : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<Collider> Live()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in StandIn.LiveObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is Collider col && !col.destroyed && col.enabled) list.Add(col);
			return list;
		}

		internal static bool Overlap(Collider a, Collider b)
		{
			bool sa = a.IsSphere(out Vector3 ca, out float ra), sb = b.IsSphere(out Vector3 cb, out float rb);
			if (sa && sb) return Vector3.Distance(ca, cb) <= ra + rb;
			if (sa) return Vector3.Distance(b.WorldBounds().ClosestPoint(ca), ca) <= ra;
			if (sb) return Vector3.Distance(a.WorldBounds().ClosestPoint(cb), cb) <= rb;
			return a.WorldBounds().Intersects(b.WorldBounds());
		}

		internal static void Forget(Collider c) { contacts.RemoveWhere(p => ReferenceEquals(p.Item1, c) || ReferenceEquals(p.Item2, c)); }

		internal static void UpdateContacts()
		{
			List<Collider> live = Live();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					// Any overlapping pair with a trigger counts, with no rigidbody needed as
					// Unity requires, and no OnTriggerStay is ever sent.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b)) now.Add((a, b));
				}
			foreach ((Collider a, Collider b) in now)
				if (!contacts.Contains((a, b))) { contacts.Add((a, b)); Send(a, b, "OnTriggerEnter"); }
			foreach ((Collider a, Collider b) in new List<(Collider, Collider)>(contacts))
			{
				if (now.Contains((a, b))) continue;
				contacts.Remove((a, b));
				if (a && b && a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) Send(a, b, "OnTriggerExit");
			}
		}

		static void Send(Collider a, Collider b, string message)
		{
			foreach (Component c in a.gameObject.components.ToArray())
				if (c is MonoBehaviour m && a && b) StandIn.CallWith(m, message, b);
			foreach (Component c in b.gameObject.components.ToArray())
				if (c is MonoBehaviour m && a && b) StandIn.CallWith(m, message, a);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Live())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t;
				if (c.IsSphere(out Vector3 center, out float r)) t = HitSphere(origin, d, center, r);
				else t = HitBox(origin, d, c.WorldBounds());
				if (t < 0 || t > best) continue;
				best = t;
				// The normal is just the reversed ray direction, not the surface normal Unity
				// reports.
				hitInfo = new RaycastHit { collider = c, point = origin + d * t, distance = t, normal = -d };
			}
			return hitInfo.collider != null;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return Raycast(origin, direction, out RaycastHit hit, maxDistance); }

		static float HitSphere(Vector3 o, Vector3 d, Vector3 c, float r)
		{
			Vector3 m = o - c;
			float b = Vector3.Dot(m, d), cc = Vector3.Dot(m, m) - r * r;
			if (cc <= 0) return -1;
			float disc = b * b - cc;
			if (b > 0 || disc < 0) return -1;
			return -b - Mathf.Sqrt(disc);
		}

		static float HitBox(Vector3 o, Vector3 d, Bounds box)
		{
			if (box.Contains(o)) return -1;
			float tmin = 0, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-8f) { if (o[i] < box.min[i] || o[i] > box.max[i]) return -1; continue; }
				float t1 = (box.min[i] - o[i]) / d[i], t2 = (box.max[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				tmin = Mathf.Max(tmin, t1); tmax = Mathf.Min(tmax, t2);
				if (tmin > tmax) return -1;
			}
			return tmin;
		}
	}
}
