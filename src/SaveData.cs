/*
 * Plain data classes for the game's saved state: container contents, taste and add-on stock with
 * prices, money, and sound, music and promotion switches.
 */
using UnityEngine;
using System.Xml.Serialization;

public class SaveData{
	public float version = 1.01f;
	public bool originalData = true;

	/// <summary>
	/// These arrays stay null until assigned, so readers must handle a missing list.
	/// </summary>
	public IcecreamContainerData[] containerDatas;
	public OriginalTasteData[] tasteDatas;
	public AddOnStuffData[] addOnStuffDatas;
	
	public int money = 0;
	
	public bool soundEnabled = true;
	public bool musicEnabled = true;
	public bool promotionEnabled = true;
}

[System.Serializable]
public class IcecreamContainerData{
	public int containerId;
	public TasteType[] tasteTypes;
	public AddOnSutffType[] addOnTypes;
	public IcecreamBallType ballType;
	public int ballCount;
}

[System.Serializable]
public class OriginalTasteData{
	public int tasteId;
	public TasteType type;
	public int Amount = 0;
	public int price = 0;
}

[System.Serializable]
public class AddOnStuffData{
	public AddOnSutffType type;
	public int Amount = 0;
	public int price = 0;
}
