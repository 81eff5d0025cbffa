// Stand-in for the Unity engine's immediate GUI and screen overlays: GUI, GUILayout, GUIStyle, GUISkin, Texture, GUITexture, GUIText.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = "";
	}

	public class GUISkin { }

	public class Texture : Object { }

	public class Texture2D : Texture { }

	// One control drawn in a frame: its kind, its rect on the screen (none in a layout) and its text.
	public class Control
	{
		public string kind, text, style;
		public Rect? rect;
	}

	// A control answers the host's tap through GUI.matrix; every control drawn in a frame is recorded.
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static readonly List<Control> controls = new List<Control>();
		static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		static Vector2? tap, typedAt;
		static string typed;
		internal static string pressed;

		// The host's input for the next frame: a tap or typing at a point (pixels from the top-left), a layout button's text.
		public static void Tap(Vector2 point) { tap = point; }
		public static void Press(string text) { pressed = text; }
		public static void Type(Vector2 point, string text)
		{
			typedAt = point;
			typed = text;
		}

		internal static bool HasInput { get { return tap != null || typedAt != null || pressed != null; } }

		internal static void BeginFrame()
		{
			controls.Clear();
			offsets.Clear();
			matrix = Matrix4x4.identity;
		}

		internal static void EndFrame()
		{
			tap = typedAt = null;
			pressed = null;
		}

		static bool Hit(ref Vector2? point, Rect screen)
		{
			if (point == null || !screen.Contains(point.Value)) return false;
			point = null;
			return true;
		}

		internal static Control Record(string kind, Rect? area, string text, GUIStyle style)
		{
			var control = new Control { kind = kind, text = text, style = style == null ? "" : style.name };
			if (area != null)
			{
				Rect r = area.Value;
				Vector2 offset = offsets.Count > 0 ? offsets.Peek() : Vector2.zero;
				Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x + offset.x, r.y + offset.y, 0));
				Vector3 b = matrix.MultiplyPoint3x4(new Vector3(r.x + offset.x + r.width, r.y + offset.y + r.height, 0));
				control.rect = new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
			}
			controls.Add(control);
			return control;
		}

		public static bool Button(Rect position, string text) { return Button(position, text, null); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Hit(ref tap, Record("Button", position, text, style).rect.Value); }
		public static void Label(Rect position, string text) { Record("Label", position, text, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, style); }
		public static void Box(Rect position, string text) { Record("Box", position, text, null); }
		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, image == null ? "" : image.name, null); }

		public static string TextField(Rect position, string text)
		{
			Control field = Record("TextField", position, text, null);
			if (!Hit(ref typedAt, field.rect.Value)) return text;
			field.text = typed;
			return typed;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			Vector2 outer = offsets.Count > 0 ? offsets.Peek() : Vector2.zero;
			offsets.Push(new Vector2(outer.x + position.x - scrollPosition.x, outer.y + position.y - scrollPosition.y));
			return scrollPosition;
		}

		public static void EndScrollView() { offsets.Pop(); }
	}

	public static class GUILayout
	{
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void Label(string text) { GUI.Record("Label", null, text, null); }

		public static bool Button(string text)
		{
			GUI.Record("Button", null, text, null);
			if (GUI.pressed != text) return false;
			GUI.pressed = null;
			return true;
		}
	}

	// A screen overlay: its rect is transform.position as a fraction of the screen, plus pixelInset (pixels from the bottom-left).
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		public Rect ScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest(Vector2 screenPosition) { return ScreenRect().Contains(screenPosition); }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Vector2 pixelOffset;
		public int fontSize;
	}
}
