/*
 * A blender ingredient with a serialized add-on type, whose drag sound plays as a decoration
 * effect.
 */
using UnityEngine;

public class AddOnStuff : StuffInBlender {
	[SerializeField]
	private AddOnSutffType type;
	public AddOnSutffType Type{
		get{
			return type;
		}
	}
	
	protected override void PlayDragSound(){
		IcecreamSoundEffectHelper.PlayEffectSoundInKitchen(soundName, SoundEffectType.Decoration);
	}
}
