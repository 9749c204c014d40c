/*
 * Exports a report document as an Excel XML spreadsheet. A static table maps control types to
 * adapter types, and each export creates fresh adapter instances. The selected pages are then
 * walked twice over one ExcelXMLFile: first to collect every page and control edge into the grid,
 * then to let each control's adapter fill cells. The file is finally saved to a path or a stream.
 */
namespace JalveVex.Reporting.Export.ExcelXML
{
	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Drawing;

	using System.IO;

	using JalveVex.Reporting.DOM;
	using JalveVex.Reporting.Export.ExcelXML.Adapters;

	/// <summary>
	/// Summary description for ExcelXMLExportFilter.
	/// </summary>
	[ToolboxBitmap(typeof(ExcelXMLExportFilter))]
	public class ExcelXMLExportFilter : ExportFilter
	{
		/// <summary>
		/// Maps control type to adapter type; shared by all filters and filled by the static
		/// constructor or RegisterAdapter.
		/// </summary>
		private static Hashtable AdaptersTypes = new Hashtable();
		/// <summary>
		/// This filter's adapter instances, rebuilt on every export.
		/// </summary>
		private Hashtable Adapters = new Hashtable();

		public ExcelXMLExportFilter()
		{
		}

		public ExcelXMLExportFilter(IContainer container)
		{
			container.Add(this);
		}
	
		/// <summary>
		/// Registers this filter's factory with ExportFilter.ExportFilters and maps the base
		/// control, text box and advanced text types to their adapters.
		/// </summary>
		static ExcelXMLExportFilter()
		{
			ExportFilter.ExportFilters.Add(ExcelXMLExportFilterFactory.Factory);

			lock(AdaptersTypes)
			{
				RegisterAdapter(typeof(ReportControl), typeof(ReportControlExcelXMLAdapter));
				RegisterAdapter(typeof(TextBox), typeof(TextBoxExcelXMLAdapter));
				RegisterAdapter(typeof(AdvancedText), typeof(AdvancedTextExcelXMLAdapter));
			}
		}

		public override ExportFilterFactory GetFactory()
		{
			return ExcelXMLExportFilterFactory.Factory;
		}

		/// <summary>
		/// Both passes must see the same pages and page offsets. The first pass only adds edges and
		/// advances the offset once per page. EndMatrix fixes the grid and resets the offset, and
		/// the second pass repeats EndPage so GetRange lands on the same grid lines.
		/// </summary>
		private void ExportDocument(JalveVex.Reporting.DOM.Document document, ExcelXMLFile file)
		{
			CreateAdapters();
			PageCollection pages = SelectPages(document.Pages);

			foreach (Page p in pages)
			{
				file.AddRect(p.Bounds);
				foreach (ReportControl control in p.Controls)
					file.AddRect(control.PageBounds);
				file.EndPage(p.Bounds.Height);
			}
			file.EndMatrix();

			ExcelXMLAdapter a;
			foreach (Page p in pages)
			{
				// Controls are rendered from last to first; because an occupied top-left cell
				// blocks later renders, the later control in the collection keeps a shared cell.
				for (int i = p.Controls.Count - 1; i >= 0; i--)
				{
					ReportControl control = p.Controls[i];

					a = FindAdapter(control.GetType());
					if (a != null)
					{
						a.Render(file, control);
					}
				}

				file.EndPage(p.Bounds.Height);
			}
		}

		protected override void ExportDocument(JalveVex.Reporting.DOM.Document document, string fileName)
		{
			ExcelXMLFile file = new ExcelXMLFile(document.Title);
			ExportDocument(document, file);
			file.Save(fileName);
		}

		protected override void ExportDocument(JalveVex.Reporting.DOM.Document document, Stream stream)
		{
			ExcelXMLFile file = new ExcelXMLFile(document.Title);
			ExportDocument(document, file);
			file.Save(stream);
		}

		public void Export(JalveVex.Reporting.DOM.Document document, Stream stream)
		{
			ExportDocument(document, stream);
		}

		/// <summary>
		/// Hashtable.Add throws ArgumentException if the control type is already registered.
		/// </summary>
		public static void RegisterAdapter(Type controlType, Type adapterType)
		{
			AdaptersTypes.Add(controlType, adapterType);
		}

		/// <summary>
		/// Walks up the base types so the most derived registered type wins; a type with no
		/// registered ancestor yields null, and its control is skipped.
		/// </summary>
		public ExcelXMLAdapter FindAdapter(Type type)
		{
			while (type != typeof(object))
			{
				if (Adapters.ContainsKey(type))
					return Adapters[type] as ExcelXMLAdapter;

				type = type.BaseType;
			}
			return null;
		}

		/// <summary>
		/// Activator.CreateInstance needs a public parameterless constructor on each registered
		/// adapter type.
		/// </summary>
		private void CreateAdapters()
		{
			Adapters.Clear();
			foreach (Type cType in AdaptersTypes.Keys)
			{
				ExcelXMLAdapter a = (ExcelXMLAdapter)Activator.CreateInstance((Type)AdaptersTypes[cType]);
				Adapters.Add(cType, a);
			}
		}
	}
}
