/*
 * A user control whose report viewer fills its whole area. Setting DocumentUrl downloads an
 * XML-serialized report document, deserializes it into the report generator and points the viewer
 * at that generator, which starts with a template from the control's resources and no data
 * sources.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Net;
using JalveVex.Reporting;
using JalveVex.Reporting.Components;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.View;
using JalveVex.Basics;
using JalveVex.Basics.Serialization;
using JalveVex.Reporting.Export.PDF;
using JalveVex.Reporting.Export.Html;


namespace WebReportViewer
{
	public class ReportViewerWrapper : System.Windows.Forms.UserControl
	{
		private JalveVex.Reporting.View.ReportViewer reportViewer1;
		private string documentUrl=string.Empty;
		private JalveVex.Reporting.Export.PDF.PDFExportFilter pdfExportFilter1;
		private JalveVex.Reporting.Export.Html.HtmlExportFilter htmlExportFilter1;
		private JalveVex.Reporting.Components.ReportGenerator reportGenerator1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public ReportViewerWrapper()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The PDF filter, HTML filter and generator were created inside components, so
			// disposing it releases them too.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReportViewerWrapper));
			this.reportViewer1 = new JalveVex.Reporting.View.ReportViewer();
			this.pdfExportFilter1 = new JalveVex.Reporting.Export.PDF.PDFExportFilter(this.components);
			this.htmlExportFilter1 = new JalveVex.Reporting.Export.Html.HtmlExportFilter(this.components);
			this.reportGenerator1 = new JalveVex.Reporting.Components.ReportGenerator(this.components);
			this.SuspendLayout();
			// 
			// reportViewer1
			// 
			this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reportViewer1.Name = "reportViewer1";
			this.reportViewer1.ShowRefresh = false;
			this.reportViewer1.Size = new System.Drawing.Size(552, 416);
			this.reportViewer1.TabIndex = 0;
			// 
			// reportGenerator1
			// 
			this.reportGenerator1.DataSources = new JalveVex.Reporting.Components.ObjectPointerCollection(new string[0], new object[0]);
			this.reportGenerator1.Document = null;
			this.reportGenerator1.Template = ((JalveVex.Reporting.DOM.Document)(resources.GetObject("reportGenerator1.Template")));
			// 
			// ReportViewerWrapper
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.reportViewer1});
			this.Name = "ReportViewer";
			this.Size = new System.Drawing.Size(552, 416);
			this.ResumeLayout(false);

		}
		#endregion

		public string DocumentUrl
		{
			get {	return documentUrl;	}
			set 
			{
				documentUrl = value;
				// A null or empty value is stored, but the report already shown stays as it is.
				if (documentUrl!=null&&documentUrl!=String.Empty)
				{
					// The download runs synchronously inside the setter, so a failed request
					// throws from the assignment after documentUrl has already changed.
					WebRequest webReq = WebRequest.Create(DocumentUrl);
					using(WebResponse webResp=webReq.GetResponse())
					{
						using(Stream stream=webResp.GetResponseStream())
						{
							reportGenerator1.Document = (Document)new XmlSerializationManager().DeSerialize(stream);
							// The generator is the same object each time, so Source is cleared
							// first so that assigning it again is an actual change.
							reportViewer1.Source = null;
							reportViewer1.Source = reportGenerator1;
						}
					}
				}
			}
		}
	
	}
}
