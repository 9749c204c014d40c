/*
 * Enumerations for report setup: paper size, picture sizing, page orientation, which pages a band
 * appears on, and script language. Each is a plain list of named values with no explicit numbers,
 * so the values count up from zero in declaration order.
 */
#region Using directives

using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;

using JalveVex.Reporting;
using JalveVex.Reporting.DOM.Design;

using JalveVex.Basics;
using System.Drawing.Design;
using JalveVex.Basics.Drawing;

#endregion

namespace JalveVex.Reporting.DOM
{
	#region enum PaperKind
	public enum PaperKind
	{
		A2,
		A3,
		A4,
		A5,
		A6,
		B4,
		B5,
		Legal,
		Letter,
		Folio,
		Custom,
	}
	#endregion
	#region enum PictureSizeMode
	public enum PictureSizeMode
	{
		Normal,
		Stretch,
	}
	#endregion
	#region enum PageOrientation
	public enum PageOrientation
	{
		Portrait,
		Landscape
	}
	#endregion
	#region enum PageBandMode
	public enum PageBandMode
	{
		AllPages,
		OddPages,
		EvenPages
	}
	#endregion
	#region enum ScriptLanguage
	public enum ScriptLanguage
	{
		VisualBasicNET,
		CSharp,
		Custom
	}
	#endregion
}
