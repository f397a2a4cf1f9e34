// The host side of the engine stand-in (not an engine API): the frame step that drives the scripts' life
// cycle, scene loading through the host's loader, and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int loading;
		static double clock;
		static string pendingLevel;

		/// <summary>Builds the named scene's objects; set by the host. Application.LoadLevel ends here.</summary>
		public static Action<string> SceneLoader;

		/// <summary>Set by Application.Quit; the host ends its loop.</summary>
		public static bool QuitRequested;

		/// <summary>The scene loaded last.</summary>
		public static string LoadedLevel;

		/// <summary>Exceptions thrown by scripts; printed as the engine's console does, and kept for tests.</summary>
		public static List<Exception> Errors = new List<Exception>();

		internal sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float at;
			internal float repeat;

			internal Invocation(MonoBehaviour owner, string method, float at, float repeat)
			{
				this.owner = owner;
				this.method = method;
				this.at = at;
				this.repeat = repeat;
			}
		}

		/// <summary>Objects built between BeginLoad and EndLoad wake together, once their fields are set.</summary>
		public static void BeginLoad()
		{
			loading++;
		}

		public static void EndLoad()
		{
			if (--loading == 0)
			{
				foreach (GameObject go in SceneObjects())
				{
					Awaken(go, false);
				}
			}
		}

		/// <summary>Makes the object a prefab: it and its children take no part in the scene until copied.</summary>
		public static void MakePrefab(GameObject go)
		{
			go.prefab = true;
		}

		/// <summary>Loads the named scene now, as the start of the program does.</summary>
		public static void LoadLevel(string name)
		{
			Unload();
			LoadedLevel = name;
			BeginLoad();
			SceneLoader(name);
			EndLoad();
		}

		/// <summary>Puts the object last in the scene's order, in which objects wake and start (the scene file's order).</summary>
		public static void MoveToEnd(GameObject go)
		{
			objects.Remove(go);
			objects.Add(go);
		}

		static void Unload()
		{
			foreach (GameObject go in objects.ToArray())
			{
				Kill(go);
			}
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
		}

		internal static void RequestLevel(string name)
		{
			pendingLevel = name;
		}

		/// <summary>Clears every object and all state, as before the first scene.</summary>
		public static void Reset()
		{
			Unload();
			Errors.Clear();
			pendingLevel = null;
			QuitRequested = false;
			loading = 0;
			clock = 0;
			Time.time = 0;
			Time.deltaTime = 0;
			Time.frameCount = 0;
			Physics.overlaps.Clear();
			Input.Reset();
			PlayerPrefs.Reset();
		}

		/// <summary>
		/// One frame: triggers, Start, Update, Invoke and coroutines, LateUpdate, then the destroyed objects
		/// go and a requested scene loads.
		/// </summary>
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.smoothDeltaTime = deltaTime;
			clock += deltaTime;
			Time.time = (float)clock;
			Time.frameCount++;

			Physics.Simulate();
			StartPending();
			foreach (MonoBehaviour m in Running())
			{
				if (Alive(m))
				{
					Call(m, "Update", null, true);
				}
			}
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.owner.destroyed)
				{
					invokes.Remove(i);
				}
				else if (Time.time >= i.at && i.owner.gameObject.activeSelf)
				{
					if (i.repeat < 0)
					{
						invokes.Remove(i);
					}
					else
					{
						i.at += Math.Max(i.repeat, 1E-04f);
					}
					Call(i.owner, i.method, null);
				}
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed)
				{
					c.done = true;
				}
				else if (c.startFrame != Time.frameCount && Time.time >= c.resumeAt && (c.waitFor == null || c.waitFor.done))
				{
					Advance(c);
				}
			}
			coroutines.RemoveAll(c => c.done);
			StartPending();
			foreach (MonoBehaviour m in Running())
			{
				if (Alive(m))
				{
					Call(m, "LateUpdate", null, true);
				}
			}
			Input.NextFrame();
			foreach (Object o in destroyQueue.ToArray())
			{
				if (o is GameObject)
				{
					Kill((GameObject)o);
				}
				else if (o is Component && !o.destroyed)
				{
					((Component)o).go.components.Remove((Component)o);
					o.destroyed = true;
				}
				else
				{
					o.destroyed = true;
				}
			}
			destroyQueue.Clear();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				Kill(child.gameObject);
			}
			go.transform.SetParentLocal(null);
			foreach (Component c in go.components)
			{
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		/// <summary>The scene's objects (not prefabs), active or not.</summary>
		internal static List<GameObject> SceneObjects()
		{
			return objects.FindAll(go => go.InScene);
		}

		static bool Alive(MonoBehaviour m)
		{
			return !m.destroyed && m.enabled && m.gameObject.activeSelf && m.gameObject.InScene;
		}

		/// <summary>The scripts on active objects of the scene.</summary>
		static MonoBehaviour[] Scripts()
		{
			return (MonoBehaviour[])Object.FindObjectsOfType(typeof(MonoBehaviour));
		}

		static MonoBehaviour[] Running()
		{
			return Array.FindAll(Scripts(), m => m.started);
		}

		static void StartPending()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour m in Scripts())
				{
					if (m.awoken && !m.started && Alive(m))
					{
						m.started = true;
						any = true;
						object r = Call(m, "Start", null, true);
						if (r is IEnumerator)
						{
							m.StartCoroutine((IEnumerator)r);
						}
					}
				}
			}
		}

		/// <summary>Wakes the components of an active object of the scene (and, for a copy, of its children).</summary>
		internal static void Awaken(GameObject go, bool children = true)
		{
			if (loading > 0 || !go.InScene)
			{
				return;
			}
			if (go.activeSelf)
			{
				foreach (Component c in go.components.ToArray())
				{
					if (!c.awoken && !c.destroyed)
					{
						c.awoken = true;
						Call(c, "Awake", null, true);
					}
				}
			}
			if (children)
			{
				foreach (Transform child in go.transform.children.ToArray())
				{
					Awaken(child.gameObject);
				}
			}
		}

		internal static void StopCoroutines(GameObject go)
		{
			foreach (Coroutine c in coroutines)
			{
				if (c.owner.go == go)
				{
					c.done = true;
				}
			}
		}

		internal static void Advance(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				return;
			}
			object y = c.routine.Current;
			c.waitFor = null;
			c.resumeAt = 0;
			c.startFrame = Time.frameCount;
			if (y is WaitForSeconds)
			{
				c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
			}
			else if (y is Coroutine)
			{
				c.waitFor = (Coroutine)y;
			}
			else if (y is IEnumerator)
			{
				c.waitFor = c.owner.StartCoroutine((IEnumerator)y);
			}
		}

		internal static object Call(Component target, string name, object value)
		{
			return Call(target, name, value, false);
		}

		/// <summary>Calls a method by name, with no argument or with the value; an exception is reported, not thrown.</summary>
		static object Call(Component target, string name, object value, bool noArgumentOnly)
		{
			Type type = target.GetType();
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
				{
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (mi.Name == name && mi.GetParameters().Length <= 1 && (m == null || mi.GetParameters().Length == 0))
						{
							m = mi;
						}
					}
				}
				methods[key] = m;
			}
			if (m == null || (noArgumentOnly && m.GetParameters().Length > 0))
			{
				return null;
			}
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}
}
