/*
 * Holds the find settings: only case matching, off by default.
 */
namespace JalveVex.Reporting.View
{
	public class FindTextOptions
	{
		public FindTextOptions()
		{
			
		}

		public bool MatchCase
		{
			get
			{
				return matchCase;
			}
			set
			{
				matchCase = value;
			}
		}

		bool matchCase = false;
	}
}
