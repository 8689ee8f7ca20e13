// Stand-in for UnityEngine.Input, KeyCode, Touch and TouchPhase (Unity engine): keys pressed by the host for one frame,
// the mouse set by the pointer stand-in; no touches, axes at 0.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static readonly HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
		private static HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		private static HashSet<KeyCode> s_Previous = new HashSet<KeyCode>();
		private static readonly bool[] s_Mouse = new bool[3];
		private static readonly bool[] s_PendingDown = new bool[3];
		private static readonly bool[] s_PendingUp = new bool[3];
		private static readonly bool[] s_Down = new bool[3];
		private static readonly bool[] s_Up = new bool[3];

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount => 0;

		public static bool GetKey(KeyCode key)
		{
			return s_Held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_Held.Contains(key) && !s_Previous.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return !s_Held.Contains(key) && s_Previous.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return s_Mouse[button] || s_Down[button];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return s_Down[button];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return s_Up[button];
		}

		public static float GetAxis(string axisName)
		{
			return 0f;
		}

		public static Touch GetTouch(int index)
		{
			return default;
		}

		// The key is down during the next frame and up in the one after.
		internal static void Press(KeyCode key)
		{
			s_Pending.Add(key);
		}

		// Pointer stand-ins press/release the mouse; the edges show in the next frame. A press released
		// before a frame saw it (a click or drag, whose handlers run on release) shows as the release
		// only, as in Unity, where frames have seen the press before.
		internal static void SetMouseButton(int button, bool pressed)
		{
			if (pressed && !s_Mouse[button])
				s_PendingDown[button] = true;
			if (!pressed && s_Mouse[button])
			{
				s_PendingUp[button] = true;
				s_PendingDown[button] = false;
			}
			s_Mouse[button] = pressed;
		}

		internal static void NextFrame()
		{
			s_Previous = s_Held;
			s_Held = new HashSet<KeyCode>(s_Pending);
			s_Pending.Clear();
			for (int i = 0; i < 3; i++)
			{
				s_Down[i] = s_PendingDown[i];
				s_Up[i] = s_PendingUp[i];
				s_PendingDown[i] = s_PendingUp[i] = false;
			}
		}

		internal static void Reset()
		{
			s_Pending.Clear();
			s_Held.Clear();
			s_Previous.Clear();
			for (int i = 0; i < 3; i++)
				s_Mouse[i] = s_PendingDown[i] = s_PendingUp[i] = s_Down[i] = s_Up[i] = false;
			mousePosition = Vector3.zero;
		}
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began,
		Moved
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		RightControl = 305,
		LeftControl = 306
	}
}
