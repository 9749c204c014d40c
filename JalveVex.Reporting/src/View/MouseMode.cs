/*
 * Enumerates viewer mouse modes: Pan plus four zoom variants.
 */
namespace JalveVex.Reporting.View
{
	public enum MouseMode
	{
		Pan,
		ZoomIn,
		ZoomOut,
		DynamicZoom,
		WindowZoom,
	}
}
