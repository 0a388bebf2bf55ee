/*
 * Moves a serialized eat particle system onto the animal's mouth point and plays it on request.
 * Initialize must run before ShowEatEffect so that the effect sits at the mouth, zeroed in
 * position and rotation.
 */
using UnityEngine;

// 角色特效輔助類別
public class AnimalEffectHelper : MonoBehaviour
{
    
    // 吃東西的特效
	[SerializeField]
    private ParticleSystem eatEffect;
	
    // 對應的角色
	private IcecreamAnimal animal;

	// 初始化	
	public void Initialize(IcecreamAnimal animal) {
        this.animal = animal;

        // 讓特效系統的父物件連動至角色嘴部
        eatEffect.transform.parent = animal.PointHelper.Mouth;
		eatEffect.transform.localPosition = Vector3.zero;
		eatEffect.transform.localRotation = Quaternion.identity;
    }
    
    // 顯示吃東西的特效
    public void ShowEatEffect() {
        eatEffect.Play();
    }
}
