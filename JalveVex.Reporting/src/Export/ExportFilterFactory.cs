namespace JalveVex.Reporting.Export
{
	/// <summary>
	/// Creates export filters of one format; the viewer lists the registered factories.
	/// </summary>
	public abstract class ExportFilterFactory
	{
		public abstract ExportFilter CreateFilter();

		/// <summary>
		/// Short format name shown in the file dialog, such as "CSV".
		/// </summary>
		public abstract string GetFilterFormat();

		/// <summary>
		/// File extension without the dot, such as "csv".
		/// </summary>
		public abstract string GetFilterFileExtension();

		/// <summary>
		/// Descriptive name; by default the format followed by "export filter".
		/// </summary>
		public virtual string GetFilterName()
		{
			return GetFilterFormat() + " export filter";
		}
	}
}
