// Stand-in for the 2D Toolkit plug-in's sprite and texture loader components. Skeleton: declarations only.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public int spriteId { get; set; }
	public int GetSpriteIdByName(string name) { return 0; }
}

public class tk2dTextureLoader : MonoBehaviour
{
	public bool isDoneLoading() { return true; }
}
