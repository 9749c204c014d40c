/*
 * Holds an "All" or "Pages:" choice with a range text for the export dialogs; PageRange reads and
 * writes the choice, and typing into the focused box switches to "Pages:".
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalveVex.Reporting.Export
{
	/// <summary>
	/// Page range box of the export options dialogs: "All" or "Pages:" with a range such as
	/// "1-3,5".
	/// </summary>
	public class PageRangeControl : UserControl
	{
		private GroupBox groupBox;
		private RadioButton allRadioButton;
		private RadioButton pagesRadioButton;
		private TextBox pagesTextBox;
		private Label hintLabel;

		public PageRangeControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Empty when "All" is chosen, else the text of the pages box.
		/// </summary>
		public string PageRange
		{
			get
			{
				// Trimmed, so a blank range under "Pages:" reads as empty, the same as "All".
				return allRadioButton.Checked ? string.Empty : pagesTextBox.Text.Trim();
			}
			set
			{
				pagesTextBox.Text = value == null ? string.Empty : value;
				// A null or blank value selects "All"; any other text selects "Pages:".
				pagesRadioButton.Checked = pagesTextBox.Text.Trim() != string.Empty;
				allRadioButton.Checked = !pagesRadioButton.Checked;
			}
		}

		private void InitializeComponent()
		{
			this.groupBox = new GroupBox();
			this.allRadioButton = new RadioButton();
			this.pagesRadioButton = new RadioButton();
			this.pagesTextBox = new TextBox();
			this.hintLabel = new Label();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// allRadioButton
			// 
			this.allRadioButton.Checked = true;
			this.allRadioButton.Location = new Point(8, 20);
			this.allRadioButton.Name = "allRadioButton";
			this.allRadioButton.Size = new Size(200, 24);
			this.allRadioButton.TabIndex = 0;
			this.allRadioButton.TabStop = true;
			this.allRadioButton.Text = "All";
			// 
			// pagesRadioButton
			// 
			this.pagesRadioButton.Location = new Point(8, 48);
			this.pagesRadioButton.Name = "pagesRadioButton";
			this.pagesRadioButton.Size = new Size(64, 24);
			this.pagesRadioButton.TabIndex = 1;
			this.pagesRadioButton.Text = "Pages:";
			// 
			// pagesTextBox
			// 
			this.pagesTextBox.Location = new Point(76, 50);
			this.pagesTextBox.Name = "pagesTextBox";
			this.pagesTextBox.Size = new Size(150, 20);
			this.pagesTextBox.TabIndex = 2;
			this.pagesTextBox.TextChanged += new EventHandler(this.pagesTextBox_TextChanged);
			// 
			// hintLabel
			// 
			this.hintLabel.Location = new Point(8, 78);
			this.hintLabel.Name = "hintLabel";
			this.hintLabel.Size = new Size(220, 32);
			this.hintLabel.TabIndex = 3;
			this.hintLabel.Text = "Page numbers and ranges separated by commas, e.g. 1-3,5";
			// 
			// groupBox
			// 
			this.groupBox.Controls.Add(this.allRadioButton);
			this.groupBox.Controls.Add(this.pagesRadioButton);
			this.groupBox.Controls.Add(this.pagesTextBox);
			this.groupBox.Controls.Add(this.hintLabel);
			this.groupBox.Dock = DockStyle.Fill;
			this.groupBox.Name = "groupBox";
			this.groupBox.TabIndex = 0;
			this.groupBox.TabStop = false;
			this.groupBox.Text = "Page range";
			// 
			// PageRangeControl
			// 
			this.Controls.Add(this.groupBox);
			this.Name = "PageRangeControl";
			this.Size = new Size(248, 128);
			this.groupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Typing a range chooses "Pages:".
		/// </summary>
		private void pagesTextBox_TextChanged(object sender, EventArgs e)
		{
			// Only user typing switches the choice; the setter sets both radio buttons itself
			// after changing Text.
			if (pagesTextBox.Focused)
				pagesRadioButton.Checked = true;
		}
	}
}
