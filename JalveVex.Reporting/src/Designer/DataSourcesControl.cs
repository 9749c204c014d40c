/*
 * Hosts two DataSourceTreeView tabs, one listing data sources and one listing fields by band, and
 * turns drags from either tree into copy drag-and-drop operations. A caller sets Manager and Page,
 * then calls Build, which passes the manager and the document's script language to both trees and
 * rebuilds them. The localizer replaces the tab captions when its Localize event fires.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using JalveVex.Reporting.DOM;
using JalveVex.Reporting.DOM.Design;
using JalveVex.Reporting.Data;
using JalveVex.Reporting.Rendering;
using JalveVex.Basics.Localization;

namespace JalveVex.Reporting.Designer
{
	/// <summary>
	/// Two-tab panel: a data source tree and a band tree whose field nodes can be dragged onto the
	/// report.
	/// </summary>
	internal class DataSourcesControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage dataSourcesTabPage;
		/// <summary>
		/// Both tree views send their ItemDrag events to the same treeView_ItemDrag handler.
		/// </summary>
		private JalveVex.Reporting.DOM.Design.DataSourceTreeView dataSourcesTreeView;
		private System.Windows.Forms.TabPage bandsTabPage;
		private JalveVex.Reporting.DOM.Design.DataSourceTreeView bandsTreeView;
		private ControlLocalizer cl;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The setters only store manager and page, so the trees see new values only on the next
		/// Build call.
		/// </summary>
		private IDataSourceManager manager;
		private Page page;

		public DataSourcesControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.bandsTabPage = new System.Windows.Forms.TabPage();
			this.bandsTreeView = new JalveVex.Reporting.DOM.Design.DataSourceTreeView();
			this.dataSourcesTabPage = new System.Windows.Forms.TabPage();
			this.dataSourcesTreeView = new JalveVex.Reporting.DOM.Design.DataSourceTreeView();
			this.cl = new JalveVex.Basics.Localization.ControlLocalizer(this.components);
			this.tabControl.SuspendLayout();
			this.bandsTabPage.SuspendLayout();
			this.dataSourcesTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabControl.Controls.Add(this.bandsTabPage);
			this.tabControl.Controls.Add(this.dataSourcesTabPage);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(264, 328);
			this.tabControl.TabIndex = 0;
			// 
			// bandsTabPage
			// 
			this.bandsTabPage.Controls.Add(this.bandsTreeView);
			this.bandsTabPage.Location = new System.Drawing.Point(4, 25);
			this.bandsTabPage.Name = "bandsTabPage";
			this.bandsTabPage.Size = new System.Drawing.Size(256, 299);
			this.bandsTabPage.TabIndex = 1;
			this.bandsTabPage.Text = "Bands";
			// 
			// bandsTreeView
			// 
			this.bandsTreeView.CurrentControl = null;
			this.bandsTreeView.DataSourceTreeType = JalveVex.Reporting.DOM.Design.DataSourceTreeType.ByBand;
			this.bandsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bandsTreeView.HideSelection = false;
			this.bandsTreeView.ImageIndex = -1;
			this.bandsTreeView.Location = new System.Drawing.Point(0, 0);
			this.bandsTreeView.Manager = null;
			this.bandsTreeView.Name = "bandsTreeView";
			this.bandsTreeView.PathSeparator = ".";
			this.bandsTreeView.SelectedImageIndex = -1;
			this.bandsTreeView.ShowNoneValue = false;
			this.bandsTreeView.ShowSpecialFields = true;
			this.bandsTreeView.Size = new System.Drawing.Size(256, 299);
			this.bandsTreeView.Sorted = true;
			this.bandsTreeView.TabIndex = 0;
			this.bandsTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView_ItemDrag);
			// 
			// dataSourcesTabPage
			// 
			this.dataSourcesTabPage.Controls.Add(this.dataSourcesTreeView);
			this.dataSourcesTabPage.Location = new System.Drawing.Point(4, 25);
			this.dataSourcesTabPage.Name = "dataSourcesTabPage";
			this.dataSourcesTabPage.Size = new System.Drawing.Size(256, 299);
			this.dataSourcesTabPage.TabIndex = 0;
			this.dataSourcesTabPage.Text = "Data Sources";
			// 
			// dataSourcesTreeView
			// 
			this.dataSourcesTreeView.CurrentControl = null;
			this.dataSourcesTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataSourcesTreeView.HideSelection = false;
			this.dataSourcesTreeView.ImageIndex = -1;
			this.dataSourcesTreeView.Location = new System.Drawing.Point(0, 0);
			this.dataSourcesTreeView.Manager = null;
			this.dataSourcesTreeView.Name = "dataSourcesTreeView";
			this.dataSourcesTreeView.PathSeparator = ".";
			this.dataSourcesTreeView.SelectedImageIndex = -1;
			this.dataSourcesTreeView.ShowNoneValue = false;
			this.dataSourcesTreeView.ShowSpecialFields = true;
			this.dataSourcesTreeView.Size = new System.Drawing.Size(256, 299);
			this.dataSourcesTreeView.Sorted = true;
			this.dataSourcesTreeView.TabIndex = 1;
			this.dataSourcesTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView_ItemDrag);
			// 
			// cl
			// 
			this.cl.Control = this;
			this.cl.Section = "DataSourcesControl";
			this.cl.Localize += new System.EventHandler(this.cl_Localize);
			// 
			// DataSourcesControl
			// 
			this.Controls.Add(this.tabControl);
			this.Name = "DataSourcesControl";
			this.Size = new System.Drawing.Size(264, 328);
			this.tabControl.ResumeLayout(false);
			this.bandsTabPage.ResumeLayout(false);
			this.dataSourcesTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public IDataSourceManager Manager
		{
			get
			{
				return manager;
			}
			set
			{
				manager = value;
			}
		}

		/// <summary>
		/// Hidden from the property grid, so Page is set only from code.
		/// </summary>
		[Browsable(false)]
		public Page Page
		{
			get
			{
				return page;
			}
			set
			{
				page = value;
			}
		}

		/// <summary>
		/// The script language is copied only when a page with a document is set, so both trees
		/// otherwise keep their previous language. The band tree is rooted at the given control, or
		/// at the page when the control is null.
		/// </summary>
		public void Build(ReportControl control)
		{
			dataSourcesTreeView.Manager = Manager;
			if (page != null && page.Document != null)
			{
				dataSourcesTreeView.ScriptLanguage = page.Document.ScriptLanguage;
				bandsTreeView.ScriptLanguage = page.Document.ScriptLanguage;
			}

			// The data source tree is rebuilt from the manager alone and does not depend on the
			// control passed to Build.
			dataSourcesTreeView.BuildTree();

			bandsTreeView.Manager = Manager;
			if (control != null)
				bandsTreeView.CurrentControl = control;
			else
				bandsTreeView.CurrentControl = page;
			bandsTreeView.BuildTree();
		}

		private void treeView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			TreeView treeView = sender as TreeView;
			// For a TreeView, ItemDrag's Item is the dragged TreeNode, and the node's Tag holds
			// the drag payload.
			object dragData = (e.Item as TreeNode).Tag;
			// Only nodes tagged with ReportDragData start a drag, and only as a copy; other nodes
			// do nothing.
			if (dragData != null && dragData is ReportDragData)
			{
				// A copy effect hands the ReportDragData object to the drop target and leaves the
				// source tree unchanged.
				treeView.DoDragDrop(dragData, DragDropEffects.Copy);
			}
		}

		private void cl_Localize(object sender, System.EventArgs e)
		{
			// The second argument is the fallback text used when no translation exists.
			bandsTabPage.Text = cl.GetString("Bands", "Bands");
			dataSourcesTabPage.Text = cl.GetString("DataSources", "Data Sources");
		}
	}
}
