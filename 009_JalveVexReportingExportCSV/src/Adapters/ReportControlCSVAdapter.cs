using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.CSV.Adapters
{
	/// <summary>
	/// Базовый для адаптеров контейнерных контролов.
	/// </summary>
	public class ReportControlCSVAdapter : CSVAdapter
	{
		/// <summary>
		/// Fallback for any ReportControl subclass without a more specific adapter.
		/// </summary>
		public ReportControlCSVAdapter(ReportControl control)
			: base(control)
		{
		}
		
		/// <summary>
		/// Renders nothing, so plain controls resolved to this adapter contribute no cells.
		/// </summary>
		public override void Render(CSVFile file)
		{			
		}
	}
}
