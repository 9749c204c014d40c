using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Web;
using System.Windows.Forms;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Export.Html.Adapters;
using JalveVex.Reporting.Export.Tracing;

namespace JalveVex.Reporting.Export.Html
{
	/// <summary>
	/// Exports a document as HTML: absolutely placed spans page by page (Span), one table for all
	/// pages (Table) or one table per page (TablePerPage). Files get a whole html document or a
	/// fragment as ResultType says, with their images saved beside them.
	/// </summary>
	[ToolboxBitmap(typeof(HtmlExportFilter))]
	public class HtmlExportFilter : ExportFilter
	{
		/// <summary>
		/// Maps control types to adapter types; shared by all filters and filled in the static
		/// constructor.
		/// </summary>
		private static Hashtable AdaptersTypes = new Hashtable();

		private int accuracy = 10;
		private ResultType resultType = ResultType.HtmlFile;
		private ExportMode exportMode = ExportMode.Table;
		private Formatting formatting = Formatting.Readable;
		private ImagesFormat imagesFormat = ImagesFormat.Png;
		private int imagesResolution = 96;
		private bool textObjectOnly = false;
		private bool insertHyperLinks = false;
		private bool replaceWhiteSpaceWithNBSP = false;
		private bool preserveLineBreaks = false;
		private bool preserveBlankCells = true;
		private bool preserveOriginalSizes = true;
		private bool ignoreFonts = false;
		private bool ignoreFills = false;
		private bool ignoreBorders = false;
		private bool ignoreTextAlignment = false;

		public HtmlExportFilter()
		{
		}

		public HtmlExportFilter(IContainer container)
		{
			container.Add(this);
		}

		static HtmlExportFilter()
		{
			ExportFilter.ExportFilters.Add(HtmlExportFilterFactory.Factory);

			lock (AdaptersTypes)
			{
				RegisterAdapter(typeof(ReportControl), typeof(ReportControlHtmlAdapter));
				RegisterAdapter(typeof(VisualControl), typeof(VisualControlHtmlAdapter));
				RegisterAdapter(typeof(Box), typeof(BoxHtmlAdapter));
				RegisterAdapter(typeof(TextControl), typeof(TextControlHtmlAdapter));
				RegisterAdapter(typeof(DOM.TextBox), typeof(TextBoxHtmlAdapter));
				RegisterAdapter(typeof(Shape), typeof(ShapeHtmlAdapter));
				RegisterAdapter(typeof(Page), typeof(PageHtmlAdapter));
			}
		}

		#region Options

		/// <summary>
		/// Accuracy of the table layout as the options dialog shows it; the layout snaps control
		/// edges to whole document units.
		/// </summary>
		[DefaultValue(10)]
		public int Accuracy
		{
			get { return accuracy; }
			set { accuracy = value; }
		}

		/// <summary>
		/// HtmlFile writes html, head and body around the pages; HtmlFragment writes the pages only.
		/// </summary>
		[DefaultValue(ResultType.HtmlFile)]
		public ResultType ResultType
		{
			get { return resultType; }
			set { resultType = value; }
		}

		[DefaultValue(ExportMode.Table)]
		public ExportMode ExportMode
		{
			get { return exportMode; }
			set { exportMode = value; }
		}

		/// <summary>
		/// Readable ends the table's lines and indents them; Compact leaves the line ends out.
		/// </summary>
		[DefaultValue(Formatting.Readable)]
		public Formatting Formatting
		{
			get { return formatting; }
			set { formatting = value; }
		}

		/// <summary>
		/// File format of the images saved beside an html file.
		/// </summary>
		[DefaultValue(ImagesFormat.Png)]
		public ImagesFormat ImagesFormat
		{
			get { return imagesFormat; }
			set { imagesFormat = value; }
		}

		/// <summary>
		/// Pixels per inch of the controls that the table modes paint as images.
		/// </summary>
		[DefaultValue(96)]
		public int ImagesResolution
		{
			get { return imagesResolution; }
			set { imagesResolution = value; }
		}

		/// <summary>
		/// In the table modes, only text controls take part in the table.
		/// </summary>
		[DefaultValue(false)]
		public bool TextObjectOnly
		{
			get { return textObjectOnly; }
			set { textObjectOnly = value; }
		}

		/// <summary>
		/// The text of a control with a Hyperlink becomes a link to it.
		/// </summary>
		[DefaultValue(false)]
		public bool InsertHyperLinks
		{
			get { return insertHyperLinks; }
			set { insertHyperLinks = value; }
		}

		/// <summary>
		/// Spaces in texts are written as non-breaking spaces.
		/// </summary>
		[DefaultValue(false)]
		public bool ReplaceWhiteSpaceWithNBSP
		{
			get { return replaceWhiteSpaceWithNBSP; }
			set { replaceWhiteSpaceWithNBSP = value; }
		}

		/// <summary>
		/// Line breaks in texts are written as br tags.
		/// </summary>
		[DefaultValue(false)]
		public bool PreserveLineBreaks
		{
			get { return preserveLineBreaks; }
			set { preserveLineBreaks = value; }
		}

		/// <summary>
		/// The table keeps its empty cells and rows, so the layout keeps its shape.
		/// </summary>
		[DefaultValue(true)]
		public bool PreserveBlankCells
		{
			get { return preserveBlankCells; }
			set { preserveBlankCells = value; }
		}

