/*
 * Builds a triangle inside a rectangle, with its apex at the middle of the side named by Direction
 * and its base along the opposite side.
 */
using System.Drawing ;
using System.Drawing.Drawing2D ;
using System.ComponentModel ;
using System.Drawing.Design ;

namespace JalveVex.Basics.Drawing
{
	public class TriangleShape : ShapeBase
	{
		private ShapeDirection direction = ShapeDirection.Up ;

		[Stored (StoredModes.Value)]
		[DefaultValue (ShapeDirection.Up)]
		public ShapeDirection Direction
		{
			get { return direction ;}
			set { direction = value ; }
		}

		public override GraphicsPath CreatePath (RectangleF rect)
		{
			GraphicsPath path = new GraphicsPath () ;
			ShapeDirection dir = Direction ;
			// Each case adds one closed three-point figure; a direction outside the four cases
			// leaves the path empty.
			switch (dir)
			{
				// Right puts the base on the left edge and the apex at the middle of the right
				// edge, for example (100,20) for rect (0,0,100,40).
				case ShapeDirection.Right :
					path.StartFigure () ;
					path.AddLines (new PointF [3] 
					{
						new PointF (rect.X, rect.Y),
						new PointF (rect.X, rect.Y + rect.Height),
						new PointF (rect.X + rect.Width, rect.Y + rect.Height / 2)
					}) ;
					path.CloseFigure () ;
					break ;
				case ShapeDirection.Left :
					path.StartFigure () ;
					path.AddLines (new PointF [3] 
					{
						new PointF (rect.X + rect.Width, rect.Y),
						new PointF (rect.X + rect.Width, rect.Y + rect.Height),
						new PointF (rect.X, rect.Y + rect.Height / 2)
					}) ;
					path.CloseFigure () ;
					break ;
				case ShapeDirection.Down :
					path.StartFigure () ;
					path.AddLines (new PointF [3] 
					{
						new PointF (rect.X, rect.Y),
						new PointF (rect.X + rect.Width, rect.Y),
						new PointF (rect.X + rect.Width / 2, rect.Y + rect.Height)
					}) ;
					path.CloseFigure () ;
					break ;
				// Y grows downward, so Up puts the base on the bottom edge and the apex at the top
				// middle.
				case ShapeDirection.Up :
					path.StartFigure () ;
					path.AddLines (new PointF [3] 
					{
						new PointF (rect.X, rect.Y + rect.Height),
						new PointF (rect.X + rect.Width, rect.Y + rect.Height),
						new PointF (rect.X + rect.Width / 2, rect.Y)
					}) ;
					path.CloseFigure () ;
					break ;
			}

			return path ;
		}
	}
}
