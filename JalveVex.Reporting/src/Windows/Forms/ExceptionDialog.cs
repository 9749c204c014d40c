/*
 * A modal error dialog shows an exception's message chain and returns whether the user chose to
 * abort, ignore or ignore all. ShowException stores the exception and owner, fills the text box,
 * then runs ShowInternal on the owner's thread through Invoke. Each button handler sets
 * dialogResult and closes the form, and ShowException returns that field afterwards. The more-info
 * button walks the same exception chain and adds each type name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using JalveVex.Reporting.Rendering;
namespace JalveVex.Reporting.Windows.Forms
{
	internal class ExceptionDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// ShowException must set ownerForm first, because it is passed as the modal owner here.
		/// </summary>
		public void ShowInternal()
		{ this.ShowDialog( ownerForm ); }
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox messageTextBox;
		private System.Windows.Forms.Button abortButton;
		private System.Windows.Forms.Button ignoreButton;
		Exception exception;
		Form ownerForm;
		private System.Windows.Forms.Button ignoreAllButton;
		private System.Windows.Forms.Button moreInfoButton;
		/// <summary>
		/// Ignore is the fallback result, matching the Escape key, which triggers ignoreButton as
		/// the CancelButton.
		/// </summary>
		private ExceptionQueryResult dialogResult = ExceptionQueryResult.Ignore;
		JalveVex.Basics.Localization.ControlLocalizer cl;

		public ExceptionDialog()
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
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.messageTextBox = new System.Windows.Forms.TextBox();
			this.abortButton = new System.Windows.Forms.Button();
			this.ignoreButton = new System.Windows.Forms.Button();
			this.ignoreAllButton = new System.Windows.Forms.Button();
			this.moreInfoButton = new System.Windows.Forms.Button();
			this.cl = new JalveVex.Basics.Localization.ControlLocalizer(this.components);
			this.SuspendLayout();
			this.messageTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom);
			this.messageTextBox.Location = new System.Drawing.Point( 8, 8 );
			this.messageTextBox.Multiline = true;
			this.messageTextBox.Name = "messageTextBox";
			this.messageTextBox.ReadOnly = true;
			this.messageTextBox.Size = new System.Drawing.Size( 424, 152 );
			this.messageTextBox.TabIndex = 0;
			this.messageTextBox.Text = "messageTextBox";
			this.abortButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.abortButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.abortButton.Location = new System.Drawing.Point( 8, 168 );
			this.abortButton.Name = "abortButton";
			this.abortButton.TabIndex = 1;
			this.abortButton.Text = "&Abort";
			this.abortButton.Click += new System.EventHandler(this.abortButton_Click);
			this.ignoreButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.ignoreButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ignoreButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ignoreButton.Location = new System.Drawing.Point( 96, 168 );
			this.ignoreButton.Name = "ignoreButton";
			this.ignoreButton.TabIndex = 2;
			this.ignoreButton.Text = "&Ignore";
			this.ignoreButton.Click += new System.EventHandler(this.ignoreButton_Click);
			this.ignoreAllButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.ignoreAllButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ignoreAllButton.Location = new System.Drawing.Point( 184, 168 );
			this.ignoreAllButton.Name = "ignoreAllButton";
			this.ignoreAllButton.TabIndex = 3;
			this.ignoreAllButton.Text = "I&gnore All";
			this.ignoreAllButton.Click += new System.EventHandler(this.ignoreAllButton_Click);
			this.moreInfoButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.moreInfoButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.moreInfoButton.Location = new System.Drawing.Point( 272, 168);
			this.moreInfoButton.Name = "moreInfoButton";
			this.moreInfoButton.Size = new System.Drawing.Size(75, 24);
			this.moreInfoButton.TabIndex = 4;
			this.moreInfoButton.Text = "&More info";
			this.moreInfoButton.Click += new System.EventHandler(this.moreInfoButton_Click);
			// 
			// cl
			// 
			this.cl.Control = this;
			this.cl.Section = "ExceptionDialog";
			this.cl.NeedMirror = true;
			this.AcceptButton = this.abortButton;
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.CancelButton = this.ignoreButton;
			this.ClientSize = new System.Drawing.Size( 440, 198 );
			this.Controls.Add(this.moreInfoButton);	
			this.Controls.Add(this.ignoreAllButton);
			this.Controls.Add(this.ignoreButton);
			this.Controls.Add(this.abortButton);
			this.Controls.Add(this.messageTextBox);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost= true;
			this.Name = "ExceptionDialog";
			this.Text = "Error";
			this.ResumeLayout( false );
		}
		#endregion
		/// <summary>
		/// Inner exceptions are added by recursion, so each nested level gets its own block
		/// prefixed with "Inner ".
		/// </summary>
		private string GetExceptionInfo(Exception e)
		{
			string info = "Exception of type " + e.GetType().FullName + "was occured.\r\n" +
				"Message:\r\n" + e.Message + "\r\n";
			if (e.InnerException != null)
				info += "Inner " + GetExceptionInfo(e.InnerException);
			return info;
		}
		
		/// <summary>
		/// Gives one message per line, outermost first; for an outer "A" wrapping an inner "B", the
		/// result is "A\r\nB\r\n".
		/// </summary>
		private string GetExceptionText(Exception e)
		{
			string text = e.Message + "\r\n";
			if (e.InnerException != null)
				text += GetExceptionText(e.InnerException);
			return text;
		}


		/// <summary>
		/// The owner must not be null, because it is called directly for Invoke.
		/// </summary>
		public ExceptionQueryResult ShowException(Exception e, Form owner)
		{
			exception = e;
			ownerForm = owner;
			// This resets the result for each call on a reused dialog. Closing by Escape or the
			// title bar leaves it as Ignore.
			dialogResult = ExceptionQueryResult.Ignore;
			messageTextBox.Text = GetExceptionText(e);
			// Invoke runs ShowInternal on the owner's UI thread and blocks until the modal dialog
			// closes, so dialogResult already holds the button choice when it is returned below.
			owner.Invoke(new MethodInvoker(this.ShowInternal));

			return dialogResult;
		}

		private void abortButton_Click(object sender, System.EventArgs e)
		{
			dialogResult = ExceptionQueryResult.Abort;
			this.Close();
		}

		/// <summary>
		/// The Cancel DialogResult on this button would close the modal form by itself, but the
		/// handler still sets the result explicitly.
		/// </summary>
		private void ignoreButton_Click(object sender, System.EventArgs e)
		{
			dialogResult = ExceptionQueryResult.Ignore;
			this.Close();
		}

		private void ignoreAllButton_Click(object sender, System.EventArgs e)
		{
			dialogResult = ExceptionQueryResult.IgnoreAll;
			this.Close();
		}

		private void moreInfoButton_Click(object sender, System.EventArgs e)
		{
			// This reads the exception stored by the most recent ShowException call.
			MessageBox.Show(GetExceptionInfo(exception), "Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
