/*
 * Enumerates three exception handling modes: Fail, Warning and Ignore.
 */
namespace JalveVex.Reporting.Rendering
{
	public enum ExceptionMode
	{
		Fail,
		Warning,
		Ignore,
	}
}
