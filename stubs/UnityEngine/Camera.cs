// Stand-in for Unity's Camera: an orthographic camera on the whole screen; main is the active
// one tagged MainCamera.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		[SerializeField]
		float m_OrthographicSize = 5;

		public float orthographicSize
		{
			get { return m_OrthographicSize; }
			set { m_OrthographicSize = value; }
		}

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					Camera camera = go.tag == "MainCamera" && go.activeInHierarchy ? go.GetComponent<Camera>() : null;
					if (camera != null && camera.enabled)
					{
						return camera;
					}
				}
				return null;
			}
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		float HalfWidth { get { return orthographicSize * pixelWidth / pixelHeight; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x / pixelWidth * 2 - 1) * HalfWidth,
				centre.y + (position.y / pixelHeight * 2 - 1) * orthographicSize, centre.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 centre = transform.position;
			return new Vector3(((position.x - centre.x) / HalfWidth + 1) / 2 * pixelWidth,
				((position.y - centre.y) / orthographicSize + 1) / 2 * pixelHeight, position.z - centre.z);
		}
	}
}
