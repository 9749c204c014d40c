/*
 * Enumerates three zoom modes: Scale, WholePage and PageWidth.
 */
namespace JalveVex.Reporting.View
{
	public enum ZoomMode
	{
		Scale,
		WholePage,
		PageWidth,
	}
}
