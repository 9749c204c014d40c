using System.Drawing;
using JalveVex.Basics.Drawing;

namespace JalveVex.Reporting.DOM
{
	/// <summary>
	/// Draws postal-code digits as seven line segments each: lit segments in ActiveColor, the
	/// others in InactiveColor. Characters other than digits leave an empty cell.
	/// </summary>
	public class ZipCodePainter
	{
		/// <summary>
		/// Lit segments per digit, one bit each: top, upper right, lower right, bottom, lower
		/// left, upper left, middle.
		/// </summary>
		static readonly int[] digitSegments = { 0x3F, 0x06, 0x5B, 0x4F, 0x66, 0x6D, 0x7D, 0x07, 0x7F, 0x6F };

		Color activeColor = Color.Black;
		Color inactiveColor = Color.LightGray;
		float digitHeight = 60;
		float digitWidth = 30;
		float digitSpace = 6;
		float segmentThickness = 1;

		public Color ActiveColor
		{
			get { return activeColor; }
			set { activeColor = value; }
		}

		public Color InactiveColor
		{
			get { return inactiveColor; }
			set { inactiveColor = value; }
		}

		public float DigitHeight
		{
			get { return digitHeight; }
			set { digitHeight = value; }
		}

		public float DigitWidth
		{
			get { return digitWidth; }
			set { digitWidth = value; }
		}

		public float DigitSpace
		{
			get { return digitSpace; }
			set { digitSpace = value; }
		}

		public float SegmentThickness
		{
			get { return segmentThickness; }
			set { segmentThickness = value; }
		}

		/// <summary>
		/// Draws the string left to right from location, one cell of DigitWidth plus DigitSpace
		/// per character.
		/// </summary>
		public void PaintString(Graphics g, Vector location, string code)
		{
			if (code == null)
				return;
			using (Pen active = new Pen(activeColor, segmentThickness))
			using (Pen inactive = new Pen(inactiveColor, segmentThickness))
			{
				float x = location.X;
				foreach (char c in code)
				{
					if (c >= '0' && c <= '9')
						PaintDigit(g, active, inactive, x, location.Y, digitSegments[c - '0']);
					x += digitWidth + digitSpace;
				}
			}
		}

		private void PaintDigit(Graphics g, Pen active, Pen inactive, float x, float y, int mask)
		{
			float w = digitWidth;
			float h = digitHeight;
			PointF[][] segments = new PointF[][]
				{
					new PointF[] { new PointF(x, y), new PointF(x + w, y) },
					new PointF[] { new PointF(x + w, y), new PointF(x + w, y + h / 2) },
					new PointF[] { new PointF(x + w, y + h / 2), new PointF(x + w, y + h) },
					new PointF[] { new PointF(x, y + h), new PointF(x + w, y + h) },
					new PointF[] { new PointF(x, y + h / 2), new PointF(x, y + h) },
					new PointF[] { new PointF(x, y), new PointF(x, y + h / 2) },
					new PointF[] { new PointF(x, y + h / 2), new PointF(x + w, y + h / 2) }
				};
			for (int i = 0; i < segments.Length; i++)
			{
				Pen pen = (mask & (1 << i)) != 0 ? active : inactive;
				g.DrawLine(pen, segments[i][0], segments[i][1]);
			}
		}
	}
}
