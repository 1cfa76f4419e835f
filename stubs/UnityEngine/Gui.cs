// Stand-in for UnityEngine's immediate-mode GUI (IMGUI) and the legacy GUI elements: GUI, GUISkin, GUIStyle,
// GUIStyleState, GUIContent, RectOffset, TextAnchor, ScaleMode, GUIUtility, Event, EventType, GUIElement, GUITexture,
// GUIText.
//
// Nothing is drawn. Each frame the GUI records every control the scripts' OnGUI draw (kind, rect as given in GUI
// coordinates: y down from the top, text, style name, texture name, colour, rotation) and the host reads the
// entries of the last completed frame from GUI.Drawn. A click given by the host (Host.Click / Host.ClickControl)
// waits for the next frame; in that frame the first GUI.Button or GUI.Toggle drawn while GUI.enabled whose rect
// holds the point answers it, once. Event.current.Use() spends the click so no later control sees it. The
// behaviours' OnGUI run in order of the GUI.depth each set during its previous OnGUI (lower first, 0 if unknown).
// GUIUtility.RotateAroundPivot only adds to a rotation angle kept for the entries; clicks ignore rotation.
//
// .guiskin files (read by Resources.Load through GUISkin.FromFile) are plain text, one style per line:
//     <styleName> [fontSize]
// Empty lines and lines starting with '#' are skipped. Example:
//     # main skin
//     OptionBT
//     CreditTitre 24
// Style names are matched without regard to case. The skin's name is the file name without extension.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>What kind of control a GuiEntry records.</summary>
	public enum GuiKind
	{
		Label,
		Button,
		Toggle,
		Box,
		Texture
	}

	/// <summary>Host side: one control drawn during a frame's OnGUI calls.</summary>
	public sealed class GuiEntry
	{
		public GuiKind Kind { get; }
		/// <summary>The rect as given to the call (GUI coordinates, y down from the top).</summary>
		public Rect Rect { get; }
		public string Text { get; }
		/// <summary>The style's name ("" when none).</summary>
		public string Style { get; }
		/// <summary>The texture's name (DrawTexture), or null.</summary>
		public string Texture { get; }
		/// <summary>Button: it answered the click. Toggle: the value it returned.</summary>
		public bool Value { get; }
		public bool Enabled { get; }
		public Color Color { get; }
		/// <summary>Rotation in degrees from GUIUtility.RotateAroundPivot (0 when none).</summary>
		public float Angle { get; }
		/// <summary>Type name of the behaviour whose OnGUI drew it.</summary>
		public string Owner { get; }

		internal GuiEntry(GuiKind kind, Rect rect, string text, string style, string texture, bool value, bool enabled,
			Color color, float angle, string owner)
		{
			Kind = kind;
			Rect = rect;
			Text = text ?? "";
			Style = style ?? "";
			Texture = texture;
			Value = value;
			Enabled = enabled;
			Color = color;
			Angle = angle;
			Owner = owner;
		}

		public override string ToString()
		{
			CultureInfo c = CultureInfo.InvariantCulture;
			string s = string.Format(c, "{0} [{1:0.#},{2:0.#} {3:0.#}x{4:0.#}]", Kind, Rect.x, Rect.y, Rect.width, Rect.height);
			if (Text.Length > 0) s += " \"" + Text + "\"";
			if (Style.Length > 0) s += " style=" + Style;
			if (Texture != null) s += " texture=" + Texture;
			if (Kind == GuiKind.Toggle) s += Value ? " on" : " off";
			if (Kind == GuiKind.Button && Value) s += " clicked";
			if (!Enabled) s += " disabled";
			if (Angle != 0f) s += string.Format(c, " angle={0:0.#}", Angle);
			if (Owner != null) s += " (" + Owner + ")";
			return s;
		}
	}

	public static class GUI
	{
		static GUISkin defaultSkin = new GUISkin();
		static GUISkin currentSkin = defaultSkin;
		static List<GuiEntry> building = new List<GuiEntry>();
		static List<GuiEntry> drawn = new List<GuiEntry>();
		static readonly Queue<Vector2> clicks = new Queue<Vector2>();
		static Dictionary<MonoBehaviour, int> depths = new Dictionary<MonoBehaviour, int>(ReferenceEqualityComparer.Instance);
		static string owner;
		internal static float angle;

		public static int depth { get; set; }
		public static Color color { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;

		/// <summary>The skin in use; null restores the default (empty) skin.</summary>
		public static GUISkin skin
		{
			get { return currentSkin; }
			set { currentSkin = value ?? defaultSkin; }
		}

		/// <summary>Host side: the controls drawn during the last completed frame, in call order.</summary>
		public static IReadOnlyList<GuiEntry> Drawn
		{
			get { return drawn; }
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record(GuiKind.Label, position, text, style, null, false);
		}

		public static void Box(Rect position, string text)
		{
			Record(GuiKind.Box, position, text, skin.Find("box", false), null, false);
		}

		public static bool Button(Rect position, string text)
		{
			return Button(position, text, skin.Find("button", false));
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			bool hit = TakeClick(position);
			Record(GuiKind.Button, position, text, style, null, hit);
			return hit;
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			if (TakeClick(position)) value = !value;
			Record(GuiKind.Toggle, position, text, style, null, value);
			return value;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			DrawTexture(position, image, ScaleMode.StretchToFill);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			string texName = image == null ? null : image.name;
			Record(GuiKind.Texture, position, null, null, texName ?? "", false);
		}

		static bool TakeClick(Rect position)
		{
			Event e = Event.current;
			if (!enabled || !e.hasClick || e.used || !position.Contains(e.clickPoint)) return false;
			e.used = true;
			return true;
		}

		static void Record(GuiKind kind, Rect rect, string text, GUIStyle style, string texture, bool value)
		{
			building.Add(new GuiEntry(kind, rect, text, style == null ? "" : style.name, texture, value, enabled, color,
				angle, owner));
		}

		static void ResetState()
		{
			depth = 0;
			color = Color.white;
			enabled = true;
			currentSkin = defaultSkin;
			angle = 0f;
		}

		/// <summary>
		/// Host side (frame loop): one GUI pass. Calls each behaviour's OnGUI through callOnGUI, ordered by the depth
		/// it set last time (lower first, 0 if unknown, list order for ties), with the GUI state reset before each.
		/// </summary>
		internal static void RunFrame(List<MonoBehaviour> behaviours, Action<MonoBehaviour> callOnGUI)
		{
			var order = new List<(MonoBehaviour b, int d, int i)>();
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour b = behaviours[i];
				int d;
				if (!depths.TryGetValue(b, out d)) d = 0;
				order.Add((b, d, i));
			}
			order.Sort((p, q) => p.d != q.d ? p.d.CompareTo(q.d) : p.i.CompareTo(q.i));

			building = new List<GuiEntry>();
			Event.current = clicks.Count > 0 ? new Event(true, clicks.Dequeue()) : new Event(false, default(Vector2));
			var newDepths = new Dictionary<MonoBehaviour, int>(ReferenceEqualityComparer.Instance);
			try
			{
				foreach (var entry in order)
				{
					ResetState();
					owner = entry.b.GetType().Name;
					try
					{
						callOnGUI(entry.b);
					}
					finally
					{
						newDepths[entry.b] = depth;
					}
				}
			}
			finally
			{
				depths = newDepths;
				drawn = building;
				owner = null;
				ResetState();
				Event.current = new Event(false, default(Vector2));
			}
		}

		internal static void QueueClick(Vector2 guiPoint)
		{
			clicks.Enqueue(guiPoint);
		}

		/// <summary>Host side: clears skin, state, recorded entries, depths and pending clicks.</summary>
		internal static void ResetAll()
		{
			defaultSkin = new GUISkin();
			ResetState();
			building = new List<GuiEntry>();
			drawn = new List<GuiEntry>();
			clicks.Clear();
			depths = new Dictionary<MonoBehaviour, int>(ReferenceEqualityComparer.Instance);
			owner = null;
			Event.current = new Event(false, default(Vector2));
		}
	}

	public sealed class Event
	{
		internal readonly bool hasClick;
		internal readonly Vector2 clickPoint;
		internal bool used;

		internal Event(bool hasClick, Vector2 clickPoint)
		{
			this.hasClick = hasClick;
			this.clickPoint = clickPoint;
		}

		/// <summary>The event of the current GUI pass (the frame's click, if any).</summary>
		public static Event current { get; internal set; } = new Event(false, default(Vector2));

		/// <summary>The frame's one GUI pass draws, so it is the repaint (its click is answered in it too).</summary>
		public EventType type {
			get { return EventType.Repaint; }
		}

		/// <summary>Spends the event: no later control sees the click.</summary>
		public void Use()
		{
			used = true;
		}
	}

	public enum EventType
	{
		Repaint
	}

	public static class GUIUtility
	{
		/// <summary>Adds to the rotation recorded with later controls of this OnGUI (nothing is drawn).</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			GUI.angle += angle;
		}
	}

	public sealed class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>(StringComparer.OrdinalIgnoreCase);

		/// <summary>The named style; a missing one is logged and created empty under that name.</summary>
		public GUIStyle GetStyle(string styleName)
		{
			return Find(styleName, true);
		}

		internal GUIStyle Find(string styleName, bool logMissing)
		{
			styleName = styleName ?? "";
			GUIStyle style;
			if (!styles.TryGetValue(styleName, out style))
			{
				if (logMissing && styleName.Length > 0)
				{
					Debug.Log("Unable to find style '" + styleName + "' in skin '" + name + "'");
				}
				style = new GUIStyle();
				style.name = styleName;
				styles[styleName] = style;
			}
			return style;
		}

		/// <summary>Reads a .guiskin file (format at the top of Gui.cs).</summary>
		internal static GUISkin FromFile(string file)
		{
			var skin = new GUISkin();
			skin.name = Path.GetFileNameWithoutExtension(file);
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				var style = new GUIStyle();
				style.name = parts[0];
				if (parts.Length > 1)
				{
					style.fontSize = int.Parse(parts[1], CultureInfo.InvariantCulture);
				}
				skin.styles[style.name] = style;
			}
			return skin;
		}
	}

	public sealed class GUIStyle
	{
		/// <summary>The style's name, as recorded in GuiEntry.Style.</summary>
		public string name { get; set; } = "";
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
		public GUIStyleState normal { get; } = new GUIStyleState();
		public GUIStyleState active { get; } = new GUIStyleState();
		public RectOffset padding { get; } = new RectOffset();
		public RectOffset overflow { get; } = new RectOffset();

		/// <summary>A plain size estimate: 0.6 x fontSize per character wide, 1.2 x fontSize high (fontSize 0 = 12).</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			int size = fontSize > 0 ? fontSize : 12;
			int chars = content == null || content.text == null ? 0 : content.text.Length;
			return new Vector2(chars * size * 0.6f, size * 1.2f);
		}

		/// <summary>A style name stands for that style of the current GUI.skin.</summary>
		public static implicit operator GUIStyle(string str)
		{
			return GUI.skin.GetStyle(str);
		}
	}

	public sealed class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; } = Color.black;
	}

	public sealed class RectOffset
	{
		public int right { get; set; }
		public int top { get; set; }
	}

	public class GUIContent
	{
		internal readonly string text;

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	public enum TextAnchor
	{
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6
	}

	public enum ScaleMode
	{
		StretchToFill = 0
	}

	/// <summary>A screen element placed by its transform's position in screen fractions plus a pixel rect.</summary>
	public class GUIElement : Behaviour
	{
		/// <summary>The element's rect in screen pixels (y up), or an empty rect.</summary>
		internal virtual Rect ScreenRect()
		{
			return new Rect(0f, 0f, 0f, 0f);
		}

		/// <summary>True when the screen point (pixels, y up, as Input.mousePosition) is inside the element.</summary>
		public bool HitTest(Vector3 screenPosition)
		{
			return ScreenRect().Contains(screenPosition);
		}

		internal Rect Offset(Rect inset)
		{
			Vector3 p = transform.position;
			return new Rect(inset.x + p.x * Screen.width, inset.y + p.y * Screen.height, inset.width, inset.height);
		}
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }

		internal override Rect ScreenRect()
		{
			return Offset(pixelInset);
		}
	}

	public sealed class GUIText : GUIElement
	{
		/// <summary>
		/// Host side: the text's area in pixels, placed like GUITexture.pixelInset (nothing measures the text here,
		/// so whoever builds the object sets it).
		/// </summary>
		public Rect pixelInset { get; set; }

		internal override Rect ScreenRect()
		{
			return Offset(pixelInset);
		}
	}

	/// <summary>Host side: clicks on the GUI.</summary>
	public static partial class Host
	{
		/// <summary>A click at a GUI point (y down from the top), answered by the next frame's GUI pass.</summary>
		public static void Click(Vector2 guiPoint)
		{
			GUI.QueueClick(guiPoint);
		}

		/// <summary>
		/// Clicks the middle of the last frame's Button or Toggle whose text equals textOrStyle, else whose style
		/// name does (ignoring case). Returns false when there is none.
		/// </summary>
		public static bool ClickControl(string textOrStyle)
		{
			GuiEntry found = null;
			if (!string.IsNullOrEmpty(textOrStyle))
			{
				foreach (GuiEntry e in GUI.Drawn)
				{
					if ((e.Kind == GuiKind.Button || e.Kind == GuiKind.Toggle) && e.Text == textOrStyle)
					{
						found = e;
						break;
					}
				}
			}
			if (found == null)
			{
				foreach (GuiEntry e in GUI.Drawn)
				{
					if ((e.Kind == GuiKind.Button || e.Kind == GuiKind.Toggle)
						&& string.Equals(e.Style, textOrStyle ?? "", StringComparison.OrdinalIgnoreCase))
					{
						found = e;
						break;
					}
				}
			}
			if (found == null) return false;
			Rect r = found.Rect;
			GUI.QueueClick(new Vector2(r.x + r.width / 2f, r.y + r.height / 2f));
			return true;
		}
	}
}
