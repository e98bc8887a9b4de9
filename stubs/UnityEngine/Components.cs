// Stand-in for the Unity engine written for this project: renderers and materials, lights, cameras,
// audio, particle systems and the Animator. Nothing is drawn or heard; each keeps the state and the
// timing the game's scripts read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object> ();
		internal Renderer owner;

		/// <summary>A plain material (the host's part; a real one needs a shader).</summary>
		public Material ()
		{
			name = "Material";
		}

		public Material (Material source)
		{
			name = source.name;
			color = source.color;
			properties = new Dictionary<string, object> (source.properties);
		}

		public Color color { get; set; } = Color.white;

		public void SetTextureOffset (string propertyName, Vector2 offset) { properties[propertyName + "_ST"] = offset; }
		public Vector2 GetTextureOffset (string propertyName) { return properties.TryGetValue (propertyName + "_ST", out object v) ? (Vector2)v : new Vector2 (); }
		public void SetFloat (string propertyName, float value) { properties[propertyName] = value; }
		public float GetFloat (string propertyName) { return properties.TryGetValue (propertyName, out object v) ? (float)v : 0; }
		public void SetColor (string propertyName, Color value) { properties[propertyName] = value; }
	}

	public class Renderer : Component
	{
		internal Material[] slots = new Material[0];

		public bool enabled { get; set; } = true;

		Material Own (int i)
		{
			if (slots[i] != null && slots[i].owner != this)
				slots[i] = new Material (slots[i]) { owner = this };
			return slots[i];
		}

		/// <summary>Reading gives this renderer its own copy of the first material, made once.</summary>
		public Material material {
			get { return slots.Length == 0 ? null : Own (0); }
			set {
				if (slots.Length == 0)
					slots = new Material[1];
				slots[0] = value;
			}
		}

		/// <summary>A new array of this renderer's own material copies; edits count only when assigned back.</summary>
		public Material[] materials {
			get {
				for (int i = 0; i < slots.Length; i++)
					Own (i);
				return (Material[])slots.Clone ();
			}
			set { slots = (Material[])value.Clone (); }
		}

		/// <summary>A new array of the materials as assigned, with no copies made.</summary>
		public Material[] sharedMaterials {
			get { return (Material[])slots.Clone (); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> points = new List<Vector3> ();
		internal Color startColor, endColor;
		internal float startWidth, endWidth;

		public void SetPosition (int index, Vector3 position)
		{
			while (points.Count <= index)
				points.Add (new Vector3 ());
			points[index] = position;
		}

		public Vector3 GetPosition (int index)
		{
			return index < points.Count ? points[index] : new Vector3 ();
		}

		public void SetColors (Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}

		public void SetWidth (float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}
	}

	public class Light : Behaviour
	{
	}

	public class Camera : Behaviour
	{
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class AudioClip : Object
	{
		internal float length;

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
		}
	}

	/// <summary>Plays its clip on the audio clock, which stops while AudioListener.pause is set.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		bool playing;
		double startedAt;
		float offset;

		public float time {
			get { return playing ? (float)(offset + Host.audioClock - startedAt) : offset; }
			set {
				offset = value;
				startedAt = Host.audioClock;
			}
		}

		public bool isPlaying {
			get {
				if (playing && (clip == null || (!loop && Host.audioClock - startedAt + offset >= clip.length))) {
					playing = false;
					offset = 0;
				}
				return playing;
			}
		}

		/// <summary>From the start, or from time if it was set while stopped.</summary>
		public void Play ()
		{
			if (!enabled || go == null || !go.live)
				return;
			if (playing)
				offset = 0;
			playing = clip != null;
			startedAt = Host.audioClock;
		}

		public void Stop ()
		{
			playing = false;
			offset = 0;
		}

		internal override void Enable ()
		{
			base.Enable ();
			if (playOnAwake)
				Play ();
		}

		internal override void Disable ()
		{
			base.Disable ();
			Stop ();
		}
	}

	public class AudioListener : Behaviour
	{
		public static bool pause { get; set; }
		public static float volume { get; set; } = 1;
	}

	/// <summary>Emits nothing; keeps whether it plays, on scaled time, and its settings.</summary>
	public class ParticleSystem : Component
	{
		public bool playOnAwake = true;
		public bool loop = true;
		public float duration = 5;
		bool playing;
		double startedAt;
		internal bool emitting = true;

		public float startLifetime { get; set; } = 5;
		public float startSpeed { get; set; } = 5;
		public bool enableEmission { get { return emitting; } set { emitting = value; } }
		public EmissionModule emission { get { return new EmissionModule (this); } }

		public bool isPlaying {
			get {
				if (playing && !loop && Host.now - startedAt >= duration)
					playing = false;
				return playing;
			}
		}

		/// <summary>Starts unless already playing.</summary>
		public void Play ()
		{
			if (isPlaying)
				return;
			playing = true;
			startedAt = Host.now;
		}

		public void Stop ()
		{
			playing = false;
		}

		/// <summary>With restart, back to the start and paused until Play.</summary>
		public void Simulate (float t, bool withChildren = true, bool restart = true)
		{
			if (restart) {
				playing = false;
				startedAt = Host.now - t;
			}
		}

		internal override void OnActivated ()
		{
			if (playOnAwake) {
				playing = false;
				Play ();
			}
		}

		internal override void OnDeactivated ()
		{
			playing = false;
		}

		/// <summary>A handle: setting enabled on any copy changes the system.</summary>
		public struct EmissionModule
		{
			readonly ParticleSystem system;

			internal EmissionModule (ParticleSystem system)
			{
				this.system = system;
			}

			public bool enabled {
				get { return system.emitting; }
				set { system.emitting = value; }
			}
		}
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		internal string layerName;

		public float normalizedTime { get; internal set; }

		/// <summary>Unity's hash of the full path: the signed CRC32 of "Layer.State".</summary>
		public int fullPathHash { get { return Crc (layerName + "." + state); } }

		public bool IsName (string name)
		{
			return name == state || name == layerName + "." + state;
		}

		static int Crc (string s)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes (s)) {
				c ^= b;
				for (int k = 0; k < 8; k++)
					c = (c & 1) != 0 ? (c >> 1) ^ 0xEDB88320 : c >> 1;
			}
			return unchecked((int)~c);
		}
	}

	/// <summary>
	/// No clips or controllers exist: keeps parameters and, per layer, a current state whose
	/// normalizedTime grows one loop a second. States change by Play, a trigger's transition or an exit time; behaviours attached to a state
	/// hear it entered, run and left. A state Played before the first activation is the layer's default.
	/// </summary>
	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object> ();
		Dictionary<int, string> states = new Dictionary<int, string> ();
		Dictionary<int, float> times = new Dictionary<int, float> ();
		Dictionary<int, string> defaults = new Dictionary<int, string> ();
		Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>> ();
		List<(string trigger, string state, int layer)> transitions = new List<(string, string, int)> ();
		List<(string state, string to, int layer)> exits = new List<(string, string, int)> ();
		bool everEnabled;

		public float speed { get; set; } = 1;

		/// <summary>The host's part: attaches a behaviour to a state, as a controller asset does.</summary>
		public void AddStateBehaviour (string state, StateMachineBehaviour behaviour)
		{
			if (!behaviours.TryGetValue (state, out List<StateMachineBehaviour> list))
				behaviours[state] = list = new List<StateMachineBehaviour> ();
			list.Add (behaviour);
		}

		/// <summary>The host's part: a set trigger takes the layer to the state, and is used up.</summary>
		public void AddTransition (string trigger, string state, int layer = 0)
		{
			transitions.Add ((trigger, state, layer));
		}

		/// <summary>The host's part: once the state's normalizedTime reaches 1, the layer goes to the named state, or back to its default.</summary>
		public void AddExitTransition (string state, string to = null, int layer = 0)
		{
			exits.Add ((state, to, layer));
		}

		public bool GetBool (string name)
		{
			return parameters.TryGetValue (name, out object v) && v is bool b && b;
		}

		public void SetBool (string name, bool value)
		{
			parameters[name] = value;
		}

		public void SetTrigger (string name)
		{
			parameters[name] = true;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex)
		{
			return Info (layerIndex);
		}

		AnimatorStateInfo Info (int layer)
		{
			return new AnimatorStateInfo {
				state = states.TryGetValue (layer, out string s) ? s : "",
				layerName = layer == 0 ? "Base Layer" : "Layer " + layer,
				normalizedTime = times.TryGetValue (layer, out float t) ? t : 0
			};
		}

		/// <summary>Jumps to a state (layer -1 means the first layer).</summary>
		public void Play (string stateName, int layer = -1, float normalizedTime = 0)
		{
			if (layer < 0)
				layer = 0;
			if (!everEnabled)
				defaults[layer] = stateName;
			Enter (layer, stateName, normalizedTime, true);
		}

		void Enter (int layer, string state, float time, bool exitOld)
		{
			if (exitOld && states.ContainsKey (layer))
				Notify (layer, (b, i) => b.OnStateExit (this, i, layer));
			states[layer] = state;
			times[layer] = time;
			if (go != null && go.live && enabled)
				Notify (layer, (b, i) => b.OnStateEnter (this, i, layer));
		}

		void Notify (int layer, Action<StateMachineBehaviour, AnimatorStateInfo> call)
		{
			AnimatorStateInfo info = Info (layer);
			if (behaviours.TryGetValue (info.state, out List<StateMachineBehaviour> list))
				foreach (StateMachineBehaviour b in list.ToArray ()) {
					try {
						call (b, info);
					} catch (Exception e) {
						Host.Fail (e);
					}
				}
		}

		/// <summary>Clears the parameters and puts each layer back in its default state.</summary>
		public void Rebind ()
		{
			parameters.Clear ();
			states.Clear ();
			times.Clear ();
			foreach (KeyValuePair<int, string> d in defaults)
				Enter (d.Key, d.Value, 0, false);
		}

		internal override void Enable ()
		{
			base.Enable ();
			everEnabled = true;
			Rebind ();
		}

		internal void Tick (float dt)
		{
			if (!enabled)
				return;
			foreach ((string trigger, string state, int layer) tr in transitions)
				if (GetBool (tr.trigger)) {
					parameters[tr.trigger] = false;
					Enter (tr.layer, tr.state, 0, true);
				}
			foreach ((string state, string to, int layer) ex in exits)
				if (states.TryGetValue (ex.layer, out string s) && s == ex.state && times[ex.layer] >= 1)
					Enter (ex.layer, ex.to ?? (defaults.TryGetValue (ex.layer, out string d) ? d : ""), 0, true);
			SortedSet<int> layers = new SortedSet<int> (states.Keys) { 0 };
			foreach (int layer in layers) {
				times[layer] = (times.TryGetValue (layer, out float t) ? t : 0) + dt * speed;
				Notify (layer, (b, i) => b.OnStateUpdate (this, i, layer));
			}
		}

		internal override void CopyFrom (Component src, Func<object, object> remap)
		{
			base.CopyFrom (src, remap);
			behaviours = new Dictionary<string, List<StateMachineBehaviour>> ();
			foreach (KeyValuePair<string, List<StateMachineBehaviour>> kv in ((Animator)src).behaviours)
				foreach (StateMachineBehaviour b in kv.Value)
					AddStateBehaviour (kv.Key, b.Copy ());
			everEnabled = false;
		}
	}

	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		internal StateMachineBehaviour Copy ()
		{
			return (StateMachineBehaviour)MemberwiseClone ();
		}
	}
}
