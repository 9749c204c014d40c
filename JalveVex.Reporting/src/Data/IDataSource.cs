/*
 * Defines a contract for types that supply a DataNavigator on request.
 */
namespace JalveVex.Reporting.Data
{
	public interface IDataSource
	{
		DataNavigator GetDataNavigator();
	}
}
