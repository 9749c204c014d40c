/*
 * Builds a seven-point arrow outline inside a rectangle, pointing in the stored Direction;
 * CreatePath turns the points from GetPoints into one closed figure.
 */
using System ;
using System.Drawing ;
using System.Drawing.Drawing2D ;
using System.ComponentModel ;
using System.Drawing.Design ;

namespace JalveVex.Basics.Drawing
{
	public class ArrowShape : ShapeBase
	{
		private ShapeDirection direction = ShapeDirection.Up ;

		[DefaultValue (ShapeDirection.Up)]
		[Stored (StoredModes.Value)]
		public ShapeDirection Direction
		{
			get { return direction ;}
			set { direction = value ; }
		}

		/// <summary>
		/// The vertices run from the shaft's tail out to the head and back. For Right and Left, h
		/// is the gap above and below the shaft (30% of the height each, so the shaft spans the
		/// middle 40%). w is the head length, capped at half the shorter side.
		/// </summary>
		private PointF [] GetPoints (RectangleF rect)
		{
			float h, w ;
			ShapeDirection dir = Direction ;
			PointF [] pnts ;
			switch (dir)
			{
				case ShapeDirection.Right :
					// Example: rect (0,0,100,40) gives h = 12 and w = 20, so the shaft runs along
					// x 0..80 at y 12..28 and the tip sits at (100,20).
					h = rect.Height * 0.3f ;
					w = Math.Min (rect.Height / 2, rect.Width / 2) ;
					pnts = new PointF [7] 
					{
						new PointF (rect.X, rect.Y + h),
						new PointF (rect.X, rect.Y + rect.Height - h),
						new PointF (rect.X + rect.Width - w, rect.Y + rect.Height - h),
						new PointF (rect.X + rect.Width - w, rect.Y + rect.Height),
						new PointF (rect.X + rect.Width, rect.Y + rect.Height / 2),
						new PointF (rect.X + rect.Width - w, rect.Y),
						new PointF (rect.X + rect.Width - w, rect.Y + h)
					} ;
					return pnts ;
				case ShapeDirection.Left :
					h = rect.Height * 0.3f ;
					w = Math.Min (rect.Height / 2, rect.Width / 2) ;
					pnts = new PointF [7] 
					{
						new PointF (rect.X + rect.Width, rect.Y + h),
						new PointF (rect.X + rect.Width, rect.Y + rect.Height - h),
						new PointF (rect.X + w, rect.Y + rect.Height - h),
						new PointF (rect.X + w, rect.Y + rect.Height),
						new PointF (rect.X, rect.Y + rect.Height / 2),
						new PointF (rect.X + w, rect.Y),
						new PointF (rect.X + w, rect.Y + h)
					} ;
					return pnts ;
				case ShapeDirection.Down :
					// Up and Down swap the roles: w is the 30% side gap across the width and h is
					// the head length along the height.
					w = rect.Width * 0.3f ;
					h = Math.Min (rect.Height / 2, rect.Width / 2) ;
					pnts = new PointF [7] 
					{
						new PointF (rect.X + w, rect.Y),
						new PointF (rect.X + rect.Width - w, rect.Y),
						new PointF (rect.X + rect.Width - w, rect.Y + rect.Height - h),
						new PointF (rect.X + rect.Width, rect.Y + rect.Height - h),
						new PointF (rect.X + rect.Width / 2, rect.Y + rect.Height),
						new PointF (rect.X, rect.Y + rect.Height - h),
						new PointF (rect.X + w, rect.Y + rect.Height - h)
					} ;
					return pnts ;
				// Y grows downward, so the Up tip at rect.Y is on the top edge.
				case ShapeDirection.Up :
					w = rect.Width * 0.3f ;
					h = Math.Min (rect.Height / 2, rect.Width / 2) ;
					pnts = new PointF [7] 
					{
						new PointF (rect.X + w, rect.Y + rect.Height),
						new PointF (rect.X + rect.Width - w, rect.Y + rect.Height),
						new PointF (rect.X + rect.Width - w, rect.Y + h),
						new PointF (rect.X + rect.Width, rect.Y + h),
						new PointF (rect.X + rect.Width / 2, rect.Y),
						new PointF (rect.X, rect.Y + h),
						new PointF (rect.X + w, rect.Y + h)
					} ;
					return pnts ;
				// Any other direction yields no points.
				default :
					return null ;
			}
		}

		public override GraphicsPath CreatePath (RectangleF rect)
		{
			GraphicsPath path = new GraphicsPath () ;
			path.StartFigure () ;
			path.AddLines (GetPoints (rect)) ;
			// CloseFigure joins the last vertex back to the first, sealing the tail edge.
			path.CloseFigure () ;
			return path ;
		}
	}
}
