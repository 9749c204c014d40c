/*
 * Supplies a plain rectangular outline that covers exactly the given rectangle, with no rounding
 * or inset.
 */
using System.Drawing ;
using System.Drawing.Drawing2D ;
using System.Drawing.Design ;

namespace JalveVex.Basics.Drawing
{
	public class RectangleShape : ShapeBase
	{
		public override GraphicsPath CreatePath (RectangleF rect)
		{
			GraphicsPath gp = new GraphicsPath () ;
			gp.AddRectangle (rect) ;
			return gp ;
		}
	}
}
