/*
 * Describes a two-color linear gradient and builds a LinearGradientBrush that spans the rectangle
 * being filled, with Angle in degrees.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace JalveVex.Basics.Drawing
{
	public class LinearGradientFill : FillPattern
	{
		private Color startColor = Color.Black;
		private Color endColor = Color.White;
		private float angle = 0.0F;

		public LinearGradientFill()
		{
		}

		public LinearGradientFill (Color startColor, Color endColor, float angle)
		{
			this.startColor = startColor;
			this.endColor = endColor;
			this.angle = angle;
		}

		[Stored (StoredModes.Value)]
		public Color StartColor
		{
			get { return startColor; }
			set { startColor = value; }
		}

		/// <summary>
		/// Stored only when it differs from the field default, since the colors carry no
		/// DefaultValue.
		/// </summary>
		public bool ShouldSerializeStartColor ()
		{
			return (startColor != Color.Black) ;
		}

		[Stored (StoredModes.Value)]
		public Color EndColor
		{
			get { return endColor; }
			set { endColor = value; }
		}

		public bool ShouldSerializeEndColor ()
		{
			return (endColor != Color.White) ;
		}

		[Stored (StoredModes.Value)]
		[DefaultValue (0.0F)]
		public float Angle
		{
			get { return angle; }
			set { angle = value; }
		}

		public override Brush CreateBrush (RectangleF rect)
		{
			// The gradient runs from startColor to endColor across rect, so the same fill
			// stretches to the bounds of each shape.
			return new LinearGradientBrush (rect, startColor, endColor, angle);
		}
		
		public override Color GetReplaceColor ()
		{
			return GraphicsUtils.MiddleColor (startColor, endColor) ;
		}

		/// <summary>
		/// Copies all three values through the constructor.
		/// </summary>
		public override object Clone ()
		{
			return new LinearGradientFill (StartColor, EndColor, Angle) ;
		}
	}
}
