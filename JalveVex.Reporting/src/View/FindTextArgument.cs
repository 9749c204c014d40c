/*
 * Holds one text search request as four settings that callers read and change through plain
 * properties.
 */
namespace JalveVex.Reporting.View
{
	/// <summary>
	/// A search request. Defaults to searching downward from the beginning, with empty text.
	/// </summary>
	public class FindTextArgument
	{

		FindTextOptions options = new FindTextOptions();
		FindScope findScope = FindScope.FromBegin;
		FindDirection findDirection = FindDirection.Down;
		string findText = string.Empty;

		public FindTextArgument()
		{
		}

		public FindTextOptions Options
		{
			get
			{
				return options;
			}
			// Stores the value as given, with no check, so null can replace the default options.
			set
			{
				options = value;
			}
		}

		public FindScope FindScope
		{
			get
			{
				return findScope;
			}
			set
			{
				findScope = value;
			}
		}

		public FindDirection FindDirection
		{
			get
			{
				return findDirection;
			}
			set
			{
				findDirection = value;
			}
		}

		public string FindText
		{
			get
			{
				return findText;
			}
			// No check is made here, so null can replace the default empty search text.
			set
			{
				findText = value;
			}
		}
	}
}
