using System.Drawing ;
using System.Drawing.Drawing2D ;

namespace JalveVex.Basics.Drawing
{
	/// <summary>
	/// Some drawing facilities.
	/// </summary>
	public class GraphicsUtils
	{
		private GraphicsUtils ()
		{
		}

		// Returns the color with its components multiplied by the scale.
		public static Color ScaleColor (Color sourceColor, float scale)
		{
			int red = (int)(sourceColor.R * scale) ;
			int green = (int)(sourceColor.G * scale) ;
			int blue = (int)(sourceColor.B * scale) ;
			if (red > 255)
				red = 255 ;
			if (green > 255)
				green = 255 ;
			if (blue > 255)
				blue = 255 ;
			return Color.FromArgb (red, green, blue) ;
		}

		// Returns the middle color of 2 colors.
		public static Color MiddleColor (Color color1, Color color2)
		{
			int red = (color1.R + color2.R) / 2 ;
			int green = (color1.G + color2.G) / 2 ;
			int blue = (color1.B + color2.B) / 2 ;
			if (red > 255)
				red = 255 ;
			if (green > 255)
				green = 255 ;
			if (blue > 255)
				blue = 255 ;
			return Color.FromArgb (red, green, blue) ;
		}

		// Draws the text as a filled outline whose size is the font's size in the page unit of the
		// graphics, so text lands in place in every page unit; libgdiplus (Mono) leaves the text of
		// DrawString unscaled and unmoved in page units other than Pixel.
		public static void DrawString (Graphics g, string text, Font font, Brush brush, RectangleF layout, StringFormat format)
		{
			using (GraphicsPath path = new GraphicsPath ())
			{
				path.AddString (text, font.FontFamily, (int)font.Style, EmSize (g, font), layout, format) ;
				g.FillPath (brush, path) ;
			}
		}

		public static void DrawString (Graphics g, string text, Font font, Brush brush, PointF origin, StringFormat format)
		{
			using (GraphicsPath path = new GraphicsPath ())
			{
				path.AddString (text, font.FontFamily, (int)font.Style, EmSize (g, font), origin, format) ;
				g.FillPath (brush, path) ;
			}
		}

		// Measures the text in the page unit of the graphics; libgdiplus (Mono) measures in pixels
		// whatever the page unit, so the text is measured in pixels and the size converted.
		public static SizeF MeasureString (Graphics g, string text, Font font, SizeF layoutArea, StringFormat format)
		{
			float unitsPerPixel = UnitsPerPixel (g) ;
			GraphicsUnit pageUnit = g.PageUnit ;
			float pageScale = g.PageScale ;
			g.PageUnit = GraphicsUnit.Pixel ;
			g.PageScale = 1f ;
			try
			{
				SizeF size = g.MeasureString (text, font, new SizeF (layoutArea.Width / unitsPerPixel, layoutArea.Height / unitsPerPixel), format) ;
				return new SizeF (size.Width * unitsPerPixel, size.Height * unitsPerPixel) ;
			}
			finally
			{
				g.PageUnit = pageUnit ;
				g.PageScale = pageScale ;
			}
		}

		// The font's em height in the page unit of the graphics.
		private static float EmSize (Graphics g, Font font)
		{
			return font.SizeInPoints / 72f * g.DpiY * UnitsPerPixel (g) ;
		}

		// The length of a pixel in the page unit of the graphics.
		private static float UnitsPerPixel (Graphics g)
		{
			float unitsPerInch ;
			switch (g.PageUnit)
			{
				case GraphicsUnit.Document :
					unitsPerInch = 300f ;
					break ;
				case GraphicsUnit.Inch :
					unitsPerInch = 1f ;
					break ;
				case GraphicsUnit.Point :
					unitsPerInch = 72f ;
					break ;
				case GraphicsUnit.Millimeter :
					unitsPerInch = 25.4f ;
					break ;
				default :
					unitsPerInch = g.DpiY ;
					break ;
			}
			return unitsPerInch / g.DpiY / g.PageScale ;
		}
	}
}
