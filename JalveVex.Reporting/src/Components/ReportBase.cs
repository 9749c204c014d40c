#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using JalveVex.Basics.Serialization;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Rendering;

#endregion

namespace JalveVex.Reporting.Components
{
	/// <summary>
	/// Base of the report components. Holds the rendered Document, which viewers show, and loads,
	/// saves and prints it. A derived class renders the Document from its own template.
	/// </summary>
	public abstract class ReportBase : Component
	{
		private DOM.Document document = null;
		private int printPageIndex = 0;
		private int printLastPage = 0;

		/// <summary>
		/// The rendered document, or null when there is none yet.
		/// </summary>
		[Browsable(false)]
		public DOM.Document Document
		{
			get
			{
				return document;
			}
			set
			{
				document = value;
			}
		}

		[Browsable(false)]
		public virtual bool IsPrepared
		{
			get
			{
				return document != null;
			}
		}

		#region Rendering
		public virtual void Prepare()
		{
			Prepare(null);
		}

		/// <summary>
		/// Renders the Document and raises RenderComplited when it is ready.
		/// </summary>
		public virtual void Prepare(IRenderSite renderSite)
		{
			Document = RenderDocument(renderSite);
			OnRenderComplited();
		}

		/// <summary>
		/// Returns the rendered document. The base has nothing to render from and returns the
		/// Document it holds.
		/// </summary>
		public virtual DOM.Document RenderDocument(IRenderSite renderSite)
		{
			return Document;
		}

		public DOM.Document RenderDocument()
		{
			return RenderDocument(null);
		}

		public event EventHandler RenderComplited;

		protected void OnRenderComplited()
		{
			if (RenderComplited != null)
			{
				RenderComplited(this, EventArgs.Empty);
			}
		}
		#endregion

		#region Load, save and print
		/// <summary>
		/// Reads a rendered document saved by SaveDocument.
		/// </summary>
		public void LoadDocument(string fileName)
		{
			Document = (DOM.Document)new XmlSerializationManager().DeSerialize(fileName);
		}

		public void SaveDocument(string fileName)
		{
			new XmlSerializationManager().Serialize(Document, fileName);
		}

		/// <summary>
		/// Prints the pages of the Document, or the pages FromPage to ToPage when the settings ask
		/// for some pages. Pages are drawn in document units (1/300 inch), as on screen.
		/// </summary>
		public void Print(PrinterSettings printerSettings)
		{
			printPageIndex = 0;
			printLastPage = Document.Pages.Count - 1;
			if (printerSettings.PrintRange == PrintRange.SomePages)
			{
				printPageIndex = printerSettings.FromPage - 1;
				printLastPage = Math.Min(printerSettings.ToPage, Document.Pages.Count) - 1;
			}
			if (printPageIndex < 0 || printPageIndex > printLastPage)
			{
				return;
			}

			using (PrintDocument printDocument = new PrintDocument())
			{
				printDocument.PrinterSettings = printerSettings;
				printDocument.DocumentName = Document.Title;
				printDocument.QueryPageSettings += new QueryPageSettingsEventHandler(QueryPrintPageSettings);
				printDocument.PrintPage += new PrintPageEventHandler(PrintPage);
				printDocument.Print();
			}
		}

		private void QueryPrintPageSettings(object sender, QueryPageSettingsEventArgs e)
		{
			e.PageSettings.Landscape = Document.Pages[printPageIndex].Orientation == PageOrientation.Landscape;
		}

		private void PrintPage(object sender, PrintPageEventArgs e)
		{
			Page page = Document.Pages[printPageIndex];
			e.Graphics.PageUnit = GraphicsUnit.Document;
			page.Paint(new PaintArguments(e.Graphics, new RectangleF(0, 0, page.Size.Width, page.Size.Height)));
			printPageIndex++;
			e.HasMorePages = printPageIndex <= printLastPage;
		}
		#endregion

		#region Hyperlinks
		/// <summary>
		/// Raised when a hyperlink of the shown document is clicked. A handler that deals with the
		/// link sets Handled.
		/// </summary>
		public event HyperlinkEventHandler HyperlinkClick;

		public virtual void OnHyperlinkClick(HyperlinkEventArgs e)
		{
			if (HyperlinkClick != null)
			{
				HyperlinkClick(this, e);
			}
		}
		#endregion
	}
}
