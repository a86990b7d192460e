// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUISkin, Rect, Vector2). Nothing is drawn:
// each control drawn in a frame's OnGUI is kept with its screen rect and text, and the host reads those
// of the last frame in GUI.Drawn. A button answers true when the mouse is released inside it in that
// frame (Input.ReleaseMouse, or GUI.Click on a drawn control); a text field the mouse was released in
// takes the text the host types (GUI.Type) in the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0f, 0f); }
		}
	}

	// GUI rects count y from the top of the screen; Input.mousePosition counts it from the bottom.
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector3 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public class GUISkin : Object
	{
	}

	public sealed class DrawnControl
	{
		public Rect rect;
		public string text;
	}

	public static class GUI
	{
		public static GUISkin skin;

		static List<DrawnControl> drawing_ = new List<DrawnControl>();
		static List<DrawnControl> drawn_ = new List<DrawnControl>();
		static Vector2 offset_;
		static Rect focus_;
		static string typed_;

		// The controls drawn in the last frame, in the order they were drawn.
		public static IList<DrawnControl> Drawn
		{
			get { return drawn_.AsReadOnly(); }
		}

		// The host releases the mouse at the middle of a control drawn in the last frame.
		public static void Click(DrawnControl control)
		{
			Input.ReleaseMouse(new Vector3(control.rect.x + control.rect.width / 2f,
				Screen.height - (control.rect.y + control.rect.height / 2f), 0f));
		}

		// The host types the whole text of the focused text field for the next frame.
		public static void Type(string text)
		{
			typed_ = text;
		}

		public static bool Button(Rect position, string text)
		{
			return isReleasedIn(draw(position, text));
		}

		public static void Label(Rect position, string text)
		{
			draw(position, text);
		}

		public static string TextField(Rect position, string text)
		{
			Rect rect = draw(position, text);
			if (isReleasedIn(rect)) {
				focus_ = rect;
			}
			return typed_ != null && focus_.Equals(rect) ? typed_ : text;
		}

		// Controls drawn until EndScrollView are moved by the view's place less the scroll position.
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			offset_ = new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y);
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			offset_ = Vector2.zero;
		}

		static Rect draw(Rect position, string text)
		{
			Rect rect = new Rect(position.x + offset_.x, position.y + offset_.y, position.width, position.height);
			drawing_.Add(new DrawnControl { rect = rect, text = text });
			return rect;
		}

		static bool isReleasedIn(Rect rect)
		{
			Vector3 mouse = Input.mousePosition;
			return Input.GetMouseButtonUp(0) && rect.Contains(new Vector3(mouse.x, Screen.height - mouse.y, 0f));
		}

		internal static void endFrame()
		{
			drawn_ = drawing_;
			drawing_ = new List<DrawnControl>();
			typed_ = null;
		}

		internal static void reset()
		{
			drawing_.Clear();
			drawn_.Clear();
			typed_ = null;
			focus_ = new Rect();
			skin = null;
		}
	}
}
