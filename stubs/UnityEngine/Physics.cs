// Stand-in for Unity's physics (Rigidbody, BoxCollider, Physics), written from the game's scripts. It is no
// physics engine: boxes are axis-aligned (rotation ignored), bodies fall, are pushed and stop against solid
// boxes, triggers report entering and leaving, and rays find the nearest box. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public float mass = 1;
		public bool isKinematic;
		internal Vector3 force;

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }

		/// <summary>
		/// Only VelocityChange acts at once; Impulse and Acceleration are added to the force like
		/// Force, then divided by mass and applied over the next step. In Unity, Impulse changes
		/// velocity at once and Acceleration ignores mass.
		/// </summary>
		public void AddForce(Vector3 f, ForceMode mode)
		{
			if (mode == ForceMode.VelocityChange) velocity += f;
			else force += f;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Bounds WorldBox { get { return new Bounds(transform.position, new Vector3(0, 0, 0)); } }
	}

	/// <summary>An axis-aligned box: centre position + center scaled, size times the world scale.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public Vector3 center;

		/// <summary>
		/// Rotation is ignored here; Unity turns the box with the transform.
		/// </summary>
		internal override Bounds WorldBox
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 world = Vector3.Scale(size, s);
				return new Bounds(transform.position + Vector3.Scale(center, s),
					new Vector3(Math.Abs(world.x), Math.Abs(world.y), Math.Abs(world.z)));
			}
		}
	}

	public static class Physics
	{
		const float Skin = 1e-4f;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<Tuple<int, int>> ignored = new HashSet<Tuple<int, int>>();
		static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		internal static void Reset()
		{
			gravity = new Vector3(0, -9.81f, 0);
			ignored.Clear();
			touching.Clear();
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			Tuple<int, int> key = Tuple.Create(Math.Min(layer1, layer2), Math.Max(layer1, layer2));
			if (ignore) ignored.Add(key); else ignored.Remove(key);
		}

		static bool Ignored(int a, int b) { return ignored.Contains(Tuple.Create(Math.Min(a, b), Math.Max(a, b))); }

		static List<Collider> LiveColliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Engine.ActiveObjects())
				foreach (Component c in go.components)
					if (c is Collider && ((Collider)c).enabled && !c.destroyed && !Empty(((Collider)c).WorldBox))
						all.Add((Collider)c);
			return all;
		}

		static bool Empty(Bounds b) { return b.extents.x <= 0 && b.extents.y <= 0 && b.extents.z <= 0; }

		static bool Overlap(Bounds a, Bounds b)
		{
			return a.min.x < b.max.x - Skin && a.max.x > b.min.x + Skin
				&& a.min.y < b.max.y - Skin && a.max.y > b.min.y + Skin
				&& a.min.z < b.max.z - Skin && a.max.z > b.min.z + Skin;
		}

		static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
		static Vector3 Set(Vector3 v, int axis, float value)
		{
			if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
			return v;
		}

		/// <summary>One physics step: gravity, forces and drag move each body, solid boxes stop it, and the
		/// triggers it enters or leaves are told.</summary>
		internal static void Step(float dt)
		{
			List<Collider> colliders = LiveColliders();
			foreach (GameObject go in Engine.ActiveObjects())
			{
				Rigidbody rb = go.rigidbody;
				if (rb == null || rb.isKinematic) continue;
				rb.velocity += (gravity + rb.force / rb.mass) * dt;
				rb.force = new Vector3(0, 0, 0);
				rb.velocity *= Mathf.Clamp01(1 - rb.drag * dt);
				Collider own = go.collider;
				Vector3 pos = go.transform.position;
				for (int axis = 0; axis < 3; axis++)
				{
					float move = Get(rb.velocity, axis) * dt;
					if (move == 0) continue;
					pos = Set(pos, axis, Get(pos, axis) + move);
					go.transform.position = pos;
					if (own == null || !colliders.Contains(own) || own.isTrigger) continue;
					foreach (Collider solid in colliders)
					{
						if (solid == own || solid.isTrigger || Ignored(go.layer, solid.gameObject.layer)) continue;
						Bounds box = own.WorldBox, other = solid.WorldBox;
						if (!Overlap(box, other)) continue;
						Bounds before = new Bounds(Set(box.center, axis, Get(box.center, axis) - move), box.extents * 2);
						if (Overlap(before, other)) continue;
						float offset = Get(pos, axis) - Get(box.center, axis);
						float edge = move > 0 ? Get(other.min, axis) - Get(box.extents, axis) : Get(other.max, axis) + Get(box.extents, axis);
						pos = Set(pos, axis, edge + offset);
						go.transform.position = pos;
						rb.velocity = Set(rb.velocity, axis, 0);
					}
				}
				if (own != null && colliders.Contains(own) && !own.isTrigger) PushOut(rb, own, colliders);
			}
			UpdateTriggers(colliders);
		}

		/// <summary>A box left inside a solid one (a layer it ignored while jumping) is pushed out the shortest way.</summary>
		static void PushOut(Rigidbody rb, Collider own, List<Collider> colliders)
		{
			foreach (Collider solid in colliders)
			{
				if (solid == own || solid.isTrigger || Ignored(rb.gameObject.layer, solid.gameObject.layer)) continue;
				Bounds box = own.WorldBox, other = solid.WorldBox;
				if (!Overlap(box, other)) continue;
				int best = 0;
				float bestDepth = float.MaxValue, bestShift = 0;
				for (int axis = 0; axis < 3; axis++)
				{
					float up = Get(other.max, axis) - Get(box.min, axis), down = Get(box.max, axis) - Get(other.min, axis);
					float shift = Get(box.center, axis) >= Get(other.center, axis) ? up : -down;
					if (Math.Abs(shift) < bestDepth) { best = axis; bestDepth = Math.Abs(shift); bestShift = shift; }
				}
				Transform t = rb.transform;
				t.position = Set(t.position, best, Get(t.position, best) + bestShift);
				if (Get(rb.velocity, best) * bestShift < 0) rb.velocity = Set(rb.velocity, best, 0);
			}
		}

		static void UpdateTriggers(List<Collider> colliders)
		{
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			foreach (Collider body in colliders)
			{
				// Triggers are only paired with a non-trigger collider whose object has a
				// Rigidbody, and only enter and exit are sent. Unity also counts a trigger that
				// carries the Rigidbody, and sends OnTriggerStay and collision messages.
				if (body.rigidbody == null || body.isTrigger) continue;
				foreach (Collider trigger in colliders)
					if (trigger.isTrigger && trigger.gameObject != body.gameObject && Overlap(body.WorldBox, trigger.WorldBox))
						now.Add(Tuple.Create(body, trigger));
			}
			foreach (Tuple<Collider, Collider> pair in now.Where(p => !touching.Contains(p)).ToList())
				Tell(pair, "OnTriggerEnter");
			foreach (Tuple<Collider, Collider> pair in touching.Where(p => !now.Contains(p)).ToList())
				if (pair.Item1 && pair.Item2) Tell(pair, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Tell(Tuple<Collider, Collider> pair, string method)
		{
			foreach (Component c in pair.Item2.gameObject.components.ToList())
				if (c is MonoBehaviour) Engine.Call(c, method, pair.Item1);
			foreach (Component c in pair.Item1.gameObject.components.ToList())
				if (c is MonoBehaviour) Engine.Call(c, method, pair.Item2);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			RaycastHit hit;
			return Raycast(new Ray(origin, direction), out hit, maxDistance);
		}

		/// <summary>The nearest enabled box of an active object along the ray, triggers included; a box the
		/// ray starts inside is not hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in LiveColliders())
			{
				Bounds b = c.WorldBox;
				float tNear = float.MinValue, tFar = float.MaxValue;
				bool inside = true, miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = Get(ray.origin, axis), d = Get(ray.direction, axis);
					float lo = Get(b.min, axis), hi = Get(b.max, axis);
					if (o <= lo || o >= hi) inside = false;
					if (Math.Abs(d) < 1e-8f)
					{
						if (o < lo || o > hi) miss = true;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					tNear = Math.Max(tNear, Math.Min(t1, t2));
					tFar = Math.Min(tFar, Math.Max(t1, t2));
				}
				if (miss || inside || tNear > tFar || tNear < 0 || tNear > maxDistance + 1e-3f || tNear >= best) continue;
				best = tNear;
				// Only the collider is filled in; Unity also gives the point, normal and distance.
				hitInfo.collider = c;
			}
			return hitInfo.collider != null;
		}
	}
}
