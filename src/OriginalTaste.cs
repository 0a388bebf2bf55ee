/*
 * A blender ingredient tinted on both renderers with its taste type's color, playing pick sounds
 * when dragged.
 */
using UnityEngine;

public class OriginalTaste : StuffInBlender {
	private TasteType tasteType;
	private bool playedSound = false;
	
	public void SetTasteType(TasteType t){
		tasteType = t;
		normalRenderer.material.SetColor("_Color", IcecreamTextureHelper.GetTasteColor(t));
		blendRenderer.material.SetColor("_Color", IcecreamTextureHelper.GetTasteColor(t));
	}
	
	public TasteType GetTasteType(){
		return tasteType;
	}
	
	protected override void PlayDragSound(){
		SoundManager.PlayOneShot("pickball", "kitchen");
		
		IcecreamSoundEffectHelper.PlayEffectSoundInKitchen(soundName, SoundEffectType.Ball);
	}
	
	void OnCollisionEnter(Collision c){
		var soundHelper = c.collider.GetComponent<OriginalTasteSoundHelper>();
		// The first contact with a sound-enabled object plays one of four random clips (Range
		// gives 1 to 4) and enables this object's own helper, so later pieces landing on it sound
		// too; each piece plays at most once.
		if(!playedSound && soundHelper != null && soundHelper.allowSound){
			SoundManager.PlayOneShot("ballbuild"+UnityEngine.Random.Range(1,5), "kitchen");
			GetComponent<OriginalTasteSoundHelper>().allowSound = true;
			playedSound = true;
		}
	}
	
}
