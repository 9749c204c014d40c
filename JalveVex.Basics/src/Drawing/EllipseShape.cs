/*
 * Supplies an ellipse outline inscribed in the given rectangle, touching the midpoint of each
 * side.
 */
using System.Drawing ;
using System.Drawing.Drawing2D ;
using System.Drawing.Design ;

namespace JalveVex.Basics.Drawing
{
	public class EllipseShape : ShapeBase
	{
		public override GraphicsPath CreatePath (RectangleF rect)
		{
			GraphicsPath ellipse = new GraphicsPath () ;
			ellipse.AddEllipse (rect) ;
			return ellipse ;
		}
	}
}
