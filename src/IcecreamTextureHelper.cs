/*
 * Loads ice-cream textures from Resources into static lists named after enum values, and serves
 * lookups and baked-texture file access through static methods. The constructor must run before
 * any getter, because it creates the lists and fills the taste colour table; a getter called
 * earlier hits a null list. Each loader tries one asset path per enum value and keeps only assets
 * that exist, so a getter returns null when no loaded texture's name matches. Baked textures are
 * PNG files that BakeTextureHelper writes to the same texture folder under persistentDataPath.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class IcecreamTextureHelper
{

	private static List<Texture> addOnTextureList;

	private static List<Texture> ballTextureList;

	private static List<Texture> containerTextureList;

	private static List<Texture> tasteTextureList;

	private static List<Texture> icecreamTextureList;

	/// <summary>
	/// Fixed colour per taste; only the eight tastes added in LoadTasteColor have entries.
	/// </summary>
	private static Dictionary<TasteType, Color> colors = new Dictionary<TasteType, Color>();

	public IcecreamTextureHelper()
	{
		this.LoadTasteColor();
		this.LoadAddOnStuffTexture();
		this.LoadBallTypeTexture();
		this.LoadContainerTypeTexture();
		this.LoadTasteTexture();
		this.LoedIcecreamTexture();
	}

	private void LoadTasteColor()
	{
		IcecreamTextureHelper.colors.Add(TasteType.Chocolate, new Color32(149, 66, 0, 255));
		IcecreamTextureHelper.colors.Add(TasteType.Grape, new Color32(194, 168, 255, 255));
		IcecreamTextureHelper.colors.Add(TasteType.Blueberry, new Color32(4, 193, 255, 255));
		IcecreamTextureHelper.colors.Add(TasteType.Mango, new Color32(255, 240, 0, 255));
		IcecreamTextureHelper.colors.Add(TasteType.Strawberry, new Color32(255, 135, 87, 255));
		IcecreamTextureHelper.colors.Add(TasteType.Tea, new Color32(180, 236, 92, 255));
		IcecreamTextureHelper.colors.Add(TasteType.Vanilla, new Color32(246, 246, 164, 255));
		IcecreamTextureHelper.colors.Add(TasteType.Peach, new Color32(255, 194, 255, 255));
	}

	private void LoadAddOnStuffTexture()
	{
		IcecreamTextureHelper.addOnTextureList = new List<Texture>();
		// Enum.GetValues returns every defined value, so one path is tried per add-on type, built
		// from its lowercased enum name.
		AddOnSutffType[] addOnTypes = Enum.GetValues(typeof(AddOnSutffType)) as AddOnSutffType[];
		foreach (AddOnSutffType addOnSutffType in addOnTypes)
		{
			Texture texture = Resources.Load("texture/decoration/" + addOnSutffType.ToString().ToLower()) as Texture;
			if (texture != null)
			{
				IcecreamTextureHelper.addOnTextureList.Add(texture);
			}
		}
	}

	private void LoadBallTypeTexture()
	{
		IcecreamTextureHelper.ballTextureList = new List<Texture>();
		IcecreamBallType[] ballTypes = Enum.GetValues(typeof(IcecreamBallType)) as IcecreamBallType[];
		foreach (IcecreamBallType icecreamBallType in ballTypes)
		{
			// Each ball type may have a two-colour and a three-colour variant; either or both can
			// be absent without error.
			Texture texture2Color = Resources.Load("texture/balltype/" + icecreamBallType.ToString().ToLower() + "2color") as Texture;
			if (texture2Color != null)
			{
				IcecreamTextureHelper.ballTextureList.Add(texture2Color);
			}
			Texture texture3Color = Resources.Load("texture/balltype/" + icecreamBallType.ToString().ToLower() + "3color") as Texture;
			if (texture3Color != null)
			{
				IcecreamTextureHelper.ballTextureList.Add(texture3Color);
			}
		}
	}

	private void LoadContainerTypeTexture()
	{
		IcecreamTextureHelper.containerTextureList = new List<Texture>();
		// Container textures are also keyed by ball type, with the same 2color and 3color
		// suffixes, but loaded from a different folder.
		IcecreamBallType[] ballTypes = Enum.GetValues(typeof(IcecreamBallType)) as IcecreamBallType[];
		foreach (IcecreamBallType icecreamBallType in ballTypes)
		{
			Texture texture2Color = Resources.Load("texture/containertype/" + icecreamBallType.ToString().ToLower() + "2color") as Texture;
			if (texture2Color != null)
			{
				IcecreamTextureHelper.containerTextureList.Add(texture2Color);
			}
			Texture texture3Color = Resources.Load("texture/containertype/" + icecreamBallType.ToString().ToLower() + "3color") as Texture;
			if (texture3Color != null)
			{
				IcecreamTextureHelper.containerTextureList.Add(texture3Color);
			}
		}
	}

	private void LoadTasteTexture()
	{
		IcecreamTextureHelper.tasteTextureList = new List<Texture>();
		TasteType[] tasteTypes = Enum.GetValues(typeof(TasteType)) as TasteType[];
		foreach (TasteType tasteType in tasteTypes)
		{
			Texture texture = Resources.Load("texture/tastetype/" + tasteType.ToString().ToLower()) as Texture;
			if (texture != null)
			{
				IcecreamTextureHelper.tasteTextureList.Add(texture);
			}
		}
	}

	private void LoedIcecreamTexture()
	{
		IcecreamTextureHelper.icecreamTextureList = new List<Texture>();
		TasteType[] tasteTypes = Enum.GetValues(typeof(TasteType)) as TasteType[];
		foreach (TasteType tasteType in tasteTypes)
		{
			Texture texture = Resources.Load("texture/icecreamtexture/" + tasteType.ToString().ToLower()) as Texture;
			if (texture != null)
			{
				IcecreamTextureHelper.icecreamTextureList.Add(texture);
			}
		}
	}

	public static Texture GetTasteTexture(TasteType type)
	{
		Texture result = null;
		foreach (Texture texture in IcecreamTextureHelper.tasteTextureList)
		{
			// Names are compared in lower case, so the asset name must equal the enum name apart
			// from case; the first match wins.
			if (texture.name.ToLower() == type.ToString().ToLower())
			{
				result = texture;
				break;
			}
		}
		return result;
	}

	public static Color GetTasteColor(TasteType type)
	{
		// Throws KeyNotFoundException for a taste with no entry in the colour table.
		return IcecreamTextureHelper.colors[type];
	}

	public static Texture GetAddOnStuffTexture(AddOnSutffType type)
	{
		Texture result = null;
		foreach (Texture texture in IcecreamTextureHelper.addOnTextureList)
		{
			if (texture.name.ToLower() == type.ToString().ToLower())
			{
				result = texture;
				break;
			}
		}
		return result;
	}

	public static Texture GetBallTypeTexture(IcecreamBallType type, int colorCount)
	{
		Texture result = null;
		// Single-colour requests use the two-colour texture: colorCount 0 or 1 becomes 2, so the
		// searched name ends in "2color", while 3 ends in "3color".
		if (colorCount <= 1)
		{
			colorCount = 2;
		}
		string textureName = type.ToString().ToLower() + colorCount + "color";
		foreach (Texture texture in IcecreamTextureHelper.ballTextureList)
		{
			if (texture.name.ToLower() == textureName)
			{
				result = texture;
				break;
			}
		}
		return result;
	}

	public static Texture GetContainerTypeTexture(IcecreamBallType type, int colorCount)
	{
		Texture result = null;
		// Same clamping as GetBallTypeTexture, searched in the container list instead.
		if (colorCount <= 1)
		{
			colorCount = 2;
		}
		string textureName = type.ToString().ToLower() + colorCount + "color";
		foreach (Texture texture in IcecreamTextureHelper.containerTextureList)
		{
			if (texture.name.ToLower() == textureName)
			{
				result = texture;
				break;
			}
		}
		return result;
	}

	public static Texture GetIcecreamTexture(TasteType type)
	{
		Texture result = null;
		foreach (Texture texture in IcecreamTextureHelper.icecreamTextureList)
		{
			if (texture.name.ToLower() == type.ToString().ToLower())
			{
				result = texture;
				break;
			}
		}
		return result;
	}

	public static string GetBakedIcecreamTextureNameByContainerId(int containerIndex)
	{
		// The baked file name is the index in decimal; container 3 maps to "3", which BakeTexture
		// and the load and clear methods then use as the file name.
		return containerIndex.ToString();
	}

	public static Texture2D LoadBakedIcecreamTexture(string name)
	{
		// The 512x512 size is only a starting value; LoadImage resizes the texture to the PNG's
		// own dimensions.
		Texture2D texture2D = new Texture2D(512, 512, TextureFormat.RGB24, false);
		string path = Application.persistentDataPath + "/texture/" + name;
		// ReadAllBytes throws if nothing has been baked under this name.
		byte[] data = File.ReadAllBytes(path);
		texture2D.LoadImage(data);
		return texture2D;
	}

	public static void ClearBakedIcecreanTexture(string name)
	{
		string path = Application.persistentDataPath + "/texture/" + name;
		// File.Delete does not throw when the file is absent, only when the directory is missing
		// or access fails.
		File.Delete(path);
	}
}
