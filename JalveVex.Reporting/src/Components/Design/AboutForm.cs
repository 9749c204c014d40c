#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace JalveVex.Reporting.Components.Design
{
	/// <summary>
	/// About box: product name, assembly version, the edition that Register reports (a trial
	/// asks to register) and the copyright.
	/// </summary>
	public class AboutForm : Form
	{
		System.Windows.Forms.Label productLabel;
		System.Windows.Forms.Label versionLabel;
		System.Windows.Forms.Label editionLabel;
		System.Windows.Forms.Label copyrightLabel;
		System.Windows.Forms.Button okButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AboutForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			versionLabel.Text = "Version " + typeof(AboutForm).Assembly.GetName().Version.ToString();
			editionLabel.Text = Register.VersionDescription;
			copyrightLabel.Text = Copyright;
		}

		public static string Copyright
		{
			get
			{
				return "JalveVex Reporting. Copyright (C) alvaTix.Net";
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only on an explicit Dispose, not from the finalizer.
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
			this.productLabel = new System.Windows.Forms.Label();
			this.versionLabel = new System.Windows.Forms.Label();
			this.editionLabel = new System.Windows.Forms.Label();
			this.copyrightLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// productLabel
			// 
			this.productLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.productLabel.Location = new System.Drawing.Point(12, 12);
			this.productLabel.Name = "productLabel";
			this.productLabel.Size = new System.Drawing.Size(316, 24);
			this.productLabel.TabIndex = 0;
			this.productLabel.Text = "Report Sharp-Shooter";
			// 
			// versionLabel
			// 
			this.versionLabel.Location = new System.Drawing.Point(12, 44);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new System.Drawing.Size(316, 16);
			this.versionLabel.TabIndex = 1;
			// 
			// editionLabel
			// 
			this.editionLabel.ForeColor = System.Drawing.Color.Red;
			this.editionLabel.Location = new System.Drawing.Point(12, 64);
			this.editionLabel.Name = "editionLabel";
			this.editionLabel.Size = new System.Drawing.Size(316, 16);
			this.editionLabel.TabIndex = 2;
			// 
			// copyrightLabel
			// 
			this.copyrightLabel.Location = new System.Drawing.Point(12, 88);
			this.copyrightLabel.Name = "copyrightLabel";
			this.copyrightLabel.Size = new System.Drawing.Size(316, 16);
			this.copyrightLabel.TabIndex = 3;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Location = new System.Drawing.Point(132, 116);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			// 
			// AboutForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(340, 150);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.okButton,
																		  this.copyrightLabel,
																		  this.editionLabel,
																		  this.versionLabel,
																		  this.productLabel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About Report Sharp-Shooter";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
