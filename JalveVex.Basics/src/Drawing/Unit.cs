using System;
using System.ComponentModel;
using JalveVex.Basics.Drawing.Design;

namespace JalveVex.Basics.Drawing
{
	/// <summary>Unit - unit of length; K is its length in internal units (1/300 inch)</summary>
	[TypeConverter(typeof(UnitConverter))]
	public class Unit
	{
		/// <summary>millimeter</summary>
		public static readonly Unit Millimeter=new Unit("Millimeter", 300f/25.4f);
		/// <summary>centimeter</summary>
		public static readonly Unit Centimeter=new Unit("Centimeter", 3000f/25.4f);
		/// <summary>inch</summary>
		public static readonly Unit Inch=new Unit("Inch", 300f);
		/// <summary>internal document unit, 1/300 inch</summary>
		public static readonly Unit InternalUnit=new Unit("InternalUnit", 1f);

		/// <summary>all units, in the order FromName searches them</summary>
		private static readonly Unit[] All=new Unit[]{Millimeter, Centimeter, Inch, InternalUnit};

		/// <summary>name</summary>
		private string name;
		/// <summary>length in internal units</summary>
		private float k;

		private Unit(string name, float k){this.name=name; this.k=k;}

		/// <summary>name</summary>
		public string Name{get{return name;}}
		/// <summary>length in internal units</summary>
		public float K{get{return k;}}

		/// <summary>gets text representation, the name</summary>
		public override string ToString(){return name;}

		/// <summary>Converts value from one unit to another</summary>
		/// <param name="value">value in source units</param>
		/// <param name="from">source unit</param>
		/// <param name="to">result unit</param>
		/// <returns>value in result units</returns>
		public static float Convert(float value, Unit from, Unit to)
		{
			return value*from.K/to.K;
		}

		/// <summary>Finds unit by its name</summary>
		/// <param name="name">name of unit</param>
		/// <returns>unit; an unknown name throws ArgumentException</returns>
		public static Unit FromName(string name)
		{
			foreach(Unit u in All)
				if(u.name==name) return u;
			throw new ArgumentException("Unknown unit: "+name, "name");
		}
	}
}
