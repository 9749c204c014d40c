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
	#region enum Mode
	/// <summary>
	/// Tool mode of the designer: select, add, pan or zoom.
	/// </summary>
	internal enum Mode
	{
		Select,
		Add,
		Pan,
		Zoom,
	}
	#endregion
	#region enum DragMode
	/// <summary>
	/// Kind of drag in progress. None means no drag.
	/// </summary>
	enum DragMode
	{
		None,
		Move,
		ReSizeT,
		ReSizeL,
		ReSizeR,
		ReSizeB,
		ReSizeTL,
		ReSizeTR,
		ReSizeBL,
		ReSizeBR,
		Rectangle
	}
	#endregion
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
