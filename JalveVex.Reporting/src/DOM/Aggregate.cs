using System;
using System.Collections;
using System.ComponentModel;
using JalveVex.Basics;

namespace JalveVex.Reporting.DOM
{
	#region Aggregate
	/// <summary>
	/// A running total of a detail band: each rendered row adds the value of Expression together
	/// with the values of its group expressions. Sum, Avg, Min, Max and Count then take the rows
	/// whose leading group values match the ones asked for.
	/// </summary>
	public class Aggregate : Atom
	{
		string name = string.Empty;
		string expression = string.Empty;
		AggregateDataType dataType = AggregateDataType.Integer;
		AggregateGroupCollection groups = new AggregateGroupCollection();
		ArrayList rows = new ArrayList();

		[Stored(StoredModes.Stored), DefaultValue("")]
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Script expression giving the row's value.
		/// </summary>
		[Stored(StoredModes.Stored), DefaultValue("")]
		public string Expression
		{
			get { return expression; }
			set { expression = value; }
		}

		/// <summary>
		/// Type of the results; Count is always an int.
		/// </summary>
		[Stored(StoredModes.Stored), DefaultValue(AggregateDataType.Integer)]
		public AggregateDataType DataType
		{
			get { return dataType; }
			set { dataType = value; }
		}

		[Stored(StoredModes.Stored)]
		public AggregateGroupCollection Groups
		{
			get { return groups; }
		}

		/// <summary>
		/// Records one row. Null, DBNull and empty values count for Count only.
		/// </summary>
		internal void AddValue(object value, object[] groupValues)
		{
			decimal number = 0;
			bool isNumber = value != null && value != DBNull.Value && !(value is string && (string)value == string.Empty);
			if (isNumber)
				number = Convert.ToDecimal(value);
			rows.Add(new object[] { isNumber, number, groupValues });
		}

		internal void Clear()
		{
			rows.Clear();
		}

		private ArrayList Select(object[] groupValues)
		{
			ArrayList result = new ArrayList();
			foreach (object[] row in rows)
			{
				object[] rowGroups = (object[])row[2];
				bool match = true;
				for (int i = 0; i < groupValues.Length && match; i++)
					match = i < rowGroups.Length && object.Equals(rowGroups[i], groupValues[i]);
				if (match)
					result.Add(row);
			}
			return result;
		}

		private object ToDataType(decimal value)
		{
			switch (dataType)
			{
				case AggregateDataType.Integer:
					return (int)Math.Round(value);
				case AggregateDataType.Double:
					return (double)value;
				default:
					return value;
			}
		}

		/// <summary>
		/// Computes one function over the matching rows: "Sum", "Avg", "Min", "Max" or "Count".
		/// Avg, Min and Max of no values give zero.
		/// </summary>
		internal object Compute(string function, object[] groupValues)
		{
			decimal total = 0;
			decimal min = decimal.MaxValue;
			decimal max = decimal.MinValue;
			int count = 0;
			foreach (object[] row in Select(groupValues))
			{
				if (!(bool)row[0])
					continue;
				decimal v = (decimal)row[1];
				total += v;
				min = Math.Min(min, v);
				max = Math.Max(max, v);
				count++;
			}
			switch (function)
			{
				case "Count":
					return count;
				case "Sum":
					return ToDataType(total);
				case "Avg":
					return ToDataType(count == 0 ? 0 : total / count);
				case "Min":
					return ToDataType(count == 0 ? 0 : min);
				default:
					return ToDataType(count == 0 ? 0 : max);
			}
		}
	}
	#endregion

	#region AggregateGroup
	/// <summary>
	/// A script expression whose value splits the aggregate's rows into groups.
	/// </summary>
	public class AggregateGroup : Atom
	{
		string expression = string.Empty;

		[Stored(StoredModes.Stored), DefaultValue("")]
		public string Expression
		{
			get { return expression; }
			set { expression = value; }
		}
	}
	#endregion

	#region AggregateCollection
	public class AggregateCollection : CollectionBase
	{
		public Aggregate Add(Aggregate value)
		{
			List.Add(value);
			return value;
		}

		public void Remove(Aggregate value)
		{
			List.Remove(value);
		}

		public Aggregate this[int index]
		{
			get { return List[index] as Aggregate; }
		}

		/// <summary>
		/// The first aggregate with that name, or null.
		/// </summary>
		public Aggregate this[string name]
		{
			get
			{
				foreach (Aggregate a in List)
				{
					if (a.Name == name)
						return a;
				}
				return null;
			}
		}
	}
	#endregion

	#region AggregateGroupCollection
	public class AggregateGroupCollection : CollectionBase
	{
		public AggregateGroup Add(AggregateGroup value)
		{
			List.Add(value);
			return value;
		}

		public void Remove(AggregateGroup value)
		{
			List.Remove(value);
		}

		public AggregateGroup this[int index]
		{
			get { return List[index] as AggregateGroup; }
		}
	}
	#endregion
}
