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
	}
}
