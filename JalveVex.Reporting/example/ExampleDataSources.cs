/*
 * Keeps two in-memory example sources in a Hashtable keyed by name: three Item objects and three
 * color strings. Looking up an unknown name returns null, as Hashtable does.
 */
using System.Collections;
using JalveVex.Reporting.Data;

namespace DesignerExample
{
	/// <summary>
	/// The data sources the example's reports read: "Items" and "Colors".
	/// </summary>
	public class ExampleDataSources : IDataSourceManager
	{
		private Hashtable sources = new Hashtable();

		public ExampleDataSources()
		{
			sources["Items"] = new Item[] {new Item("Apples", 3), new Item("Pears", 5), new Item("Plums", 7)};
			sources["Colors"] = new string[] {"Red", "Green", "Blue"};
		}

		public object GetDataSource(string name)
		{
			return sources[name];
		}

		public string[] GetKnownDataSourceNames()
		{
			// These names must stay in step with the keys set in the constructor.
			return new string[] {"Items", "Colors"};
		}

		public object[] GetDataSources()
		{
			return new object[] {sources["Items"], sources["Colors"]};
		}
	}
}
