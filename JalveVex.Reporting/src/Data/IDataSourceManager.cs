/*
 * Gives data sources by name and lists the known names and all sources.
 */
namespace JalveVex.Reporting.Data
{
	public interface IDataSourceManager
	{
		object GetDataSource(string name);
		string[] GetKnownDataSourceNames();
		object[] GetDataSources();
	}
}
