/*
 * Spawns a draggable taste item each time its child touch detector is touched, and tints the
 * container and every spawned item with the color of Data's taste type. Setting Data wires the
 * touch handler. After a spawn the handler is unhooked for 0.5 s, so one touch gives one item, and
 * DisableTouch cancels that re-hook and turns the trigger collider off.
 */
using UnityEngine;

public class OriginalTasteContainer : MonoBehaviour {
	
	[SerializeField]
	private OriginalTasteData data;
	public OriginalTasteData Data{
		get{
			return data;
		}
		set{
			data = value;
			RefreshContainer();
		}
	}
	
	[SerializeField]
	private OriginalTaste originalTastePrefab;
	[SerializeField]
	private Transform tastePosition;
	[SerializeField]
	private Collider[] dragColliders;
	[SerializeField]
	private Renderer tasteRenderer;
	[SerializeField]
	private string soundName;
	
	private UnityInputDetectorBehaviour touchTrigger;
	
	private void InstantiateNewTaste(int fingerId){
		// Spawned with identity rotation, and the taste type is applied after Initialize.
		OriginalTaste newTaste = Instantiate(originalTastePrefab, tastePosition.position, Quaternion.identity) as OriginalTaste;
		
		newTaste.transform.parent = transform;
		
		newTaste.Initialize(dragColliders, fingerId, soundName);
		newTaste.SetTasteType(data.type);
	}
	
	private void RefreshContainer(){
		touchTrigger = GetComponentInChildren<UnityInputDetectorBehaviour>();
		// Removed before it is added, so repeated Data sets keep one handler.
		touchTrigger.OnTouch -= HandleOnTouch;
		touchTrigger.OnTouch += HandleOnTouch;
		
		tasteRenderer.material.SetColor("_AddColor", IcecreamTextureHelper.GetTasteColor(data.type));
	}
	
	private void HandleOnTouch(UnityInputDetectorTouch touch){
		InstantiateNewTaste(touch.fingerId);
		
		touchTrigger.OnTouch -= HandleOnTouch;
		Invoke("EnableTouch", 0.5f);
	}
	
	private void EnableTouch(){
		touchTrigger.OnTouch += HandleOnTouch;
	}
	
	public void DisableTouch(){
		CancelInvoke();
		touchTrigger.collider.enabled = false;
	}
}
