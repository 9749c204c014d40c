using System;
using System.ComponentModel;
using System.Drawing;
using JalveVex.Basics.Drawing.Design;

namespace JalveVex.Basics.Drawing
{
	/// <summary>Vector - point or size with float coordinates, can be converted to .NET Framework points and sizes</summary>
	[TypeConverter(typeof(VectorConverter))]
	public struct Vector
	{
		/// <summary>X coordinate</summary>
		private float x;
		/// <summary>Y coordinate</summary>
		private float y;

		/// <summary>Initializes new instance with specified coordinates</summary>
		/// <param name="x">X coordinate</param>
		/// <param name="y">Y coordinate</param>
		public Vector(float x, float y){this.x=x; this.y=y;}
		/// <summary>Initializes new instance from System.Drawing.Point</summary>
		/// <param name="p">point</param>
		public Vector(Point p):this(p.X, p.Y){}
		/// <summary>Initializes new instance from System.Drawing.PointF</summary>
		/// <param name="p">point</param>
		public Vector(PointF p):this(p.X, p.Y){}

		/// <summary>X coordinate</summary>
		public float X{get{return x;}set{x=value;}}
		/// <summary>Y coordinate</summary>
		public float Y{get{return y;}set{y=value;}}
		/// <summary>width, the same as X</summary>
		[Browsable(false)]
		public float Width{get{return x;}set{x=value;}}
		/// <summary>height, the same as Y</summary>
		[Browsable(false)]
		public float Height{get{return y;}set{y=value;}}

		/// <summary>X for Direction.Horz, Y for Direction.Vert</summary>
		public float this[Direction direction]{get{return direction==Direction.Horz? x: y;}set{if(direction==Direction.Horz) x=value; else y=value;}}

		/// <summary>is vector zero</summary>
		[Browsable(false)]
		public bool IsEmpty{get{return x==0f && y==0f;}}

		/// <summary>Converts units</summary>
		/// <param name="fromUnit">source coordinates</param>
		/// <param name="toUnit">result coordinates</param>
		/// <returns>converted vector</returns>
		public Vector ConvertUnits(Unit fromUnit, Unit toUnit)
		{
			float k=fromUnit.K/toUnit.K;
			return new Vector(x*k, y*k);
		}

		/// <summary>Rounds a value to the nearest multiple of the grid; a grid of zero or less leaves it as it is</summary>
		private static float Round(float value, float grid)
		{
			if(grid<=0f) return value;
			return (float)Math.Round(value/grid, MidpointRounding.AwayFromZero)*grid;
		}

		/// <summary>Rounds both coordinates</summary>
		/// <param name="xGrid">X grid to round</param>
		/// <param name="yGrid">Y grid to round</param>
		/// <returns>rounded vector</returns>
		public Vector Quant(float xGrid, float yGrid){return new Vector(Round(x, xGrid), Round(y, yGrid));}
		/// <summary>Rounds X coordinate</summary>
		/// <param name="xGrid">X grid to round</param>
		/// <returns>rounded vector</returns>
		public Vector QuantX(float xGrid){return new Vector(Round(x, xGrid), y);}
		/// <summary>Rounds Y coordinate</summary>
		/// <param name="yGrid">Y grid to round</param>
		/// <returns>rounded vector</returns>
		public Vector QuantY(float yGrid){return new Vector(x, Round(y, yGrid));}

		/// <summary>Equals</summary>
		public static bool operator ==(Vector v1, Vector v2){return v1.x==v2.x && v1.y==v2.y;}
		/// <summary>Not equals</summary>
		public static bool operator !=(Vector v1, Vector v2){return !(v1==v2);}
		/// <summary>Sum</summary>
		public static Vector operator +(Vector v1, Vector v2){return new Vector(v1.x+v2.x, v1.y+v2.y);}
		/// <summary>Difference</summary>
		public static Vector operator -(Vector v1, Vector v2){return new Vector(v1.x-v2.x, v1.y-v2.y);}
		/// <summary>Scaling</summary>
		public static Vector operator *(Vector v, float k){return new Vector(v.x*k, v.y*k);}
		/// <summary>Division</summary>
		public static Vector operator /(Vector v, float k){return new Vector(v.x/k, v.y/k);}

		/// <summary>converts Vector to System.Drawing.PointF</summary>
		public static implicit operator PointF(Vector v){return new PointF(v.x, v.y);}
		/// <summary>converts System.Drawing.PointF to Vector</summary>
		public static implicit operator Vector(PointF p){return new Vector(p);}
		/// <summary>converts System.Drawing.Point to Vector</summary>
		public static implicit operator Vector(Point p){return new Vector(p);}
		/// <summary>converts Vector to System.Drawing.Point, truncating both coordinates</summary>
		public static implicit operator Point(Vector v){return new Point((int)v.x, (int)v.y);}
		/// <summary>converts System.Drawing.Size to Vector</summary>
		public static implicit operator Vector(Size s){return new Vector(s.Width, s.Height);}
		/// <summary>converts System.Drawing.SizeF to Vector</summary>
		public static implicit operator Vector(SizeF s){return new Vector(s.Width, s.Height);}
		/// <summary>converts Vector to System.Drawing.SizeF</summary>
		public static explicit operator SizeF(Vector v){return new SizeF(v.x, v.y);}

		/// <summary>Equals</summary>
		/// <param name="o">object to compare</param>
		/// <returns>the result of comparison</returns>
		public override bool Equals(object o)
		{
			return o is Vector && this==(Vector)o;
		}

		/// <summary>Gets the hash code for this instance</summary>
		/// <returns>a hash code for this instance</returns>
		public override int GetHashCode()
		{
			return x.GetHashCode()^y.GetHashCode();
		}

		/// <summary>gets text representation</summary>
		/// <returns>text representation as "(x; y)"</returns>
		public override string ToString()
		{
			return "("+x.ToString()+"; "+y.ToString()+")";
		}
	}
}
