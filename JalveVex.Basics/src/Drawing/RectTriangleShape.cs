/*
 * Builds a closed five-point outline: a rectangle whose side facing Direction is replaced by a
 * triangular point at that side's midpoint. GetPoints picks the vertices for the direction, and
 * CreatePath joins them into one figure.
 */
using System;
using System.Drawing.Drawing2D;

namespace JalveVex.Basics.Drawing
{
	/// <summary><para>RectTriangleShape - a shape which consists right triangles on 4 sides of its base rectangle</para></summary>
	public class RectTriangleShape:ShapeBase
	{
		private ShapeDirection direction=ShapeDirection.Up;
		[Stored(StoredModes.Value),System.ComponentModel.DefaultValueAttribute(ShapeDirection.Up)]
		public ShapeDirection Direction{get{return direction;}set{direction=value;}}
	
		private System.Drawing.PointF[] GetPoints(System.Drawing.RectangleF rect)
		{
			System.Drawing.RectangleF r=rect;
			float b;
	
			switch(Direction)
			{
			case ShapeDirection.Right:
		
				// b is the depth of the point and equals half the shorter side, so a 100x40
				// rectangle pointing right gets b=20 and its slope starts at x+80.
				b=Math.Min(r.Height/2f, r.Width/2f);
				return new System.Drawing.PointF[]{
					new System.Drawing.PointF(r.X, r.Y),
					new System.Drawing.PointF(r.X, r.Y+r.Height),
					new System.Drawing.PointF(r.X+r.Width-b, r.Y+r.Height),
					new System.Drawing.PointF(r.X+r.Width, r.Y+r.Height/2f),
					new System.Drawing.PointF(r.X+r.Width-b, r.Y)
				};
	
			case ShapeDirection.Left:
		
				b=Math.Min(r.Height/2f, r.Width/2f);
				return new System.Drawing.PointF[]{
					new System.Drawing.PointF(r.X+r.Width, r.Y),
					new System.Drawing.PointF(r.X+r.Width, r.Y+r.Height),
					new System.Drawing.PointF(r.X+b, r.Y+r.Height),
					new System.Drawing.PointF(r.X, r.Y+r.Height/2f),
					new System.Drawing.PointF(r.X+b, r.Y)
				};
	
			case ShapeDirection.Down:
	
				b=Math.Min(r.Height/2f, r.Width/2f);
				return new System.Drawing.PointF[]{
					new System.Drawing.PointF(r.X, r.Y),
					new System.Drawing.PointF(r.X+r.Width, r.Y),
					new System.Drawing.PointF(r.X+r.Width, r.Y+r.Height-b),
					new System.Drawing.PointF(r.X+r.Width/2f, r.Y+r.Height),
					new System.Drawing.PointF(r.X, r.Y+r.Height-b)
				};
	
			case ShapeDirection.Up:
	
				b=Math.Min(r.Height/2f, r.Width/2f);
				// Up starts at bottom-left, and the upper corners drop by b so the apex sits at
				// the top centre.
				return new System.Drawing.PointF[]{
					new System.Drawing.PointF(r.X, r.Y+r.Height),
					new System.Drawing.PointF(r.X+r.Width, r.Y+r.Height),
					new System.Drawing.PointF(r.X+r.Width, r.Y+b),
					new System.Drawing.PointF(r.X+r.Width/2f, r.Y),
					new System.Drawing.PointF(r.X, r.Y+b)
				};
			}

			// Reached for any Direction value other than the four handled cases.
			return null;
		}
	
		public override GraphicsPath CreatePath(System.Drawing.RectangleF rect)
		{
			GraphicsPath path=new GraphicsPath();
			path.StartFigure();
			// CloseFigure below joins the last vertex back to the first.
			path.AddLines(GetPoints(rect));
			path.CloseFigure();
			return path;
		}
	}
}
