/*
 * Describes a hatch fill as a pattern style plus foreground and background colors, and turns them
 * into a HatchBrush. The rectangle passed to CreateBrush is not used.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using JalveVex.Basics.Drawing.Design;

namespace JalveVex.Basics.Drawing
{
	public class HatchFill : FillPattern
	{
		private Color foreColor = Color.Black ;
		private Color backColor = Color.White ;
		private HatchStyle style = HatchStyle.BackwardDiagonal ;

		public HatchFill ()
		{
		}

		public HatchFill (Color foreColor, Color backColor, HatchStyle style) 
		{
			this.backColor = backColor;
			this.foreColor = foreColor;
			this.style = style;
		}

		[Description ("Foreground color")]
		[Stored (StoredModes.Value)]
		public Color ForeColor
		{
			get { return foreColor; }
			set { foreColor = value; }
		}

		/// <summary>
		/// The colors carry no DefaultValue, so these methods mark a color as worth storing only
		/// when it differs from its field default, black or white.
		/// </summary>
		public bool ShouldSerializeForeColor ()
		{
			return (foreColor != Color.Black) ;
		}

		[Description ("Background color")]
		[Stored (StoredModes.Value)]
		public Color BackColor
		{
			get { return backColor; }
			set { backColor = value ; }
		}

		public bool ShouldSerializeBackColor ()
		{
			return (backColor != Color.White) ;
		}

		[Description ("Hatch style")]
		[Editor (typeof (HatchStyleEditor), typeof (System.Drawing.Design.UITypeEditor))]
		[DefaultValue (HatchStyle.BackwardDiagonal)]
		[Stored (StoredModes.Value)]
		public HatchStyle Style
		{
			get { return style; }
			set { style = value ; }
		}

		public override Brush CreateBrush (RectangleF rect)
		{
			return new HatchBrush (style, foreColor, backColor);
		}

		/// <summary>
		/// Averages the two colors channel by channel and returns an opaque color; black and white
		/// give (127,127,127).
		/// </summary>
		public override Color GetReplaceColor ()
		{
			return GraphicsUtils.MiddleColor (backColor, foreColor) ;
		}

		/// <summary>
		/// Copies through the constructor rather than by reflection, so all three values are
		/// carried over.
		/// </summary>
		public override object Clone ()
		{
			return new HatchFill (ForeColor, BackColor, Style) ;
		}
	}
}
