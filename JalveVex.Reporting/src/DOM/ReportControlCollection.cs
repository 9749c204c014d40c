/*
 * Keeps report controls in a list. When built with an owner, it sets the Parent of each added or
 * inserted control to that owner.
 */
using System;
using System.Collections;

namespace JalveVex.Reporting.DOM
{
	#region ReportControlCollection
	[Serializable()]
    public class ReportControlCollection	:  CollectionBase 
	{
		private ReportComponent parent;

		public ReportControlCollection(){}
		internal ReportControlCollection(ReportComponent parent)
		{
			this.parent=parent;
		}

		public ReportControl Add(ReportControl value)
		{
			if(this.parent!=null)
			{
				// Without an owner, as with the public constructor, the control's Parent is left
				// as it was.
				value.Parent = this.parent;
			}
			List.Add(value);
			return value;
		}
		
		public void AddRange(ReportControl[] values)
		{
			foreach(ReportControl v in values)
			{
				this.Add(v);
			}
		}
		
		public void Remove(ReportControl value)
		{
			// Parent is cleared only while it still points at this owner, so a control that has
			// been given another parent keeps it.
			if(this.parent==value.Parent)
			{
				value.Parent=null;
			}
			List.Remove(value);
		}

		public void Insert(int index, ReportControl value)
		{
			if(this.parent!=null)
			{
				value.Parent = this.parent;
			}
			List.Insert(index, value);
		}
		
		public bool Contains(ReportControl value) 
		{
			return List.Contains(value);
		}

		public ReportControl this[int index] 
		{
			get 
			{ 
				return List[index] as ReportControl; 
			} 
		}

		public int IndexOf(ReportControl value) 
		{
			return (List.IndexOf(value));
		}

	}
	#endregion
}
