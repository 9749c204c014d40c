namespace JalveVex.Reporting.Export.Excel
{
	/// <summary>
	/// Export mode defined for Format
	/// </summary>
	public enum ExportMode
	{
		/// <summary>
		/// Export every page on its own sheet
		/// </summary>
		PagePerSheet = 0,
		/// <summary>
		/// Export all document in single sheet
		/// </summary>
		DocumentOnSheet = 1
	}
}
