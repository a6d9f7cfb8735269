// Stand-in for the game engine's immediate-mode GUI: nothing is drawn; each frame's calls are kept
// (kind, texture name, text, rect) for EngineHost.ScreenText. GUI.TextField answers the player's input:
// text typed after a tap goes to the field under the tap.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft = 0, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5 }
	public enum ScaleMode { StretchToFill = 0, ScaleToFit = 2 }

	//----------------------------------------------------------------------------
	// 1 回の描画の記録
	internal sealed class GuiRecord
	{
		public string Kind;		// "texture", "label", "textfield"
		public string Texture;	// テクスチャ名 (なければ null)
		public string Text;		// 文字 (なければ null)
		public Rect Rect;		// GUI 座標 (左上が原点)
		public override string ToString()
		{
			return string.Format("{0} ({1:0},{2:0} {3:0}x{4:0})", Kind, Rect.x, Rect.y, Rect.width, Rect.height)
				+ (Texture != null ? " " + Texture : "") + (Text != null ? " \"" + Text.Replace("\n", "\\n") + "\"" : "");
		}
	}

	//----------------------------------------------------------------------------
	public static class GUI
	{
		internal static List<GuiRecord> sRecords = new List<GuiRecord>();
		internal static List<GuiRecord> sLast = new List<GuiRecord>();
		internal static string sTyped;		// 次のフレームで入力欄へ
		static GUISkin sSkin = new GUISkin();

		public static GUISkin skin { get { return sSkin; } }
		public static Color color = Color.white;

		internal static void BeginFrame() { sRecords = new List<GuiRecord>(); color = Color.white; }
		internal static void EndFrame() { sLast = sRecords; sTyped = null; }

		static void Record(string kind, Rect rect, Texture tex, string text)
		{
			sRecords.Add(new GuiRecord { Kind = kind, Rect = rect, Texture = ReferenceEquals(tex, null) ? null : tex.name, Text = text });
		}

		//----------------------------------------------------------------------------
		public static void DrawTexture(Rect position, Texture image) { Record("texture", position, image, null); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { Record("texture", position, image, null); }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { Record("texture", position, image, null); }
		public static void Label(Rect position, string text) { Record("label", position, null, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, null, text); }

		//----------------------------------------------------------------------------
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			if (sTyped != null && position.Contains(Input.sDownGuiPos))
			{
				text = (text ?? "") + sTyped;
				if (text.Length > maxLength) text = text.Substring(0, maxLength);
				sTyped = null;
			}
			Record("textfield", position, null, text);
			return text;
		}
	}

	//----------------------------------------------------------------------------
	public static class GUIUtility
	{
		/// <summary>
		/// Empty in this stub, so later records keep their unrotated rects; Unity rotates the GUI
		/// matrix around the pivot.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}

	public sealed class GUISkin : Object
	{
		public GUIStyle textField = new GUIStyle();
		public GUIStyle button = new GUIStyle();
	}

	public sealed class GUIStyle
	{
		public GUIStyle() { }
		/// <summary>
		/// Only the font, size, alignment, wrapping and normal text color are copied, and border
		/// starts fresh; Unity's copy constructor copies the whole style.
		/// </summary>
		public GUIStyle(GUIStyle other)
		{
			font = other.font; fontSize = other.fontSize; alignment = other.alignment; wordWrap = other.wordWrap;
			normal = new GUIStyleState { textColor = other.normal.textColor };
		}
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();
		public RectOffset border = new RectOffset();
	}

	public sealed class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public sealed class RectOffset { }
}
