using System;
using System.Collections;

namespace JalveVex.Reporting.CommandModel
{
	/// <summary>
	/// One undoable edit of a report. A command is recorded after its change has been made, so
	/// Undo is the first call; Do repeats the change for redo.
	/// </summary>
	public abstract class Command
	{
		public abstract void Do();
		public abstract void Undo();

		/// <summary>
		/// Calls the collection's own Insert, so typed collections set the item's parent as they
		/// do on any insert.
		/// </summary>
		protected static void InsertItem(IList collection, int index, object item)
		{
			collection.GetType().GetMethod("Insert", new Type[] {typeof(int), item.GetType()}).Invoke(collection, new object[] {index, item});
		}

		protected static void RemoveItem(IList collection, object item)
		{
			collection.GetType().GetMethod("Remove", new Type[] {item.GetType()}).Invoke(collection, new object[] {item});
		}
	}
}
