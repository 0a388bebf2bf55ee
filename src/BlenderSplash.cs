/*
 * Drives the splash visuals inside the blender from a height between 0 and 1. SetHeight derives
 * scroll speed, texture tiling and particle emission rate. Update, while working, pushes these to
 * the front and rear splash materials, the child animators and all child particle systems. Cookie
 * and chocolate particles are reparented onto an add-on and started or stopped around height
 * thresholds.
 */
using UnityEngine;

public class BlenderSplash : MonoBehaviour {
	[SerializeField]
	private float minSpeed;
	[SerializeField]
	private float maxSpeed;
	[SerializeField]
	private float minEmitRate;
	[SerializeField]
	private float maxEmitRate;
	
	[SerializeField]
	private Renderer frontSplash;
	[SerializeField]
	private Renderer rearSplash;
	[SerializeField]
	private ParticleSystem cookie;
	[SerializeField]
	private ParticleSystem chocolate;
	
	private Vector2 offset = Vector2.zero;
	private Vector2 tile = Vector2.one;
	
	private float height, speed, tileY, emitRate;
	private bool working = false;
	private Animator[] animators;
	private bool hasCookie, hasChocolate;
	
	private ParticleSystem[] splashParticles;

	void Start () {
		animators = GetComponentsInChildren<Animator>();
		// StartWorking may run before Start, so each of them fills the list only if it is still
		// null.
		if(splashParticles == null){
			splashParticles = GetComponentsInChildren<ParticleSystem>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(working){
			SetOffset();
			// Reset to a fixed world rotation every frame, however the add-on they are parented to
			// turns.
			cookie.transform.eulerAngles = new Vector3(270, 0, 0);
			chocolate.transform.eulerAngles = new Vector3(270, 0, 0);
		}
	}
	
	private void SetOffset(){
		offset = frontSplash.material.mainTextureOffset;
		offset.x += Time.deltaTime*speed;
		// Keeps the horizontal scroll within 0 to 1.
		if(offset.x > 1){
			offset.x -= 1;
		}
		// Example: height 0.5 gives tileY 0.55 and offset.y 0.45, so the top 55% of the texture is
		// shown.
		offset.y = 1 - tileY;
		tile.y = tileY;
		frontSplash.material.mainTextureOffset = offset;
		frontSplash.material.mainTextureScale = tile;
		
		rearSplash.material.mainTextureOffset = offset;
		rearSplash.material.mainTextureScale = tile;
		
		foreach(var animator in animators){
			animator.SetFloat("height", height);
		}
		
		foreach(var particle in splashParticles){
			particle.emissionRate = emitRate;
		}
	}
	
	public void StartWorking(){
		working = true;
		if(splashParticles == null){
			splashParticles = GetComponentsInChildren<ParticleSystem>();
		}
		foreach(var par in splashParticles){
			par.Play();
			par.emissionRate = emitRate;
		}
	}
	
	public void StopWorking(){
		working = false;
		
		foreach(var par in splashParticles){
			par.Stop();
		}
	}
	
	public void SetHeight(float height){
		this.height = height;
		speed = Mathf.Lerp(minSpeed, maxSpeed, height);
		tileY = Mathf.Lerp(0.1f, 1f, height);
		emitRate = Mathf.Lerp(minEmitRate, maxEmitRate, height);
		if(hasCookie){
			// Starts above 0.3 and stops below 0.2; the gap keeps a height near one value from
			// toggling the particles on every call.
			if(!cookie.isPlaying && height > 0.3f){
				cookie.Play();
			}
			if(cookie.isPlaying && height < 0.2f){
				cookie.Stop();
			}
		}
		if(hasChocolate){
			if(!chocolate.isPlaying && height > 0.3f){
				chocolate.Play();
			}
			if(chocolate.isPlaying && height < 0.2f){
				chocolate.Stop();
			}
		}
	}
	
	public void SetHasCookie(Transform addOn){
		hasCookie = true;
		cookie.transform.parent = addOn;
		cookie.transform.localPosition = Vector3.zero;
	}
	
	public void SetHasChocolate(Transform addOn){
		hasChocolate = true;
		chocolate.transform.parent = addOn;
		chocolate.transform.localPosition = Vector3.zero;
	}
	
	public void SetColors(Color[] colors){
		
		// Exactly three color slots are set, and missing entries reuse colors[0]; e.g. two colors
		// give slot 3 the value of colors[0].
		for(int i = 0; i < 3; i++){
			if(i >= colors.Length){
				SetColor(i+1, colors[0]);
			}else{
				SetColor(i+1, colors[i]);
			}
		}
		
	}
	
	private void SetColor(int index, Color c){
		
		frontSplash.material.SetColor("_Color"+index, c);
		// The rear splash gets the color with every component, alpha included, scaled by 0.7; a
		// particle system gets the color only if one exists at that index.
		rearSplash.material.SetColor("_Color"+index, c*0.7f);
		if(index-1 < splashParticles.Length){
			splashParticles[index-1].startColor = c;
		}
	}
	
}
