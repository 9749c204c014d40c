/*
 * What a pointer drag does: nothing, move, or resize by named edges.
 */
namespace JalveVex.Reporting.Design
{
	#region enum DragMode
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
}
