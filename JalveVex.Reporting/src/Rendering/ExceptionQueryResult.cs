/*
 * Enumerates internal answers to an exception query: Abort, Ignore or IgnoreAll.
 */
namespace JalveVex.Reporting.Rendering
{
	internal enum ExceptionQueryResult
	{
		Abort,
		Ignore,
		IgnoreAll,
	}
}
