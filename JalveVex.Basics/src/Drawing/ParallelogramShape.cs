/*
 * Builds a closed parallelogram whose top edge is shifted right and bottom edge shifted left by
 * the same offset, derived from Angle in degrees.
 */
using System;
using System.Drawing.Drawing2D;

namespace JalveVex.Basics.Drawing
{
	/// <summary><para>ParallelogramShape - shape as parallelogram</para></summary>
	public class ParallelogramShape:ShapeBase
	{
		/// <summary><para>parallelogram inlination angle</para></summary>
		private float angle=30f;

		/// <summary><para>parallelogram inlination angle</para></summary>
		[System.ComponentModel.DefaultValueAttribute(30f), Stored(StoredModes.Value)]
		public float Angle{get{return angle;}set{angle=value;}}
	
		public override GraphicsPath CreatePath(System.Drawing.RectangleF rect)
		{
			GraphicsPath path=new GraphicsPath();
			// The offset is height times sin(angle), capped at the width; for example, height 20
			// and angle 30 give 20*0.5=10, but a width of 8 caps it to 8.
			float horFix=Math.Min((float)(rect.Height*Math.Sin(angle*Math.PI/180)), rect.Width);
			path.StartFigure();
			path.AddLines(new System.Drawing.PointF[]{
				new System.Drawing.PointF(rect.Left+horFix, rect.Top), new System.Drawing.PointF(rect.Right, rect.Top),
				new System.Drawing.PointF(rect.Right-horFix, rect.Bottom), new System.Drawing.PointF(rect.Left, rect.Bottom)
			});
			path.CloseFigure();
			return path;
		}
	}
}
