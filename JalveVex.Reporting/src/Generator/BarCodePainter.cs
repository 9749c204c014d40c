using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using JalveVex.Basics.Drawing;

namespace JalveVex.Reporting.Generator
{
	/// <summary>
	/// Draws a bar code with its optional text label. Code 128 is drawn in code set B, which
	/// covers the printable ASCII characters; other characters are left out.
	/// </summary>
	public class BarCodePainter
	{
		/// <summary>
		/// Bar and space widths, in modules, of the Code 128 symbols 0 to 105 and the stop symbol.
		/// </summary>
		static readonly string[] code128Patterns = (
			"212222 222122 222221 121223 121322 131222 122213 122312 132212 221213 221312 231212 " +
			"112232 122132 122231 113222 123122 123221 223211 221132 221231 213212 223112 312131 " +
			"311222 321122 321221 312212 322112 322211 212123 212321 232121 111323 131123 131321 " +
			"112313 132113 132311 211313 231113 231311 112133 112331 132131 113123 113321 133121 " +
			"313121 211331 231131 213113 213311 213131 311123 311321 331121 312113 312311 332111 " +
			"314111 221411 431111 111224 111422 121124 121421 141122 141221 112214 112412 122114 " +
			"122411 142112 142211 241211 221114 413111 241112 134111 111242 121142 121241 114212 " +
			"124112 124211 411212 421112 421211 212141 214121 412121 111143 111341 131141 114113 " +
			"114311 411113 411311 113141 114131 311141 411131 211412 211214 211232 2331112").Split(' ');
		const int code128StartB = 104;
		const int code128Stop = 106;

		bool showCheckDigit = false;
		int angle = 0;
		bool showLabel = true;
		bool checkSumm = false;
		BarCodeType codeType = BarCodeType.Code128;
		Color barColor = Color.Black;
		Color backColor = Color.Transparent;
		BarCodeLabelPosition labelPosition = BarCodeLabelPosition.BottomCenter;
		Color textColor = Color.Black;
		float barRatio = 2f;
		string code = string.Empty;
		Font font = new Font("Arial", 12);

		#region Properties
		/// <summary>
		/// Shows the check value after the text; Code 128 always encodes its check symbol.
		/// </summary>
		public bool ShowCheckDigit
		{
			get { return showCheckDigit; }
			set { showCheckDigit = value; }
		}

		/// <summary>
		/// Rotation in degrees: 0, 90, 180 or 270.
		/// </summary>
		public int Angle
		{
			get { return angle; }
			set { angle = value; }
		}

		public bool ShowLabel
		{
			get { return showLabel; }
			set { showLabel = value; }
		}

		/// <summary>
		/// Adds the optional check symbol of symbologies where it is optional.
		/// </summary>
		public bool CheckSumm
		{
			get { return checkSumm; }
			set { checkSumm = value; }
		}

		public BarCodeType CodeType
		{
			get { return codeType; }
			set { codeType = value; }
		}

		public Color BarColor
		{
			get { return barColor; }
			set { barColor = value; }
		}

		public Color BackColor
		{
			get { return backColor; }
			set { backColor = value; }
		}

		public BarCodeLabelPosition LabelPosition
		{
			get { return labelPosition; }
			set { labelPosition = value; }
		}

		public Color TextColor
		{
			get { return textColor; }
			set { textColor = value; }
		}

		/// <summary>
		/// Width of a wide bar against a narrow one, for symbologies with two bar widths.
		/// </summary>
		public float BarRatio
		{
			get { return barRatio; }
			set { barRatio = value; }
		}

		public string Code
		{
			get { return code; }
			set { code = value == null ? string.Empty : value; }
		}

		public Font Font
		{
			get { return font; }
			set { font = value; }
		}
		#endregion

		/// <summary>
		/// Code 128 symbol values of the code: start B, the characters, the check symbol, stop.
		/// </summary>
		private ArrayList GetCode128Symbols(out int check)
		{
			ArrayList symbols = new ArrayList();
			symbols.Add(code128StartB);
			check = code128StartB;
			foreach (char c in code)
			{
				if (c < ' ' || c > (char)127)
					continue;
				int value = c - ' ';
				check += value * symbols.Count;
				symbols.Add(value);
			}
			check %= 103;
			symbols.Add(check);
			symbols.Add(code128Stop);
			return symbols;
		}

		/// <summary>
		/// Fills the background, then draws the bars and the label into bounds, rotated by Angle
		/// about the centre of bounds.
		/// </summary>
		public void DrawBarCode(Graphics g, RectangleF bounds)
		{
			if (backColor.A != 0)
			{
				using (Brush back = new SolidBrush(backColor))
					g.FillRectangle(back, bounds);
			}
			GraphicsState state = g.Save();
			g.TranslateTransform(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
			g.RotateTransform(angle);
			SizeF size = bounds.Size;
			if (angle == 90 || angle == 270)
				size = new SizeF(size.Height, size.Width);
			RectangleF rect = new RectangleF(-size.Width / 2, -size.Height / 2, size.Width, size.Height);

			int check;
			ArrayList symbols = GetCode128Symbols(out check);
			string label = code;
			if (showCheckDigit)
				label += check.ToString();

			RectangleF bars = rect;
			if (showLabel && label != string.Empty)
			{
				float labelHeight = GraphicsUtils.MeasureString(g, label, font, SizeF.Empty, null).Height;
				RectangleF labelRect = new RectangleF(rect.X, rect.Y, rect.Width, labelHeight);
				bars.Height -= labelHeight;
				StringFormat format = new StringFormat();
				switch (labelPosition)
				{
					case BarCodeLabelPosition.TopLeft:
					case BarCodeLabelPosition.TopCenter:
					case BarCodeLabelPosition.TopRight:
						bars.Y += labelHeight;
						break;
					default:
						labelRect.Y = rect.Bottom - labelHeight;
						break;
				}
				switch (labelPosition)
				{
					case BarCodeLabelPosition.TopLeft:
					case BarCodeLabelPosition.BottomLeft:
						format.Alignment = StringAlignment.Near;
						break;
					case BarCodeLabelPosition.TopRight:
					case BarCodeLabelPosition.BottomRight:
						format.Alignment = StringAlignment.Far;
						break;
					default:
						format.Alignment = StringAlignment.Center;
						break;
				}
				using (Brush text = new SolidBrush(textColor))
					GraphicsUtils.DrawString(g, label, font, text, labelRect, format);
			}

			// Every symbol is 11 modules wide and the stop symbol 13.
			float module = bars.Width / (11 * (symbols.Count - 1) + 13);
			float x = bars.X;
			using (Brush bar = new SolidBrush(barColor))
			{
				foreach (int symbol in symbols)
				{
					string pattern = code128Patterns[symbol];
					for (int i = 0; i < pattern.Length; i++)
					{
						float w = (pattern[i] - '0') * module;
						if (i % 2 == 0)
							g.FillRectangle(bar, x, bars.Y, w, bars.Height);
						x += w;
					}
				}
			}
			g.Restore(state);
		}
	}
}
