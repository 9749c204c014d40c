/*
 * Preview window whose ReportViewer is docked to fill the form; the constructor that takes a
 * report builds the form, then hands the report to the viewer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using JalveVex.Reporting.Components;

namespace JalveVex.Reporting.View
{
	/// <summary>
	/// Preview window: a ReportViewer filling the form and showing the given report.
	/// </summary>
	public class PreviewForm : System.Windows.Forms.Form
	{
		private ReportViewer reportViewer;

		private System.ComponentModel.Container components = null;

		public PreviewForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Chains to the default constructor first, so reportViewer exists before Source is set.
		/// </summary>
		public PreviewForm(ReportBase source) : this()
		{
			reportViewer.Source = source;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.reportViewer = new JalveVex.Reporting.View.ReportViewer();
			this.SuspendLayout();
			// 
			// reportViewer
			// 
			this.reportViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reportViewer.Name = "reportViewer";
			this.reportViewer.TabIndex = 0;
			// 
			// PreviewForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.Controls.Add(this.reportViewer);
			this.Name = "PreviewForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Preview";
			this.ResumeLayout(false);

		}
	}
}
