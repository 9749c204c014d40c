/*
 * Holds a shadow's horizontal and vertical offsets as an Atom, so Clone copies them through their
 * Stored attributes. Offsets equal to their DefaultValue of 0 are skipped during the copy.
 */
using System.ComponentModel ;
using System.Drawing.Drawing2D ;
using JalveVex.Basics.Utils ;
using JalveVex.Basics.Drawing.Design ;

namespace JalveVex.Basics.Drawing
{
	[TypeConverter (typeof (UniTypeConverter))]
	public class Shadow : JalveVex.Basics.Atom
	{
		private float dx = 0.0F ;
		private float dy = 0.0F ;

		public Shadow()
		{
		}

		[TypeConverter (typeof (MeasuredFloatConverter))]
		[DefaultValue (0.0F)]
		[Stored (StoredModes.Value)]
		public float DX
		{
			get {return dx;}
			set
			{
				if (dx == value)
					return ;
				dx = value ; 
			}
		}

		[TypeConverter (typeof (MeasuredFloatConverter))]
		[DefaultValue (0.0F)]
		[Stored (StoredModes.Value)]
		public float DY
		{
			get {return dy;}
			set
			{
				if (dy == value)
					return ;
				dy = value ; 
			}
		}

		/// <summary>
		/// Shows only the type name, not the offsets.
		/// </summary>
		public override string ToString()
		{
			return GetType().Name;
		}
	}
}
