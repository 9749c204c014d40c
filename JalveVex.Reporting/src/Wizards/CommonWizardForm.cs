/*
 * A fixed-size dialog around the common wizard page, which is bound to the given wizard. OK copies
 * the page into the wizard before closing; Cancel closes without that copy.
 */
using System;
using System.Windows.Forms;
using JalveVex.Reporting.Designer;

namespace JalveVex.Reporting.Wizards
{
	/// <summary>
	/// One-page wizard dialog: the common page (title, paper, page numbers, style sheet, script
	/// language). OK copies the page into the wizard.
	/// </summary>
	internal class CommonWizardForm : Form
	{
		private CommonWizardControl commonWizardControl;
		private Panel buttonPanel;
		private Button okButton;
		private Button cancelButton;

		public CommonWizardForm(CommonWizard wizard, IReportDesignerService rds)
		{
			InitializeComponent();
			commonWizardControl.Wizard = wizard;
		}

		private void InitializeComponent()
		{
			this.commonWizardControl = new JalveVex.Reporting.Wizards.CommonWizardControl();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// commonWizardControl
			// 
			this.commonWizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.commonWizardControl.Name = "commonWizardControl";
			this.commonWizardControl.TabIndex = 0;
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.okButton);
			this.buttonPanel.Controls.Add(this.cancelButton);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.Size = new System.Drawing.Size(556, 36);
			this.buttonPanel.Name = "buttonPanel";
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.Location = new System.Drawing.Point(396, 6);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(476, 6);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			// 
			// CommonWizardForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(556, 248);
			this.Controls.Add(this.commonWizardControl);
			this.Controls.Add(this.buttonPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CommonWizardForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Report Wizard";
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			commonWizardControl.UpdateWizard();
			// okButton has no DialogResult of its own, so this assignment is what closes the form,
			// and it comes only after UpdateWizard has run.
			DialogResult = DialogResult.OK;
		}
	}
}
