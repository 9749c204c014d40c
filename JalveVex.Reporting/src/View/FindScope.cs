/*
 * Where a find starts: from the beginning or the current position.
 */
namespace JalveVex.Reporting.View
{
	public enum FindScope
	{
		FromBegin,
		FromCurrent
	}
}
