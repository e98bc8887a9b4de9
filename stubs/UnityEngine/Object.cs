// Stand-in for the Unity engine written for this project: objects, the hierarchy, components,
// behaviours with their messages, coroutines and Invoke, and Instantiate's copying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public string name { get; set; }

		internal static bool IsNull (Object o)
		{
			return ReferenceEquals (o, null) || o.destroyed;
		}

		/// <summary>Using a destroyed object throws, as in Unity.</summary>
		internal void Alive ()
		{
			if (destroyed)
				throw new MissingReferenceException ("The object of type '" + GetType ().Name + "' has been destroyed but you are still trying to access it.");
		}

		/// <summary>A destroyed object counts as null, as in Unity.</summary>
		public static implicit operator bool (Object o)
		{
			return !IsNull (o);
		}

		public static bool operator == (Object a, Object b)
		{
			bool an = IsNull (a), bn = IsNull (b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object o)
		{
			return o is Object other ? this == other : (o == null && IsNull (this));
		}

		public override int GetHashCode ()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this);
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			return Cloner.Clone (original, false, new Vector3 (), new Quaternion ());
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Cloner.Clone (original, true, position, rotation);
		}

		/// <summary>Destroys at the end of the frame, or t seconds later.</summary>
		public static void Destroy (Object obj, float t = 0)
		{
			if (!IsNull (obj))
				Host.ScheduleDestroy (obj, t);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool self = true;
		internal bool live;
		internal bool inScene;
		Transform t;

		public GameObject (string name) : this (name, true)
		{
		}

		internal GameObject (string name, bool register)
		{
			this.name = name;
			t = new Transform ();
			Attach (t);
			if (register)
				Host.Register (this);
		}

		string tagName = "Untagged";
		int layerIndex;

		public Transform transform { get { Alive (); return t; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any tag string is accepted here, unlike Unity, which throws when the tag is not defined
		/// in the project. FindGameObjectsWithTag likewise never throws.
		/// </summary>
		public string tag { get { Alive (); return tagName; } set { Alive (); tagName = value; } }
		public int layer { get { return layerIndex; } set { Alive (); layerIndex = value; } }
		public bool activeSelf { get { Alive (); return self; } }

		internal bool ActiveChain ()
		{
			return self && (t.parentT == null || t.parentT.go.ActiveChain ());
		}

		public void SetActive (bool value)
		{
			Alive ();
			if (self == value)
				return;
			self = value;
			Host.Refresh (this);
		}

		internal void Attach (Component c)
		{
			c.go = this;
			if (c is Transform nt && t != null && nt != t) {
				// a RectTransform takes the place of the plain Transform
				nt.CopyPose (t);
				components[components.IndexOf (t)] = nt;
				t.destroyed = true;
				t = nt;
				return;
			}
			components.Add (c);
		}

		public T GetComponent<T> ()
		{
			Alive ();
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default (T);
		}

		public T[] GetComponents<T> ()
		{
			Alive ();
			List<T> list = new List<T> ();
			foreach (Component c in components)
				if (c is T found)
					list.Add (found);
			return list.ToArray ();
		}

		/// <summary>This object's and its active descendants' components, depth first.</summary>
		public T[] GetComponentsInChildren<T> ()
		{
			Alive ();
			List<T> list = new List<T> ();
			if (ActiveChain ())
				Collect (this, list);
			return list.ToArray ();
		}

		static void Collect<T> (GameObject g, List<T> list)
		{
			foreach (Component c in g.components)
				if (c is T found)
					list.Add (found);
			foreach (Transform child in g.t.children.ToArray ())
				if (child.go.self)
					Collect (child.go, list);
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			Alive ();
			Component c = (Component)Activator.CreateInstance (type, true);
			Attach (c);
			if (live)
				c.OnActivated ();
			return c;
		}

		/// <summary>Active scene objects with the tag.</summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> list = new List<GameObject> ();
			foreach (GameObject g in Host.objects)
				if (g.live && g.tag == tag)
					list.Add (g);
			return list.ToArray ();
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { Alive (); return go; } }
		public Transform transform { get { Alive (); return go.transform; } }

		public T GetComponent<T> () { Alive (); return go.GetComponent<T> (); }
		public T[] GetComponents<T> () { return go.GetComponents<T> (); }
		public T[] GetComponentsInChildren<T> () { return go.GetComponentsInChildren<T> (); }

		/// <summary>The object became active in the scene.</summary>
		internal virtual void OnActivated ()
		{
		}

		/// <summary>The object stopped being active in the scene.</summary>
		internal virtual void OnDeactivated ()
		{
		}

		/// <summary>Copies what Unity would serialize of an engine component.</summary>
		internal virtual void CopyFrom (Component src, Func<object, object> remap)
		{
			for (Type type = GetType (); type != typeof(Component) && type != typeof(Behaviour); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue (this, remap (f.GetValue (src)));
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool enableCalled;

		public bool enabled {
			get { return on; }
			set {
				if (on == value)
					return;
				on = value;
				if (go != null && go.live) {
					if (value)
						Enable ();
					else
						Disable ();
				}
			}
		}

		internal override void OnActivated ()
		{
			Awaken ();
			if (on && go.live)
				Enable ();
		}

		internal override void OnDeactivated ()
		{
			if (enableCalled)
				Disable ();
		}

		internal virtual void Awaken ()
		{
		}

		internal virtual void Enable ()
		{
			enableCalled = true;
		}

		internal virtual void Disable ()
		{
			enableCalled = false;
		}

		internal override void CopyFrom (Component src, Func<object, object> remap)
		{
			base.CopyFrom (src, remap);
			on = ((Behaviour)src).on;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal readonly List<Routine> routines = new List<Routine> ();

		public MonoBehaviour ()
		{
		}

		internal override void Awaken ()
		{
			if (awoken)
				return;
			awoken = true;
			Host.Call (this, "Awake");
		}

		internal override void Enable ()
		{
			if (enableCalled)
				return;
			enableCalled = true;
			Host.Call (this, "OnEnable");
		}

		internal override void Disable ()
		{
			if (!enableCalled)
				return;
			enableCalled = false;
			Host.Call (this, "OnDisable");
		}

		internal override void OnDeactivated ()
		{
			base.OnDeactivated ();
			StopAllCoroutines ();
		}

		/// <summary>Public fields, as Unity serializes a script; collections are copied.</summary>
		internal override void CopyFrom (Component src, Func<object, object> remap)
		{
			// Only public fields are copied here. Unity also copies private fields marked
			// SerializeField.
			for (Type type = GetType (); type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly)
						f.SetValue (this, remap (f.GetValue (src)));
			enabled = ((Behaviour)src).enabled;
		}

		/// <summary>Runs the named coroutine at once up to its first yield.</summary>
		public void StartCoroutine (string methodName)
		{
			Begin (methodName, null);
		}

		public void StartCoroutine (string methodName, object value)
		{
			Begin (methodName, new object[] { value });
		}

		void Begin (string methodName, object[] args)
		{
			if (go == null || !go.live) {
				Debug.Log ("Coroutine '" + methodName + "' couldn't be started because the game object '" + go?.name + "' is inactive!");
				return;
			}
			MethodInfo m = Host.Find (GetType (), methodName);
			if (m == null)
				throw new MissingMethodException (GetType ().Name, methodName);
			IEnumerator it = (IEnumerator)m.Invoke (this, args);
			Routine r = new Routine { owner = this, name = methodName, body = it };
			routines.Add (r);
			Host.routines.Add (r);
			r.Advance ();
		}

		/// <summary>Stops every coroutine of that name on this behaviour, the caller included.</summary>
		public void StopCoroutine (string methodName)
		{
			foreach (Routine r in routines.ToArray ())
				if (r.name == methodName)
					r.Stop ();
		}

		public void StopAllCoroutines ()
		{
			foreach (Routine r in routines.ToArray ())
				r.Stop ();
		}

		/// <summary>Calls the named method after the given scaled time.</summary>
		public void Invoke (string methodName, float time)
		{
			Host.invokes.Add (new Host.Pending { owner = this, name = methodName, at = Host.now + time, frame = Host.frame });
		}
	}

	internal class Routine
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator body;
		internal double wakeAt;
		internal long wakeFrame;
		internal bool done;

		internal void Stop ()
		{
			done = true;
			owner.routines.Remove (this);
		}

		internal void Advance ()
		{
			bool more;
			try {
				more = body.MoveNext ();
			} catch (Exception e) {
				Host.Fail (e);
				more = false;
			}
			if (!more || done) {
				Stop ();
				return;
			}
			WaitForSeconds w = body.Current as WaitForSeconds;
			wakeAt = Host.now + (w != null ? w.seconds : 0);
			wakeFrame = Host.frame + 1;
		}
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException (string message) : base (message)
		{
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = new Vector3 (1, 1, 1);
		internal Transform parentT;
		internal List<Transform> children = new List<Transform> ();

		internal void CopyPose (Transform o)
		{
			lp = o.lp;
			lr = o.lr;
			ls = o.ls;
			parentT = o.parentT;
			children = o.children;
			if (parentT != null)
				parentT.children[parentT.children.IndexOf (o)] = this;
			foreach (Transform c in children)
				c.parentT = this;
		}

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }

		public Vector3 position {
			get { return parentT == null ? lp : parentT.TransformPoint (lp); }
			set { lp = parentT == null ? value : parentT.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parentT == null ? lr : Quaternion.Mul (parentT.rotation, lr); }
			set { lr = parentT == null ? value : Quaternion.Mul (Quaternion.Inverse (parentT.rotation), value); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 forward { get { return Quaternion.Rotate (rotation, new Vector3 (0, 0, 1)); } }

		internal Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale (parentT.lossyScale, ls); } }

		/// <summary>Setting the parent keeps the world pose.</summary>
		public Transform parent {
			get { return parentT; }
			set { SetParent (value); }
		}

		public void SetParent (Transform p)
		{
			Vector3 wp = position, sc = lossyScale;
			Quaternion wr = rotation;
			if (parentT != null)
				parentT.children.Remove (this);
			parentT = p;
			if (p != null)
				p.children.Add (this);
			position = wp;
			rotation = wr;
			Vector3 ps = p == null ? new Vector3 (1, 1, 1) : p.lossyScale;
			ls = new Vector3 (Div (sc.x, ps.x), Div (sc.y, ps.y), Div (sc.z, ps.z));
			Host.Refresh (go);
		}

		static float Div (float a, float b)
		{
			return b == 0 ? a : a / b;
		}

		/// <summary>A direct child by name, else null.</summary>
		public Transform Find (string n)
		{
			// Only an exact direct-child name matches here. Unity also accepts a path such as
			// "a/b" and walks down through the hierarchy.
			foreach (Transform c in children)
				if (c.go.name == n)
					return c;
			return null;
		}

		public Transform FindChild (string n)
		{
			return Find (n);
		}

		public void LookAt (Transform target)
		{
			LookAt (target.position);
		}

		public void LookAt (Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude > 0)
				rotation = Quaternion.LookRotation (d);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			lr = Quaternion.Mul (lr, Quaternion.Euler (xAngle, yAngle, zAngle));
		}

		public Vector3 TransformDirection (float x, float y, float z)
		{
			return Quaternion.Rotate (rotation, new Vector3 (x, y, z));
		}

		public Vector3 TransformPoint (float x, float y, float z)
		{
			return TransformPoint (new Vector3 (x, y, z));
		}

		internal Vector3 TransformPoint (Vector3 v)
		{
			return position + Quaternion.Rotate (rotation, Vector3.Scale (lossyScale, v));
		}

		internal Vector3 InverseTransformPoint (Vector3 v)
		{
			Vector3 s = lossyScale, l = Quaternion.Rotate (Quaternion.Inverse (rotation), v - position);
			return new Vector3 (Div (l.x, s.x), Div (l.y, s.y), Div (l.z, s.z));
		}
	}

	public class RectTransform : Transform
	{
	}

	/// <summary>Instantiate: copies a hierarchy and points references inside it at the copies.</summary>
	static class Cloner
	{
		internal static T Clone<T> (T original, bool placed, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			List<Component[]> pairs = new List<Component[]> ();
			GameObject root = Copy (src, map, pairs);
			root.name = src.name + "(Clone)";
			Func<object, object> remap = null;
			remap = v => Remap (v, map, remap);
			foreach (Component[] p in pairs)
				p[1].CopyFrom (p[0], remap);
			root.transform.lp = placed ? position : src.transform.position;
			root.transform.lr = placed ? rotation : src.transform.rotation;
			root.transform.ls = src.transform.lossyScale;
			Register (root);
			Host.Refresh (root);
			return (T)map[original];
		}

		static GameObject Copy (GameObject src, Dictionary<Object, Object> map, List<Component[]> pairs)
		{
			GameObject dst = new GameObject (src.name, false);
			dst.self = src.self;
			dst.tag = src.tag;
			dst.layer = src.layer;
			map[src] = dst;
			foreach (Component c in src.components) {
				Component n;
				if (c == src.transform && c.GetType () == typeof(Transform))
					n = dst.transform;
				else {
					n = (Component)Activator.CreateInstance (c.GetType (), true);
					dst.Attach (n);
				}
				map[c] = n;
				if (c is Transform st) {
					Transform nt = (Transform)n;
					nt.lp = st.lp;
					nt.lr = st.lr;
					nt.ls = st.ls;
				} else
					pairs.Add (new Component[] { c, n });
			}
			foreach (Transform child in src.transform.children) {
				GameObject cc = Copy (child.go, map, pairs);
				cc.transform.parentT = dst.transform;
				dst.transform.children.Add (cc.transform);
			}
			return dst;
		}

		static void Register (GameObject g)
		{
			Host.Register (g);
			foreach (Transform c in g.transform.children)
				Register (c.go);
		}

		static object Remap (object v, Dictionary<Object, Object> map, Func<object, object> remap)
		{
			if (v is Object o)
				return map.TryGetValue (o, out Object n) ? n : o;
			if (v is Array a) {
				Array copy = Array.CreateInstance (a.GetType ().GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++)
					copy.SetValue (remap (a.GetValue (i)), i);
				return copy;
			}
			if (v != null && v.GetType ().IsGenericType) {
				Type gt = v.GetType ().GetGenericTypeDefinition ();
				if (gt == typeof(List<>)) {
					IList copy = (IList)Activator.CreateInstance (v.GetType ());
					foreach (object e in (IList)v)
						copy.Add (remap (e));
					return copy;
				}
				// Dictionaries are copied into the clone here. Unity does not serialize them, so a
				// clone made there does not get the original's entries.
				if (gt == typeof(Dictionary<,>)) {
					IDictionary copy = (IDictionary)Activator.CreateInstance (v.GetType ());
					foreach (DictionaryEntry e in (IDictionary)v)
						copy[e.Key] = remap (e.Value);
					return copy;
				}
			}
			return v;
		}
	}
}
