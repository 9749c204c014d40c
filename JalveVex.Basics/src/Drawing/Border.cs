using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using JalveVex.Basics.Drawing.Design;

namespace JalveVex.Basics.Drawing
{
	/// <summary>
	/// Four independent edge lines of a box. A line is never null; an edge without a line holds a
	/// LineStyle.None line.
	/// </summary>
	[Editor(typeof(BorderEditor), typeof(UITypeEditor))]
	public class Border : Atom
	{
		/// <summary>The line of an edge that draws nothing.</summary>
		private static readonly BorderLine noLine = new BorderLine(LineStyle.None, Color.Black, 1f);

		private BorderLine topLine = noLine;
		private BorderLine bottomLine = noLine;
		private BorderLine leftLine = noLine;
		private BorderLine rightLine = noLine;

		public Border()
		{
		}

		public Border(BorderLine all) : this(all, all, all, all)
		{
		}

		public Border(BorderLine top, BorderLine bottom, BorderLine left, BorderLine right)
		{
			TopLine = top;
			BottomLine = bottom;
			LeftLine = left;
			RightLine = right;
		}

		/// <summary>Setting null stores a LineStyle.None line.</summary>
		[Stored(StoredModes.Value), DefaultValue(typeof(BorderLine), "1 None Black")]
		public BorderLine TopLine
		{
			get { return topLine; }
			set { topLine = value != null ? value : noLine; }
		}

		[Stored(StoredModes.Value), DefaultValue(typeof(BorderLine), "1 None Black")]
		public BorderLine BottomLine
		{
			get { return bottomLine; }
			set { bottomLine = value != null ? value : noLine; }
		}

		[Stored(StoredModes.Value), DefaultValue(typeof(BorderLine), "1 None Black")]
		public BorderLine LeftLine
		{
			get { return leftLine; }
			set { leftLine = value != null ? value : noLine; }
		}

		[Stored(StoredModes.Value), DefaultValue(typeof(BorderLine), "1 None Black")]
		public BorderLine RightLine
		{
			get { return rightLine; }
			set { rightLine = value != null ? value : noLine; }
		}

		/// <summary>True when all four lines have the same style, color and width.</summary>
		[Browsable(false)]
		public bool AllLinesSameStyle
		{
			get { return topLine.Equals(bottomLine) && topLine.Equals(leftLine) && topLine.Equals(rightLine); }
		}

		/// <summary>
		/// Draws each edge along the rectangle's sides; an edge whose line has no pen is skipped.
		/// </summary>
		public void DrawBorder(Graphics g, RectangleF rect)
		{
			DrawLine(g, topLine, rect.Left, rect.Top, rect.Right, rect.Top);
			DrawLine(g, bottomLine, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
			DrawLine(g, leftLine, rect.Left, rect.Top, rect.Left, rect.Bottom);
			DrawLine(g, rightLine, rect.Right, rect.Top, rect.Right, rect.Bottom);
		}

		private static void DrawLine(Graphics g, BorderLine line, float x1, float y1, float x2, float y2)
		{
			Pen pen = line.CreatePen();
			if(pen != null)
			{
				g.DrawLine(pen, x1, y1, x2, y2);
				pen.Dispose();
			}
		}
	}
}
