/*
 * Describes a cell's format: font, alignment, border, rotation angle, fill color and text color.
 * Equality compares all six values, which lets ExcelXMLFile keep one style entry for equal formats
 * and give equal formats the same style ID.
 */
namespace JalveVex.Reporting.Export.ExcelXML
{
	using System;

	using System.Drawing;

	using JalveVex.Basics.Drawing;

	/// <summary>
	/// Summary description for CellStyle.
	/// </summary>
	public class CellStyle
	{
		public CellStyle(Font font, ContentAlignment textAlign, Border border, int angle, Color fillColor, Color textColor)
		{
			this.font = font;
			this.textAlign = textAlign;
			this.border = border;
			this.angle = angle;
			this.fillColor = fillColor;
			this.textColor = textColor;
		}

		public ContentAlignment TextAlign
		{
			get { return textAlign; }
			set { textAlign = value; }
		}

		public Font Font
		{
			get { return font; }
			set { font = value; }
		}

		public Border Border
		{
			get { return border; }
			set { border = value; }
		}

		public int Angle
		{
			get { return angle; }
			set { angle = value; }
		}

		public Color FillColor
		{
			get { return fillColor; }
			set { fillColor = value; }
		}

		public Color TextColor
		{
			get { return textColor; }
			set { textColor = value; }
		}

		/// <summary>
		/// Returns the same hash for every style, so equal styles always hash alike and any hash
		/// lookup falls through to Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		/// <summary>
		/// Font is compared with Font.Equals, Border through object.Equals, and colors by Color
		/// equality, which compares known-color identity and name as well as the ARGB value.
		/// </summary>
		public override bool Equals(object o)
		{
			if (o is CellStyle)
			{
				CellStyle s = o as CellStyle;
				return  s.TextAlign == this.TextAlign &&
						s.Font.Equals(this.Font) &&
						object.Equals(s.Border, this.Border) &&
						s.Angle == this.angle &&
						object.Equals(s.FillColor, this.FillColor) &&
						object.Equals(s.TextColor, this.TextColor);
			}
			return false;
		}

		private ContentAlignment textAlign;
		private Font font;
		private Border border;
		private int angle = 0;
		private Color fillColor;
		private Color textColor;
	}
}
