using System;

namespace JalveVex.Reporting.Designer
{
	/// <summary>
	/// Tells that a page moved from one position of the document to another.
	/// </summary>
	internal class PageOrderEventArgs : EventArgs
	{
		private int oldIndex;
		private int newIndex;

		public PageOrderEventArgs(int oldIndex, int newIndex)
		{
			this.oldIndex = oldIndex;
			this.newIndex = newIndex;
		}

		public int OldIndex
		{
			get { return oldIndex; }
		}

		public int NewIndex
		{
			get { return newIndex; }
		}
	}
}
