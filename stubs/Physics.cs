// Stand-in for Unity 4's engine (namespace UnityEngine), written for this project because Unity
// can't be had here: axis-aligned box colliders, a character controller, rigid bodies that fall,
// take forces and are pushed out of solid colliders, contact messages, and ray and sphere casts.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, extents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }

		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Vector3 min = bounds.min, max = bounds.max;
			return new Vector3(System.Math.Clamp(position.x, min.x, max.x), System.Math.Clamp(position.y, min.y, max.y),
				System.Math.Clamp(position.z, min.z, max.z));
		}

		// The body this collider moves with: a Rigidbody on its object or an ancestor.
		internal Rigidbody body
		{
			get
			{
				for (Transform t = transform; t; t = t.parent)
					if (t.rigidbody)
						return t.rigidbody;
				return null;
			}
		}

		internal Transform root
		{
			get
			{
				Transform t = transform;
				while (t.parent)
					t = t.parent;
				return t;
			}
		}

		internal bool solid { get { return enabled && !isTrigger; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = new Vector3(1, 1, 1);

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.localScale;
				return new Bounds(transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z),
					new Vector3(System.Math.Abs(size.x * s.x), System.Math.Abs(size.y * s.y), System.Math.Abs(size.z * s.z)));
			}
		}
	}

	// A box 1 wide and 2 high about its transform.
	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }

		public override Bounds bounds { get { return new Bounds(transform.position, new Vector3(1, 2, 1)); } }

		/// <summary>
		/// Returns nothing here, unlike Unity, whose Move returns CollisionFlags. It makes the
		/// whole motion first, then pushes out of each solid box, with no slope or step handling,
		/// and counts as grounded only when pushed upward.
		/// </summary>
		public void Move(Vector3 motion)
		{
			if (!enabled)
				return;
			transform.position += motion;
			isGrounded = false;
			foreach (Collider other in Physics.Colliders())
				if (other.solid && Physics.Separate(this, other, out Vector3 push))
				{
					transform.position += push;
					isGrounded |= push.y > 0;
				}
		}
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Angular velocity and constraints are stored but never applied, so bodies here never
		/// rotate, unlike Unity, which spins any body whose rotation is not frozen.
		/// </summary>
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public float mass = 1;
		public float drag;
		Vector3 force;

		public void AddForce(Vector3 aForce) { force += aForce; }

		// Falls, takes its forces, moves, and is pushed out of solid colliders that no free body holds.
		internal void Step()
		{
			if (!isKinematic)
			{
				velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * Time.deltaTime;
				velocity *= Mathf.Max(0, 1 - drag * Time.deltaTime);
				transform.position += velocity * Time.deltaTime;
				List<Collider> others = Physics.Colliders();
				foreach (Collider own in gameObject.GetComponentsInChildren(typeof(Collider)))
					foreach (Collider other in others)
						if (own.solid && other.solid && !(other.body && !other.body.isKinematic) && Physics.Separate(own, other, out Vector3 push))
						{
							transform.position += push;
							if (push.x * velocity.x < 0) velocity.x = 0;
							if (push.y * velocity.y < 0) velocity.y = 0;
							if (push.z * velocity.z < 0) velocity.z = 0;
						}
			}
			force = Vector3.zero;
		}
	}

	public static class Physics
	{
		internal static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		internal static List<Collider> Colliders()
		{
			var found = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
				if (c.enabled)
					found.Add(c);
			return found;
		}

		// How far a must move, along the shortest axis, to leave b; false when they don't overlap.
		internal static bool Separate(Collider a, Collider b, out Vector3 push)
		{
			push = Vector3.zero;
			if (a.root == b.root)
				return false;
			Bounds p = a.bounds, q = b.bounds;
			float least = float.MaxValue;
			for (int axis = 0; axis < 3; axis++)
			{
				float depth = System.Math.Min(p.max[axis], q.max[axis]) - System.Math.Max(p.min[axis], q.min[axis]);
				if (depth <= 1e-5f)
					return false;
				if (depth < least)
				{
					least = depth;
					float away = p.center[axis] < q.center[axis] ? -depth : depth;
					push = new Vector3(axis == 0 ? away : 0, axis == 1 ? away : 0, axis == 2 ? away : 0);
				}
			}
			return true;
		}

		static bool Touch(Bounds p, Bounds q)
		{
			for (int axis = 0; axis < 3; axis++)
				if (System.Math.Min(p.max[axis], q.max[axis]) - System.Math.Max(p.min[axis], q.min[axis]) < -0.01f)
					return false;
			return true;
		}

		internal static void Step()
		{
			foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody)))
				body.Step();
			var touching = new HashSet<(Collider, Collider)>();
			List<Collider> all = Colliders();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					bool moving = a.body || b.body || a is CharacterController || b is CharacterController;
					if (!moving || a.root == b.root || !Touch(a.bounds, b.bounds))
						continue;
					touching.Add((a, b));
					string phase = contacts.Contains((a, b)) ? "Stay" : "Enter";
					if (a.isTrigger || b.isTrigger)
					{
						a.gameObject.Send("OnTrigger" + phase, b, false, false);
						b.gameObject.Send("OnTrigger" + phase, a, false, false);
					}
					else
					{
						a.gameObject.Send("OnCollision" + phase, new Collision { collider = b }, false, false);
						b.gameObject.Send("OnCollision" + phase, new Collision { collider = a }, false, false);
					}
				}
			// Pairs that stopped touching just drop out of contacts. No OnCollisionExit or
			// OnTriggerExit is sent, unlike Unity, which sends them.
			contacts = touching;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return Cast(ray.origin, 0, ray.direction, distance, false); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (RaycastHit hit in RaycastAll(ray, distance))
				if (hit.distance < hitInfo.distance)
					hitInfo = hit;
			return hitInfo.collider != null;
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance)
		{
			return Cast(origin, radius, direction.normalized, distance, true);
		}

		// Boxes grown by the radius, hit ahead of the origin within the distance; a box that holds
		// the origin counts at distance 0 for a sphere and is not hit by a ray.
		static RaycastHit[] Cast(Vector3 origin, float radius, Vector3 direction, float distance, bool countInside)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				Bounds b = c.bounds;
				// Growing the box by the radius keeps its square corners, so a sphere cast here
				// can hit near a corner where Unity's rounded sphere would pass by.
				var grown = new Vector3(radius, radius, radius);
				Vector3 min = b.min - grown, max = b.max + grown;
				float near = float.MinValue, far = float.MaxValue;
				for (int axis = 0; axis < 3; axis++)
				{
					float o = origin[axis], d = direction[axis];
					if (System.Math.Abs(d) < 1e-6f)
					{
						if (o < min[axis] || o > max[axis])
							far = float.MinValue;
						continue;
					}
					float t1 = (min[axis] - o) / d, t2 = (max[axis] - o) / d;
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (near > far || far < 0 || near > distance || (near < 0 && !countInside))
					continue;
				hits.Add(new RaycastHit { collider = c, distance = System.Math.Max(near, 0) });
			}
			return hits.ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			var found = new List<Collider>();
			foreach (Collider c in Colliders())
				if (Vector3.Distance(c.ClosestPointOnBounds(position), position) <= radius)
					found.Add(c);
			return found.ToArray();
		}
	}
}
