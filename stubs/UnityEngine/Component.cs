// Stand-in for UnityEngine.Component and Behaviour: a part of a GameObject.
namespace UnityEngine
{
	/// <summary>
	/// Passes its name, tag, lookups and messages to its GameObject; lacking one, it keeps its own
	/// name.
	/// </summary>
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return go.GetComponent<ParticleSystem>(); } }

		public override string name
		{
			get { return go == null ? base.name : go.name; }
			set
			{
				if (go == null)
				{
					base.name = value;
				}
				else
				{
					go.name = value;
				}
			}
		}

		public string tag
		{
			get { return go.tag; }
			set { go.tag = value; }
		}

		public Component GetComponent(System.Type type)
		{
			return go.GetComponent(type);
		}

		public Component GetComponent(string type)
		{
			return go.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return go.GetComponent<T>();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return go.GetComponents<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return go.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return go.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value = null)
		{
			go.SendMessage(methodName, value);
		}

		public void SendMessageUpwards(string methodName, object value = null)
		{
			go.SendMessageUpwards(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			// Unlike Unity, setting this calls no OnEnable or OnDisable.
			set { isEnabled = value; }
		}
	}
}
