using System.Collections;

namespace JalveVex.Reporting.CommandModel
{
	/// <summary>
	/// An item that was removed from a collection, where it stood at index. Undo puts it back
	/// at that position.
	/// </summary>
	public class DeleteCommand : Command
	{
		private object item;
		private IList collection;
		private int index;

		public DeleteCommand(object item, IList collection, int index)
		{
			this.item = item;
			this.collection = collection;
			this.index = index;
		}

		public override void Do()
		{
			RemoveItem(collection, item);
		}

		public override void Undo()
		{
			InsertItem(collection, index, item);
		}
	}
}
