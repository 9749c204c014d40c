#region

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace JalveVex.Reporting.Components.Internal
{
	/// <summary>
	/// Progress window of a running render: the current step, a detail line and a cancel button.
	/// The report generator fills the labels and handles the button; the button does not close the
	/// window, the generator closes it when the render ends.
	/// </summary>
	internal class RenderProgressForm : Form
	{
		/// <summary>
		/// Internal so that the report generator can show progress and listen for cancel.
		/// </summary>
		internal System.Windows.Forms.Button cancelButton;
		internal System.Windows.Forms.Label progressLabel;
		internal System.Windows.Forms.Label subProgressLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RenderProgressForm()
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
			this.progressLabel = new System.Windows.Forms.Label();
			this.subProgressLabel = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// progressLabel
			// 
			this.progressLabel.Location = new System.Drawing.Point(12, 12);
			this.progressLabel.Name = "progressLabel";
			this.progressLabel.Size = new System.Drawing.Size(296, 16);
			this.progressLabel.TabIndex = 0;
			// 
			// subProgressLabel
			// 
			this.subProgressLabel.Location = new System.Drawing.Point(12, 34);
			this.subProgressLabel.Name = "subProgressLabel";
			this.subProgressLabel.Size = new System.Drawing.Size(296, 16);
			this.subProgressLabel.TabIndex = 1;
			// 
			// cancelButton
			// 
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(122, 60);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			// 
			// RenderProgressForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(320, 94);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cancelButton,
																		  this.subProgressLabel,
																		  this.progressLabel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RenderProgressForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Rendering report";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
