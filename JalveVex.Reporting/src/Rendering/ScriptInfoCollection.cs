using System;
using System.Collections;

namespace JalveVex.Reporting.Rendering
{
	/// <summary>
	/// Ordered list of ScriptInfo. The order sets the order of event attachment and of handler
	/// methods in the generated class.
	/// </summary>
	public class ScriptInfoCollection : CollectionBase
	{
		/// <summary>
		/// Add script info
		/// </summary>
		/// <param name="value">added script info</param>
		/// <returns>added script info</returns>
		public ScriptInfo Add (ScriptInfo value)
		{
			this.List.Add (value);
			return value;
		}
		/// <summary>
		/// Remove script info from this collection
		/// </summary>
		/// <param name="value">element to be removed</param>
		public void Remove (ScriptInfo value)
		{
			// Through CollectionBase this throws ArgumentException when the item is not in the
			// list.
			this.List.Remove (value);
		}
		/// <summary>
		/// Insert script info into collection
		/// </summary>
		/// <param name="index">index at which this element will be inserted</param>
		/// <param name="value">inserted element</param>
		public void Insert (int index, ScriptInfo value)
		{
			this.List.Insert (index, value);
		}
		/// <summary>
		/// Access item by index
		/// </summary>
		/// <param name="index">Index</param>
		/// <returns>ScriptInfo with order number 'index'</returns>
		public ScriptInfo this [Int32 index]
		{
			get
			{
				// Yields null for an item that is not a ScriptInfo.
				return (this.List[index]) as ScriptInfo;
			}
		}
	}
}
