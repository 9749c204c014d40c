/*
 * Collects the search text, the match-case option and the direction, and passes them to
 * subscribers as a FindTextArgument wrapped in FindEventArgs. The Find and Find Next buttons both
 * go through FindText and differ only in the search scope. The private find delegate is the shared
 * state: both the constructor and the Find event add to it, and FindText invokes it. Enter clicks
 * Find Next, and Escape clicks Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace JalveVex.Reporting.View
{
	/// <summary>
	/// Find dialog. Closing only hides it, so one instance keeps its typed-text history across
	/// uses.
	/// </summary>
	class FindForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label textLabel;
		private System.Windows.Forms.GroupBox optionsGroupBox;
		private System.Windows.Forms.GroupBox directionGroupBox;
		private System.Windows.Forms.RadioButton downRadioButton;
		private System.Windows.Forms.RadioButton upRadioButton;
		private System.Windows.Forms.CheckBox matchCaseCheckBox;
		private System.Windows.Forms.ComboBox findTextComboBox;
		private System.Windows.Forms.Button findButton;
		private System.Windows.Forms.Button findNextButton;
		private System.Windows.Forms.Button cancelButton;
	
		/// <summary>
		/// Backing delegate for the Find event. Handlers added by the constructor and by later
		/// subscribers all end up here and run in the order they were added.
		/// </summary>
		private FindEventHandler find;
		private System.ComponentModel.Container components = null;
		
		public FindForm()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Pre-fills the text, case option and direction from an earlier search, and subscribes the
		/// given handler.
		/// </summary>
		public FindForm (FindTextArgument args, FindEventHandler find) : this ()
		{
			// Adding to the delegate directly has the same effect as subscribing through Find.
			this.find += find;
			this.matchCaseCheckBox.Checked = args.Options.MatchCase;
			this.findTextComboBox.Text = args.FindText;
			// Every direction other than Down checks Up.
			if (args.FindDirection == FindDirection.Down)
			{
				downRadioButton.Checked = true;
			}
			else
			{
				upRadioButton.Checked = true;
			}
			// Moves focus to the text box so the user can type at once.
			this.findTextComboBox.Select ();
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

		public event FindEventHandler Find
		{
			add
			{
				find += value;
			}
			remove
			{
				find -= value;
			}
		}
		/// <summary>
		/// Does nothing when no handler is attached. findNext true searches from the current
		/// position, false from the beginning.
		/// </summary>
		public void FindText (bool findNext)
		{
			// With no subscriber, the text is not added to the history either.
			if (this.find != null)
			{
				// The current text, even an empty one, is added to the drop-down history once.
				if (this.findTextComboBox.Items.IndexOf (this.findTextComboBox.Text) == -1)
				{
					this.findTextComboBox.Items.Add (this.findTextComboBox.Text);
				}
				FindTextArgument arg = new FindTextArgument ();
				arg.FindText = this.findTextComboBox.Text;
				if (this.downRadioButton.Checked)
				{
					arg.FindDirection = FindDirection.Down;
				}
				else
				{
					arg.FindDirection = FindDirection.Up;
				}
				if (findNext)
				{
					arg.FindScope = FindScope.FromCurrent;
				}
				else
				{
					arg.FindScope = FindScope.FromBegin;
				}
				arg.Options.MatchCase = matchCaseCheckBox.Checked;
				// Handlers get the form as sender and a snapshot of the controls at the moment of
				// the click.
				this.find (this, new FindEventArgs(arg));
			}
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textLabel = new System.Windows.Forms.Label();
			this.optionsGroupBox = new System.Windows.Forms.GroupBox();
			this.matchCaseCheckBox = new System.Windows.Forms.CheckBox();
			this.directionGroupBox = new System.Windows.Forms.GroupBox();
			this.upRadioButton = new System.Windows.Forms.RadioButton();
			this.downRadioButton = new System.Windows.Forms.RadioButton();
			this.findTextComboBox = new System.Windows.Forms.ComboBox();
			this.findButton = new System.Windows.Forms.Button();
			this.findNextButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.optionsGroupBox.SuspendLayout();
			this.directionGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// textLabel
			// 
			this.textLabel.AutoSize = true;
			this.textLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.textLabel.Location = new System.Drawing.Point(8, 12);
			this.textLabel.Name = "textLabel";
			this.textLabel.Size = new System.Drawing.Size(29, 13);
			this.textLabel.TabIndex = 100;
			this.textLabel.Text = "Text:";
			this.textLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// optionsGroupBox
			// 
			this.optionsGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.matchCaseCheckBox});
			this.optionsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.optionsGroupBox.Location = new System.Drawing.Point(8, 40);
			this.optionsGroupBox.Name = "optionsGroupBox";
			this.optionsGroupBox.Size = new System.Drawing.Size(176, 72);
			this.optionsGroupBox.TabIndex = 1;
			this.optionsGroupBox.TabStop = false;
			this.optionsGroupBox.Text = "Options";
			// 
			// matchCaseCheckBox
			// 
			this.matchCaseCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.matchCaseCheckBox.Location = new System.Drawing.Point(8, 16);
			this.matchCaseCheckBox.Name = "matchCaseCheckBox";
			this.matchCaseCheckBox.Size = new System.Drawing.Size(88, 24);
			this.matchCaseCheckBox.TabIndex = 0;
			this.matchCaseCheckBox.Text = "Match case";
			// 
			// directionGroupBox
			// 
			this.directionGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.upRadioButton,
																							 this.downRadioButton});
			this.directionGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.directionGroupBox.Location = new System.Drawing.Point(192, 40);
			this.directionGroupBox.Name = "directionGroupBox";
			this.directionGroupBox.Size = new System.Drawing.Size(80, 72);
			this.directionGroupBox.TabIndex = 2;
			this.directionGroupBox.TabStop = false;
			this.directionGroupBox.Text = "Direction";
			// 
			// upRadioButton
			// 
			this.upRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.upRadioButton.Location = new System.Drawing.Point(8, 16);
			this.upRadioButton.Name = "upRadioButton";
			this.upRadioButton.Size = new System.Drawing.Size(64, 24);
			this.upRadioButton.TabIndex = 0;
			this.upRadioButton.Text = "Up";
			// 
			// downRadioButton
			// 
			this.downRadioButton.Checked = true;
			this.downRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.downRadioButton.Location = new System.Drawing.Point(8, 40);
			this.downRadioButton.Name = "downRadioButton";
			this.downRadioButton.Size = new System.Drawing.Size(64, 24);
			this.downRadioButton.TabIndex = 1;
			this.downRadioButton.TabStop = true;
			this.downRadioButton.Text = "Down";
			// 
			// findTextComboBox
			// 
			this.findTextComboBox.Location = new System.Drawing.Point(40, 8);
			this.findTextComboBox.Name = "findTextComboBox";
			this.findTextComboBox.Size = new System.Drawing.Size(232, 21);
			this.findTextComboBox.TabIndex = 0;
			// 
			// findButton
			// 
			this.findButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.findButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.findButton.Location = new System.Drawing.Point(16, 120);
			this.findButton.Name = "findButton";
			this.findButton.TabIndex = 101;
			this.findButton.Text = "Find";
			this.findButton.Click += new System.EventHandler(this.findButton_Click);
			// 
			// findNextButton
			// 
			this.findNextButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.findNextButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.findNextButton.Location = new System.Drawing.Point(104, 120);
			this.findNextButton.Name = "findNextButton";
			this.findNextButton.TabIndex = 102;
			this.findNextButton.Text = "Find Next";
			this.findNextButton.Click += new System.EventHandler(this.findNextButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(192, 120);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 103;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// FindForm
			// 
			this.AcceptButton = this.findNextButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(282, 151);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cancelButton,
																		  this.findNextButton,
																		  this.findButton,
																		  this.findTextComboBox,
																		  this.directionGroupBox,
																		  this.optionsGroupBox,
																		  this.textLabel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Find Text";
			this.TopMost = true;
			this.VisibleChanged += new System.EventHandler(this.FindForm_VisibleChanged);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FindForm_Closing);
			this.optionsGroupBox.ResumeLayout(false);
			this.directionGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region UI events
		private void findButton_Click(object sender, System.EventArgs e)
		{
			// Find searches from the beginning, so repeated clicks keep finding the same first
			// match.
			FindText (false);
		}

		private void findNextButton_Click(object sender, System.EventArgs e)
		{
			// Find Next continues from the current position, which lets repeated clicks step
			// through matches.
			FindText (true);
		}
		private void FindForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing is cancelled and the form hidden, so the same instance and its history can
			// be shown again.
			e.Cancel = true;
			this.Hide ();
		}

		private void FindForm_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
			{
				// Focuses the text box every time the dialog is shown.
				this.ActiveControl = this.findTextComboBox;
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			// Close raises Closing, which hides the form instead of closing it.
			this.Close ();
		}
		#endregion

	}
}
