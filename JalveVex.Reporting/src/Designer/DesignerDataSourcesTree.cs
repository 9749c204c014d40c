/*
 * Hosts a data sources control that fills this tool and rebuilds it from the attached designer's
 * data source manager and current page. Rebuilds happen on construction, when the tool becomes
 * visible, when the localizer raises Localize, and through UpdateTool for init, document or
 * selection changes while the tool is visible.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using JalveVex.Reporting.DOM;
using JalveVex.Reporting.DOM.Design;
using JalveVex.Reporting.Data;
using JalveVex.Basics.Localization;

namespace JalveVex.Reporting.Designer
{
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(DesignerDataSourcesTree))]
	public class DesignerDataSourcesTree : DesignerToolControl
	{
		private System.Windows.Forms.ImageList imageList;
		private JalveVex.Reporting.Designer.DataSourcesControl dataSourcesControl;
		private JalveVex.Basics.Localization.ControlLocalizer cl;
		private System.ComponentModel.IContainer components;

		public DesignerDataSourcesTree()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Init();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.dataSourcesControl = new JalveVex.Reporting.Designer.DataSourcesControl();
			this.cl = new JalveVex.Basics.Localization.ControlLocalizer(this.components);
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// dataSourcesControl
			// 
			this.dataSourcesControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataSourcesControl.Location = new System.Drawing.Point(0, 0);
			this.dataSourcesControl.Manager = null;
			this.dataSourcesControl.Name = "dataSourcesControl";
			this.dataSourcesControl.Page = null;
			this.dataSourcesControl.Size = new System.Drawing.Size(168, 232);
			this.dataSourcesControl.TabIndex = 0;
			// 
			// cl
			// 
			this.cl.Control = this;
			this.cl.Section = "DesignerDataSourcesTree";
			this.cl.Localize += new System.EventHandler(this.cl_Localize);
			// 
			// DesignerDataSourcesTree
			// 
			this.Controls.Add(this.dataSourcesControl);
			this.Name = "DesignerDataSourcesTree";
			this.Size = new System.Drawing.Size(168, 232);
			this.VisibleChanged += new System.EventHandler(this.DesignerDataSourcesTree_VisibleChanged);
			this.ResumeLayout(false);

		}
		#endregion

		private void Init()
		{
			InitTreeView(null);
		}

		/// <summary>
		/// Does nothing until a designer with a document is attached. Manager and Page are assigned
		/// before Build so the build reads the designer's current ones.
		/// </summary>
		private void InitTreeView(DataBand band)
		{
			if (this.Designer != null && this.Designer.Document != null)
			{
				dataSourcesControl.Manager = this.Designer.DataSourceManager;
				dataSourcesControl.Page = this.Designer.CurrentPage;
				dataSourcesControl.Build(band);
			}
		}

		private DataBand FindBand()
		{
			return null;
		}

		public override void UpdateTool(DesignerToolArgs args)
		{
			if (args.Init || args.DocumentChanged || args.SelectionChange)
			{
				// A hidden tool skips the rebuild, and VisibleChanged catches up once it is shown.
				if (Visible)
				{
					InitTreeView(FindBand());
				}
			}
		
		}

		private void DesignerDataSourcesTree_VisibleChanged(object sender, System.EventArgs e)
		{
			if (Visible)
			{
				// Init and DocumentChanged are both set so that UpdateTool's condition passes and
				// the tree is rebuilt for anything that changed while the tool was hidden.
				DesignerToolArgs args = new DesignerToolArgs();
				args.Init = true;
				args.DocumentChanged = true;
				UpdateTool(args);
			}
		}

		private void cl_Localize(object sender, System.EventArgs e)
		{
			InitTreeView(null);
			// Forces a repaint after the rebuild.
			dataSourcesControl.Invalidate();
		}
	}
}
