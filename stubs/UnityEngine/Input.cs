// Stand-in for UnityEngine.Input, Touch, TouchPhase, KeyCode, Screen and SleepTimeout: no device here; the
// host sets the finger, the mouse, the keys and the screen size between frames. A press, a release, a
// touch's Began/Moved/Ended and a key press last exactly one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static List<Touch> fingers = new List<Touch>();
		static Vector3 mouse;
		static bool held;
		static bool down;
		static bool up;
		static List<KeyCode> keys = new List<KeyCode>();

		public static Touch[] touches { get { return fingers.ToArray(); } }
		public static int touchCount { get { return fingers.Count; } }
		public static Vector3 mousePosition { get { return mouse; } }

		public static Touch GetTouch(int index)
		{
			return fingers[index];
		}

		/// <summary>Only the left button (0) exists here.</summary>
		public static bool GetMouseButton(int button)
		{
			return button == 0 && held;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && up;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}

		/// <summary>Host API: the mouse at a screen point, the left button pressed or not.</summary>
		public static void SetMouse(Vector3 position, bool pressed)
		{
			mouse = position;
			down |= pressed && !held;
			up |= !pressed && held;
			held = pressed;
		}

		/// <summary>Host API: the one finger at a screen point in that phase; an ended finger goes after the frame.</summary>
		public static void SetTouch(Vector2 position, TouchPhase phase)
		{
			Touch t = new Touch();
			t.at = position;
			t.state = phase;
			fingers.Clear();
			fingers.Add(t);
		}

		/// <summary>Host API: the key is pressed in the coming frame.</summary>
		public static void PressKey(KeyCode key)
		{
			keys.Add(key);
		}

		/// <summary>Called by Engine.Step at the end of a frame: presses and releases last one frame.</summary>
		internal static void NextFrame()
		{
			down = false;
			up = false;
			keys.Clear();
			fingers.RemoveAll(t => t.state == TouchPhase.Ended || t.state == TouchPhase.Canceled);
			for (int i = 0; i < fingers.Count; i++)
			{
				Touch t = fingers[i];
				t.state = TouchPhase.Stationary;
				fingers[i] = t;
			}
		}

		internal static void Reset()
		{
			NextFrame();
			fingers.Clear();
			mouse = Vector3.zero;
			held = false;
		}
	}

	public struct Touch
	{
		internal Vector2 at;
		internal TouchPhase state;

		public TouchPhase phase { get { return state; } }
		public Vector2 position { get { return at; } }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		Escape = 27,
		Home = 278
	}

	public static class Screen
	{
		static int w = 480;
		static int h = 800;

		/// <summary>Pixels; set by the host (portrait by default, as the phone the game was made for).</summary>
		public static int width
		{
			get { return w; }
			set { w = value; }
		}

		public static int height
		{
			get { return h; }
			set { h = value; }
		}

		public static int sleepTimeout { get; set; }
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
