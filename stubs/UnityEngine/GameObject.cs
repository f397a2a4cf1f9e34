// Stand-in for UnityEngine.GameObject: name, tag, per-object active state (as in the engine's 3.x line, where
// a child's state does not follow its parent's), its transform and components, and the Find calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Each object holds its components in attach order with its Transform first and adds itself to
	/// Engine's object list; making it active or adding a component wakes components through
	/// Engine, and deactivating it stops its coroutines.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool prefab;
		Transform t;
		string tagName = "Untagged";
		static Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			t = (Transform)AttachNew(typeof(Transform));
			Engine.objects.Add(this);
		}

		public Transform transform { get { return t; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public string tag
		{
			get { return tagName; }
			// Any string is accepted here, unlike Unity, which throws for a tag that is not
			// defined.
			set { tagName = value; }
		}

		/// <summary>This object's own state; children keep theirs.</summary>
		public bool active
		{
			get { return activeSelf; }
			set
			{
				if (value == activeSelf)
				{
					return;
				}
				activeSelf = value;
				if (value)
				{
					Engine.Awaken(this, false);
				}
				else
				{
					Engine.StopCoroutines(this);
				}
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in t.children.ToArray())
			{
				child.gameObject.SetActiveRecursively(state);
			}
		}

		/// <summary>In a scene (not a prefab or a part of one) and not destroyed.</summary>
		internal bool InScene
		{
			get { return !destroyed && !t.root.gameObject.prefab; }
		}

		internal Component AttachNew(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(r.type) == null)
				{
					AddComponent(r.type);
				}
			}
			Component c = AttachNew(componentType);
			if (activeSelf)
			{
				Engine.Awaken(this, false);
			}
			return c;
		}

		/// <summary>The component class is found by its name among the loaded assemblies.</summary>
		public Component AddComponent(string className)
		{
			Type found;
			if (!componentTypes.TryGetValue(className, out found))
			{
				foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try
					{
						types = a.GetTypes();
					}
					catch (System.Reflection.ReflectionTypeLoadException e)
					{
						types = e.Types;
					}
					foreach (Type type in types)
					{
						if (type != null && type.Name == className && typeof(Component).IsAssignableFrom(type) && found == null)
						{
							found = type;
						}
					}
				}
				if (found == null)
				{
					return null;
				}
				componentTypes[className] = found;
			}
			return AddComponent(found);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
			{
				if (c.GetType().Name == type && !c.destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed)
				{
					found.Add((T)c);
				}
			}
			return found.ToArray();
		}

		/// <summary>This object's and its descendants', depth first; only active objects unless includeInactive.</summary>
		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(type, false, found);
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<Component> found = new List<Component>();
			Collect(typeof(T), includeInactive, found);
			return found.ConvertAll(c => (T)c).ToArray();
		}

		void Collect(Type type, bool includeInactive, List<Component> found)
		{
			if (activeSelf || includeInactive)
			{
				foreach (Component c in components)
				{
					if (type.IsInstanceOfType(c) && !c.destroyed)
					{
						found.Add(c);
					}
				}
			}
			foreach (Transform child in t.children)
			{
				child.gameObject.Collect(type, includeInactive, found);
			}
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array here, unlike Unity, which throws.
			return Engine.SceneObjects().FindAll(go => go.activeSelf && go.tag == tag).ToArray();
		}

		/// <summary>The first active object of the scene with that name, or null.</summary>
		public static GameObject Find(string name)
		{
			// Only the name is compared, so a name with slashes is not taken as a path, as Unity
			// does.
			return Engine.SceneObjects().Find(go => go.activeSelf && go.name == name);
		}

		/// <summary>Calls the named method, with or without the value, on every script of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A message that no script receives is dropped silently here, where Unity by default
			// logs an error.
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour && !c.destroyed)
				{
					Engine.Call(c, methodName, value);
				}
			}
		}

		public void SendMessageUpwards(string methodName, object value = null)
		{
			for (Transform p = t; p != null; p = p.parent)
			{
				p.gameObject.SendMessage(methodName, value);
			}
		}
	}
}
