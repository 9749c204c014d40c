namespace JalveVex.Reporting.Export.ExcelXML.Adapters
{
	/// <summary>
	/// Summary description for ExcelXMLAdapter.
	/// </summary>
	public abstract class ExcelXMLAdapter
	{
		/// <summary>
		/// Draws one report control into the file's cell grid; called only after the grid is built
		/// by EndMatrix.
		/// </summary>
		public abstract void Render(ExcelXMLFile file, JalveVex.Reporting.DOM.ReportControl control);
	}
}
