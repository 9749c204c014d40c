// Stands in for CrystalDecisions.CrystalReports.Engine.ReportDocument and the parts of it the importer
// reads (SummaryInfo, Database with its tables and links, ReportDefinition with its sections). Load reads
// a plain XML description of a report instead of a .rpt file; README describes its format.
using System.Collections.Generic;
using System.IO;
using System.Xml;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	/// <summary>
	/// A report: its name, comments, tables and links, and sections.
	/// </summary>
	public class ReportDocument
	{
		public ReportDocument()
		{
			SummaryInfo = new SummaryInfo();
			Database = new Database();
			ReportDefinition = new ReportDefinition();
		}

		public string Name { get; private set; }
		public SummaryInfo SummaryInfo { get; private set; }
		public Database Database { get; private set; }
		public ReportDefinition ReportDefinition { get; private set; }

		/// <summary>
		/// Reads the report from a description file whose root element is &lt;Report&gt;. Without a
		/// name attribute the report is named after the file.
		/// </summary>
		public void Load(string filename)
		{
			XmlDocument xml = new XmlDocument();
			xml.Load(filename);
			Read(xml.DocumentElement, Path.GetFileNameWithoutExtension(filename));
		}

		/// <summary>
		/// Reads a &lt;Report&gt; or &lt;Subreport&gt; element: its Table, Link and Section children.
		/// </summary>
		internal void Read(XmlElement e, string defaultName)
		{
			Name = Description.Text(e, "name", defaultName);
			SummaryInfo.ReportComments = Description.Text(e, "comments", "");
			foreach (XmlElement t in e.SelectNodes("Table"))
				Database.Tables.Add(new Table(Description.Text(t, "name", "")));
			foreach (XmlElement l in e.SelectNodes("Link"))
				Database.Links.Add(new TableLink(new Table(Description.Text(l, "source", "")), new Table(Description.Text(l, "destination", ""))));
			foreach (XmlElement s in e.SelectNodes("Section"))
				ReportDefinition.Sections.Add(new Section(s));
		}
	}

	/// <summary>
	/// The report's summary.
	/// </summary>
	public class SummaryInfo
	{
		public string ReportComments { get; set; }
	}

	/// <summary>
	/// The tables a report reads and the links between them.
	/// </summary>
	public class Database
	{
		public Database()
		{
			Tables = new List<Table>();
			Links = new List<TableLink>();
		}

		public List<Table> Tables { get; private set; }
		public List<TableLink> Links { get; private set; }
	}

	/// <summary>
	/// A database table of the report.
	/// </summary>
	public class Table
	{
		internal Table(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}

	/// <summary>
	/// A link from a source table to a destination table.
	/// </summary>
	public class TableLink
	{
		internal TableLink(Table sourceTable, Table destinationTable)
		{
			SourceTable = sourceTable;
			DestinationTable = destinationTable;
		}

		public Table SourceTable { get; private set; }
		public Table DestinationTable { get; private set; }
	}

	/// <summary>
	/// The report's layout: its sections in order.
	/// </summary>
	public class ReportDefinition
	{
		public ReportDefinition()
		{
			Sections = new List<Section>();
		}

		public List<Section> Sections { get; private set; }
	}

	/// <summary>
	/// A section of the report (kind, name, height in twips) with its objects.
	/// </summary>
	public class Section
	{
		/// <summary>
		/// Reads a &lt;Section&gt; element and its &lt;Object&gt; children.
		/// </summary>
		internal Section(XmlElement e)
		{
			Kind = (AreaSectionKind)Description.Enum(e, "kind", typeof(AreaSectionKind), AreaSectionKind.Detail);
			Name = Description.Text(e, "name", "Section");
			Height = Description.Int(e, "height");
			ReportObjects = new List<ReportObject>();
			foreach (XmlElement o in e.SelectNodes("Object"))
				ReportObjects.Add(ReportObject.Create(o));
		}

		public AreaSectionKind Kind { get; private set; }
		public string Name { get; private set; }
		public int Height { get; private set; }
		public List<ReportObject> ReportObjects { get; private set; }
	}
}
