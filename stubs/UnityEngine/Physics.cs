// Stand-in for the Unity engine: plain physics with axis-aligned boxes, bodies that move by their
// velocity, enter events, raycasts and sphere overlaps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody) return t.rigidbody;
				return null;
			}
		}

		/// <summary>
		/// In this stub, colliders that are not boxes have no extent: their bounds are the single
		/// point at the transform's position. In Unity, each collider shape covers its own volume.
		/// </summary>
		internal virtual (Vector3 min, Vector3 max) Bounds => (transform.position, transform.position);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override (Vector3 min, Vector3 max) Bounds
		{
			get
			{
				// This stub ignores rotation, so the box always stays aligned to the world axes,
				// unlike Unity's BoxCollider, which turns with its transform.
				Vector3 s = transform.localScale, c = transform.position + Vector3.Scale(center, s);
				Vector3 half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2;
				return (c - half, c + half);
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;

		public void AddForce(Vector3 force) => velocity += force / mass * Time.deltaTime;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider otherCollider;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform => collider.attachedRigidbody ? collider.attachedRigidbody.transform : collider.transform;
	}

	public static class Physics
	{
		internal static HashSet<(int, int)> touching = new HashSet<(int, int)>();
		internal static bool[,] ignore = new bool[32, 32];

		public static void IgnoreLayerCollision(int layer1, int layer2) => ignore[layer1, layer2] = ignore[layer2, layer1] = true;

		static List<Collider> Colliders() =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();

		static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
			a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

		/// <summary>Moves bodies by velocity x deltaTime, then sends enter events for pairs that start to overlap.</summary>
		internal static void Step()
		{
			foreach (var body in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.rigidbody).Where(b => b).ToList())
				body.transform.position += body.velocity * Time.deltaTime;
			var colliders = Colliders();
			var bounds = colliders.Select(c => c.Bounds).ToList();
			var now = new HashSet<(int, int)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra == null && rb == null || ra != null && ra == rb || ignore[a.gameObject.layer, b.gameObject.layer]) continue;
					if (!Overlap(bounds[i], bounds[j])) continue;
					var key = (a.GetInstanceID(), b.GetInstanceID());
					now.Add(key);
					// Only enter messages are sent. Unlike Unity, this stub sends no stay or exit
					// messages and does not push overlapping solid bodies apart.
					if (!touching.Contains(key)) entered.Add((a, b));
				}
			touching = now;
			foreach (var (a, b) in entered)
			{
				if (!a || !b) continue;
				if (a.isTrigger || b.isTrigger) { Notify(a, "OnTriggerEnter", b); Notify(b, "OnTriggerEnter", a); }
				else { Notify(a, "OnCollisionEnter", Contact(a, b)); Notify(b, "OnCollisionEnter", Contact(b, a)); }
			}
		}

		static Collision Contact(Collider self, Collider other)
		{
			var (smin, smax) = self.Bounds;
			var (omin, omax) = other.Bounds;
			Vector3 lo = new Vector3(Math.Max(smin.x, omin.x), Math.Max(smin.y, omin.y), Math.Max(smin.z, omin.z));
			Vector3 hi = new Vector3(Math.Min(smax.x, omax.x), Math.Min(smax.y, omax.y), Math.Min(smax.z, omax.z));
			Vector3 normal = ((smin + smax) / 2 - (omin + omax) / 2).normalized;
			return new Collision { contacts = new[] { new ContactPoint { point = (lo + hi) / 2, normal = normal, otherCollider = other } } };
		}

		static void Notify(Collider c, string message, object argument)
		{
			var targets = new List<GameObject> { c.gameObject };
			var body = c.attachedRigidbody;
			if (body && body.gameObject != c.gameObject) targets.Add(body.gameObject);
			Engine.Send(targets, message, argument, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>The nearest box the ray enters within distance (boxes holding the origin are passed over).</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (var c in Colliders())
			{
				var (min, max) = c.Bounds;
				float enter = float.MinValue, exit = float.MaxValue;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
					float v = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
					float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
					float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
					if (Math.Abs(v) < 1e-8f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (miss || enter > exit || enter <= 0 || enter > distance || enter >= best) continue;
				best = enter;
				hitInfo = new RaycastHit { point = origin + d * enter, collider = c };
			}
			return hitInfo.collider != null;
		}

		/// <summary>The boxes within radius of position.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Colliders().Where(c =>
			{
				var (min, max) = c.Bounds;
				var closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				return Vector3.Distance(closest, position) <= radius;
			}).ToArray();
	}
}
