/*
 * Spawns a draggable add-on item each time its child touch detector is touched. Setting Data
 * rewires the touch handler and loads the prefab chosen by the data's type. Each touch
 * instantiates that prefab at the spawn transform, parents it here and passes it the drag
 * colliders, finger id and sound name. The handler is then unhooked for half a second, so one
 * touch yields one item, and DisableTouch cancels that re-hook and turns the trigger collider off.
 */
using UnityEngine;

public class AddOnStuffBox : MonoBehaviour {
	
	[SerializeField]
	private AddOnStuffData data;
	public AddOnStuffData Data{
		get{
			return data;
		}
		set{
			data = value;
			RefreshContainer();
		}
	}
	
	/// <summary>
	/// Not serialized: it is filled only by the Data setter, which also hooks the touch handler, so
	/// no spawn can happen before Data is set.
	/// </summary>
	private AddOnStuff addOnStuffPrefab;
	[SerializeField]
	private Transform addOnStuffPosition;
	[SerializeField]
	private Collider[] dragColliders;
	private UnityInputDetectorBehaviour touchTrigger;
	[SerializeField]
	private string soundName;
	
	private void InstantiateNewTaste(int fingerId){
		AddOnStuff newTaste = Instantiate(addOnStuffPrefab, addOnStuffPosition.position, addOnStuffPosition.rotation) as AddOnStuff;
		
		newTaste.transform.parent = transform;
		
		newTaste.Initialize(dragColliders, fingerId, soundName);
	}
	
	/// <summary>
	/// Runs on every Data set; the touch handler is removed before it is added, so repeated sets
	/// keep one handler.
	/// </summary>
	private void RefreshContainer(){
		touchTrigger = GetComponentInChildren<UnityInputDetectorBehaviour>();
		touchTrigger.OnTouch -= HandleOnTouch;
		touchTrigger.OnTouch += HandleOnTouch;
		
		addOnStuffPrefab = GetPrefabByType();
	}
	
	private AddOnStuff GetPrefabByType(){
		// The asset name must match the enum name from data.type.ToString() exactly, since it is
		// appended to this folder path.
		GameObject prefabObject = Resources.Load("prefab/addonstuff/"+data.type.ToString()) as GameObject;
		return prefabObject.GetComponent<AddOnStuff>();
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
