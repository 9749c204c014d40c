/*
 * Designer service contract that combines service lookup with the measure unit service. It exposes
 * the document being designed and a report control, both read-only, and a collection of data
 * objects that callers can replace.
 */
#region Using directives

using System;
using System.Drawing;
using System.Drawing.Design;
using System.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

using JalveVex.Reporting.Design;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.DOM.Design;
using JalveVex.Reporting.Components;

using JalveVex.Basics.Drawing;
using JalveVex.Basics.Drawing.Design;


#endregion

namespace JalveVex.Reporting.Design
{
	#region IReportDesignerService
	/// <summary>
	/// IReportDesignerService service interface
	/// </summary>
	public interface IReportDesignerService : IServiceProvider, IMeasureUnitService
	{
		Document Document
		{
			get;
		}

		ObjectPointerCollection DataObjects
		{
			get;
			set;
		}

		ReportControl ReportControl
		{
			get;
		}
	}
	#endregion
}
