/*
 * Enumerates the three data-source tree layouts: All, ByBand and ByDataSource.
 */
namespace JalveVex.Reporting.DOM.Design
{
	public enum DataSourceTreeType
	{
		All,
		ByBand,
		ByDataSource,
	}
}
