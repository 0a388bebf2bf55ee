/*
 * Moves taste container and add-on box data to and from IcecreamSaveDataManager. Loading matches
 * saved entries by tasteId or type. Saving writes every item's Data in inspector array order.
 */
using UnityEngine;

public class TasteContainerManager : MonoBehaviour {
	[SerializeField]
	private OriginalTasteContainer[] containers;
	[SerializeField]
	private AddOnStuffBox[] boxes;

	public void LoadData () {
		LoadOriginalTasteData();
		LoadAddOnStuffData();
	}
	
	private void LoadOriginalTasteData () {
		// For each container, the first saved entry with the same tasteId replaces its Data.
		// Containers with no match keep their current Data.
		OriginalTasteData[] savedDatas = IcecreamSaveDataManager.GetOriginalTasteData ();
		
		for (int i = 0; i < containers.Length; i++) {
			for (int j = 0; j < savedDatas.Length; j++) {
				if (containers[i].Data.tasteId == savedDatas[j].tasteId) {
					containers[i].Data = savedDatas[j];
					break;
				}
			}
		}
	}
	
	private void LoadAddOnStuffData () {
		AddOnStuffData[] savedDatas = IcecreamSaveDataManager.GetAddOnStuffData ();
		
		for (int i = 0; i < boxes.Length; i++) {
			for (int j = 0; j < savedDatas.Length; j++) {
				// Matches on type. The first saved entry of that type wins if there are
				// duplicates.
				if (boxes[i].Data.type == savedDatas[j].type) {
					boxes[i].Data = savedDatas[j];
					break;
				}
			}
		}
	}

	public void SaveData () {
		SetOriginalTasteData();
		SetAddOnStuffData();
	}
	
	private void SetOriginalTasteData () {
		// Array order follows the serialized containers array, not the saved order.
		OriginalTasteData[] datas = new OriginalTasteData[containers.Length];
		for (int i = 0; i < containers.Length; i++) {
			datas[i] = containers[i].Data;
		}
		
		IcecreamSaveDataManager.SetOriginalTasteData (datas);
	}
	
	private void SetAddOnStuffData () {
		AddOnStuffData[] datas = new AddOnStuffData[boxes.Length];
		for (int i = 0; i < boxes.Length; i++) {
			datas[i] = boxes[i].Data;
		}
		
		IcecreamSaveDataManager.SetAddOnStuffData (datas);
	}
	
	/// <summary>
	/// Calls DisableTouch on every container.
	/// </summary>
	public void DisableOriginalTasteContainers () {
		foreach (OriginalTasteContainer container in containers) {
			container.DisableTouch ();
		}
	}
	
	public void DisableAddOnStuffContainers () {
		foreach (AddOnStuffBox box in boxes) {
			box.DisableTouch ();
		}
	}
}
