using System;
using JalveVex.Reporting.Import.CrystalReports;

namespace CrystalImportExample
{
	/// <summary>
	/// Imports a report description into a template file and lists its tables and relations.
	/// </summary>
	class Program
	{
		static void Main(string[] args)
		{
			CrystalReportImporter importer = new CrystalReportImporter(args[0], args[1]);
			importer.Import();
			foreach (string table in importer.TableNames)
				Console.WriteLine("Table: " + table);
			foreach (Link link in importer.Relations)
				Console.WriteLine("Relation: " + link);
		}
	}
}
