/*
 * The designer's pointer mode: select, add a control, pan or zoom.
 */
namespace JalveVex.Reporting.Design
{
	#region enum Mode
	internal enum Mode
	{
		Select,
		Add,
		Pan,
		Zoom,
	}
	#endregion
}
