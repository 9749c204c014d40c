/*
 * Exports an AdvancedText control as its formatted text converted to a string, with each CRLF pair
 * replaced by one space.
 */
using System;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Export;
using JalveVex.Reporting.Export.CSV.Adapters;

namespace JalveVex.Reporting.Export.CSV.Adapters
{
	public class AdvancedTextCSVAdapter : CSVAdapter
	{
		public override string GetText( ReportControl control )
		{
			return ((AdvancedText) control).GetFormattedText().ToString().Replace("\r\n", " ");
		}

	}
}
