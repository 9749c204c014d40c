/*
 * Typed list of ReportDataBinding over CollectionBase. Each member forwards to the inner List.
 * FindBinding looks up a binding by its property name.
 */
using System;
using System.Collections;

namespace JalveVex.Reporting.DOM
{
	#region ReportDataBindingCollection
	[Serializable()]
	public class ReportDataBindingCollection	:  CollectionBase 
	{
		public ReportDataBinding Add(ReportDataBinding value)
		{
			List.Add(value);
			return value;
		}
		
		public void AddRange(ReportDataBinding[] values)
		{
			foreach(ReportDataBinding v in values)
			{
				this.Add(v);
			}
		}
		
		public void Remove(ReportDataBinding value)
		{
			List.Remove(value);
		}

		public void Insert(int index, ReportDataBinding value)
		{
			List.Insert(index, value);
		}
		
		public bool Contains(ReportDataBinding value) 
		{
			return List.Contains(value);
		}

		public ReportDataBinding this[int index] 
		{
			get 
			{ 
				// The 'as' cast gives null, not an exception, for an item of another type.
				return List[index] as ReportDataBinding; 
			} 
		}

		public int IndexOf(ReportDataBinding value) 
		{
			return (List.IndexOf(value));
		}

		/// <summary>
		/// Scans in order and returns the first binding whose PropertyName equals propName by
		/// ordinal string comparison. With duplicates the earlier binding wins, and null means no
		/// match.
		/// </summary>
		public ReportDataBinding FindBinding(string propName)
		{
			foreach(ReportDataBinding a in this)
			{
				if(a.PropertyName==propName)
				{
					return a;
				}
			}
			return null;
		}
	}
	#endregion
}
