/*
 * A resizable two-page dialog: the common page of a wizard, then the data page for its first data
 * section. Both page controls fill the same area, and ShowPage switches which one is visible and
 * which of Back and Next is enabled. Finish stays enabled on both pages and copies both pages into
 * the wizard; Cancel closes without copying.
 */
using System;
using System.Windows.Forms;
using JalveVex.Reporting.Designer;

namespace JalveVex.Reporting.Wizards
{
	/// <summary>
	/// Two-page wizard dialog: the common page, then the data page of the wizard's first data
	/// section (data source, fields, groups, aggregates, layout). Finish copies both pages into
	/// the wizard.
	/// </summary>
	internal class StandardWizardForm : Form
	{
		private CommonWizardControl commonWizardControl;
		private DataWizardControl dataWizardControl;
		private Panel buttonPanel;
		private Button backButton;
		private Button nextButton;
		private Button finishButton;
		private Button cancelButton;

		public StandardWizardForm(StandardWizard wizard, IReportDesignerService rds)
		{
			InitializeComponent();
			// Makes sure DataSections[0] exists for the data page below; the empty section is
			// added to the wizard before the dialog is shown, so it stays even if the user
			// cancels.
			if (wizard.DataSections.Count == 0)
			{
				wizard.DataSections.Add(new DataWizardInfo());
			}
			commonWizardControl.Wizard = wizard;
			dataWizardControl.ScriptLanguage = wizard.ScriptLanguage;
			dataWizardControl.Rds = rds;
			dataWizardControl.Section = wizard.DataSections[0];
			ShowPage(0);
		}

		private void InitializeComponent()
		{
			this.commonWizardControl = new JalveVex.Reporting.Wizards.CommonWizardControl();
			this.dataWizardControl = new JalveVex.Reporting.Wizards.DataWizardControl();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.backButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.finishButton = new System.Windows.Forms.Button();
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
			// dataWizardControl
			// 
			this.dataWizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataWizardControl.Name = "dataWizardControl";
			this.dataWizardControl.TabIndex = 1;
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.backButton);
			this.buttonPanel.Controls.Add(this.nextButton);
			this.buttonPanel.Controls.Add(this.finishButton);
			this.buttonPanel.Controls.Add(this.cancelButton);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.Size = new System.Drawing.Size(556, 36);
			this.buttonPanel.Name = "buttonPanel";
			// 
			// backButton
			// 
			this.backButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.backButton.Location = new System.Drawing.Point(236, 6);
			this.backButton.Name = "backButton";
			this.backButton.TabIndex = 2;
			this.backButton.Text = "< Back";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// nextButton
			// 
			this.nextButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.nextButton.Location = new System.Drawing.Point(316, 6);
			this.nextButton.Name = "nextButton";
			this.nextButton.TabIndex = 3;
			this.nextButton.Text = "Next >";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// finishButton
			// 
			this.finishButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.finishButton.Location = new System.Drawing.Point(396, 6);
			this.finishButton.Name = "finishButton";
			this.finishButton.TabIndex = 4;
			this.finishButton.Text = "Finish";
			this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(476, 6);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "Cancel";
			// 
			// StandardWizardForm
			// 
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(556, 500);
			this.Controls.Add(this.commonWizardControl);
			this.Controls.Add(this.dataWizardControl);
			this.Controls.Add(this.buttonPanel);
			this.MinimizeBox = false;
			this.Name = "StandardWizardForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Standard Report Wizard";
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Page 0 is the common page, page 1 the data page.
		/// </summary>
		private void ShowPage(int page)
		{
			commonWizardControl.Visible = page == 0;
			dataWizardControl.Visible = page == 1;
			backButton.Enabled = page == 1;
			nextButton.Enabled = page == 0;
		}

		private void backButton_Click(object sender, EventArgs e)
		{
			ShowPage(0);
		}

		/// <summary>
		/// The data page lists the fields in the script language chosen on the common page.
		/// </summary>
		private void nextButton_Click(object sender, EventArgs e)
		{
			dataWizardControl.ScriptLanguage = commonWizardControl.Wizard.ScriptLanguage;
			ShowPage(1);
		}

		private void finishButton_Click(object sender, EventArgs e)
		{
			// Both controls are written even if the data page was never opened, so Finish on page
			// 0 saves the data page's initial state.
			commonWizardControl.UpdateWizard();
			dataWizardControl.UpdateWizard();
			DialogResult = DialogResult.OK;
		}
	}
}
