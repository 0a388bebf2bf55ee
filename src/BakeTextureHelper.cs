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
		// Renders the chosen camera now and writes a PNG to persistentDataPath/texture/, where
		// LoadBakedIcecreamTexture reads it back.
		Texture2D texture2D = this.RenderTextureImage(this.GetCamera());
		byte[] bytes = texture2D.EncodeToPNG();
		string str = Application.persistentDataPath + "/texture/" + textureName;
		File.WriteAllBytes(str, bytes);
	}

	private Camera GetCamera()
	{
		// Camera order is overrideCamera, then this object's camera, then Camera.main.
		Camera result = (!(this.overrideCamera != null)) ? base.camera : this.overrideCamera;
		return (!(result != null)) ? Camera.main : result;
	}

	private Texture2D RenderTextureImage(Camera cam)
	{
		RenderTexture active = RenderTexture.active;
		// ReadPixels reads from the active RenderTexture, so the camera needs a targetTexture. The
		// previous active texture is restored afterwards.
		RenderTexture.active = cam.targetTexture;
		cam.Render();
		Texture2D texture2D = new Texture2D(cam.targetTexture.width, cam.targetTexture.height, TextureFormat.RGB24, false);
		texture2D.ReadPixels(new Rect(0f, 0f, (float)cam.targetTexture.width, (float)cam.targetTexture.height), 0, 0);
		texture2D.Apply();
		RenderTexture.active = active;
		return texture2D;
	}
}
