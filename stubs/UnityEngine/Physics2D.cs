// Stand-in for the Unity engine (UnityEngine): 2D bodies, colliders and queries.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		internal static readonly List<Rigidbody2D> s_bodies = new List<Rigidbody2D>();

		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;	// held only: gravity is not simulated

		internal override void OnAdded() { s_bodies.Add(this); }

		// Applied over one physics step.
		public void AddForce(Vector2 force) { velocity += force * (Time.fixedDeltaTime / mass); }
	}

	public class Collider2D : Behaviour
	{
		internal static readonly List<Collider2D> s_colliders = new List<Collider2D>();

		public Vector2 offset;
		public bool isTrigger;

		internal override void OnAdded() { s_colliders.Add(this); }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal Vector2 Centre { get { return transform.TransformPoint(offset); } }
		internal float WorldRadius { get { return radius * Mathf.Abs(transform.lossyScale.x); } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public Vector2 point { get; set; }
		public Vector2 normal { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		// The pairs that overlapped at the last step, sensor collider first.
		static readonly List<(Collider2D sensor, Collider2D other)> s_contacts = new List<(Collider2D, Collider2D)>();

		// The project's layer matrix: a detector layer (odd) reports only its body layer (one below).
		static bool Reports(int a, int b)
		{
			int body = Mathf.Min(a, b);
			return Mathf.Abs(a - b) == 1 && (body == 8 || body == 12 || body == 14 || body == 16 || body == 18);
		}

		static IEnumerable<CircleCollider2D> Live(int layerMask)
		{
			foreach (var c in Collider2D.s_colliders.ToArray())
				if (c is CircleCollider2D circle && !c.m_destroyed && c.m_enabled && c.gameObject.activeInHierarchy
						&& (layerMask & 1 << c.gameObject.layer) != 0)
					yield return circle;
		}

		// The first collider met by the circle swept from origin; one it overlaps at the start is met at distance 0.
		public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask = DefaultRaycastLayers)
		{
			var best = default(RaycastHit2D);
			float bestDistance = float.PositiveInfinity;
			Vector2 dir = direction.normalized;
			foreach (var c in Live(layerMask)) {
				Vector2 centre = c.Centre, d = origin - centre;
				float r = c.WorldRadius, reach = radius + r, t = 0;
				var hit = new RaycastHit2D { collider = c };
				if (d.sqrMagnitude < reach * reach) {
					bool inside = d.magnitude <= r;
					hit.point = inside ? origin : centre + d.normalized * r;
					hit.normal = inside ? -dir : d.normalized;
				} else {
					// |d + dir t| = reach, the nearer root
					float b = Vector2.Dot(d, dir), disc = b * b - d.sqrMagnitude + reach * reach;
					if (disc < 0 || (t = -b - Mathf.Sqrt(disc)) < 0 || t > distance)
						continue;
					hit.normal = (d + dir * t) / reach;
					hit.point = centre + hit.normal * r;
				}
				if (t < bestDistance) {
					bestDistance = t;
					best = hit;
				}
			}
			return best;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
		{
			var found = new List<Collider2D>();
			foreach (var c in Live(DefaultRaycastLayers))
				if ((c.Centre - point).magnitude <= radius + c.WorldRadius)
					found.Add(c);
			return found.ToArray();
		}

		// One fixed step (0.02 s), run by the player loop after the FixedUpdate calls: bodies move, then triggers.
		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			Rigidbody2D.s_bodies.RemoveAll(b => b.m_destroyed);
			Collider2D.s_colliders.RemoveAll(c => c.m_destroyed);
			foreach (var body in Rigidbody2D.s_bodies.ToArray())
				if (!body.m_destroyed && body.gameObject.activeInHierarchy) {
					var t = body.transform;
					Vector3 p = t.position;
					t.position = new Vector3(p.x + body.velocity.x * dt, p.y + body.velocity.y * dt, p.z);
				}
			Triggers();
		}

		// Overlapping trigger pairs of layers that report, between different bodies; both sides get the message.
		static void Triggers()
		{
			var live = new List<CircleCollider2D>(Live(-1));
			var now = new List<(Collider2D sensor, Collider2D other)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++) {
					CircleCollider2D a = live[i], b = live[j];
					int la = a.gameObject.layer;
					if (!Reports(la, b.gameObject.layer) || !(a.isTrigger || b.isTrigger)
							|| a.GetComponentInParent<Rigidbody2D>() == b.GetComponentInParent<Rigidbody2D>())
						continue;
					float reach = a.WorldRadius + b.WorldRadius;
					if ((a.Centre - b.Centre).sqrMagnitude < reach * reach)
						now.Add(la % 2 == 1 ? (a, b) : (b, a));
				}
			foreach (var pair in now)
				Send(pair, IndexOf(s_contacts, pair) >= 0 ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			foreach (var pair in s_contacts)
				if (IndexOf(now, pair) < 0)
					Send(pair, "OnTriggerExit2D");
			s_contacts.Clear();
			s_contacts.AddRange(now);
		}

		static int IndexOf(List<(Collider2D sensor, Collider2D other)> list, (Collider2D sensor, Collider2D other) pair)
		{
			return list.FindIndex(p => ReferenceEquals(p.sensor, pair.sensor) && ReferenceEquals(p.other, pair.other));
		}

		static void Send((Collider2D sensor, Collider2D other) pair, string message)
		{
			pair.sensor.gameObject.Send(message, true, pair.other);
			pair.other.gameObject.Send(message, true, pair.sensor);
		}
	}
}
