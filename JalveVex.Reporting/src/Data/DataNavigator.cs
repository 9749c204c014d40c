using System.Collections;

namespace JalveVex.Reporting.Data
{
	/// <summary>
	/// Walks the fields of a data source: its name and the names of its fields.
	/// </summary>
	public class DataNavigator
	{
		string name;
		string[] fields;

		public DataNavigator(string name, string[] fields)
		{
			this.name = name;
			this.fields = fields;
		}

		public string Name
		{
			get { return name; }
		}

		public string[] Fields
		{
			get { return fields; }
		}
	}
}
