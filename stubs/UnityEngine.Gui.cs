// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI, recorded for the host.
using System.Collections.Generic;

namespace UnityEngine {

public class GUIStyleState {
	public Texture2D background;
	public Color textColor = Color.black;
}

public class GUIStyle {
	public string name = "";
	public Font font;
	public int fontSize;
	public TextAnchor alignment;
	public bool wordWrap;
	public GUIStyleState normal = new GUIStyleState();
	public GUIStyleState hover = new GUIStyleState();
	public GUIStyleState active = new GUIStyleState();
	public GUIStyleState focused = new GUIStyleState();
	public RectOffset padding = new RectOffset();
	public static implicit operator GUIStyle (string str) { return GUI.skin.GetStyle(str); }
}

public class GUISkin : Object {
	Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
	public Font font;
	/// <summary>
	/// An unknown name creates and keeps a new style with a placeholder background, unlike Unity,
	/// which logs an error and returns its error style.
	/// </summary>
	public GUIStyle GetStyle (string styleName) {
		GUIStyle s;
		if (!styles.TryGetValue(styleName, out s)) {
			styles[styleName] = s = new GUIStyle { name = styleName };
			s.normal.background = new Texture2D(128, 64) { name = styleName, placeholder = true };
		}
		return s;
	}
}

public static class GUI {
	internal static GUISkin builtin = new GUISkin { name = "builtin" };
	static GUISkin current;
	public static GUISkin skin { get { return current ?? builtin; } set { current = value; } }
	public static Color color = Color.white;
	public static Color backgroundColor = Color.white;
	public static Color contentColor = Color.white;
	public static bool enabled = true;
	public static Matrix4x4 matrix = Matrix4x4.identity;
	public static int depth { get { return Engine.guiOwner == null ? 0 : Engine.guiOwner.guiDepth; } set { if (Engine.guiOwner != null) Engine.guiOwner.guiDepth = value; } }
	internal static void Reset () {
		current = null;
		color = backgroundColor = contentColor = Color.white;
		enabled = true;
		matrix = Matrix4x4.identity;
		Engine.clips.Clear();
	}
	static string Tex (GUIStyle style) { return style == null || style.normal.background == null || style.normal.background.placeholder ? null : style.normal.background.name; }
	public static void Label (Rect position, string text) { Label(position, text, skin.GetStyle("label")); }
	public static void Label (Rect position, string text, GUIStyle style) { Engine.Record("Label", position, text, Tex(style), style); }
	public static void DrawTexture (Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill); }
	public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode) { Engine.Record("DrawTexture", position, null, image == null ? null : image.name, null); }
	public static bool Button (Rect position, string text) { return Button(position, text, skin.GetStyle("button")); }
	/// <summary>
	/// Nothing is drawn; the control is recorded and returns true only when a pending host click
	/// matches it, never on real mouse input.
	/// </summary>
	public static bool Button (Rect position, string text, GUIStyle style) { return Engine.Clicked(Engine.Record("Button", position, text, Tex(style), style)); }
	/// <summary>
	/// The scroll position comes back unchanged, where Unity can move it on drag or wheel input.
	/// </summary>
	public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect) {
		Engine.PushClip(position, new Vector2(-scrollPosition.x - viewRect.x, -scrollPosition.y - viewRect.y));
		return scrollPosition;
	}
	public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar) { return BeginScrollView(position, scrollPosition, viewRect); }
	public static void EndScrollView () { Engine.PopClip(); }
}

}
