// Stands in for the Unity engine: Input, fed by the host (the Set* members are the host's, not Unity's).
// Key and button presses count as "down" for the next frame only; touches set by the host last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
		static readonly bool[] s_Mouse = new bool[3], s_MouseDown = new bool[3], s_MouseUp = new bool[3];
		static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static Touch[] s_Touches = new Touch[0];
		static Vector3 s_MousePosition;

		internal static void Reset()
		{
			s_Held.Clear(); s_Down.Clear(); s_Up.Clear(); s_Axes.Clear();
			for (int i = 0; i < 3; i++) s_Mouse[i] = s_MouseDown[i] = s_MouseUp[i] = false;
			s_Touches = new Touch[0]; s_MousePosition = Vector3.zero;
		}

		internal static void EndFrame()
		{
			s_Down.Clear(); s_Up.Clear();
			for (int i = 0; i < 3; i++) s_MouseDown[i] = s_MouseUp[i] = false;
			s_Touches = new Touch[0];
		}

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && s_Held.Add(key)) s_Down.Add(key);
			else if (!pressed && s_Held.Remove(key)) s_Up.Add(key);
		}
		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed && !s_Mouse[button]) s_MouseDown[button] = true;
			if (!pressed && s_Mouse[button]) s_MouseUp[button] = true;
			s_Mouse[button] = pressed;
		}
		public static void SetMousePosition(Vector3 position) { s_MousePosition = position; }
		public static void SetTouches(params Touch[] touches) { s_Touches = touches ?? new Touch[0]; }
		public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }

		public static bool GetKey(KeyCode key) => s_Held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);
		public static bool GetKeyDown(string name) => GetKeyDown(KeyOf(name));
		/// <summary>
		/// The name is parsed as a KeyCode enum name with case ignored, so "space" or "a" work but
		/// Unity names with spaces such as "left shift" give None. Unity throws an
		/// ArgumentException for an unknown key name, while here it just gives false.
		/// </summary>
		static KeyCode KeyOf(string name) => System.Enum.TryParse(name, true, out KeyCode k) ? k : KeyCode.None;
		public static bool GetMouseButtonDown(int button) => s_MouseDown[button];
		public static bool GetMouseButtonUp(int button) => s_MouseUp[button];
		public static Vector3 mousePosition => s_MousePosition;
		/// <summary>
		/// An axis the host never set reads 0 here, while Unity throws an ArgumentException for an
		/// axis not set up in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) => s_Axes.TryGetValue(axisName, out float v) ? v : 0f;
		public static int touchCount => s_Touches.Length;
		public static Touch GetTouch(int index) => s_Touches[index];
		public static Touch[] touches => (Touch[])s_Touches.Clone();
	}

	public enum KeyCode
	{
		None = 0, Escape = 27, Space = 32, Comma = 44, Period = 46,
		A = 97, C = 99, D = 100, F = 102, G = 103, H = 104, J = 106, K = 107, L = 108, R = 114, S = 115, V = 118, W = 119, Y = 121, Z = 122,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306
	}
}
