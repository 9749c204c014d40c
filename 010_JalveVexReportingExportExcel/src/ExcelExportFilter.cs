using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Export.Excel
{                          
	[ToolboxBitmap(typeof(ExcelExportFilter))]
	public class ExcelExportFilter:ExportFilter
	{
		public ExcelExportFilter()
		{
		}

		public ExcelExportFilter(IContainer container)
		{
			container.Add(this);
		}

		public static readonly Hashtable Adapters;

		/// <summary>
		/// Registers the factory and the adapter for each control type once, when the type is first
		/// used.
		/// </summary>
		static ExcelExportFilter()
		{
			Adapters=new Hashtable();

			ExportFilters.Add(ExcelExportFilterFactory.Factory);

			RegisterAdapter(typeof(ReportControl),typeof(Adapters.ReportControlExcelAdapter));
			RegisterAdapter(typeof(TextBox),typeof(Adapters.TextBoxExcelAdapter));
		}
		
		public override ExportFilterFactory GetFactory()
		{
			return ExcelExportFilterFactory.Factory;	
		}

		void ExportDocument(Document document, string fileName)
		{
			using(ExcelFile xlsFile=new ExcelFile())
			{
				// First pass collects every page and control edge as grid lines; pages are stacked
				// vertically by offsetting with the running page height.
				foreach(Page page in document.Pages)
				{
					xlsFile.AddRect(page.Bounds);
					foreach(ReportControl control in page.Controls)
					{
						xlsFile.AddRect(control.PageBounds);
					}
					xlsFile.EndPage(page.Bounds.Height);
				}
				// Sizes the grid and resets the vertical offset so the second pass computes the
				// same positions.
				xlsFile.EndMatrix();

				foreach(Page page in document.Pages)
				{
					foreach(ReportControl control in page.Controls)
					{
						Adapters.ExcelAdapter a=CreateAdapter(control);

						if(a!=null)
							a.Render(xlsFile);
					}
					// Must advance the offset exactly as the first pass did, or ranges land on the
					// wrong rows.
					xlsFile.EndPage(page.Bounds.Height);
				}
			
				xlsFile.Save(fileName);
			}
		}

		public override void Export(Document document, string fileName, bool showDialog)
		{
			ExportDocument(document, fileName);
		}

		public override void ShowDialog()
		{
		}

		/// <summary>
		/// Adding a type that is already registered throws.
		/// </summary>
		public static void RegisterAdapter(Type controlType, Type adapterType)
		{
			Adapters.Add(controlType,adapterType);
		}

		/// <summary>
		/// Walks up the base types, so a subclass uses the nearest registered ancestor's adapter;
		/// returns null if none matches.
		/// </summary>
		public static Type FindAdapterType(Type type)
		{
			while(type!=typeof(object))
			{
				if(Adapters.ContainsKey(type))
				{
					return (Type)Adapters[type];
				}

				type=type.BaseType;
			}

			return null;
		}

		public static Adapters.ExcelAdapter CreateAdapter(ReportControl control)
		{
			Type adapterType=FindAdapterType(control.GetType());

			// Every adapter needs a public constructor taking a ReportControl.
			return (Adapters.ExcelAdapter)adapterType.GetConstructor(new Type[]{typeof(ReportControl)}).Invoke(new object[]{control});
		}
	}
}
