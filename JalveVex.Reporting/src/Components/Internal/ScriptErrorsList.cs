/*
 * Shows script errors in a dialog: the report generator fills the internal list box with one line
 * per compiler error and shows the form modally. The OK button is also the cancel button, so
 * Escape closes the dialog. The form stays on top and opens centred on the screen.
 */
#region

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

#endregion

namespace JalveVex.Reporting.Components.Internal
{
	internal class ScriptErrorsList : Form
	{
		internal  System.Windows.Forms.ListBox errorListBox;
		System.Windows.Forms.Button okButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ScriptErrorsList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
    
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(ScriptErrorsList));
			this.errorListBox = new System.Windows.Forms.ListBox();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// errorListBox
			// 
			this.errorListBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)
				;
			this.errorListBox.IntegralHeight = false;
			this.errorListBox.Location = new System.Drawing.Point(4, 4);
			this.errorListBox.Name = "errorListBox";
			this.errorListBox.Size = new System.Drawing.Size(618, 275);
			this.errorListBox.TabIndex = 0;
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Location = new System.Drawing.Point(275, 284);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			// 
			// ScriptErrorsList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(624, 310);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																	this.okButton,
																																	this.errorListBox});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScriptErrorsList";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Script Errors List";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
