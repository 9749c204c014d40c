/*
 * Two directions, up or down, for a find operation.
 */
namespace JalveVex.Reporting.View
{
	public enum FindDirection
	{
		Up,
		Down
	}
}
