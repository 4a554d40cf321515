// Stand-in for the Unity 4 engine (not the engine itself): immediate-mode GUI that draws nothing;
// a button is pressed by a button-up inside its rect, and what would show is kept for the player.
using System.Collections.Generic;

namespace UnityEngine {

	public class GUIStyle { }

	public class GUILayoutOption { }

	public class GUIText : Behaviour {
		public string text { get; set; } = string.Empty;
	}

	public static class GUI {
		public delegate void WindowFunction(int id);

		static readonly Stack<Vector2> _origins = new Stack<Vector2>();

		internal static void BeginFrame() {
			_origins.Clear();
			_origins.Push(Vector2.zero);
		}

		internal static void Push(Rect r) {
			Vector2 o = _origins.Peek();
			_origins.Push(new Vector2(o.x + r.x, o.y + r.y));
		}

		internal static void Pop() {
			if (_origins.Count > 1) _origins.Pop();
		}

		internal static bool Clicked(Rect r) {
			if (!Input.GetMouseButtonUp(0)) return false;
			Vector2 o = _origins.Peek();
			Vector3 m = Input.mousePosition;
			return new Rect(o.x + r.x, o.y + r.y, r.width, r.height).Contains(new Vector2(m.x, Screen.height - m.y));
		}

		public static Rect Window(int id, Rect rect, WindowFunction func, string text) { return Window(id, rect, func, text, null); }

		public static Rect Window(int id, Rect rect, WindowFunction func, string text, GUIStyle style) {
			Engine.guiLog.Add(text);
			Push(rect);
			func(id);
			Pop();
			return rect;
		}

		public static bool Button(Rect rect, string text) { return Button(rect, text, null); }

		public static bool Button(Rect rect, string text, GUIStyle style) {
			Engine.guiLog.Add(text);
			return Clicked(rect);
		}

		public static string TextField(Rect rect, string text) { return TextField(rect, text, null); }

		public static string TextField(Rect rect, string text, GUIStyle style) {
			Engine.guiLog.Add(text);
			// The text comes back unchanged, because no keystroke reaches the field; Unity returns
			// the text with the user's edits applied.
			return text;
		}

		public static void Box(Rect rect, Texture image) { }

		public static void Box(Rect rect, Texture image, GUIStyle style) { }

		public static void DrawTexture(Rect rect, Texture image) { }

		public static void BeginGroup(Rect rect) { Push(rect); }

		public static void EndGroup() { Pop(); }
	}

	public static class GUILayout {
		public static void BeginArea(Rect rect) { GUI.Push(rect); }
		public static void EndArea() { GUI.Pop(); }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void Box(Texture image, params GUILayoutOption[] options) { }

		public static string TextField(string text, params GUILayoutOption[] options) {
			Engine.guiLog.Add(text);
			return text;
		}

		/// <summary>
		/// The width is dropped; in Unity this option fixes the width of the layout element it is
		/// passed to.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}
}
