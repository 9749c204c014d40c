using System.Collections;

namespace JalveVex.Reporting.View
{
	/// <summary>
	/// Back and forward history of viewer jumps. Position is the index of the current entry;
	/// a new link drops the entries after it.
	/// </summary>
	internal class NavigateStack
	{
		private ArrayList positions = new ArrayList();
		private int position = -1;

		public int Position
		{
			get { return position; }
		}

		public int MaxPosition
		{
			get { return positions.Count - 1; }
		}

		public void Clear()
		{
			positions.Clear();
			position = -1;
		}

		/// <summary>
		/// Records a jump: the place left (only when the history is empty) and the target, which
		/// becomes current.
		/// </summary>
		public void AddLink(NavigatePosition from, NavigatePosition to)
		{
			if(positions.Count > position + 1)
				positions.RemoveRange(position + 1, positions.Count - position - 1);
			if(positions.Count == 0)
				positions.Add(from);
			else
				positions[position] = from;
			positions.Add(to);
			position = positions.Count - 1;
		}

		public NavigatePosition Current()
		{
			if(position < 0) return null;
			return (NavigatePosition)positions[position];
		}

		/// <summary>
		/// Steps back one entry; null at the start of the history.
		/// </summary>
		public NavigatePosition GetBack()
		{
			if(position <= 0) return null;
			position--;
			return Current();
		}

		/// <summary>
		/// Steps forward one entry; null at the end of the history.
		/// </summary>
		public NavigatePosition GetNext()
		{
			if(position >= positions.Count - 1) return null;
			position++;
			return Current();
		}
	}
}
