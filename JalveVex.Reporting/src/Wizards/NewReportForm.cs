/*
 * A dialog for choosing which wizard starts a new report. The constructor registers the wizard
 * types, lists their names in WizardBase.WizardTypes order and selects the first row.
 */
using System;
using System.Windows.Forms;

namespace JalveVex.Reporting.Wizards
{
	/// <summary>
	/// Lists the registered wizard types by their wizard names; after OK, WizardType is the one
	/// picked (a double click also accepts).
	/// </summary>
	internal class NewReportForm : Form
	{
		private ListBox wizardListBox;
		private Panel buttonPanel;
		private Button okButton;
		private Button cancelButton;

		public NewReportForm()
		{
			InitializeComponent();
			WizardBase.Register();
			foreach (Type type in WizardBase.WizardTypes)
			{
				wizardListBox.Items.Add(WizardNameAttribute.GetWizardName(type));
			}
			if (wizardListBox.Items.Count > 0)
			{
				wizardListBox.SelectedIndex = 0;
			}
		}

		public Type WizardType
		{
			// Relies on the list rows matching WizardTypes one to one by index; with no selection
			// or an empty list, SelectedIndex is -1 and this gives null.
			get { return wizardListBox.SelectedIndex == -1 ? null : (Type)WizardBase.WizardTypes[wizardListBox.SelectedIndex]; }
		}

		private void InitializeComponent()
		{
			this.wizardListBox = new System.Windows.Forms.ListBox();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizardListBox
			// 
			this.wizardListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizardListBox.Name = "wizardListBox";
			this.wizardListBox.TabIndex = 0;
			this.wizardListBox.DoubleClick += new System.EventHandler(this.wizardListBox_DoubleClick);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.okButton);
			this.buttonPanel.Controls.Add(this.cancelButton);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.Size = new System.Drawing.Size(280, 36);
			this.buttonPanel.Name = "buttonPanel";
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(120, 6);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(200, 6);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			// 
			// NewReportForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(280, 160);
			this.Controls.Add(this.wizardListBox);
			this.Controls.Add(this.buttonPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewReportForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Report";
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void wizardListBox_DoubleClick(object sender, EventArgs e)
		{
			// A double click with no selected row is ignored.
			if (wizardListBox.SelectedIndex != -1)
			{
				DialogResult = DialogResult.OK;
			}
		}
	}
}
