/*
 * Fixed-size dialog that wraps a FormatEditorControl with OK and Cancel buttons for editing a
 * TextFormat. The caller passes the starting format through the constructor or the TextFormat
 * property, shows the dialog, and then reads TextFormat back. A format whose style is PlainText
 * comes back as null.
 */
using System.Drawing ;
using System.ComponentModel ;
using System.Windows.Forms ;

namespace JalveVex.Basics.Text.Design
{
	internal class FormatForm : System.Windows.Forms.Form
	{
		private JalveVex.Basics.Text.Design.FormatEditorControl formatEditorControl1;
		private System.Windows.Forms.Button okbutton;
		private System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Требуется переменная конструктора.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FormatForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public TextFormat TextFormat
		{
			get
			{
				// A PlainText style is treated as no formatting, so the getter returns null
				// instead of the editor's object.
				if ( this.formatEditorControl1.TextFormat.FormatStyle == FormatStyle.PlainText )
					return null ;
				else
					return this.formatEditorControl1.TextFormat ;
			}
			set
			{
				this.formatEditorControl1.TextFormat = value ;
			}
		}

		/// <summary>
		/// Chains to the parameterless constructor so the editor control exists before the format
		/// is assigned to it.
		/// </summary>
		public FormatForm ( TextFormat textFormat ) : this ()
		{
			this.TextFormat = textFormat ;
		}


		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Обязательный метод для поддержки конструктора - не изменяйте содержимое
		/// данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.formatEditorControl1 = new JalveVex.Basics.Text.Design.FormatEditorControl();
			this.okbutton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// formatEditorControl1
			// 
			this.formatEditorControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.formatEditorControl1.Name = "formatEditorControl1";
			this.formatEditorControl1.Size = new System.Drawing.Size(346, 218);
			this.formatEditorControl1.TabIndex = 0;
			// 
			// okbutton
			// 
			this.okbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okbutton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okbutton.Location = new System.Drawing.Point(88, 224);
			this.okbutton.Name = "okbutton";
			this.okbutton.TabIndex = 1;
			this.okbutton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(184, 224);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			// 
			// FormatForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(346, 255);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cancelButton,
																		  this.okbutton,
																		  this.formatEditorControl1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormatForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Format";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
