using System;
using System.Drawing;

namespace JalveVex.Basics.Text
{
	/// <summary>
	/// Character style of a FormattedText fragment. A null FontName or a zero FontSize means the
	/// font of the control that shows the text.
	/// </summary>
	public class TextStyle : ICloneable
	{
		private string fontName = null;
		private float fontSize = 0;
		private bool bold = false;
		private bool italic = false;
		private bool underline = false;
		private Color textColor = Color.Black;

		public TextStyle()
		{
		}

		public string FontName
		{
			get { return fontName; }
			set { fontName = value; }
		}

		/// <summary>
		/// Size in points.
		/// </summary>
		public float FontSize
		{
			get { return fontSize; }
			set { fontSize = value; }
		}

		public bool Bold
		{
			get { return bold; }
			set { bold = value; }
		}

		public bool Italic
		{
			get { return italic; }
			set { italic = value; }
		}

		public bool Underline
		{
			get { return underline; }
			set { underline = value; }
		}

		public Color TextColor
		{
			get { return textColor; }
			set { textColor = value; }
		}

		/// <summary>
		/// True when both styles give the same font and colour.
		/// </summary>
		public bool SameAs(TextStyle other)
		{
			return other != null && fontName == other.fontName && fontSize == other.fontSize
				&& bold == other.bold && italic == other.italic && underline == other.underline
				&& textColor.ToArgb() == other.textColor.ToArgb();
		}

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
