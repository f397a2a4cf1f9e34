// Stand-in for UnityEngine.Object: the base of engine objects. A destroyed object compares equal to null;
// Instantiate copies a hierarchy the way the engine does, Destroy takes effect at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			if (IsNull(x) || IsNull(y))
			{
				return IsNull(x) && IsNull(y);
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		public override bool Equals(object other)
		{
			return other is Object ? this == (Object)other : other == null && IsNull(this);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return objectName + " (" + GetType().Name + ")";
		}

		/// <summary>Marks the object; it is removed at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
			{
				Engine.destroyQueue.Add(obj);
			}
		}

		/// <summary>Every live component of the given type on active objects of the scene.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects().FindAll(g => g.activeSelf))
			{
				if (type.IsAssignableFrom(typeof(GameObject)))
				{
					found.Add(go);
				}
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c))
					{
						found.Add(c);
					}
				}
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
			{
				result.SetValue(found[i], i);
			}
			return (Object[])result;
		}

		/// <summary>
		/// Copies the hierarchy of a GameObject (or of a component's GameObject) with its components and the
		/// values of their serialized fields; references to objects inside the copied hierarchy point at the
		/// copies. The copy has no parent, the original's world position and rotation and its local scale.
		/// Awake runs on the copy as it does for a new object.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyHierarchy(source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localEulerAngles = source.transform.eulerAngles;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			Engine.Awaken(copy);
			return map[original];
		}

		static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParentLocal(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
				{
					Component cc = copy.AttachNew(c.GetType());
					map[c] = cc;
				}
			}
			foreach (Transform child in source.transform.children.ToArray())
			{
				CopyHierarchy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		/// <summary>
		/// The fields the engine serializes: the public ones of plain, engine-object and list types in the game's
		/// classes; every field of a stand-in's class, unless marked [NonSerialized]. Delegates are not copied.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool stub = t.Assembly == typeof(Object).Assembly;
				BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly | (stub ? BindingFlags.NonPublic : 0);
				foreach (FieldInfo f in t.GetFields(flags))
				{
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType) && (stub || Serialized(f.FieldType)))
					{
						f.SetValue(to, CopyValue(f.GetValue(from), map));
					}
				}
			}
			if (from is Behaviour)
			{
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
			}
		}

		static bool Serialized(Type t)
		{
			if (t.IsArray)
			{
				return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Serialized(t.GetGenericArguments()[0]);
			}
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Namespace == "UnityEngine");
		}

		internal static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			if (value is Array)
			{
				Array a = (Array)value;
				Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					na.SetValue(CopyValue(a.GetValue(i), map), i);
				}
				return na;
			}
			if (value is IList)
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object o in (IList)value)
				{
					list.Add(CopyValue(o, map));
				}
				return list;
			}
			return value;
		}
	}
}
