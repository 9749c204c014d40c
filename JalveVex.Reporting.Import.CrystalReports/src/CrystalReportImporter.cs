using System;
using System.Collections;
using System.Drawing;
using CrystalDecisions.CrystalReports;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using JalveVex.Basics;
using JalveVex.Basics.Serialization;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM;
using FillPattern = JalveVex.Basics.Drawing.FillPattern;
using Section = JalveVex.Reporting.DOM.Section;

namespace JalveVex.Reporting.Import.CrystalReports
{
	/// <summary>
	/// Class for importing Crystal Report to ReportSharpShooter DOM.
	/// </summary>
	public class CrystalReportImporter
	{
		/// <summary>
		/// Scale factor for converting Crystal Report units to report units.
		/// </summary>
		private const float unitsPerTwip = 0.20833333f;
		/// <summary>
		/// Source file name of Crystal Report.
		/// </summary>
		private string fileNameCrystalReport;
		/// <summary>
		/// Destination file name of ReportSharpShoter's report.
		/// </summary>
		private string fileNameReportSharpShooter;
		/// <summary>
		/// List of table names.
		/// </summary>
		private ArrayList tableNames = new ArrayList();
		/// <summary>
		/// List of relations between tables.
		/// </summary>
		private ArrayList relations = new ArrayList();
		/// <summary>
		/// Current Y coordinate for controls.
		/// </summary>
		private float yy = 59.05512f;
		/// <summary>
		/// Names already used in the new report.
		/// </summary>
		private Hashtable names = new Hashtable();