		/// <summary>
		/// The table gives its columns and rows their widths and heights.
		/// </summary>
		[DefaultValue(true)]
		public bool PreserveOriginalSizes
		{
			get { return preserveOriginalSizes; }
			set { preserveOriginalSizes = value; }
		}

		/// <summary>
		/// The table modes leave out the fonts of texts.
		/// </summary>
		[DefaultValue(false)]
		public bool IgnoreFonts
		{
			get { return ignoreFonts; }
			set { ignoreFonts = value; }
		}

		/// <summary>
		/// The table modes leave out the fills of texts.
		/// </summary>
		[DefaultValue(false)]
		public bool IgnoreFills
		{
			get { return ignoreFills; }
			set { ignoreFills = value; }
		}

		/// <summary>
		/// The table modes leave out the borders of texts.
		/// </summary>
		[DefaultValue(false)]
		public bool IgnoreBorders
		{
			get { return ignoreBorders; }
			set { ignoreBorders = value; }
		}

		/// <summary>
		/// The table modes leave out the alignment of texts.
		/// </summary>
		[DefaultValue(false)]
		public bool IgnoreTextAlignment
		{
			get { return ignoreTextAlignment; }
			set { ignoreTextAlignment = value; }
		}

		#endregion

		public override ExportFilterFactory GetFactory()
		{
			return HtmlExportFilterFactory.Factory;
		}

		public override DialogResult ShowDialog()
		{
			HtmlOptionsDialog dlg = new HtmlOptionsDialog(this);
			return dlg.ShowDialog();
		}

		/// <summary>
		/// Writes the pages that PagesRange selects into the context, in the ExportMode; no html,
		/// head or body around them.
		/// </summary>
		public void Export(Document document, IHtmlContext context)
		{
			context.Filter = this;
			PageCollection pages = SelectPages(document.Pages);
			if (exportMode == ExportMode.Table)
			{
				HtmlTable table = new HtmlTable(document.Title);
				table.Render(pages, new TableTracer.SupportControlCallback(SupportControl));
				table.Save(context);
			}
			else
			{
				foreach (Page page in pages)
					ExportPage(page, context);
			}
		}

		/// <summary>
		/// Writes one page into the context: a page span holding its controls in the Span mode,
		/// else a table of the page.
		/// </summary>
		public void ExportPage(Page page, IHtmlContext context)
		{
			context.Filter = this;
			if (exportMode == ExportMode.Span)
			{
				CreateAdapter(page, context).RenderHtml();
				context.WriteLine();
			}
			else
			{
				HtmlTable table = new HtmlTable(page.Name);
				table.Render(page, new TableTracer.SupportControlCallback(SupportControl));
				table.Save(context);
			}
		}

		private bool SupportControl(ReportControl control)
		{
			return !textObjectOnly || control is TextControl;
		}

		protected override void ExportDocument(Document document, string fileName)
		{
			using (StreamWriter writer = new StreamWriter(fileName, false, new UTF8Encoding(false)))
			{
				ExportDocument(document, new HtmlContext(writer, fileName, this));
			}
		}

		/// <summary>
		/// A stream has no place beside it for images, so controls drawn as images are left out.
		/// </summary>
		protected override void ExportDocument(Document document, Stream stream)
		{
			StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
			ExportDocument(document, new HtmlContext(writer, null, this));
			writer.Flush();
		}

		private void ExportDocument(Document document, HtmlContext context)
		{
			System.Web.UI.HtmlTextWriter writer = context.Writer;
			if (resultType == ResultType.HtmlFile)
			{
				writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Html);
				writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Head);
				writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Content, "text/html; charset=utf-8");
				writer.AddAttribute("http-equiv", "Content-Type");
				writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Meta);
				writer.RenderEndTag();
				writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Title);
				writer.Write(HttpUtility.HtmlEncode(document.Title));
				writer.RenderEndTag();
				writer.RenderEndTag();
				writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Body);
			}
			Export(document, context);
			if (resultType == ResultType.HtmlFile)
			{
				writer.RenderEndTag();
				writer.RenderEndTag();
			}
			writer.Flush();
		}

		public static void RegisterAdapter(Type controlType, Type adapterType)
		{
			AdaptersTypes.Add(controlType, adapterType);
		}

		/// <summary>
		/// A new adapter of the nearest registered ancestor type, for the table mode's calls that
		/// name their control; null past object.
		/// </summary>
		public HtmlAdapter FindAdapter(Type type)
		{
			Type adapterType = FindAdapterType(type);
			if (adapterType == null)
				return null;
			return (HtmlAdapter)Activator.CreateInstance(adapterType, new object[] {null, null});
		}

		/// <summary>
		/// A new adapter of the nearest registered ancestor type, made for the control and context.
		/// </summary>
		public static HtmlAdapter CreateAdapter(ReportControl control, IHtmlContext context)
		{
			return (HtmlAdapter)Activator.CreateInstance(FindAdapterType(control.GetType()), new object[] {control, context});
		}

		private static Type FindAdapterType(Type type)
		{
			for (; type != null; type = type.BaseType)
			{
				if (AdaptersTypes.ContainsKey(type))
					return (Type)AdaptersTypes[type];
			}
			return null;
		}
	}
}
