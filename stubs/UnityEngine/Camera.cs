// Stand-in for the Unity engine's Camera: a perspective projection from the camera's transform, field of view
// and the screen (or its target texture) size. Nothing is drawn; Render only clears the target texture.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		internal float nearClipPlane = 0.3f;

		/// <summary>Host hook: the colour that Render clears a target texture to.</summary>
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 1f);

		/// <summary>The texture Render draws into; set by the host, read by the game.</summary>
		public RenderTexture targetTexture { get; set; }

		internal static readonly List<Camera> all = new List<Camera>();

		internal override void OnAdded()
		{
			if (!gameObject.isAsset) all.Add(this);
		}

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				all.RemoveAll(c => c.destroyed);
				foreach (Camera c in all)
					if (c.enabled && c.gameObject.tag == "MainCamera" && c.gameObject.activeInHierarchy) return c;
				return null;
			}
		}

		/// <summary>Host hook: the enabled cameras on active objects, in creation order.</summary>
		public static Camera[] allCameras
		{
			get
			{
				all.RemoveAll(c => c.destroyed);
				return all.FindAll(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
			}
		}

		float pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		float pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		float aspect { get { return pixelWidth / pixelHeight; } }
		float tanHalfFov { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		/// <summary>Renders nothing: the target texture is cleared to the background colour.</summary>
		public void Render()
		{
			if (targetTexture != null) targetTexture.Clear(backgroundColor);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(transform.position, near - transform.position);
		}

		/// <summary>z is the distance in front of the camera, in world units.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float z = position.z;
			Vector3 local = new Vector3((position.x * 2f - 1f) * tanHalfFov * aspect * z, (position.y * 2f - 1f) * tanHalfFov * z, z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (Math.Abs(local.z) < 1e-6f) return new Vector3(0.5f, 0.5f, 0);
			return new Vector3(local.x / (local.z * tanHalfFov * aspect) * 0.5f + 0.5f, local.y / (local.z * tanHalfFov) * 0.5f + 0.5f, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
		}

		/// <summary>Host hook: the screen point where a world point shows.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}
	}
}
