/*
 * Base for adapters that each wrap one report control and write it into a CSVFile.
 */
using JalveVex.Reporting.Export.CSV;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.CSV.Adapters
{
	/// <summary>
	/// Базовый класс для адаптера.
	/// </summary>
	public abstract class CSVAdapter
	{
		private ReportControl control;
		
		public CSVAdapter(ReportControl control)
		{
			this.control = control;
		}
		
		public ReportControl Control
		{
			get
			{
				return control;
			}
		}
		
		/// <summary>
		/// Subclasses add their control's content to file here.
		/// </summary>
		public abstract void Render(CSVFile file);
	}
}
