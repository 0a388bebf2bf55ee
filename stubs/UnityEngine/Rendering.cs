// Stand-in for the Unity engine's rendering types. Nothing is drawn: renderers, materials, meshes and text keep the
// values set on them, and textures keep pixels (EncodeToPNG/LoadImage use real PNG through StbImageWriteSharp and
// StbImageSharp).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Renderer : Component
	{
		internal bool enabledState = true;
		internal Material sharedMat;
		[NonSerialized] internal Material ownMat;

		public bool enabled { get { return enabledState; } set { enabledState = value; } }

		/// <summary>
		/// The renderer's own copy of its material, made on first use, as in Unity; a material assigned here is
		/// copied on the next read too, so renderers given the same material do not share changes.
		/// </summary>
		public Material material
		{
			get
			{
				if (ownMat == null)
				{
					ownMat = sharedMat != null ? new Material(sharedMat) : new Material();
					ownMat.name = (sharedMat != null ? sharedMat.name : "Default-Material") + " (Instance)";
				}
				return ownMat;
			}
			set
			{
				sharedMat = value;
				ownMat = null;
			}
		}

		/// <summary>Host hook: the material shared with other renderers.</summary>
		public Material sharedMaterial
		{
			get { return ownMat ?? sharedMat; }
			set
			{
				sharedMat = value;
				ownMat = null;
			}
		}

		internal override void CopyFrom(Component source)
		{
			sharedMat = ((Renderer)source).sharedMaterial;
		}
	}

	/// <summary>Host-side renderer for plain meshes.</summary>
	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class MeshFilter : Component
	{
		[NonSerialized] Mesh ownMesh;

		/// <summary>The filter's own mesh, made on first use.</summary>
		public Mesh mesh
		{
			get
			{
				if (ownMesh == null) ownMesh = new Mesh();
				return ownMesh;
			}
		}
	}

	public class Mesh : Object
	{
		Color[] meshColors = new Color[0];

		public Color[] colors { get { return (Color[])meshColors.Clone(); } set { meshColors = value == null ? new Color[0] : (Color[])value.Clone(); } }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		/// <summary>Host hook: a plain material.</summary>
		public Material() { name = "Material"; }

		internal Material(Material source)
		{
			name = source.name;
			foreach (KeyValuePair<string, Color> p in source.colors) colors[p.Key] = p.Value;
			foreach (KeyValuePair<string, float> p in source.floats) floats[p.Key] = p.Value;
			foreach (KeyValuePair<string, Texture> p in source.textures) textures[p.Key] = p.Value;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
			renderQueue = source.renderQueue;
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public int renderQueue { get; set; } = 2000;

		public Color GetColor(string propertyName)
		{
			return colors.TryGetValue(propertyName, out Color c) ? c : Color.white;
		}

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }

		/// <summary>Host hook.</summary>
		public float GetFloat(string propertyName) { return floats.TryGetValue(propertyName, out float f) ? f : 0f; }

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

		/// <summary>Host hook.</summary>
		public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out Texture t) ? t : null; }
	}

	public class Sprite : Object { }

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public enum TextureFormat
	{
		RGB24 = 3
	}

	public class Texture : Object
	{
		internal int texWidth, texHeight;
		public int width { get { return texWidth; } }
		public int height { get { return texHeight; } }
	}

	public class Texture2D : Texture
	{
		internal Color32[] pixels;

		/// <summary>RGB24 is the only format, so the alpha channel is not kept in a PNG.</summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			texWidth = width;
			texHeight = height;
			pixels = new Color32[width * height];
		}

		public void Apply() { }

		/// <summary>Copies pixels from the active render texture into this one, at destX, destY.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture rt = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++)
			{
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
					if (dx < 0 || dy < 0 || dx >= texWidth || dy >= texHeight) continue;
					Color32 c = new Color32(0, 0, 0, 255);
					if (rt != null && sx >= 0 && sy >= 0 && sx < rt.width && sy < rt.height) c = rt.pixels[sy * rt.width + sx];
					pixels[dy * texWidth + dx] = c;
				}
			}
		}

		public byte[] EncodeToPNG()
		{
			byte[] data = new byte[texWidth * texHeight * 3];
			for (int y = 0; y < texHeight; y++)
			{
				for (int x = 0; x < texWidth; x++)
				{
					Color32 c = pixels[(texHeight - 1 - y) * texWidth + x];
					int i = (y * texWidth + x) * 3;
					data[i] = c.r;
					data[i + 1] = c.g;
					data[i + 2] = c.b;
				}
			}
			using (MemoryStream ms = new MemoryStream())
			{
				new StbImageWriteSharp.ImageWriter().WritePng(data, texWidth, texHeight, StbImageWriteSharp.ColorComponents.RedGreenBlue, ms);
				return ms.ToArray();
			}
		}

		/// <summary>Reads a PNG (or JPG) and takes its size; false when the data is no image.</summary>
		public bool LoadImage(byte[] data)
		{
			StbImageSharp.ImageResult image;
			try
			{
				image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			}
			catch (Exception)
			{
				return false;
			}
			texWidth = image.Width;
			texHeight = image.Height;
			pixels = new Color32[texWidth * texHeight];
			for (int y = 0; y < texHeight; y++)
			{
				for (int x = 0; x < texWidth; x++)
				{
					int i = (y * texWidth + x) * 4;
					pixels[(texHeight - 1 - y) * texWidth + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
				}
			}
			return true;
		}
	}

	public class RenderTexture : Texture
	{
		internal Color32[] pixels;

		/// <summary>Host hook.</summary>
		public RenderTexture(int width, int height, int depth)
		{
			texWidth = width;
			texHeight = height;
			pixels = new Color32[width * height];
		}

		public static RenderTexture active { get; set; }

		internal void Clear(Color color)
		{
			Color32 c = Color32.From(color);
			for (int i = 0; i < pixels.Length; i++) pixels[i] = c;
		}
	}
}
