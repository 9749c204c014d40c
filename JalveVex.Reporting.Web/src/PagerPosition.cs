/*
 * Four values naming a placement: top, bottom, both or none.
 */
namespace JalveVex.Reporting.Web
{
	public enum PagerPosition
	{
		Top,
		Bottom,
		Both,
		None
	}
}
