using UnityEngine;

public class EffectPlayer : MonoBehaviour
{
	#region member
	// update animation in current layer and child layers.
	private Animation[]		animations;
	private ParticleSystem[]	particles;
	#endregion
	#region Predefine function
	void Awake()
	{
		// Collected once in Awake, so effects added as children later are not played.
		animations = GetComponentsInChildren<Animation>();
		particles = GetComponentsInChildren<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	#endregion	
	#region function
	// activate all effects
	public void Play()
	{

		foreach (Animation anim in animations)
		{
			// Skips clips already playing so Play does not restart them; animations without a clip
			// are left alone.
			if (anim.clip != null && !anim.isPlaying)
			{
				anim.Play();
			}
		}
		
		foreach (ParticleSystem particle in particles)
		{
			if (!particle.isPlaying)
			{
				particle.Play();
			}
		}
	}	
	#endregion
}
