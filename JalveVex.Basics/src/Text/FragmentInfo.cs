/*
 * Holds one run of characters that share a TextStyle: where the run starts in the text, how many
 * characters it spans, and its ascent and descent, which Height adds together.
 */
using System.Drawing;

namespace JalveVex.Basics.Text {
	[ExcludeDocumentation]
	public struct FragmentInfo {
		private int firstCharIndex;
		private int countChar;
		private TextStyle style;
		private float ascent;
		private float descent;
		private Brush textFill;
		private Pen underlinePen;

		public FragmentInfo(TextStyle style, int firstCharIndex, int countChar,
			float ascent, float descent) {
			this.style = style;
			this.firstCharIndex = firstCharIndex;
			this.countChar = countChar;
			this.ascent = ascent;
			this.descent = descent;
			// Only this constructor creates the brush and pen from the style's text color; a
			// default FragmentInfo leaves TextFill and UnderlinePen null.
			textFill = new SolidBrush(style.TextColor);
			underlinePen = new Pen(style.TextColor);
		}

		public int FirstCharIndex { get  { return firstCharIndex; } }

		public int CountChar { get  { return countChar; } }

		public TextStyle Style { get  { return style; } }

		public float Ascent { get { return ascent; } }

		public float Descent { get { return descent; } }

		public float Height { get { return Ascent + Descent; } }

		public Brush TextFill { get { return textFill; } }

		public Pen UnderlinePen { get { return underlinePen; } }
	}
}
