/*
 * Hosts a DataSourceTreeView above a strip with OK and Cancel buttons. OK, Enter or a double click
 * on a node close the form with OK; Cancel or Escape close it with Cancel.
 */
using System;
using System.Windows.Forms;

namespace JalveVex.Reporting.DOM.Design
{
	/// <summary>
	/// Drop-down picker over a DataSourceTreeView; the caller places and sizes it, builds the tree
	/// and reads DataSourceTreeView.CurrentPath back after OK (a double click also accepts).
	/// </summary>
	internal class DataFieldTreeViewForm : Form
	{
		private DataSourceTreeView dataSourceTreeView;
		private Panel panel1;
		private Button okButton;
		private Button cancelButton;

		public DataFieldTreeViewForm()
		{
			InitializeComponent();
		}

		public DataSourceTreeView DataSourceTreeView
		{
			get { return dataSourceTreeView; }
		}

		private void InitializeComponent()
		{
			this.dataSourceTreeView = new JalveVex.Reporting.DOM.Design.DataSourceTreeView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataSourceTreeView
			// 
			this.dataSourceTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataSourceTreeView.HideSelection = false;
			this.dataSourceTreeView.Name = "dataSourceTreeView";
			this.dataSourceTreeView.TabIndex = 0;
			this.dataSourceTreeView.DoubleClick += new System.EventHandler(this.dataSourceTreeView_DoubleClick);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.okButton);
			this.panel1.Controls.Add(this.cancelButton);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Size = new System.Drawing.Size(200, 32);
			this.panel1.Name = "panel1";
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(56, 4);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(68, 24);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(128, 4);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(68, 24);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			// 
			// DataFieldTreeViewForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(200, 240);
			this.Controls.Add(this.dataSourceTreeView);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "DataFieldTreeViewForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Data Source";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void dataSourceTreeView_DoubleClick(object sender, EventArgs e)
		{
			// A double click with nothing selected leaves the form open.
			if (dataSourceTreeView.SelectedNode != null)
			{
				DialogResult = DialogResult.OK;
			}
		}
	}
}
