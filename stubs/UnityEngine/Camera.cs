// Stand-in for UnityEngine.Camera: no rendering, only the mapping between screen and world. The game's
// cameras are orthographic (CameraFit sizes them by orthographicSize), so this one is: it looks along its
// transform's forward axis (Z) with its up axis (Y) at the top of the screen, and sees the whole screen,
// orthographicSize world units from the middle to the top edge and aspect times that to the right edge.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		float size = 5;
		float fixedAspect;

		public float orthographicSize
		{
			get { return size; }
			set { size = value; }
		}

		/// <summary>Width over height: the screen's, unless set.</summary>
		public float aspect
		{
			get { return fixedAspect > 0 ? fixedAspect : (float)Screen.width / Screen.height; }
			set { fixedAspect = value; }
		}

		/// <summary>The first enabled camera of an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled)
					{
						return c;
					}
				}
				return null;
			}
		}

		/// <summary>A screen point (pixels; z in world units in front of the camera) in world space.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 v = new Vector3((position.x / Screen.width * 2 - 1) * size * aspect, (position.y / Screen.height * 2 - 1) * size, position.z);
			return transform.position + transform.WorldRotation * v;
		}

		/// <summary>A world point on the screen, z being its distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = transform.WorldRotation.Transposed() * (position - transform.position);
			return new Vector3((v.x / (size * aspect) + 1) / 2 * Screen.width, (v.y / size + 1) / 2 * Screen.height, v.z);
		}

		/// <summary>From the screen point on the camera's plane, straight ahead.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			position.z = 0;
			return new Ray(ScreenToWorldPoint(position), transform.WorldRotation * new Vector3(0, 0, 1));
		}
	}
}
