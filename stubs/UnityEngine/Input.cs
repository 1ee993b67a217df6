// Stand-in for the Unity engine: input. There is no device: a key is down only while the host holds it; no button or touch is ever down and every axis is 0.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		A = 97,
		D = 100,
		S = 115,
		W = 119,
		LeftShift = 304
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase;
	}

	public static class Input
	{
		public static bool multiTouchEnabled = true;

		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		/// <summary>Stand-in only: the host (the player, a test) holds key down (true) until it lets it go (false).</summary>
		public static void HoldKey(KeyCode key, bool down)
		{
			lock (held)
			{
				if (down)
				{
					held.Add(key);
				}
				else
				{
					held.Remove(key);
				}
			}
		}

		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}

		public static int touchCount
		{
			get { return 0; }
		}

		public static Touch GetTouch(int index)
		{
			return new Touch();
		}

		public static bool GetKey(KeyCode key)
		{
			lock (held)
			{
				return held.Contains(key);
			}
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return false;
		}

		public static bool GetMouseButton(int button)
		{
			return false;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return false;
		}

		public static float GetAxis(string axisName)
		{
			return 0f;
		}
	}
}
