/*
 * Base adapter. It gives empty text for any control, and it reads the alignment from the control's
 * TextControl.TextAlign for the aligned text output.
 */
using System;
using System.Drawing;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.CSV.Adapters
{
	public class CSVAdapter
	{
		public virtual string GetText( ReportControl control )
		{
			return String.Empty;
		}

		public virtual ContentAlignment GetAlignment( ReportControl control )
		{
			return (control as TextControl).TextAlign;
		}
	}
}
