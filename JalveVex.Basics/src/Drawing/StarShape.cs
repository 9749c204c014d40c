using System.Drawing.Drawing2D;

namespace JalveVex.Basics.Drawing
{
	/// <summary><para>StarShape - shape as star</para></summary>
	public class StarShape:ShapeBase
	{
		/// <summary><para>internal radius in fraction of external one</para></summary>
		private float internalRadius=.380f;

		/// <summary><para>points number</para></summary>
		private int points=5;

		/// <summary><para>start angle</para></summary>
		private float startAngle=0f;

		/// <summary><para>internal radius in fraction of external one</para></summary>
		[Stored(StoredModes.Value), System.ComponentModel.DefaultValueAttribute(.380f)]
		public float InternalRadius{get{return internalRadius;}set{internalRadius=value;}}

		/// <summary><para>points number</para></summary>
		[Stored(StoredModes.Value), System.ComponentModel.DefaultValueAttribute(5)]
		public int Points{get{return points;}set{points=value;}}

		/// <summary><para>start angle</para></summary>
		[Stored(StoredModes.Value), System.ComponentModel.DefaultValueAttribute(0f)]
		public float StartAngle{get{return startAngle;}set{startAngle=value;}}

		/// <summary>
		/// Star inscribed in the ellipse of the rectangle: Points outer vertices alternate with
		/// inner ones at InternalRadius of the way to the centre. StartAngle 0 puts the first outer
		/// vertex at the top; the angle is in degrees, clockwise.
		/// </summary>
		public override GraphicsPath CreatePath(System.Drawing.RectangleF rect)
		{
			float cx=rect.X+rect.Width/2f, cy=rect.Y+rect.Height/2f;
			System.Drawing.PointF[] pnts=new System.Drawing.PointF[points*2];
			for(int i=0; i<pnts.Length; i++)
			{
				double a=(startAngle-90.0+i*180.0/points)*System.Math.PI/180.0;
				float r=(i%2==0)?1f:internalRadius;
				pnts[i]=new System.Drawing.PointF(cx+(float)System.Math.Cos(a)*r*rect.Width/2f, cy+(float)System.Math.Sin(a)*r*rect.Height/2f);
			}
			GraphicsPath path=new GraphicsPath();
			path.AddPolygon(pnts);
			return path;
		}
	}
}