		/// <summary>
		/// Initializes a new instance of the <see cref="CrystalReportImporter"/> class.
		/// </summary>
		/// <param name="FileNameCrystalReport">Source Crystal Report to import.</param>
		/// <param name="FileNameReportSharpShooter">Destination ReportSharpShooter's report.</param>
		public CrystalReportImporter( string FileNameCrystalReport, string FileNameReportSharpShooter )
		{
			fileNameCrystalReport = FileNameCrystalReport;
			fileNameReportSharpShooter = FileNameReportSharpShooter;
		}
		/// <summary>
		/// Gets the file name of Crystal Report.
		/// </summary>
		public string FileNameCrystalReport
		{
			get
			{
				return fileNameCrystalReport;
			}
		}
		/// <summary>
		/// Gets the file name of ReportSharpShooter.
		/// </summary>
		public string FileNameReportSharpShooter
		{
			get
			{
				return fileNameReportSharpShooter;
			}
		}
		/// <summary>
		/// Gets the list of table names.
		/// </summary>
		public ArrayList TableNames
		{
			get
			{
				return tableNames;
			}
		}
		/// <summary>
		/// Gets the list of links between tables.
		/// </summary>
		public ArrayList Relations
		{
			get
			{
				return relations;
			}
		}
		/// <summary>
		/// Convert <see cref="Section"/> from Crystal Report to ReportSharpShooter.
		/// </summary>
		/// <param name="s">The section for converting.</param>
		/// <returns>New section or null if section is not supported.</returns>
		private JalveVex.Reporting.DOM.Section TypeSection( CrystalDecisions.CrystalReports.Engine.Section s )
		{
			switch ( s.Kind )
			{
				case AreaSectionKind.ReportHeader:
					return new Header();
				case AreaSectionKind.PageHeader:
					return new PageHeader();
				case AreaSectionKind.GroupHeader:
					return new GroupHeader();
				case AreaSectionKind.Detail:
					return new JalveVex.Reporting.DOM.Detail();
				case AreaSectionKind.GroupFooter:
					return new GroupFooter();
				case AreaSectionKind.PageFooter:
					return new PageFooter();
				case AreaSectionKind.ReportFooter:
					return new DOM.Footer();
				default:
					return null;
			}
		}
		/// <summary>
		/// Convert <see cref="CrystalDecisions.Shared.LineStyle"/> from Crystal Report to <see cref="BorderLine"/> from ReportSharpShooter.
		/// </summary>
		/// <param name="line"><see cref="CrystalDecisions.Shared.LineStyle"/> to convert.</param>
		/// <param name="color">The line color.</param>
		/// <returns>Converted value.</returns>
		private BorderLine GetLineStyle( CrystalDecisions.Shared.LineStyle line, Color color )
		{
			switch ( line )
			{
				case CrystalDecisions.Shared.LineStyle.DotLine:
					return new BorderLine( JalveVex.Basics.Drawing.LineStyle.Dot, color, 1 );
				case CrystalDecisions.Shared.LineStyle.DoubleLine:
					return new BorderLine( JalveVex.Basics.Drawing.LineStyle.Solid, color, 2 );
				case CrystalDecisions.Shared.LineStyle.DashLine:
					return new BorderLine( JalveVex.Basics.Drawing.LineStyle.Dash, color, 1 );
				case CrystalDecisions.Shared.LineStyle.SingleLine:
					return new BorderLine( JalveVex.Basics.Drawing.LineStyle.Solid, color, 1 );
				case CrystalDecisions.Shared.LineStyle.NoLine:
				default:
					return new BorderLine( JalveVex.Basics.Drawing.LineStyle.None, color, 1 );
			}
		}
		/// <summary>
		/// Returned checked unique name.
		/// </summary>
		/// <param name="name">Name to check.</param>
		/// <returns>Unique name.</returns>
		private string CheckName( string name )
		{
			// Numbering starts at 1, so even the first use of a name gets a suffix: "Header"
			// becomes "Header1", then "Header2".
			int i = 1;
			for ( ; names.Contains( name + i.ToString() ); i++ )
			{
			}
			// The name is recorded before it is returned, so every later call sees it as taken,
			// across all sections and subreports of one import.
			names.Add( name + i.ToString(), name + i.ToString() );
			return name + i.ToString();

		}
		/// <summary>
		/// Add name of table to the list.
		/// </summary>
		/// <param name="tableName">Table name to add.</param>
		private void AddTableName( string tableName )
		{
			// Tables are kept once each, in first-seen order, because the main report and its
			// subreports can list the same table.
			if ( !tableNames.Contains( tableName ) )
				tableNames.Add( tableName );
		}
		/// <summary>
		/// Add link to list.
		/// </summary>
		/// <param name="sourceTableName">The source table name.</param>
		/// <param name="destinationTableName">The destination table name.</param>
		private void AddLink( string sourceTableName, string destinationTableName )
		{
			Link link = new Link( sourceTableName, destinationTableName );
			// Contains relies on Link.Equals, so a link with the same parent and child names is
			// stored only once.
			if ( !relations.Contains( link ) )
				relations.Add( link );
		}
		/// <summary>
		/// Convert <see cref="DataBand"/> section from Crystal Report to ReportSharpShooter.
		/// </summary>
		/// <param name="control">The <see cref="DataBand"/> in new report.</param>
		/// <param name="r">The Crystal Report.</param>
		private void ImportDataBand( DataBand control, ReportDocument r )
		{
			for ( int i = 0; i < r.Database.Tables.Count; i++ )
				AddTableName( r.Database.Tables[ i ].Name );
			for ( int i = 0; i < r.Database.Links.Count; i++ )
				AddLink( r.Database.Links[ i ].SourceTable.Name, r.Database.Links[ i ].DestinationTable.Name );
			// With links, the band is driven by the first link's source table; otherwise it falls
			// back to the first table, and with neither its data source is left unset.
			if ( r.Database.Links != null && r.Database.Links.Count != 0 )
				control.DataSource = r.Database.Links[ 0 ].SourceTable.Name;
			else if ( r.Database.Tables.Count > 0 )
				control.DataSource = r.Database.Tables[ 0 ].Name;
			foreach ( CrystalDecisions.CrystalReports.Engine.Section o in r.ReportDefinition.Sections )
			{
				Section section = TypeSection( o );
				if ( section != null )
				{
					section.Name = CheckName( o.Name );
					// Page headers and footers go into the band's parent container rather than the
					// band itself, so the parent must be a ContainerControl.
					if ( section.GetType() != typeof( PageHeader ) && section.GetType() != typeof( PageFooter ) )
						control.Controls.Add( section );
					else
						( (ContainerControl)control.Parent ).Controls.Add( section );
					// Sections are stacked top to bottom in the order the report defines them,
					// with a gap of 59.05512 units after each one.
					section.Location = new PointF( 0, yy );
					// Section height is scaled by unitsPerTwip; a height of 1440 becomes about 300
					// units.
					section.Size = new SizeF( control.Size.Width, o.Height * unitsPerTwip );
					yy += section.Size.Height + 59.05512f;
					// The section is placed and sized before its objects are imported, because
					// imported subreports take their size from the container they are added to.
					ImportSection( section, o );
				}
			}
		}
		/// <summary>
		/// Convert <see cref="FieldObject"/> from Crystal Report to ReportSharpShooter <see cref="TextBox"/>.
		/// </summary>
		/// <param name="o">The <see cref="FieldObject"/> to convert.</param>
		/// <returns>The converted control.</returns>
		private ReportControl ImportFieldObject( ReportObject o )
		{
			DOM.TextBox c = new DOM.TextBox();
			FieldObject s = o as FieldObject;
			c.Border = new JalveVex.Basics.Drawing.Border( GetLineStyle( s.Border.TopLineStyle, s.Border.BorderColor ), GetLineStyle( s.Border.BottomLineStyle, s.Border.BorderColor ), GetLineStyle( s.Border.LeftLineStyle, s.Border.BorderColor ), GetLineStyle( s.Border.RightLineStyle, s.Border.BorderColor ) );
			c.Text = s.DataSource.Name;
			ReportDataBinding binding = new ReportDataBinding();
			binding.PropertyName = "Value";
			// Date and time special fields all bind to the current time, and their placeholder
			// text is cleared.
			if ( s.DataSource.Name == "PrintDate" || s.DataSource.Name == "PrintTime" || s.DataSource.Name == "ModificationDate" || s.DataSource.Name == "ModificationTime" || s.DataSource.Name == "DataDate" || s.DataSource.Name == "DataTime" )
			{
				c.Text = "";
				binding.Expression = "Now";
			}
			else if ( s.DataSource.Name == "RecordNumber" || s.DataSource.Name == "GroupNumber" || s.DataSource.Name == "GroupSelection" || s.DataSource.Name == "RecordSelection" || s.DataSource.Name == "FileName" || s.DataSource.Name == "FileAutor" || s.DataSource.Name == "FileCreationDate" )
			{ }
			else if ( s.DataSource.Name == "PageNumber" || s.DataSource.Name == "PageNofM" )
			{
				c.Text = "";
				binding.Expression = "PageNumber";
			}
			else if ( s.DataSource.Name == "TotalPageCount" )
			{
				c.Text = "";
				binding.Expression = "PageCount";
			}
			else if ( s.DataSource.Name == "ReportTitle" )
			{
				c.Text = "";
				binding.Expression = "Document.Title";
			}
			else if ( s.DataSource.Name == "ReportComments" )
			{
				c.Text = "";
				binding.Expression = "Document.Description";
			}
			else
				binding.Expression = "GetData(\"" + s.DataSource.FormulaName.Replace( "{", "" ).Replace( "}", "" ) + "\")";
			// A binding is added only when an expression was set, so fields without a mapping stay
			// plain text.
			if ( binding.Expression != null && binding.Expression.Length != 0 )
				c.DataBindings.Add( binding );
			c.TextFormat = new JalveVex.Basics.Text.TextFormat();
			c.TextFormat.FormatMask = s.FieldFormat.FormatString;
			// Only the RGB channels are compared, so any white background, whatever its alpha, is
			// left without a fill.
			if ( s.Border.BackgroundColor.R != System.Drawing.Color.White.R || s.Border.BackgroundColor.G != System.Drawing.Color.White.G || s.Border.BackgroundColor.B != System.Drawing.Color.White.B )
				c.Fill = new JalveVex.Basics.Drawing.SolidFill( s.Border.BackgroundColor );
			c.TextFill = new SolidFill( s.Color );
			c.Font = s.Font;
			c.CanGrow = s.ObjectFormat.EnableCanGrow;
			// Alignments other than left, right and center keep the text box's default alignment.
			switch ( s.ObjectFormat.HorizontalAlignment )
			{
				case Alignment.LeftAlign:
					c.TextAlign = ContentAlignment.MiddleLeft;
					break;
				case Alignment.RightAlign:
					c.TextAlign = ContentAlignment.MiddleRight;
					break;
				case Alignment.HorizontalCenterAlign:
					c.TextAlign = ContentAlignment.MiddleCenter;
					break;
			}
			return c;
		}
		/// <summary>
		/// Convert <see cref="TextObject"/> from Crystal Report to ReportSharpShooter <see cref="TextBox"/>.
		/// </summary>
		/// <param name="o">The <see cref="TextObject"/> to convert.</param>
		/// <returns>The converted control.</returns>
		private ReportControl ImportTextObject( ReportObject o )
		{
			DOM.TextBox c = new DOM.TextBox();
			TextObject s = o as TextObject;
			c.Border = new JalveVex.Basics.Drawing.Border( GetLineStyle( s.Border.TopLineStyle, s.Border.BorderColor ), GetLineStyle( s.Border.BottomLineStyle, s.Border.BorderColor ), GetLineStyle( s.Border.LeftLineStyle, s.Border.BorderColor ), GetLineStyle( s.Border.RightLineStyle, s.Border.BorderColor ) );
			c.Text = s.Text;
			if ( s.Border.BackgroundColor.R != System.Drawing.Color.White.R || s.Border.BackgroundColor.G != System.Drawing.Color.White.G || s.Border.BackgroundColor.B != System.Drawing.Color.White.B )
				c.Fill = new JalveVex.Basics.Drawing.SolidFill( s.Border.BackgroundColor );
			c.TextFill = new SolidFill( s.Color );
			c.Font = s.Font;
			c.CanGrow = s.ObjectFormat.EnableCanGrow;			
			switch ( s.ObjectFormat.HorizontalAlignment )
			{
				case Alignment.LeftAlign:
					c.TextAlign = ContentAlignment.MiddleLeft;
					break;
				case Alignment.RightAlign:
					c.TextAlign = ContentAlignment.MiddleRight;
					break;
				case Alignment.HorizontalCenterAlign:
					c.TextAlign = ContentAlignment.MiddleCenter;
					break;
			}
			return c;
		}
		/// <summary>
		/// Convert <see cref="BoxObject"/> from Crystal Report to ReportSharpShooter <see cref="Shape"/>.
		/// </summary>
		/// <param name="o">The <see cref="BoxObject"/> to convert.</param>
		/// <returns>The converted control.</returns>
		private ReportControl ImportBoxObject( ReportObject o )
		{
			Shape c = new Shape();
			BoxObject s = o as BoxObject;
			c.ShapeStyle = new JalveVex.Basics.Drawing.RectangleShape();
			// The box's border is not carried over; only its fill color is.
			c.Fill = new SolidFill( s.FillColor );
			return c;
		}
		/// <summary>
		/// Convert <see cref="LineObject"/> from Crystal Report to ReportSharpShooter <see cref="Shape"/>.
		/// </summary>
		/// <param name="o">The <see cref="LineObject"/> to convert.</param>
		/// <returns>The converted control.</returns>
		private ReportControl ImportLineObject( ReportObject o )
		{
			Shape c = new Shape();
			LineObject s = o as LineObject;
			c.ShapeStyle = new JalveVex.Basics.Drawing.RectangleShape();
			// A thickness of zero becomes a 1-unit line; other thicknesses are scaled by
			// unitsPerTwip.
			c.Line = new BorderLine( JalveVex.Basics.Drawing.LineStyle.Solid, s == null ? System.Drawing.Color.Black : s.LineColor, ( s.LineThickness == 0 ? 1f : s.LineThickness * unitsPerTwip ) );
			return c;
		}
		/// <summary>
		/// Convert <see cref="PictureObject"/> from Crystal Report to ReportSharpShooter <see cref="Picture"/>.
		/// </summary>
		/// <param name="o">The <see cref="PictureObject"/> to convert.</param>
		/// <returns>The converted control.</returns>
		private ReportControl ImportPictureObject( ReportObject o )
		{
			Picture c = new Picture();
			// The picture's image is not imported; only a white placeholder of the same position
			// and size is created.
			c.Image = null;
			c.Fill = new SolidFill( System.Drawing.Color.White );
			return c;
		}
		/// <summary>
		/// Create <see cref="DataBand"/>from SubReport in Crystal Report.
		/// </summary>
		/// <param name="o">The <see cref="SubreportObject"/> to convert.</param>
		/// <param name="control">The <see cref="ContainerControl"/> that is owner of the subreport.</param>
		/// <returns>The converted control.</returns>
		private ReportControl ImportSubReport( ReportObject o, ContainerControl control )
		{
			DataBand c = new DataBand();
			c.Name = CheckName( ( o as SubreportObject ).SubreportName );
			// When the subreport sits inside a section, its band is added to the section's parent
			// instead, so the new band is a sibling of the sections.
			if ( control.GetType() != typeof( DataBand ) )
				control = (ContainerControl)control.Parent;
			control.Controls.Add( c );
			// The band gets the same fixed top offset as the main band in Import, and the full
			// size of its new container.
			c.Location = new PointF( 0f, 177.16536f );
			c.Size = new SizeF( control.Size.Width, control.Size.Height );
			// Returning null keeps ImportSection from positioning or adding the band a second
			// time, because it has already been added and filled here.
			ImportDataBand( c, ( o as SubreportObject ).OpenSubreport( ( o as SubreportObject ).SubreportName ) );
			return null;
		}
		/// <summary>
		/// Import all child objects of <see cref="ContainerControl"/>.
		/// </summary>
		/// <param name="control">The control to add children.</param>
		/// <param name="section">The section in Crystal Report.</param>
		private void ImportSection( ContainerControl control, CrystalDecisions.CrystalReports.Engine.Section section )
		{

			ReportControl p = null;
			foreach ( ReportObject o in section.ReportObjects )
			{
				// Charts and any object kinds not listed here are skipped, with no control
				// created.
				switch ( o.Kind )
				{
					case ReportObjectKind.FieldObject:
						p = ImportFieldObject( o );
						break;
					case ReportObjectKind.TextObject:
						p = ImportTextObject( o );
						break;
					case ReportObjectKind.BoxObject:
						p = ImportBoxObject( o );
						break;
					case ReportObjectKind.LineObject:
						p = ImportLineObject( o );
						break;
					case ReportObjectKind.GraphObject:
						p = null;
						break;
					case ReportObjectKind.PictureObject:
						p = ImportPictureObject( o );
						break;
					case ReportObjectKind.SubreportObject:
						p = ImportSubReport( o, control );
						break;
					default:
						p = null;
						break;
				}
				if ( p != null )
				{
					// Object coordinates use the same unitsPerTwip scale as section heights,
					// relative to the section.
					p.Location = new PointF( o.Left * unitsPerTwip, o.Top * unitsPerTwip );
					p.Size = new SizeF( o.Width * unitsPerTwip, o.Height * unitsPerTwip );
					p.Name = CheckName( o.Name );
					// Inside a band, each control is wrapped in its own new Header section,
					// because the band holds sections, not loose controls.
					if ( control.GetType() == typeof( DataBand ) )
					{
						Header hh = new Header();
						hh.Name = CheckName( "Header" );
						hh.Controls.Add( p );
						hh.BringToFront();
						p = hh;
					}
					control.Controls.Add( p );
					// After the wrapper is added to the band, it is moved one step back in the
					// band's z-order.
					if ( control.GetType() == typeof( DataBand ) )
						p.MoveBackward();
				}
			}
		}
		/// <summary>
		/// Import Crystal Report and save imported report to specified file.
		/// </summary>
		public void Import()
		{
			ReportDocument r = new ReportDocument();
			r.Load( FileNameCrystalReport );
			Document root = new Document();
			root.ScriptLanguage = DOM.ScriptLanguage.CSharp;
			root.Name = CheckName( "Document_" + r.Name );
			root.IsTemplate = true;
			root.Description = r.SummaryInfo.ReportComments;
			root.SnapToGrid = true;
			// A page is added only when the new document has none, so index 0 below always exists.
			if ( root.Pages.Count == 0 )
				root.Pages.Add( new Page() );
			Page page = root.Pages[ 0 ];
			page.Name = CheckName( "Page_" + r.Name );
			DataBand db = new DataBand();
			db.Name = CheckName( "DataBand" );
			page.Controls.Add( db );
			db.Location = new PointF( 0f, 177.16536f );
			db.Size = new SizeF( page.Size.Width, page.Size.Height );
			// Tables and links are gathered here and again in ImportDataBand; the duplicate checks
			// in AddTableName and AddLink keep each one only once.
			for ( int i = 0; i < r.Database.Tables.Count; i++ )
				AddTableName( r.Database.Tables[ i ].Name );
			for ( int i = 0; i < r.Database.Links.Count; i++ )
				AddLink( r.Database.Links[ i ].SourceTable.Name, r.Database.Links[ i ].DestinationTable.Name );
			if ( r.Database.Links != null && r.Database.Links.Count != 0 )
				db.DataSource = r.Database.Links[ 0 ].SourceTable.Name;
			else if ( r.Database.Tables.Count > 0 )
				db.DataSource = r.Database.Tables[ 0 ].Name;
			// The band is filled after it has been added to the page, because page headers and
			// footers are placed in the band's parent.
			ImportDataBand( db, r );

			XmlSerializationManager xml = new XmlSerializationManager();
			// Serialization happens only after every section and subreport is in the tree; a
			// failure in loading or importing throws before any file is written.
			xml.Serialize( root, FileNameReportSharpShooter );
		}
	}
}
