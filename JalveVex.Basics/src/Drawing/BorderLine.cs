using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using JalveVex.Basics.Drawing.Design;

namespace JalveVex.Basics.Drawing
{
	/// <summary>
	/// Immutable border line: style, color and width. Its text form is "width style color".
	/// </summary>
	[TypeConverter(typeof(BorderLineConverter))]
	[Editor(typeof(BorderLineEditor), typeof(UITypeEditor))]
	public class BorderLine
	{
		private LineStyle style;
		private Color color;
		private float width;

		public BorderLine(LineStyle style, Color color, float width)
		{
			this.style = style;
			this.color = color;
			this.width = width;
		}

		public LineStyle Style { get { return style; } }

		public Color Color { get { return color; } }

		public float Width { get { return width; } }

		/// <summary>
		/// Creates a new pen for the line, which the caller disposes; null for LineStyle.None.
		/// </summary>
		public Pen CreatePen()
		{
			if(style == LineStyle.None)
				return null;
			Pen pen = new Pen(color, width);
			pen.DashStyle = (DashStyle)Enum.Parse(typeof(DashStyle), style.ToString());
			return pen;
		}

		public override bool Equals(object obj)
		{
			BorderLine b = obj as BorderLine;
			return b != null && b.style == style && b.color == color && b.width == width;
		}

		public override int GetHashCode()
		{
			return style.GetHashCode() ^ color.GetHashCode() ^ width.GetHashCode();
		}
	}
}
