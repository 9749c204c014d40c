/*
 * Holds the look of one cell: font, alignment, border, angle, fill and text colors, and margins.
 * ExcelDocument.GetFormatIndex turns it into a workbook format record and returns that record's
 * index, which ExcelSheet stores with the cell. Every setting except the margins can be changed
 * after construction; the margins are fixed by the constructor. Equality compares all seven
 * settings.
 */
using System;
using System.Drawing;
using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Excel.Internal
{
	[ExcludeDocumentationAttribute()]
	public class CellStyle 
	{
        private int angle = 0;
        private Margins margins;
		private ContentAlignment textAlign;
		private Font font;
		private Border border;
        private Color fillColor;
        private Color textColor;


        public CellStyle(Font font, ContentAlignment textAlign, Border border, int angle, Color fillColor, Color textColor, Margins margins) 
        { 
            this.font = font;
            this.textAlign = textAlign;
            this.border = border;
            this.angle = angle;
            this.fillColor = fillColor;
            this.textColor = textColor;
            this.margins = margins;
        }

        public Margins Margins
        {
            get
            {
                return margins;
            }
        }
        public ContentAlignment TextAlign
        {
            get
            {
                return textAlign;
            }
            set 
            {
                textAlign = value;
            }
        }
		public Font Font
		{
			get 
			{
				return font;
			}
			set
			{
				font = value;
			}
		}
		public Border Border
		{
			get
			{
				return border;
			}
			set 
			{
				border = value;
			}
		}
        public int Angle
        {
            get
            {
                return angle;
            }
            set
            {
                angle = value;
            }
        }
        public Color FillColor
        {
            get
            {
                return fillColor;
            }
            set
            {
                fillColor = value;
            }
        }     

        public Color TextColor
        {
            get
            {
                return textColor;
            }
            set
            {
                textColor = value;
            }
        }

        /// <summary>
        /// Every style returns the same hash, so in a hashed collection all styles share one bucket
        /// and matching depends entirely on Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// Two styles are equal only when all seven settings match. The font is compared with its
        /// own Equals, the border and colors with object.Equals, and the margins with ==. Anything
        /// that is not a CellStyle, null included, gives false.
        /// </summary>
        public override bool Equals(object o) 
        {
            if (o is CellStyle) 
            {
                CellStyle cellStyle = o as CellStyle;
                return cellStyle.TextAlign == TextAlign && cellStyle.Font.Equals(Font) && 
                    object.Equals(cellStyle.Border, Border) && cellStyle.Angle == angle &&
                    object.Equals(cellStyle.FillColor, FillColor) && object.Equals(cellStyle.TextColor, TextColor)
                    && cellStyle.Margins == margins;
            }
            return false;
        }
    }
}
