/*
 * Typed list of pages. When it has an owner, Add and Insert set each page's Parent to that owner.
 * Document creates it with itself as owner; the public constructor leaves it without one, and then
 * Parent is left untouched.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using JalveVex.Basics.Serialization;

namespace JalveVex.Reporting.DOM
{
	[Serializable()]
		
	public class PageCollection : System.Collections.CollectionBase
	{
		private ReportComponent parent;

	  
	  
		public PageCollection()
		{
		}
	  
		internal PageCollection(ReportComponent parent)
		{
			this.parent = parent;
		}
	  
		public Page Add(Page value)
		{
		
			if (parent!=null)value.Parent = parent;
			this.List.Add(value);
			return value;
		}
		public void AddRange(Page[] values)
		{
			foreach (Page r in values)
			{
				Add(r);
			}
		}

		public void Remove(Page value)
		{
			// Parent is cleared only when it still points to this collection's owner.
			if (parent==value.Parent) value.Parent = null;
			this.List.Remove(value);
		}
	  
    
		public void Insert(int index, Page value)
		{
			if (parent!=null)value.Parent = parent;
			this.List.Insert(index,value);
		}
	  
		public bool Contains(Page value)
		{
			return this.List.Contains(value);
		}
	  
		public Page this[int index]
		{
			get
			{
				// Read-only indexer; a non-Page item reads as null.
				return this.List[index] as Page;
			}
		}
	  
		public int IndexOf(Page   value)
		{
			return this.List.IndexOf(value);
		}
	}
}
