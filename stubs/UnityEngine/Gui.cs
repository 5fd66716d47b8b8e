// Stand-in for the engine (UnityEngine): the immediate-mode GUI. Each pass records what it draws,
// with its rect, for the host to print; a click that the host gives is taken by the first button
// or slider of the next pass whose rect holds it.
namespace UnityEngine
{
	public enum ScaleMode
	{
		StretchToFill,
		ScaleAndCrop,
		ScaleToFit
	}

	/// <summary>
	/// Only three anchors, numbered 0 to 2, unlike Unity's nine, where MiddleLeft is 3 and
	/// MiddleCenter 4.
	/// </summary>
	public enum TextAnchor
	{
		UpperLeft,
		MiddleLeft,
		MiddleCenter
	}

	public enum FontStyle
	{
		Normal,
		Bold
	}

	public class RectOffset
	{
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public FontStyle fontStyle;
		public RectOffset padding = new RectOffset();
		public Vector2 contentOffset;
		public float fixedWidth;
		public float fixedHeight;

		public GUIStyle()
		{
		}

		/// <summary>
		/// Padding is not copied: the copy keeps its own empty RectOffset, whereas Unity's copy
		/// constructor copies every setting.
		/// </summary>
		public GUIStyle(GUIStyle other)
		{
			font = other.font;
			normal.textColor = other.normal.textColor;
			alignment = other.alignment;
			fontStyle = other.fontStyle;
			contentOffset = other.contentOffset;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle();
		public GUIStyle horizontalSlider = new GUIStyle();
		public GUIStyle horizontalSliderThumb = new GUIStyle();
	}

	public static class GUI
	{
		private static readonly GUISkin defaultSkin = new GUISkin { name = "default" };

		private static GUISkin current;

		public static Color backgroundColor = Color.white;

		/// <summary>Set to null, it gives the default skin back.</summary>
		public static GUISkin skin
		{
			get { return current ?? defaultSkin; }
			set { current = value; }
		}

		internal static void BeginPass()
		{
			current = null;
			backgroundColor = Color.white;
			GUILayout.top = 0f;
		}

		internal static void Record(string kind, string text, Rect rect)
		{
			Engine.drawn.Add(new GuiDraw { kind = kind, text = text, rect = rect });
		}

		internal static bool Clicked(Rect rect)
		{
			if (Engine.click.HasValue && rect.Contains(Engine.click.Value))
			{
				Engine.click = null;
				return true;
			}
			return false;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("label", text, position);
		}

		public static void Box(Rect position, string text)
		{
			Record("box", text, position);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			Record("texture", image == null ? null : image.name, position);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			Record("button", image == null ? null : image.name, position);
			return Clicked(position);
		}

		/// <summary>A click in its rect sets the value from where the click falls.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			Vector2? at = Engine.click;
			if (Clicked(position))
			{
				value = leftValue + (at.Value.x - position.x) / position.width * (rightValue - leftValue);
			}
			Record("slider", value.ToString("0.##"), position);
			return value;
		}
	}

	public class GUILayoutOption
	{
		internal readonly float width;
		internal readonly float height;

		internal GUILayoutOption(float width, float height)
		{
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>Lays its controls one under another from the top-left corner.</summary>
	public static class GUILayout
	{
		internal static float top;

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption(width, 0f);
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption(0f, height);
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			// Each button gets a 100 by 20 rect unless an option sets a size, stacked right under
			// the last with no margin; Unity's layout sizes and spaces them from their style
			// instead.
			Rect rect = new Rect(0f, top, 100f, 20f);
			foreach (GUILayoutOption option in options)
			{
				if (option.width > 0f)
				{
					rect.width = option.width;
				}
				if (option.height > 0f)
				{
					rect.height = option.height;
				}
			}
			top += rect.height;
			GUI.Record("button", text, rect);
			return GUI.Clicked(rect);
		}
	}
}
