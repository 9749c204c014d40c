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
	}
}
