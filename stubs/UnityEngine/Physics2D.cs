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
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public Vector2 point { get; set; }
		public Vector2 normal { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics2D
	{
		public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask = -1)
		{
			return default;
		}

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1)
		{
			return new Collider2D[0];
		}

		// One fixed step (0.02 s), run by the player loop after the FixedUpdate calls.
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
		}
	}
}
