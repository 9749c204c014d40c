using System;

namespace JalveVex.Basics.Drawing
{
	/// <summary>VectorRect - represents rectangle with vector locstion and size, can be converted to .NET Framework RectangleF</summary>
	public struct VectorRect
	{
		/// <summary>X coordinate of left top corner</summary>
		private float x;
		/// <summary>Y coordinate of left top corner</summary>
		private float y;
		/// <summary>width</summary>
		private float width;
		/// <summary>height</summary>
		private float height;

		/// <summary>X coordinate of left top corner</summary>
		public float X{get{return x;}set{x=value;}}
		/// <summary>Y coordinate of left top corner</summary>
		public float Y{get{return y;}set{y=value;}}
		/// <summary>width</summary>
		public float Width{get{return width;}set{width=value;}}
		/// <summary>height</summary>
		public float Height{get{return height;}set{height=value;}}

		/// <summary>location</summary>
		public Vector Location{get{return new Vector(x, y);}set{x=value.X; y=value.Y;}}
		/// <summary>size</summary>
		public Vector Size{get{return new Vector(width, height);}set{width=value.X; height=value.Y;}}

		/// <summary>top of rectangle</summary>
		public float Top{get{return y;}}
		/// <summary>bottom of rectangle</summary>
		public float Bottom{get{return y+height;}}
		/// <summary>left of rectangle</summary>
		public float Left{get{return x;}}
		/// <summary>right of rectangle</summary>
		public float Right{get{return x+width;}}

		/// <summary>top left corner</summary>
		public Vector TopLeft{get{return new Vector(Left, Top);}}
		/// <summary>bottom left corner</summary>
		public Vector BottomLeft{get{return new Vector(Left, Bottom);}}
		/// <summary>top right corner</summary>
		public Vector TopRight{get{return new Vector(Right, Top);}}
		/// <summary>bottom right corner</summary>
		public Vector BottomRight{get{return new Vector(Right, Bottom);}}

		/// <summary>X coordinate of rectangle center</summary>
		public float CenterX{get{return x+width/2f;}}
		/// <summary>Y coordinate of rectangle center</summary>
		public float CenterY{get{return y+height/2f;}}
		/// <summary>top center</summary>
		public Vector TopCenter{get{return new Vector(CenterX, Top);}}
		/// <summary>bottom center</summary>
		public Vector BottomCenter{get{return new Vector(CenterX, Bottom);}}
		/// <summary>center left</summary>
		public Vector LeftCenter{get{return new Vector(Left, CenterY);}}
		/// <summary>center right</summary>
		public Vector RightCenter{get{return new Vector(Right, CenterY);}}
		/// <summary>center, Vector</summary>
		public Vector Center{get{return new Vector(CenterX, CenterY);}}

		/// <summary>
		/// 	Initializes new instance with specified coordinates of left top corner and distances
		/// </summary>
		/// <param name="x">X coordinate of left top corner</param>
		/// <param name="y">Y coordinate of left top corner</param>
		/// <param name="width">width</param>
		/// <param name="height">height</param>
		public VectorRect(float x, float y, float width, float height){this.x=x; this.y=y; this.width=width; this.height=height;}
		/// <summary>Initializes new instance with specified location and size</summary>
		/// <param name="location">location</param>
		/// <param name="size">size</param>
		public VectorRect(Vector location, Vector size):this(location.X, location.Y, size.X, size.Y){}
		/// <summary>
		/// 	Initializes new instance with specified rectangle from
		/// 	System.Drawing.Rectangle coordinates of left top corner and distances
		/// </summary>
		/// <param name="rect">.NET Framework rectangle to convert to vector rectangle</param>
		public VectorRect(System.Drawing.Rectangle rect):this(rect.X, rect.Y, rect.Width, rect.Height){}
		/// <summary>
		/// 	Initializes new instance with specified rectangle from
		/// 	System.Drawing.RectangleF coordinates of left top corner and distances
		/// </summary>
		/// <param name="rect">.NET Framework rectangle to convert to vector rectangle</param>
		public VectorRect(System.Drawing.RectangleF rect):this(rect.X, rect.Y, rect.Width, rect.Height){}

		/// <summary>Gets the hash code for this instance</summary>
		/// <returns>a hash code for this instance</returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		// geometry operations

		/// <summary>Returns area of rectangle</summary>
		public float Area()
		{
			// Width and height are signed, so a flipped rectangle gives a negative area: width -10
			// and height 5 give -50.
			return width*height;
		}

		/// <summary>Converts units</summary>
		/// <param name="fromUnit">source coordinates</param>
		/// <param name="toUnit">result coordinates</param>
		/// <returns>converted rectangle</returns>
		public VectorRect ConvertUnits(Unit fromUnit, Unit toUnit)
		{
			// Everything, location included, scales about the origin by one factor. With K values
			// of 2 and 0.5, k is 4 and a 10x5 rectangle becomes 40x20. A zero toUnit.K gives
			// infinities, not an exception.
			float k=fromUnit.K/toUnit.K;
			return new VectorRect(x*k, y*k, width*k, height*k);
		}

		/// <summary>Does vector lies in rectangle</summary>
		/// <param name="v">Vector to test</param>
		/// <returns>the result of test</returns>
		public bool Contains(Vector v)
		{
			// RectangleF.Contains includes the left and top edges and excludes the right and
			// bottom ones. It finds nothing inside a rectangle with a negative width or height.
			return ((System.Drawing.RectangleF)this).Contains((System.Drawing.PointF)v);
		}

