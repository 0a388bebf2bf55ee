/*
 * Builds effect clip names by appending the next number from a rhythm table to a base name, then
 * plays them as one-shots from a dictionary named after the effect type. Both tables share one
 * static cursor, x for the row and y for the column, and Initialize puts it back on the first
 * note.
 */
using UnityEngine;

public class IcecreamSoundEffectHelper
{
	private static int[][] rhythmTableShop = new int[][]
	{
		new int[]{1, 3, 5, 4},
		new int[]{2, 3, 4, 5, 6, 7},
		new int[]{1, 3, 5, 3},
		new int[]{4, 5, 6, 7, 8, 9},
		new int[]{1, 3, 5, 3},
		new int[]{2, 2, 4, 2, 7, 6},
		new int[]{1, 1, 3, 1, 3},
		new int[]{2, 4, 4, 4, 5, 5, 6, 7},
		new int[]{9, 8, 7, 6, 7, 6},
		new int[]{5, 4, 3, 2, 1}
	};

	private static int[][] rhythmTableKitchen = new int[][]
	{
		new int[]{1, 3, 5},
		new int[]{1, 4, 6},
		new int[]{2, 5, 7},
		new int[]{5, 3, 1},
		new int[]{6, 4, 1},
		new int[]{7, 5, 1}
	};

	private static int x;
	private static int y;

	public static void Initialize()
	{
		x = 0;
		y = 0;
	}

	/// <summary>
	/// Example: with name "pop" and x = 0, y = 0 this plays "pop1"; after the fourth note of row 0,
	/// y returns to 0 and x to 1; after the last row, x wraps to 0.
	/// </summary>
	public static void PlayEffectSoundInShop (string name, SoundEffectType type)
	{
		string clipName = name + rhythmTableShop[x][y];

		y ++;
		if (y >= rhythmTableShop[x].Length)
		{
			y = 0;
			x ++;

			if (x >= rhythmTableShop.Length)
			{
				x = 0;
			}
		}

		// SoundEffectType.Syrup, for instance, gives the dictionary "syrupeffect".
		string dictionary = type.ToString ().ToLower () + "effect";
		SoundManager.PlayOneShot (clipName, dictionary);
	}

	/// <summary>
	/// Walks its table like the shop version, but finishing the last row jumps to a random row
	/// instead of row 0.
	/// </summary>
	public static void PlayEffectSoundInKitchen (string name, SoundEffectType type)
	{
		string clipName = name + rhythmTableKitchen[x][y];

		y ++;
		if (y >= rhythmTableKitchen[x].Length)
		{
			y = 0;
			x ++;

			if (x >= rhythmTableKitchen.Length)
			{
				x = Random.Range (0, rhythmTableKitchen.Length);
			}
		}

		string dictionary = type.ToString ().ToLower () + "effect";
		SoundManager.PlayOneShot (clipName, dictionary);
	}
}
