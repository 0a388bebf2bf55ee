/*
 * Maps a scene type string to its music clip name; any unlisted value, including different casing,
 * gets an empty string.
 */
using UnityEngine;

public class MusicSuplier
{
	public static string SupplyMusicClipForScene(string sceneType)
	{
		string musicSceneName = string.Empty;

		if (sceneType == "introscene")
		{
			musicSceneName = "start";
		}
		else if (sceneType == "icecreamscene")
		{
			musicSceneName = "icecreamlevel";
		}
		else if (sceneType == "kitchenscene")
		{
			musicSceneName = "kitchenlevel";
		}

		return musicSceneName;
	}
}
