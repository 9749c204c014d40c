using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Export.Excel.Internal;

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

		float accuracy=10;

		/// <summary>
		/// Page and control edges are rounded to multiples of this many document units, so edges
		/// closer together than that share one grid line.
		/// </summary>
		[DefaultValue(10f)]
		public float Accuracy
		{
			get{return accuracy;}
			set{accuracy=value;}
		}

		ExportMode exportMode=ExportMode.DocumentOnSheet;

		/// <summary>
		/// One sheet for all exported pages, stacked one below the other, or one sheet per page.
		/// </summary>
		[DefaultValue(ExportMode.DocumentOnSheet)]
		public ExportMode ExportMode
		{
			get{return exportMode;}
			set{exportMode=value;}
		}

		/// <summary>
		/// Converts document units (1/300 inch) into column widths in points and row heights in
		/// pixels; a row is at most 527 pixels (409 points) high.
		/// </summary>
		readonly float colScale=0.24f;
		readonly float rowScale=0.32f;
		readonly int maxRowHeight=527;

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
			RegisterAdapter(typeof(AdvancedText),typeof(Adapters.AdvancedTextExcelAdapter));
			RegisterAdapter(typeof(Shape),typeof(Adapters.ShapeExcelAdapter));
		}
		
		public override ExportFilterFactory GetFactory()
		{
			return ExcelExportFilterFactory.Factory;	
		}

		float Round(float x)
		{
			return (float)Math.Round(x/accuracy,0)*accuracy;
		}

		void AddRect(SortedList xx, SortedList yy, RectangleF rect, float top)
		{
			xx[Round(rect.Left)]=null;
			xx[Round(rect.Right)]=null;
			yy[Round(rect.Top+top)]=null;
			yy[Round(rect.Bottom+top)]=null;
		}

		/// <summary>
		/// Lays the pages one below the other on the sheet. Every page and control edge, rounded
		/// by Accuracy, is a grid line; the spaces between neighbouring lines are the columns and
		/// rows, and each control's adapter fills the cells between its edges. Controls later in a
		/// page's list overwrite the cells of earlier ones.
		/// </summary>
		void ExportPages(ExcelSheet sheet, IList pages)
		{
			SortedList xx=new SortedList();
			SortedList yy=new SortedList();
			float top=0;

			foreach(Page page in pages)
			{
				AddRect(xx,yy,page.Bounds,top);
				foreach(ReportControl control in page.Controls)
				{
					AddRect(xx,yy,control.PageBounds,top);
				}
				top+=Round(page.Bounds.Height);
			}

			for(int i=1; i<xx.Count; i++)
				sheet.SetColWidth(i,(int)Math.Round(((float)xx.GetKey(i)-(float)xx.GetKey(i-1))*colScale));

			for(int i=1; i<yy.Count; i++)
				sheet.SetRowHeight(i,Math.Min(maxRowHeight,(int)Math.Round(((float)yy.GetKey(i)-(float)yy.GetKey(i-1))*rowScale)));

			top=0;
			foreach(Page page in pages)
			{
				foreach(ReportControl control in page.Controls)
				{
					RectangleF rect=control.PageBounds;
					int col=xx.IndexOfKey(Round(rect.Left))+1;
					int row=yy.IndexOfKey(Round(rect.Top+top))+1;
					int width=xx.IndexOfKey(Round(rect.Right))+1-col;
					int height=yy.IndexOfKey(Round(rect.Bottom+top))+1-row;

					Adapters.ExcelAdapter a=CreateAdapter(control);

					// A control narrower or lower than Accuracy covers no cell.
					if(a!=null && width>0 && height>0)
						a.Render(sheet,row,col,height,width,control);
				}
				top+=Round(page.Bounds.Height);
			}
		}

		/// <summary>
		/// Writes the pages PagesRange selects; with PagePerSheet each sheet is named after its
		/// page number in the document.
		/// </summary>
		protected override void ExportDocument(Document document, Stream stream)
		{
			ExcelDocument xlsDocument=new ExcelDocument();
			PageCollection pages=SelectPages(document.Pages);

			if(exportMode==ExportMode.DocumentOnSheet)
			{
				ExportPages(xlsDocument.CreateSheet(document.Title==null ? "" : document.Title),pages);
			}
			else
			{
				foreach(Page page in pages)
				{
					ExportPages(xlsDocument.CreateSheet("Page "+(document.Pages.IndexOf(page)+1)),new Page[]{page});
				}
			}

			xlsDocument.Save(stream);
		}

		public void Export(Document document, Stream stream)
		{
			ExportDocument(document, stream);
		}

		/// <summary>
		/// Opens the options dialog; OK there stores the page range, accuracy and export mode.
		/// </summary>
		public override System.Windows.Forms.DialogResult ShowDialog()
		{
			using(ExcelOptionsDialog dialog=new ExcelOptionsDialog(this))
			{
				return dialog.ShowDialog();
			}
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

			// Every adapter needs a public parameterless constructor.
			return (Adapters.ExcelAdapter)Activator.CreateInstance(adapterType);
		}
	}
}
