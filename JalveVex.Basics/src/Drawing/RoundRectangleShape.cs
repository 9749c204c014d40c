/*
 * Builds a rectangle outline with rounded corners; the corner radius is the Round fraction of the
 * rectangle's shorter side.
 */
using System ;
using System.Drawing ;
using System.Drawing.Drawing2D ;
using System.ComponentModel ;
using System.Drawing.Design ;

namespace JalveVex.Basics.Drawing
{
	public class RoundRectangleShape : ShapeBase
	{
		private float round = 0.2F ;

		[Stored (StoredModes.Value)]
		[DefaultValue (0.2F)]
		public float Round
		{
			get {return round;}
			set 
			{ 
				round = value; 
			}
		}

		public override GraphicsPath CreatePath (RectangleF rect)
		{
			GraphicsPath path = new GraphicsPath () ;
			// Example: a 100 by 40 rectangle with Round 0.2 gives a radius of 8, so each corner
			// arc sits in a 16 by 16 square.
			float side = Math.Min (rect.Height, rect.Width) ;
			side *= round ;
			// The path runs clockwise from the top edge, and each straight edge is followed by the
			// corner arc after it.
			path.StartFigure () ;
			path.AddLine (rect.Left + side, rect.Top, rect.Right - side, rect.Top);
			path.AddArc (rect.Right - 2 * side, rect.Top, 2 * side, 2 * side, -90, 90) ;
			path.AddLine (rect.Right, rect.Top + side, rect.Right, rect.Bottom - side);
			path.AddArc (rect.Right - 2 * side, rect.Bottom - 2 * side, 2 * side, 2 * side, 0, 90) ;
			path.AddLine (rect.Right - side, rect.Bottom, rect.Left + side, rect.Bottom);
			path.AddArc (rect.Left, rect.Bottom - 2 * side, 2 * side, 2 * side, 90, 90) ;
			path.AddLine (rect.Left, rect.Bottom - side, rect.Left, rect.Top + side);
			path.AddArc (rect.Left, rect.Top, 2 * side, 2 * side, 180, 90) ;
			return path ;
		}
	}
}
