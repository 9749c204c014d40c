/*
 * Holds four float margins that are always stored and shown through a measuring converter, along
 * with a shared all-zero instance. Clone makes a separate Margins with the same four values.
 */
using System;
using System.ComponentModel;
using JalveVex.Basics;
using JalveVex.Basics.Drawing.Design;
using JalveVex.Basics.Utils;

namespace JalveVex.Reporting.DOM
{
	#region Margins
	[TypeConverter(typeof(UniTypeConverter))]
    public class Margins: Atom
    {
        public Margins() {}

		/// <summary>
		/// All four margins zero; shared, so it is not to be changed.
		/// </summary>
		public static readonly Margins Empty=new Margins();

		/// <summary>
		/// The arguments run top, bottom, left, right, which is not the field order; Clone passes
		/// them in this same order.
		/// </summary>
		public Margins(float top, float bottom, float left, float right)
		{
			this.top = top;
			this.bottom = bottom;
			this.left = left;
			this.right = right;
		}
		[Browsable(false)]
		public bool IsEmpty
		{
			get
			{
				// Uses exact float comparison, so a margin of 0.001 does not count as empty.
				return top==0f && bottom==0f && left==0f && right==0f;
			}
		}
		private  float top;
		private  float bottom;
		private  float right;
		private  float left;

		[TypeConverter(typeof(MeasuredFloatConverter)), Stored(StoredModes.Always)]
		public  float Top{get{return top;}set{top=value;}}

		[TypeConverter(typeof(MeasuredFloatConverter)), Stored(StoredModes.Always)]
		public  float Bottom {get{return bottom;}set{bottom=value;}}

		[Stored(StoredModes.Always), TypeConverter(typeof(MeasuredFloatConverter))]
		public  float Right {get{return right;}set{right=value;}}

		[TypeConverter(typeof(MeasuredFloatConverter)), Stored(StoredModes.Always)]
		public  float Left {get{return left;}set{left=value;}}

		public override string ToString()
		{
			// Every instance shows this same fixed text, whatever its values.
			return "Margins";
		}
		public override Object Clone()
		{
			return new Margins(this.Top, this.Bottom, this.Left, this.Right);
		}

    }
	#endregion
}
