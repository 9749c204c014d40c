/*
 * Builds a closed diamond path touching the midpoints of the rectangle's four edges.
 */
using System.Drawing.Drawing2D;

namespace JalveVex.Basics.Drawing
{
	/// <summary><para>DiamondShape - shape as diamond</para></summary>
	public class DiamondShape:ShapeBase
	{
		public override GraphicsPath CreatePath(System.Drawing.RectangleF rect)
		{
			GraphicsPath path=new GraphicsPath();
			path.StartFigure();
			// Vertices go top, left, bottom, right midpoints, and CloseFigure links the right one
			// back to the top.
			path.AddLines(new System.Drawing.PointF[]{
				new System.Drawing.PointF(rect.X+rect.Width/2f, rect.Y),
				new System.Drawing.PointF(rect.X, rect.Y+rect.Height/2f),
				new System.Drawing.PointF(rect.X+rect.Width/2f, rect.Y+rect.Height),
				new System.Drawing.PointF(rect.X+rect.Width, rect.Y+rect.Height/2f)
			});
			path.CloseFigure();
			return path;
		}
	}
}
