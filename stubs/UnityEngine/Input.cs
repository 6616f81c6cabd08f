// Stand-in for the Unity engine (not Unity's code): input, screen and immediate-mode GUI. The
// host holds keys and one touch and sets a pending click; GUI calls are recorded for it to print.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None, Space, Return, KeypadEnter, LeftArrow, RightArrow, JoystickButton0, JoystickButton1, JoystickButton9, JoystickButton11 }

	public enum TouchPhase { Began, Stationary }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		/// <summary>One touch in screen pixels, y from the bottom, or null.</summary>
		public static Vector2? touch;
		static HashSet<KeyCode> before = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static bool touched;

		internal static void BeginFrame() => down = new HashSet<KeyCode>(held.Except(before));

		internal static void EndFrame()
		{
			before = new HashSet<KeyCode>(held);
			touched = touch != null;
		}

		public static int touchCount => touch == null ? 0 : 1;

		public static Touch GetTouch(int index) => new Touch { position = touch.Value, phase = touched ? TouchPhase.Stationary : TouchPhase.Began };

		public static bool GetKey(KeyCode key) => held.Contains(key);

		/// <summary>True only in the frame the key went down.</summary>
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);

		public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name, true));

		/// <summary>The arrow keys: -1, 0 or 1.</summary>
		public static float GetAxisRaw(string axisName) => (held.Contains(KeyCode.RightArrow) ? 1 : 0) - (held.Contains(KeyCode.LeftArrow) ? 1 : 0);
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
	}

	public static class GUI
	{
		public static Color color = Color.white;
		/// <summary>What OnGUI drew in the last frame: a text, or a texture.</summary>
		public static readonly List<(Rect rect, string text, Texture image)> drawn = new List<(Rect, string, Texture)>();
		/// <summary>A click in GUI pixels, y from the top, for the next frame.</summary>
		public static Vector2? click;

		public static void Label(Rect position, string text, GUIStyle style) => drawn.Add((position, text, null));

		public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, null, image));

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add((position, text, null));
			return click is Vector2 point && position.Contains(point);
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;

		public GUIStyle GetStyle(string styleName) => Array.Find(customStyles, s => s.name == styleName);
	}

	public class GUIStyle
	{
		public string name;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class Texture : Object { }
}
