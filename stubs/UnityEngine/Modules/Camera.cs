// Stand-in for UnityEngine.Camera (Unity engine): perspective/orthographic projection from its transform and the host's screen size; draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public enum MonoOrStereoscopicEye
		{
			Left,
			Right,
			Mono
		}

		private static readonly List<Camera> s_Enabled = new List<Camera>();
		private float m_Aspect = -1f;

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public RenderTexture targetTexture { get; set; }

		// The first enabled camera tagged MainCamera, else the first enabled camera.
		public static Camera main
		{
			get
			{
				s_Enabled.RemoveAll(c => c == null);
				// Unity returns null when no enabled camera is tagged MainCamera. Falling back to
				// the first enabled camera happens only in this stub.
				return s_Enabled.Find(c => c.gameObject.tag == "MainCamera") ?? (s_Enabled.Count > 0 ? s_Enabled[0] : null);
			}
		}

		/// <summary>
		/// The size always comes from the host screen, even when targetTexture is set. Unity sizes
		/// a camera by its target texture.
		/// </summary>
		public int pixelWidth => (int)StubEngine.ScreenWidth;
		public int pixelHeight => (int)StubEngine.ScreenHeight;
		public float aspect { get => m_Aspect > 0f ? m_Aspect : (float)pixelWidth / pixelHeight; set => m_Aspect = value; }

		private void OnEnable()
		{
			s_Enabled.Add(this);
		}

		private void OnDisable()
		{
			s_Enabled.Remove(this);
		}

		public void Render()
		{
		}

		// Half the view's height and width at distance z in front of the camera.
		private Vector2 HalfSize(float z)
		{
			float h = orthographic ? orthographicSize : z * System.MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfSize(position.z);
			Vector3 local = new Vector3((position.x * 2f - 1f) * half.x, (position.y * 2f - 1f) * half.y, position.z);
			return transform.position + transform.rotation * local;
		}

		private Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfSize(local.z);
			if (half.y == 0f)
				return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(local.x / half.x * 0.5f + 0.5f, local.y / half.y * 0.5f + 0.5f, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}

		// From the near plane through the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
		}

		// Corners in camera space at distance z: bottom-left, top-left, top-right, bottom-right.
		public void CalculateFrustumCorners(Rect viewport, float z, MonoOrStereoscopicEye eye, Vector3[] outCorners)
		{
			Vector2 half = HalfSize(z);
			float x0 = (viewport.x * 2f - 1f) * half.x, x1 = ((viewport.x + viewport.width) * 2f - 1f) * half.x;
			float y0 = (viewport.y * 2f - 1f) * half.y, y1 = ((viewport.y + viewport.height) * 2f - 1f) * half.y;
			outCorners[0] = new Vector3(x0, y0, z);
			outCorners[1] = new Vector3(x0, y1, z);
			outCorners[2] = new Vector3(x1, y1, z);
			outCorners[3] = new Vector3(x1, y0, z);
		}
	}
}
