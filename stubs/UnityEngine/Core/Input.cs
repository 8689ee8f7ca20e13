// Stand-in for UnityEngine.Input, KeyCode, Touch and TouchPhase (Unity engine): keys pressed by the host for one frame,
// the mouse set by the pointer stand-in, touches from the fingers the host holds; axes at 0.
using System.Collections.Generic;
using System.Linq;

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
		private static Vector2[] s_Fingers = new Vector2[0];
		private static Touch[] s_Touches = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount => s_Touches.Length;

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
			return s_Touches[index];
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

		// The fingers held from the next frame on (none: lifted). As in Unity, a new finger begins, a held one
		// moves by its delta or stays, and lifted ones end in the next frame and are gone in the one after.
		internal static void SetFingers(Vector2[] fingers)
		{
			s_Fingers = fingers;
		}

		internal static void NextFrame()
		{
			Touch[] held = s_Touches.Where(t => t.phase != TouchPhase.Ended).ToArray();
			if (s_Fingers.Length == 0)
				s_Touches = held.Select(t => new Touch { position = t.position, phase = TouchPhase.Ended }).ToArray();
			else
				s_Touches = s_Fingers.Select((p, i) => i >= held.Length ? new Touch { position = p, phase = TouchPhase.Began }
					: new Touch { position = p, deltaPosition = p - held[i].position, phase = p.Equals(held[i].position) ? TouchPhase.Stationary : TouchPhase.Moved }).ToArray();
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
			s_Fingers = new Vector2[0];
			s_Touches = new Touch[0];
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
		Moved,
		Stationary,
		Ended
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
