/*
 * Stores report data sources by name and also resolves dotted paths into them. The first segment
 * picks the stored object; a second segment picks a table when that object is a DataSet; later
 * segments walk child relations from table to table. Setting by name adds or replaces the whole
 * entry and does no path parsing.
 */
#region

using System;
using System.ComponentModel;
using System.Collections.Specialized ;
using System.Data;
using System.Windows.Forms;



using JalveVex.Basics.Utils;
using System.Drawing.Design;

using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Components.Design;

#endregion

namespace JalveVex.Reporting.Components
{
	[TypeConverter(typeof(ObjectPointerCollectionConverter))]
	public class ObjectPointerCollection : NameObjectCollectionBase
	{
		public ObjectPointerCollection ()
		{
		}
		
		/// <summary>
		/// Pairs names[i] with objects[i]; the length of names sets how many entries are added.
		/// </summary>
		public ObjectPointerCollection (string[] names,object[] objects)
		{
			for (int i = 0; i < names.Length; i++)
			{
				this.Add (names[i],objects[i]);
			}
		}

		public void Add (string name, object value)
		{
			base.BaseAdd (name, value);
		}

		public void Remove (string name)
		{
			base.BaseRemove (name);
		}

		public void Clear ()
		{
			base.BaseClear();
		}

		public object this[int index]
		{
			get 
			{
				return base.BaseGet (index);
			}
		}

		public object this[string name]
		{
			get 
			{
				string [] path = name.Split (new char [] {'.'});
				
				object o = base.BaseGet(path[0]);

				// Try to find object element of object
				int startIndex = 1;
				// Only a DataSet consumes a table segment, so a DataTable stored directly starts
				// its relation walk at the second segment.
				if (path.Length > 1 && o is DataSet)

				{
					DataSet t = o as DataSet;
					o = t.Tables[path[startIndex++]];
				}
                
				// For "Sales.Orders.OrderLines", Sales is the DataSet and Orders is its table.
				// OrderLines is then looked up in that table's ChildRelations, so the result is a
				// DataRelation. A further segment would continue from that relation's child table.
				if (o != null && o is DataTable && path.Length > startIndex) 
				{
					DataTable dt = null;

					for (int i = startIndex; i < path.Length; i++)
					{
						if (o is DataTable)
						{
							dt = o as DataTable;
						}
						else if (o is DataRelation )
						{
							dt = (o as DataRelation).ChildTable;
						}

						o = dt.ChildRelations[path[i]];
					}
				}
				return o;
			}
			set
			{
				base.BaseSet(name,value);
			}
		}
		
	}
}
