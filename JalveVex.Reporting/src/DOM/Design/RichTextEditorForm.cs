/*
 * Lays out a dialog with a rich text box filling the window above a bottom panel of OK and Cancel
 * buttons that set the dialog result.
 */
using System;
using System.Windows.Forms;

namespace JalveVex.Reporting.DOM.Design
{
	/// <summary>
	/// Dialog that edits RTF text; the caller reads textBox.Rtf back after OK.
	/// </summary>
	internal class RichTextEditorForm : Form
	{
		public RichTextBox textBox;
		private Panel panel1;
		private Button okButton;
		private Button cancelButton;

		public RichTextEditorForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.textBox = new System.Windows.Forms.RichTextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox.Name = "textBox";
			this.textBox.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.okButton);
			this.panel1.Controls.Add(this.cancelButton);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Height = 36;
			this.panel1.Name = "panel1";
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(336, 6);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(416, 6);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			// 
			// RichTextEditorForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(496, 320);
			this.Controls.Add(this.textBox);
			this.Controls.Add(this.panel1);
			this.Name = "RichTextEditorForm";
			this.Text = "Rich Text Editor";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
