// Stand-in for TextMesh Pro (TMPro): the world-space text component with its text, font, size, colour, style,
// alignment and wrapping; preferred sizes and bounds are estimated from the characters and the font size
// (one em = fontSize / 10 world units, a character 0.55 em wide, a line 1 em high, wrapping at the container width).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
	[Flags]
	public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, Strikethrough = 64 }

	public enum TextAlignmentOptions { Left = 513, Center = 514, Right = 516, Justified = 520 }

	public class TMP_FontAsset : ScriptableObject
	{
		public Material material;
	}

	/// The text's layout box, a component beside the text.
	public class TextContainer : Component
	{
		public float width = 20f;
		public float height = 5f;
	}

	public static class ShaderUtilities
	{
		public static string Keyword_Underlay = "UNDERLAY_ON";
		public static int ID_UnderlayColor = PropertyId("_UnderlayColor");
		public static int ID_UnderlayOffsetX = PropertyId("_UnderlayOffsetX");
		public static int ID_UnderlayOffsetY = PropertyId("_UnderlayOffsetY");
		public static int ID_UnderlayDilate = PropertyId("_UnderlayDilate");
		public static int ID_UnderlaySoftness = PropertyId("_UnderlaySoftness");
		public static int ID_OutlineWidth = PropertyId("_OutlineWidth");

		static int PropertyId(string name) => Shader.PropertyToID(name);
	}

	[RequireComponent(typeof(TextContainer))]
	public class TextMeshPro : MonoBehaviour
	{
		const float CharWidthEm = 0.55f, LineHeightEm = 1f;
		static readonly Regex SpriteTag = new Regex("<sprite[^>]*>"), AnyTag = new Regex("<[^>]*>");
		static Material defaultFontMaterial;

		string _text = "";
		public string text { get => _text; set => _text = value ?? ""; }
		public TMP_FontAsset font;
		public float fontSize = 36f;
		public FontStyles fontStyle;
		public Color color = Color.white;
		public TextAlignmentOptions alignment = TextAlignmentOptions.Left;
		public float characterSpacing;
		public bool enableWordWrapping = true;
		public Color32 outlineColor = new Color32(0, 0, 0, 255);
		public float outlineWidth;
		public TextContainer textContainer => GetComponent<TextContainer>();

		/// The font's material, shared by every text with that font.
		public Material fontSharedMaterial
		{
			get
			{
				if (font != null && font.material != null) return font.material;
				return defaultFontMaterial ??= new Material(Shader.Find("TextMeshPro/Distance Field"));
			}
		}

		/// Layout is measured on demand, so there is no mesh to rebuild.
		public void ForceMeshUpdate() { }

		public float preferredHeight => Measure().y;
		public Vector2 GetPreferredValues() => Measure();

		/// The drawn text's box in local space, placed in the container by the alignment.
		public Bounds bounds
		{
			get
			{
				Vector2 size = Measure();
				float w = textContainer.width;
				float cx = alignment == TextAlignmentOptions.Left ? (size.x - w) / 2f : alignment == TextAlignmentOptions.Right ? (w - size.x) / 2f : 0f;
				return new Bounds(new Vector3(cx, 0f, 0f), new Vector3(size.x, size.y, 0f));
			}
		}

		(string, float, float, bool, float) measuredFor;
		Vector2 measured;

		Vector2 Measure()
		{
			var key = (_text, fontSize, characterSpacing, enableWordWrapping, textContainer.width);
			if (key != measuredFor)
			{
				measuredFor = key;
				measured = Layout();
			}
			return measured;
		}

		Vector2 Layout()
		{
			float em = fontSize / 10f;
			float charWidth = em * (CharWidthEm + characterSpacing / 100f);
			string plain = AnyTag.Replace(SpriteTag.Replace(_text, "#"), "");
			if (plain.Length == 0) return Vector2.zero;
			var lines = new List<int>();
			foreach (string line in plain.Split('\n'))
			{
				if (!enableWordWrapping || charWidth <= 0f) { lines.Add(line.Length); continue; }
				int perLine = Math.Max(1, (int)(textContainer.width / charWidth));
				int length = 0;
				foreach (string word in line.Split(' '))
				{
					int w = word.Length;
					if (length > 0 && length + 1 + w <= perLine) { length += 1 + w; continue; }
					if (length > 0) lines.Add(length);
					for (; w > perLine; w -= perLine) lines.Add(perLine);
					length = w;
				}
				lines.Add(length);
			}
			int widest = 0;
			foreach (int n in lines) widest = Math.Max(widest, n);
			return new Vector2(widest * charWidth, lines.Count * em * LineHeightEm);
		}
	}
}
