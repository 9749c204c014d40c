/*
 * Exports a TextBox control by returning its Text property unchanged as the cell value.
 */
using System;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Export.CSV.Adapters;

namespace JalveVex.Reporting.Export.CSV.Adapters
{
	public class TextBoxCSVAdapter : CSVAdapter
	{
		public override string GetText( ReportControl control )
		{
			return (control as TextBox).Text;
		}
	}
}
