/*
 * Go-to-page dialog: the up-down box takes a page from 1 to MaxPage, and PageNumber gives it
 * counted from 0.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace JalveVex.Reporting.View
{
	/// <summary>
	/// Go-to-page dialog. The box shows page numbers from 1 to MaxPage.
	/// </summary>
	internal class PageNumberForm : Form
	{
		private Label label1;
		private Button cancelButton;
		private Button okButton;
		private NumericUpDown pageUpDown;

		private System.ComponentModel.Container components = null;

		public PageNumberForm()
		{
			InitializeComponent();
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
#region public properies
		public int MaxPage
		{
			set
			{
				// A value of 0 or less still leaves a one-page range, matching Minimum 1.
				pageUpDown.Maximum = Math.Max(value, 1);
			}
		}

		/// <summary>
		/// The chosen page, counted from 0.
		/// </summary>
		public int PageNumber
		{
			get
			{
				// Converts to a zero-based index: a box showing 3 gives 2.
				return (int)pageUpDown.Value-1;
			}
		}
#endregion
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.pageUpDown = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.pageUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(12, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Page number";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(96, 40);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Location = new System.Drawing.Point(12, 40);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			// 
			// pageUpDown
			// 
			this.pageUpDown.Location = new System.Drawing.Point(80, 8);
			this.pageUpDown.Minimum = 1;
			this.pageUpDown.Name = "pageUpDown";
			this.pageUpDown.Size = new System.Drawing.Size(88, 20);
			this.pageUpDown.TabIndex = 1;
			this.pageUpDown.Value = 1;
			// 
			// PageNumberForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(178, 67);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pageUpDown,
																		  this.cancelButton,
																		  this.okButton,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PageNumberForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Go to Page";
			((System.ComponentModel.ISupportInitialize)(this.pageUpDown)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
