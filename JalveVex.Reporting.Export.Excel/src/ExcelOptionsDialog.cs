/*
 * Shows a modal form for editing an ExcelExportFilter's page range, accuracy and export mode. The
 * constructor copies the filter's values into the controls. The Closing handler writes them back
 * to the same filter object only when the form closes with OK. Accuracy is parsed before anything
 * is assigned, so text that fails to parse leaves the filter unchanged, shows an error and keeps
 * the form open.
 */
namespace JalveVex.Reporting.Export.Excel
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using JalveVex.Basics.Localization;

	/// <summary>
	/// This dialog is designed to select option in acording to options, which was described
	/// in Filter constructor
	/// </summary>
	internal class ExcelOptionsDialog : System.Windows.Forms.Form
	{
		private PageRangeControl pageRangeControl;
		private System.Windows.Forms.Label acuracyLabel;
		private System.Windows.Forms.TextBox accuracyTextBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.GroupBox exportModeGroupBox;
		private System.Windows.Forms.RadioButton documentOnSheetRadioButton;
		private System.Windows.Forms.RadioButton pagePerSheetRadioButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private JalveVex.Basics.Localization.ControlLocalizer cl;
		private ExcelExportFilter filter = null;
		/// <summary>
		/// Constructor
		/// </summary>
		public ExcelOptionsDialog(ExcelExportFilter filter)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The control fields are only created by InitializeComponent, so these assignments
			// must come after it. The filter reference is kept so the Closing handler can write
			// back to it.
			this.filter = filter;
			this.pageRangeControl.PageRange = filter.PagesRange;
			this.accuracyTextBox.Text = filter.Accuracy.ToString();
			// If ExportMode holds neither value, both buttons end up unchecked, replacing the
			// designer default.
			this.documentOnSheetRadioButton.Checked = filter.ExportMode == ExportMode.DocumentOnSheet;
			this.pagePerSheetRadioButton.Checked = filter.ExportMode == ExportMode.PagePerSheet;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposing the designer container also releases the components registered in it
			// during InitializeComponent.
			if(disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pageRangeControl = new PageRangeControl();
			this.acuracyLabel = new System.Windows.Forms.Label();
			this.accuracyTextBox = new System.Windows.Forms.TextBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.exportModeGroupBox = new System.Windows.Forms.GroupBox();
			this.pagePerSheetRadioButton = new System.Windows.Forms.RadioButton();
			this.documentOnSheetRadioButton = new System.Windows.Forms.RadioButton();
			this.cl = new JalveVex.Basics.Localization.ControlLocalizer(this.components);
			this.exportModeGroupBox.SuspendLayout();
			this.SuspendLayout();
			//
			// pageRangeControl
			//
			this.pageRangeControl.Location = new System.Drawing.Point(4, 0);
			this.pageRangeControl.Name = "pageRangeControl";
			this.pageRangeControl.Size = new System.Drawing.Size(248, 128);
			this.pageRangeControl.TabIndex = 0;
			//
			// acuracyLabel
			//
			this.acuracyLabel.AutoSize = true;
			this.acuracyLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.acuracyLabel.Location = new System.Drawing.Point(260, 80);
			this.acuracyLabel.Name = "acuracyLabel";
			this.acuracyLabel.Size = new System.Drawing.Size(51, 16);
			this.acuracyLabel.TabIndex = 2;
			this.acuracyLabel.Text = "Accuracy";
			//
			// accuracyTextBox
			//
			this.accuracyTextBox.Location = new System.Drawing.Point(320, 76);
			this.accuracyTextBox.Name = "accuracyTextBox";
			this.accuracyTextBox.Size = new System.Drawing.Size(96, 20);
			this.accuracyTextBox.TabIndex = 3;
			this.accuracyTextBox.Text = "10";
			//
			// cancelButton
			//
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cancelButton.Location = new System.Drawing.Point(96, 132);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = "Cancel";
			//
			// okButton
			//
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.okButton.Location = new System.Drawing.Point(4, 132);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 6;
			this.okButton.Text = "Ok";
			//
			// exportModeGroupBox
			//
			this.exportModeGroupBox.Controls.Add(this.pagePerSheetRadioButton);
			this.exportModeGroupBox.Controls.Add(this.documentOnSheetRadioButton);
			this.exportModeGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.exportModeGroupBox.Location = new System.Drawing.Point(256, 0);
			this.exportModeGroupBox.Name = "exportModeGroupBox";
			this.exportModeGroupBox.Size = new System.Drawing.Size(164, 72);
			this.exportModeGroupBox.TabIndex = 1;
			this.exportModeGroupBox.TabStop = false;
			this.exportModeGroupBox.Text = "Export mode";
			//
			// pagePerSheetRadioButton
			//
			this.pagePerSheetRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.pagePerSheetRadioButton.Location = new System.Drawing.Point(4, 44);
			this.pagePerSheetRadioButton.Name = "pagePerSheetRadioButton";
			this.pagePerSheetRadioButton.Size = new System.Drawing.Size(152, 24);
			this.pagePerSheetRadioButton.TabIndex = 1;
			this.pagePerSheetRadioButton.Text = "Page per sheet";
			//
			// documentOnSheetRadioButton
			//
			this.documentOnSheetRadioButton.Checked = true;
			this.documentOnSheetRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.documentOnSheetRadioButton.Location = new System.Drawing.Point(4, 20);
			this.documentOnSheetRadioButton.Name = "documentOnSheetRadioButton";
			this.documentOnSheetRadioButton.Size = new System.Drawing.Size(152, 24);
			this.documentOnSheetRadioButton.TabIndex = 0;
			this.documentOnSheetRadioButton.TabStop = true;
			this.documentOnSheetRadioButton.Text = "Document on sheet";
			//
			// cl
			//
			this.cl.Control = this;
			this.cl.Section = "ExcelOptionsDialog";
			//
			// ExcelOptionsDialog
			//
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(426, 159);
			this.Controls.Add(this.exportModeGroupBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.accuracyTextBox);
			this.Controls.Add(this.acuracyLabel);
			this.Controls.Add(this.pageRangeControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExcelOptionsDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Excel Options Dialog";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ExcelOptionsDialog_Closing);
			this.exportModeGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Validation runs only when closing with OK; Cancel or the close box skips it and leaves
		/// the filter untouched.
		/// </summary>
		private void ExcelOptionsDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Both the OK button and the Enter key, through AcceptButton, close the form with
			// DialogResult.OK. Escape, through CancelButton, closes it with Cancel.
			if (this.DialogResult == DialogResult.OK)
			{
				try
				{
					// Parses with the current culture, matching the ToString in the constructor;
					// empty or malformed text throws before the filter is written.
					float accuracy = Single.Parse(this.accuracyTextBox.Text);
					// These writes run only after the parse has succeeded. For example, text "abc"
					// throws on the line above and skips every assignment.
					this.filter.PagesRange = this.pageRangeControl.PageRange;
					this.filter.Accuracy = accuracy;
					// Any state other than documentOnSheet checked maps to PagePerSheet.
					this.filter.ExportMode = this.documentOnSheetRadioButton.Checked ? ExportMode.DocumentOnSheet : ExportMode.PagePerSheet;
				}
				catch
				{
					MessageBox.Show(LocalizationManager.GetString("DefaultOptionDialog", "InvalidInputFormat", "Invalid format input"), "Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Cancelling the close keeps the dialog open so the input can be corrected.
					e.Cancel = true;
				}
			}
		}
	}	
}