		/// <summary>Converts wrong rectangle to positive one</summary>
		/// <returns>new rectangle with positive width and height</returns>
		public VectorRect PositiveRectangle()
		{
			// Flips negative extents: x 10 with width -4 becomes x 6 with width 4.
			float x=Math.Min(Left, Right), y=Math.Min(Top, Bottom);
			float w=Math.Abs(Width), h=Math.Abs(Height);
			return new VectorRect(x, y, w, h);
		}

		/// <summary>Rounds location and size</summary>
		/// <param name="xGrid">X grid to round</param>
		/// <param name="yGrid">Y grid to round</param>
		/// <returns>rounded rectangle</returns>
		public VectorRect Quant(float xGrid, float yGrid)
		{
			// Location and size go through Vector.Quant separately. The right and bottom edges
			// follow from those two results and are not rounded themselves.
			return new VectorRect(Location.Quant(xGrid, yGrid), Size.Quant(xGrid, yGrid));
		}

		/// <summary>Rounds location and size with x-axis grid</summary>
		/// <param name="xGrid">X grid to round</param>
		/// <returns>rounded rectangle</returns>
		public VectorRect QuantX(float xGrid)
		{
			return new VectorRect(Location.QuantX(xGrid), Size.QuantX(xGrid));
		}

		/// <summary>Rounds location and size with y-axis grid</summary>
		/// <param name="yGrid">Y grid to round</param>
		/// <returns>rounded rectangle</returns>
		public VectorRect QuantY(float yGrid)
		{
			return new VectorRect(Location.QuantY(yGrid), Size.QuantY(yGrid));
		}

		/// <summary>is rectangle empty</summary>
		[System.ComponentModel.Browsable(false)]
		public bool IsEmpty{get{return width==0f && height==0f;}}

		/// <summary>Intersect</summary>
		public static VectorRect operator &(VectorRect a, VectorRect b)
		{
			// RectangleF.Intersect leaves an all-zero rectangle when the two do not overlap.
			System.Drawing.RectangleF r1=a, r2=b;
			r1.Intersect(r2);
			return new VectorRect(r1);
		}

		/// <summary>Union</summary>
		public static VectorRect operator |(VectorRect a, VectorRect b)
		{
			System.Drawing.RectangleF r1=a, r2=b;
			// Union does not skip empty operands, so an empty rectangle at the origin still
			// stretches the result to include 0,0.
			return new VectorRect(System.Drawing.RectangleF.Union(r1, r2));
		}

		/// <summary>Equals</summary>
		/// <param name="o">object to compare</param>
		/// <returns>the result ofo comparison</returns>
		public override bool Equals(object o)
		{
			// Unboxing null or another type throws, and the exception is turned into false.
			try{return this==(VectorRect)o;}
			catch{return false;}
		}

		/// <summary>Equals</summary>
		public static bool operator ==(VectorRect v1, VectorRect v2)
		{
			return v1.Location==v2.Location && v1.Size==v2.Size;
		}

		/// <summary>Not equals</summary>
		public static bool operator !=(VectorRect v1, VectorRect v2)
		{
			// This must stay the exact negation of ==. Both operators compare Location and Size
			// through Vector's ==.
			return !(v1.Location==v2.Location) || !(v1.Size==v2.Size);
		}

		/// <summary>gets text representation</summary>
		/// <returns>text representation</returns>
		public override string ToString()
		{
			return "{"+Location.ToString()+";"+Size.ToString()+"}";
		}

		/// <summary>converts System.Drawing.Rectangle to VectorRect</summary>
		/// <param name="rect">rectangle</param>
		/// <returns>VectorRect</returns>
		public static implicit operator VectorRect(System.Drawing.Rectangle rect)
		{
			return new VectorRect(rect);
		}

		/// <summary>converts System.Drawing.RectangleF to VectorRect</summary>
		/// <param name="rect">rectangle</param>
		/// <returns>VectorRect</returns>
		public static implicit operator VectorRect(System.Drawing.RectangleF rect)
		{
			return new VectorRect(rect);
		}

		/// <summary>converts VectorRect to System.Drawing.RectangleF</summary>
		/// <param name="rect">rectangle</param>
		/// <returns>VectorRect</returns>
		public static implicit operator System.Drawing.RectangleF(VectorRect rect)
		{
			// Both types hold floats, so this conversion loses nothing.
			return new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
		}

		/// <summary>converts VectorRect to System.Drawing.Rectangle</summary>
		/// <param name="rect">rectangle</param>
		/// <returns>VectorRect</returns>
		public static explicit operator System.Drawing.Rectangle(VectorRect rect)
		{
			// Each field is cast to int separately, truncating toward zero. x 0.6 and width 0.6
			// give x 0 and width 0, though the right edge was at 1.2. Values outside the int range
			// give an unspecified result.
			return new System.Drawing.Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
		}

		/// <summary>truncates to Integer values</summary>
		/// <returns>truncated rectangle></returns>
		public System.Drawing.Rectangle Truncate()
		{
			// This applies the same truncation as the explicit conversion to Rectangle.
			return new System.Drawing.Rectangle((int)x, (int)y, (int)width, (int)height);
		}
	}
}
