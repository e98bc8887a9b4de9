using UnityEngine;

public class CSThursters : MonoBehaviour 
{

	public ParticleSystem[]feet;
	public ParticleSystem[]back;
	public Animator entire;
	private bool init;
	public bool flyout;
	public AudioSource lid;
	private float volumeSet;



	void OnEnable()
	{
		// Start does this on the first enable; init makes each later enable reset the fly-out too.
		if(init)
		{
			flyout = false;
			lid.Stop();

			foreach(ParticleSystem p in feet)
			{
				p.Stop();
			}
			foreach(ParticleSystem p in back)
			{
				p.Stop();
			}
		}
	}

	void Start()
	{
		lid.Stop();
		flyout = false;
		
		foreach(ParticleSystem p in feet)
		{
			p.Stop();
		}
		foreach(ParticleSystem p in back)
		{
			p.Stop();
		}
		init = true;

	}

	void FixedUpdate()
	{
		// comign out of ground animation
		if(controller.isBetween(entire.GetCurrentAnimatorStateInfo(0).normalizedTime,0.44f ,0.8f))
		{
			foreach(ParticleSystem p in feet)
			{
				p.Play();
				p.startLifetime = Mathf.Lerp(p.startLifetime,0.5f,Time.deltaTime * 1f);
			}
		}


		// The lid sound starts while normalized time is between 0.3 and 0.4, and only while not
		// flying out or already playing.
		if (controller.isBetween(entire.GetCurrentAnimatorStateInfo (0).normalizedTime, 0.3f, 0.4f) && entire.GetBool ("flyOut") == false && !lid.isPlaying) 
		{
			lid.Play();
		}
		//going back to ground animation
		if (controller.isBetween(entire.GetCurrentAnimatorStateInfo(0).normalizedTime ,1f ,2f))
		{
			
			
			foreach(ParticleSystem p in feet)
			{
				p.startLifetime = Mathf.Lerp(p.startLifetime ,0.05f,Time.deltaTime * 0.7f);
			}
		}
		// going up animation
		if (entire.GetBool("flyOut") == true) 
		{
			foreach(ParticleSystem p in feet)
			{
				p.startLifetime = Mathf.Lerp(p.startLifetime ,0.05f,Time.deltaTime * 0.7f);
			}

			// Back thrusters are started only once per fly-out; the flyout flag blocks a restart
			// every step.
			if(flyout == false)
			{
				foreach(ParticleSystem p in back)
				{
					p.Play();
				}
			}

			flyout = true;
		}
	}
}
