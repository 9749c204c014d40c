using System.Collections;

namespace JalveVex.Reporting.CommandModel
{
	/// <summary>
	/// An item that was inserted into a collection at index. Undo takes it out again.
	/// </summary>
	public class AddCommand : Command
	{
		private object item;
		private IList collection;
		private int index;

		public AddCommand(object item, IList collection, int index)
		{
			this.item = item;
			this.collection = collection;
			this.index = index;
		}

		public override void Do()
		{
			InsertItem(collection, index, item);
		}

		public override void Undo()
		{
			RemoveItem(collection, item);
		}
	}
}
