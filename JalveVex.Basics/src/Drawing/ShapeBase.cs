using System.Drawing;
using System.Drawing.Drawing2D;

namespace JalveVex.Basics.Drawing
{
	/// <summary>
	/// Base of the shapes: a shape turns the rectangle it occupies into an outline path.
	/// </summary>
	public abstract class ShapeBase : Atom
	{
		/// <summary>
		/// Returns the outline within the rectangle; the base outline is the rectangle itself.
		/// </summary>
		public virtual GraphicsPath CreatePath (RectangleF rect)
		{
			GraphicsPath gp = new GraphicsPath () ;
			gp.AddRectangle (rect) ;
			return gp ;
		}
	}
}
