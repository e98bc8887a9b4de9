// Stand-in for the Unity engine written for this project: plain physics. Bodies fall, take forces
// and move; colliders are world-axis boxes that push a moving body out and report the first contact,
// once to each of the two objects.
// No rotation, friction, bounce or layer matrix.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Acceleration,
		Impulse,
		VelocityChange
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public float mass { get; set; } = 1;
		public float angularDrag { get; set; } = 0.05f;
		internal List<KeyValuePair<Vector3, ForceMode>> forces = new List<KeyValuePair<Vector3, ForceMode>> ();

		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force)
		{
			forces.Add (new KeyValuePair<Vector3, ForceMode> (force, mode));
		}

		public void AddForce (float x, float y, float z, ForceMode mode = ForceMode.Force)
		{
			AddForce (new Vector3 (x, y, z), mode);
		}

		/// <summary>A force away from the point (lowered by upwardsModifier), fading to nothing at the radius.</summary>
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0)
		{
			Vector3 d = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
			float dist = d.magnitude;
			if (dist > explosionRadius)
				return;
			float fade = explosionRadius > 0 ? 1 - dist / explosionRadius : 1;
			AddForce (d.normalized * (explosionForce * fade));
		}

		internal void Integrate (float dt)
		{
			Vector3 v = velocity;
			// Gravity is a fixed (0, -9.81, 0) here, where Unity reads the settable
			// Physics.gravity.
			if (useGravity)
				v = v + new Vector3 (0, -9.81f, 0) * dt;
			float m = mass > 0 ? mass : 1;
			foreach (KeyValuePair<Vector3, ForceMode> f in forces) {
				switch (f.Value) {
				case ForceMode.Force:
					v = v + f.Key * (dt / m);
					break;
				case ForceMode.Acceleration:
					v = v + f.Key * dt;
					break;
				case ForceMode.Impulse:
					v = v + f.Key * (1 / m);
					break;
				default:
					v = v + f.Key;
					break;
				}
			}
			forces.Clear ();
			velocity = v;
			transform.position = transform.position + v * dt;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		internal virtual Vector3 Center { get { return new Vector3 (); } }
		internal virtual Vector3 Size { get { return new Vector3 (1, 1, 1); } }

		internal void Bounds (out Vector3 min, out Vector3 max)
		{
			// The box follows position and lossy scale but not rotation, so it stays aligned with
			// the world axes, unlike Unity's oriented BoxCollider.
			Vector3 c = transform.TransformPoint (Center);
			Vector3 s = Vector3.Scale (transform.lossyScale, Size);
			Vector3 h = new Vector3 (Math.Abs (s.x) / 2, Math.Abs (s.y) / 2, Math.Abs (s.z) / 2);
			min = c - h;
			max = c + h;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3 (1, 1, 1);

		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return size; } }
	}

	/// <summary>Having no mesh here, a unit box.</summary>
	public class MeshCollider : Collider
	{
	}

	public class PhysicMaterial : Object
	{
		public float dynamicFriction { get; set; } = 0.6f;
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public ContactPoint[] contacts { get; internal set; }
	}

	public struct RaycastHit
	{
		/// <summary>
		/// Only the collider is filled in, while Unity's RaycastHit also reports point, normal and
		/// distance.
		/// </summary>
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		internal static void Clear ()
		{
			touching.Clear ();
		}

		static List<Collider> Colliders ()
		{
			List<Collider> list = new List<Collider> ();
			foreach (GameObject g in Host.objects)
				if (g.live)
					foreach (Component c in g.components)
						if (c is Collider col && col.enabled && !col.destroyed)
							list.Add (col);
			return list;
		}

		static bool Within (Transform t, GameObject root)
		{
			for (; t != null; t = t.parentT)
				if (t.go == root)
					return true;
			return false;
		}

		/// <summary>One fixed step: move every free body, push it out of what it overlaps, report new contacts.</summary>
		internal static void Step (float dt)
		{
			List<Collider> all = Colliders ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>> ();
			List<Rigidbody> bodies = new List<Rigidbody> ();
			foreach (GameObject g in Host.objects.ToArray ())
				if (g.live)
					foreach (Component c in g.components)
						if (c is Rigidbody rb && !rb.destroyed)
							bodies.Add (rb);
			foreach (Rigidbody rb in bodies) {
				if (rb.isKinematic) {
					rb.forces.Clear ();
					continue;
				}
				List<Collider> own = all.FindAll (c => Within (c.transform, rb.gameObject));
				Dictionary<Collider, Vector3[]> before = new Dictionary<Collider, Vector3[]> ();
				foreach (Collider oc in own) {
					oc.Bounds (out Vector3 a, out Vector3 b);
					before[oc] = new Vector3[] { a, b };
				}
				rb.Integrate (dt);
				foreach (Collider oc in own)
					foreach (Collider other in all) {
						if (own.Contains (other))
							continue;
						// A contact is one pair whichever body found it: both sides hear it once.
						if (Resolve (rb, oc, other, before[oc]) && now.Add ((oc, other)) && !now.Contains ((other, oc))
							&& !touching.Contains ((oc, other)) && !touching.Contains ((other, oc)))
							entered.Add (new KeyValuePair<Collider, Collider> (oc, other));
					}
			}
			touching = now;
			foreach (KeyValuePair<Collider, Collider> e in entered) {
				e.Key.Bounds (out Vector3 a0, out Vector3 a1);
				e.Value.Bounds (out Vector3 b0, out Vector3 b1);
				Vector3 lo = new Vector3 (Math.Max (a0.x, b0.x), Math.Max (a0.y, b0.y), Math.Max (a0.z, b0.z));
				Vector3 hi = new Vector3 (Math.Min (a1.x, b1.x), Math.Min (a1.y, b1.y), Math.Min (a1.z, b1.z));
				ContactPoint[] at = { new ContactPoint { point = (lo + hi) * 0.5f } };
				// Only OnCollisionEnter is sent. Unity also sends OnCollisionStay while a pair
				// keeps touching and OnCollisionExit when it parts.
				Send (e.Key.gameObject, e.Value.gameObject, at);
				Send (e.Value.gameObject, e.Key.gameObject, at);
			}
		}

		static void Send (GameObject to, GameObject other, ContactPoint[] at)
		{
			if (to.destroyed || other.destroyed)
				return;
			Collision c = new Collision { gameObject = other, contacts = at };
			foreach (Component m in to.components.ToArray ())
				if (m is MonoBehaviour && !m.destroyed)
					Host.Call (m, "OnCollisionEnter", c);
		}

		/// <summary>Pushes the body out along one axis; true while the two touch.</summary>
		static bool Resolve (Rigidbody rb, Collider mine, Collider other, Vector3[] before)
		{
			const float touch = 1e-3f;
			mine.Bounds (out Vector3 a0, out Vector3 a1);
			other.Bounds (out Vector3 b0, out Vector3 b1);
			float[] lo = { a0.x, a0.y, a0.z }, hi = { a1.x, a1.y, a1.z };
			float[] olo = { b0.x, b0.y, b0.z }, ohi = { b1.x, b1.y, b1.z };
			float[] plo = { before[0].x, before[0].y, before[0].z }, phi = { before[1].x, before[1].y, before[1].z };
			float[] depth = new float[3], sign = new float[3];
			for (int i = 0; i < 3; i++) {
				float up = ohi[i] - lo[i], down = hi[i] - olo[i];
				if (up < -touch || down < -touch)
					return false;
				depth[i] = Math.Min (up, down);
				sign[i] = up < down ? 1 : -1;
			}
			bool overlapping = depth[0] > 0 && depth[1] > 0 && depth[2] > 0;
			if (!overlapping)
				return true;
			// The axis the body came in along (separated before the move), the vertical first; else the least overlap.
			int axis = -1;
			for (int i = 0; i < 3; i++) {
				bool wasApart = Math.Min (ohi[i] - plo[i], phi[i] - olo[i]) <= touch;
				if (wasApart && (axis < 0 || i == 1 || (axis != 1 && depth[i] < depth[axis])))
					axis = i;
			}
			if (axis < 0) {
				axis = 0;
				for (int i = 1; i < 3; i++)
					if (depth[i] < depth[axis])
						axis = i;
			}
			float[] push = new float[3];
			push[axis] = depth[axis] * sign[axis];
			rb.transform.position = rb.transform.position + new Vector3 (push[0], push[1], push[2]);
			Vector3 v = rb.velocity;
			rb.velocity = new Vector3 (axis == 0 ? 0 : v.x, axis == 1 ? 0 : v.y, axis == 2 ? 0 : v.z);
			return true;
		}

		/// <summary>The nearest collider box on the ray, skipping boxes that hold the origin.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
			foreach (Collider c in Colliders ()) {
				c.Bounds (out Vector3 a, out Vector3 b);
				float[] lo = { a.x, a.y, a.z }, hi = { b.x, b.y, b.z };
				bool inside = true;
				float tmin = 0, tmax = maxDistance;
				for (int i = 0; i < 3; i++) {
					if (o[i] < lo[i] || o[i] > hi[i])
						inside = false;
					if (Math.Abs (dir[i]) < 1e-8f) {
						if (o[i] < lo[i] || o[i] > hi[i])
							tmax = -1;
						continue;
					}
					float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
					tmin = Math.Max (tmin, Math.Min (t1, t2));
					tmax = Math.Min (tmax, Math.Max (t1, t2));
				}
				if (inside || tmin > tmax || tmin >= best)
					continue;
				best = tmin;
				hitInfo = new RaycastHit { collider = c };
			}
			return best != float.MaxValue;
		}
	}
}
