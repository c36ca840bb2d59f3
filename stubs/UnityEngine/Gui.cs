// Stand-in for the game engine's UnityEngine immediate-mode GUI and input (3.x API): only the members
// the scene scripts call. Nothing reaches a real display: each OnGUI pass is recorded in GUI.drawn
// (the stand-in's screen), and the controls answer the mouse held in Input as the engine's do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27, F = 102, M = 109, N = 110 }

	public class GUIContent
	{
		public string text;
		public string tooltip;

		public GUIContent(string text) : this(text, string.Empty) { }

		public GUIContent(string text, string tooltip)
		{
			this.text = text;
			this.tooltip = tooltip;
		}
	}

	public class GUIStyleState
	{
		public Color textColor = new Color(0, 0, 0);
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = string.Empty;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState();
		public Font font;
		public float fixedWidth;
		public float fixedHeight;
		public Vector2 contentOffset;

		/// <summary>
		/// The size the content takes: fixed sizes where set, else a width from the text's length at
		/// a fixed character width.
		/// </summary>
		public Vector2 CalcSize(GUIContent content)
		{
			int lLength = content.text == null ? 0 : content.text.Length;
			return new Vector2(fixedWidth > 0 ? fixedWidth : 8 * lLength + 4, fixedHeight > 0 ? fixedHeight : 18);
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle();
		public GUIStyle horizontalSlider = new GUIStyle();
		public GUIStyle horizontalSliderThumb = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	public static class GUI
	{
		/// <summary>
		/// One element drawn by an OnGUI pass.
		/// </summary>
		public class Drawn
		{
			public string kind;
			public Rect rect;
			public string text;
			public string tooltip;
			public GUIStyle style;
			public float value;
		}

		/// <summary>
		/// What the current or last OnGUI pass drew, in order.
		/// </summary>
		public static readonly List<Drawn> drawn = new List<Drawn>();

		private static int sControlId;
		private static int sHotControl;

		public static string tooltip { get; set; } = string.Empty;

		internal static void BeginPass()
		{
			drawn.Clear();
			sControlId = 0;
			tooltip = string.Empty;
		}

		internal static void EndPass()
		{
			if (!Input.mHeld)
			{
				sHotControl = 0;
			}
		}

		internal static void Reset()
		{
			drawn.Clear();
			sHotControl = 0;
			tooltip = string.Empty;
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Record("Box", position, new GUIContent(text), style);
		}

		public static void Box(Rect position, GUIContent content, GUIStyle style)
		{
			Record("Box", position, content, style);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("Label", position, new GUIContent(text), style);
		}

		public static void Label(Rect position, GUIContent content, GUIStyle style)
		{
			Record("Label", position, content, style);
		}

		/// <summary>
		/// True in the pass of the mouse release inside the button, when the press began on it.
		/// </summary>
		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			bool lHot = Control("Button", position, content, style);
			return lHot && Input.mUpThisFrame && Inside(position);
		}

		/// <summary>
		/// True while the mouse button is held inside it, when the press began on it.
		/// </summary>
		public static bool RepeatButton(Rect position, GUIContent content, GUIStyle style)
		{
			bool lHot = Control("RepeatButton", position, content, style);
			return lHot && Input.mHeld && Inside(position);
		}

		/// <summary>
		/// Flips the value on a click inside it.
		/// </summary>
		public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style)
		{
			bool lHot = Control("Toggle", position, content, style);
			drawn[drawn.Count - 1].value = value ? 1 : 0;
			if (lHot && Input.mUpThisFrame && Inside(position))
			{
				return !value;
			}
			return value;
		}

		/// <summary>
		/// Follows the held mouse along the slider, from leftValue at its left end to rightValue at
		/// its right end.
		/// </summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			bool lHot = Control("HorizontalSlider", position, new GUIContent(string.Empty), slider);
			if (lHot && Input.mHeld && position.width > 0)
			{
				float lT = Mathf.Clamp((MousePosition().x - position.x) / position.width, 0f, 1f);
				value = leftValue + lT * (rightValue - leftValue);
			}
			drawn[drawn.Count - 1].value = value;
			return value;
		}

		/// <summary>
		/// Records an interactive control; the first one under the mouse at the press takes it.
		/// Returns whether this control holds the mouse.
		/// </summary>
		private static bool Control(string kind, Rect position, GUIContent content, GUIStyle style)
		{
			int lId = ++sControlId;
			Record(kind, position, content, style);
			if (Input.mDownThisFrame && sHotControl == 0 && Inside(position))
			{
				sHotControl = lId;
			}
			return sHotControl == lId;
		}

		private static void Record(string kind, Rect position, GUIContent content, GUIStyle style)
		{
			drawn.Add(new Drawn { kind = kind, rect = position, text = content.text, tooltip = content.tooltip, style = style });
			if (!string.IsNullOrEmpty(content.tooltip) && Inside(position))
			{
				tooltip = content.tooltip;
			}
		}

		private static bool Inside(Rect position)
		{
			return position.Contains(MousePosition());
		}

		/// <summary>
		/// The mouse in GUI coordinates, from the screen's top left.
		/// </summary>
		private static Vector2 MousePosition()
		{
			return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> sKeysPressed = new HashSet<KeyCode>();
		internal static bool mHeld;
		internal static bool mDownThisFrame;
		internal static bool mUpThisFrame;
		private static Vector3 sMousePosition;
		private static Vector2 sMouseMotion;

		/// <summary>
		/// The mouse position in pixels from the screen's bottom left.
		/// </summary>
		public static Vector3 mousePosition { get { return sMousePosition; } }

		public static bool GetKeyDown(KeyCode key)
		{
			lock (sKeysDown)
			{
				return sKeysDown.Contains(key);
			}
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mUpThisFrame;
		}

		/// <summary>
		/// "Mouse X" and "Mouse Y" give this frame's mouse motion.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X")
			{
				return sMouseMotion.x;
			}
			if (axisName == "Mouse Y")
			{
				return sMouseMotion.y;
			}
			return 0f;
		}

		/// <summary>
		/// A key goes down: GetKeyDown is true for it during the next frame.
		/// </summary>
		public static void PressKey(KeyCode key)
		{
			lock (sKeysDown)
			{
				sKeysPressed.Add(key);
			}
		}

		/// <summary>
		/// Moves the mouse to x, y (from the bottom left); the motion counts for the next frame's axes.
		/// </summary>
		public static void MoveMouse(float x, float y)
		{
			sMouseMotion = new Vector2(sMouseMotion.x + x - sMousePosition.x, sMouseMotion.y + y - sMousePosition.y);
			sMousePosition = new Vector3(x, y, 0);
		}

		/// <summary>
		/// The left mouse button goes down (true) or up (false) for the next frame.
		/// </summary>
		public static void SetMouseButton(bool down)
		{
			if (down && !mHeld)
			{
				mDownThisFrame = true;
			}
			if (!down && mHeld)
			{
				mUpThisFrame = true;
			}
			mHeld = down;
		}

		/// <summary>
		/// The keys pressed since the last frame began go down for this frame.
		/// </summary>
		internal static void BeginFrame()
		{
			lock (sKeysDown)
			{
				sKeysDown.UnionWith(sKeysPressed);
				sKeysPressed.Clear();
			}
		}

		internal static void EndFrame()
		{
			lock (sKeysDown)
			{
				sKeysDown.Clear();
			}
			mDownThisFrame = false;
			mUpThisFrame = false;
			sMouseMotion = new Vector2(0, 0);
		}

		internal static void Reset()
		{
			EndFrame();
			lock (sKeysDown)
			{
				sKeysPressed.Clear();
			}
			mHeld = false;
			sMousePosition = new Vector3(0, 0, 0);
		}
	}
}
