/*
 * Fixed-size dialog that edits a zoom percentage in a spin box (10 to 1000, step 10, default 100)
 * and exposes it as a scale factor. OK and Cancel close it through their DialogResult values.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace JalveVex.Reporting.View
{
	internal class ZoomForm : Form
	{
		private Label label1;
		private Button cancelButton;
		private Button okButton;
		private NumericUpDown zoomUpDown;

		private System.ComponentModel.Container components = null;

		public ZoomForm()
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
		public float ZoomScale
		{
			get
			{
				// Converts percent to factor, so 150 becomes 1.5; the setter reverses this, and a
				// factor outside 0.1 to 10 makes the spin box throw.
				return (float)zoomUpDown.Value/100;
			}
			set
			{
				zoomUpDown.Value = (decimal)value*100;
			}
		}
#endregion
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.zoomUpDown = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.zoomUpDown)).BeginInit();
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
			this.label1.Text = "Zoom factor";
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
			// zoomUpDown
			// 
			this.zoomUpDown.Increment = new System.Decimal(new int[] {
																		 10,
																		 0,
																		 0,
																		 0});
			this.zoomUpDown.Location = new System.Drawing.Point(80, 8);
			this.zoomUpDown.Maximum = new System.Decimal(new int[] {
																	   1000,
																	   0,
																	   0,
																	   0});
			this.zoomUpDown.Minimum = new System.Decimal(new int[] {
																	   10,
																	   0,
																	   0,
																	   0});
			this.zoomUpDown.Name = "zoomUpDown";
			this.zoomUpDown.Size = new System.Drawing.Size(88, 20);
			this.zoomUpDown.TabIndex = 1;
			this.zoomUpDown.Value = new System.Decimal(new int[] {
																	 100,
																	 0,
																	 0,
																	 0});
			// 
			// ZoomForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(178, 67);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.zoomUpDown,
																		  this.cancelButton,
																		  this.okButton,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ZoomForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Zoom";
			((System.ComponentModel.ISupportInitialize)(this.zoomUpDown)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
