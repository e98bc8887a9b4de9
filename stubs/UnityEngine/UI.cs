// Stand-in for the Unity engine written for this project: UI text, images and buttons, UnityEvent,
// and the two Standard Assets pieces the scripts name (the image effects and SmoothLookAt).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public delegate void UnityAction<T0, T1> (T0 arg0, T1 arg1);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call)
		{
			listeners.Add (call);
		}

		public void Invoke ()
		{
			foreach (UnityAction a in listeners.ToArray ())
				a ();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = new Color (0.2f, 0.2f, 0.2f, 1);
		public int fontSize { get; set; } = 14;
	}

	public class Image : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	/// <summary>A click is onClick.Invoke(); the host wires the listeners as a scene does.</summary>
	public class Button : Behaviour
	{
		public Events.UnityEvent onClick { get; set; } = new Events.UnityEvent ();
		public bool interactable { get; set; } = true;
	}
}

namespace UnityStandardAssets.ImageEffects
{
	/// <summary>Draws nothing here; only whether it is enabled counts.</summary>
	public class BlurOptimized : UnityEngine.MonoBehaviour
	{
	}

	public class BloomOptimized : UnityEngine.MonoBehaviour
	{
	}
}

/// <summary>The Standard Assets script: turns its object toward the target each frame.</summary>
public class SmoothLookAt : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform target;

	void Update ()
	{
		if (target)
			transform.LookAt (target);
	}
}
