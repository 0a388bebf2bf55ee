// Stand-in for the 2D Toolkit plug-in's sprite and texture loader components: a sprite shows the sprite of an id
// within its collection's names; a texture loader has its atlases in memory from its first frame.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	/// <summary>Host hook: the sprite names of this sprite's collection, in id order.</summary>
	public string[] spriteNames;

	public int spriteId { get; set; }

	/// <summary>The id of the named sprite in the collection, or -1 when it has none of that name.</summary>
	public int GetSpriteIdByName(string name) { return System.Array.IndexOf(spriteNames, name); }
}

public class tk2dTextureLoader : MonoBehaviour
{
	bool loaded;

	void Start() { loaded = true; }

	public bool isDoneLoading() { return loaded; }
}
