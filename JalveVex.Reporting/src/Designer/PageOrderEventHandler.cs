/*
 * Declares the internal handler signature for events carrying PageOrderEventArgs.
 */
namespace JalveVex.Reporting.Designer
{
	internal delegate void PageOrderEventHandler(object sender,PageOrderEventArgs args);
}
