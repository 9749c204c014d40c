using System.ComponentModel;
using System.Drawing.Design;
using JalveVex.Basics.Drawing.Design;

namespace JalveVex.Basics.Drawing
{
	/// <summary>Style of a border line; None draws no line, the others match the DashStyle of the same name</summary>
	[Editor(typeof(LineStyleEditor), typeof(UITypeEditor))]
	public enum LineStyle
	{
		None,
		Solid,
		Dash,
		Dot,
		DashDot,
		DashDotDot
	}
}
