// Plain stand-in for the Unity engine API that the game's scripts call; not the engine.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		/// <summary>
		/// Writable here, and Engine.Step sets it to main each frame; Unity's is read-only and set
		/// only while rendering.
		/// </summary>
		public static Camera current { get; set; }
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.Live<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }
		float Tan { get { return System.MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(0.5f + 0.5f * l.x / (l.z * Tan * aspect), 0.5f + 0.5f * l.y / (l.z * Tan), l.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 d = transform.rotation * new Vector3((2f * p.x / pixelWidth - 1f) * Tan * aspect, (2f * p.y / pixelHeight - 1f) * Tan, 1f);
			return new Ray(transform.position + d * nearClipPlane, d);
		}
	}
}
