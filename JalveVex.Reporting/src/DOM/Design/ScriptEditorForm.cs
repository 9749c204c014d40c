using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalveVex.Reporting.DOM.Design
{
	/// <summary>
	/// Modal window editing a script or a multi-line text in a plain text box, with OK and
	/// Cancel. Tabs and Enter go into the text.
	/// </summary>
	internal class ScriptEditorForm : Form
	{
		internal System.Windows.Forms.TextBox textBox;
		private Button okButton;
		private Button cancelButton;
		private Panel buttonPanel;

		/// <summary>
		/// The designer opens the form with its service provider; editing the text needs none of
		/// its services.
		/// </summary>
		public ScriptEditorForm(IServiceProvider services)
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.textBox = new System.Windows.Forms.TextBox();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.buttonPanel = new Panel();

			this.textBox.Multiline = true;
			this.textBox.AcceptsReturn = true;
			this.textBox.AcceptsTab = true;
			this.textBox.WordWrap = false;
			this.textBox.ScrollBars = ScrollBars.Both;
			this.textBox.Font = new Font(FontFamily.GenericMonospace, 10);
			this.textBox.Dock = DockStyle.Fill;

			this.okButton.Text = "OK";
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(8, 8);
			this.cancelButton.Text = "Cancel";
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(96, 8);

			this.buttonPanel.Height = 40;
			this.buttonPanel.Dock = DockStyle.Bottom;
			this.buttonPanel.Controls.Add(this.okButton);
			this.buttonPanel.Controls.Add(this.cancelButton);

			this.Controls.Add(this.textBox);
			this.Controls.Add(this.buttonPanel);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(560, 380);
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
			this.MinimizeBox = false;
			this.Text = "Script";
		}

		/// <summary>
		/// Caption naming what is edited, such as "textBox1.GenerateScript".
		/// </summary>
		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}
	}
}
