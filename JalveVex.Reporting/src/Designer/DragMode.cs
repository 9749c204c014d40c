/*
 * Enumerates internal drag modes: None, Move, Copy, Rectangle and eight ReSize variants.
 */
namespace JalveVex.Reporting.Designer
{
	internal enum DragMode
	{
		None,
		Move,
		Copy,
		ReSizeT,
		ReSizeL,
		ReSizeR,
		ReSizeB,
		ReSizeTL,
		ReSizeTR,
		ReSizeBL,
		ReSizeBR,
		Rectangle,
	}
}
