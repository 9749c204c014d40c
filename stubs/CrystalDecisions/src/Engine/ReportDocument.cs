// Stands in for CrystalDecisions.CrystalReports.Engine.ReportDocument and the parts of it the importer
// reads (SummaryInfo, Database with its tables and links, ReportDefinition). Load reads a plain XML
// description of a report instead of a .rpt file; see the README of 006 for its format.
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
		private string name = "";
		private SummaryInfo summaryInfo = new SummaryInfo();
		private Database database = new Database();
		private ReportDefinition reportDefinition = new ReportDefinition();

		public ReportDocument()
		{
		}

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
			name = Description.Text(e, "name", defaultName);
			summaryInfo.ReportComments = Description.Text(e, "comments", "");
			foreach (XmlElement t in e.SelectNodes("Table"))
				database.Tables.Add(new Table(Description.Text(t, "name", "")));
			foreach (XmlElement l in e.SelectNodes("Link"))
				database.Links.Add(new TableLink(new Table(Description.Text(l, "source", "")), new Table(Description.Text(l, "destination", ""))));
			foreach (XmlElement s in e.SelectNodes("Section"))
				reportDefinition.Sections.Add(new Section(s));
		}

		public string Name
		{
			get { return name; }
		}

		public SummaryInfo SummaryInfo
		{
			get { return summaryInfo; }
		}

		public Database Database
		{
			get { return database; }
		}

		public ReportDefinition ReportDefinition
		{
			get { return reportDefinition; }
		}
	}

	/// <summary>
	/// The report's summary.
	/// </summary>
	public class SummaryInfo
	{
		private string reportComments = "";

		public string ReportComments
		{
			get { return reportComments; }
			set { reportComments = value; }
		}
	}

	/// <summary>
	/// The tables a report reads and the links between them.
	/// </summary>
	public class Database
	{
		private List<Table> tables = new List<Table>();
		private List<TableLink> links = new List<TableLink>();

		public List<Table> Tables
		{
			get { return tables; }
		}

		public List<TableLink> Links
		{
			get { return links; }
		}
	}

	/// <summary>
	/// A database table of the report.
	/// </summary>
	public class Table
	{
		private string name;

		internal Table(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}
	}

	/// <summary>
	/// A link from a source table to a destination table.
	/// </summary>
	public class TableLink
	{
		private Table sourceTable;
		private Table destinationTable;

		internal TableLink(Table sourceTable, Table destinationTable)
		{
			this.sourceTable = sourceTable;
			this.destinationTable = destinationTable;
		}

		public Table SourceTable
		{
			get { return sourceTable; }
		}

		public Table DestinationTable
		{
			get { return destinationTable; }
		}
	}

	/// <summary>
	/// The report's layout: its sections in order.
	/// </summary>
	public class ReportDefinition
	{
		private List<Section> sections = new List<Section>();

		public List<Section> Sections
		{
			get { return sections; }
		}
	}

	/// <summary>
	/// A section of the report (kind, name, height in twips) with its objects.
	/// </summary>
	public class Section
	{
		private AreaSectionKind kind;
		private string name;
		private int height;
		private List<ReportObject> reportObjects = new List<ReportObject>();

		/// <summary>
		/// Reads a &lt;Section&gt; element and its &lt;Object&gt; children.
		/// </summary>
		internal Section(XmlElement e)
		{
			kind = (AreaSectionKind)Description.Enum(e, "kind", typeof(AreaSectionKind), AreaSectionKind.Detail);
			name = Description.Text(e, "name", "Section");
			height = Description.Int(e, "height");
			foreach (XmlElement o in e.SelectNodes("Object"))
				reportObjects.Add(ReportObject.Create(o));
		}

		public AreaSectionKind Kind
		{
			get { return kind; }
		}

		public string Name
		{
			get { return name; }
		}

		public int Height
		{
			get { return height; }
		}

		public List<ReportObject> ReportObjects
		{
			get { return reportObjects; }
		}
	}
}
