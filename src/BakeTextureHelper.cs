/*
 * Renders a camera into its target render texture and copies the pixels into an RGB texture. It
 * then writes them as PNG under the persistent data folder's texture directory, where
 * IcecreamTextureHelper reads and deletes them by the same name.
 */
using System.IO;
using UnityEngine;

public class BakeTextureHelper : MonoBehaviour
{
	[SerializeField]
	private Camera overrideCamera;

	private void Start()
	{
	}

	public void BakeTexture(string textureName)
	{
		Texture2D texture = this.RenderTextureImage(this.GetCamera());
		byte[] bytes = texture.EncodeToPNG();
		string path = Application.persistentDataPath + "/texture/" + textureName;
		File.WriteAllBytes(path, bytes);
	}

	private Camera GetCamera()
	{
		// The serialized camera is used first, then this object's camera, then Camera.main.
		Camera cam = (this.overrideCamera == null) ? base.camera : this.overrideCamera;
		return (cam == null) ? Camera.main : cam;
	}

	private Texture2D RenderTextureImage(Camera cam)
	{
		RenderTexture previousActive = RenderTexture.active;
		// ReadPixels reads from the active render texture, so the camera's target is made active
		// here and the previous one is restored afterwards.
		RenderTexture.active = cam.targetTexture;
		cam.Render();
		Texture2D texture = new Texture2D(cam.targetTexture.width, cam.targetTexture.height, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0f, 0f, cam.targetTexture.width, cam.targetTexture.height), 0, 0);
		texture.Apply();
		RenderTexture.active = previousActive;
		return texture;
	}
}
