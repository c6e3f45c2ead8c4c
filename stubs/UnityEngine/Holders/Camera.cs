// Stand-in for UnityEngine's Camera: view settings kept as values; point conversions follow the camera's transform and projection, nothing is drawn.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		private float aspectValue = -1f;

		public static Camera main {
			get {
				foreach (GameObject go in GameObject.live) {
					if (go.tag != "MainCamera") continue;
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.isActiveAndEnabled) return camera;
				}
				return null;
			}
		}

		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture { get; set; }
		/// <summary>
		/// Only stored, and all zeros until set; Unity's getter builds it from the view settings
		/// and Unity's point conversions use it, while the conversions below never read it.
		/// </summary>
		public Matrix4x4 projectionMatrix { get; set; }

		public float aspect {
			get { return aspectValue > 0f ? aspectValue : pixelWidth / Math.Max(pixelHeight, 1f); }
			set { aspectValue = value; }
		}

		private float targetWidth {
			get { return targetTexture != null ? targetTexture.width : Screen.width; }
		}

		private float targetHeight {
			get { return targetTexture != null ? targetTexture.height : Screen.height; }
		}

		private float pixelWidth {
			get { return targetWidth * rect.width; }
		}

		private float pixelHeight {
			get { return targetHeight * rect.height; }
		}

		public void Render() {
		}

		private float HalfHeightAt(float depth) {
			return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
		}

		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 local = transform.InverseTransformPoint(position);
			float half = HalfHeightAt(local.z);
			if (half == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(0.5f + local.x / (2f * half * aspect), 0.5f + local.y / (2f * half), local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position) {
			float half = HalfHeightAt(position.z);
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * half * aspect, (position.y - 0.5f) * 2f * half, position.z);
			return transform.TransformPoint(local);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position) {
			return new Vector3((position.x - rect.x * targetWidth) / pixelWidth, (position.y - rect.y * targetHeight) / pixelHeight, position.z);
		}

		private Vector3 ViewportToScreenPoint(Vector3 position) {
			return new Vector3(rect.x * targetWidth + position.x * pixelWidth, rect.y * targetHeight + position.y * pixelHeight, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}
	}
}
