/*
 * Builds a fixed dialog with one row per edge (top, bottom, left, right), each row holding a style
 * list, a color button and a width box filled from the given border. The controls hold all edit
 * state. Border reads them back into new lines. Each color button opens a color picker and stores
 * the chosen color as its own back color.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalveVex.Basics.Drawing.Design
{
	/// <summary>
	/// Dialog editing a copy of the four border lines: for each edge a style, a color and a width.
	/// The edited border is read from Border after the dialog ends with OK.
	/// </summary>
	internal class BorderForm : Form
	{
		/// <summary>
		/// Indexed by edge in the order of the lines array, 0 top, 1 bottom, 2 left, 3 right;
		/// GetLine and Border rely on the same order.
		/// </summary>
		private ComboBox[] styleBoxes = new ComboBox[4];
		private Button[] colorButtons = new Button[4];
		private NumericUpDown[] widthBoxes = new NumericUpDown[4];

		public BorderForm(Border border)
		{
			// A null border means four LineStyle.None lines of width 1 are edited.
			if(border == null) border = new Border();
			BorderLine[] lines = { border.TopLine, border.BottomLine, border.LeftLine, border.RightLine };
			string[] names = { "Top", "Bottom", "Left", "Right" };

			Text = "Border";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(330, 170);

			for(int i = 0; i < 4; i++)
			{
				// Rows are 30 pixels apart, so row 3 starts at y 100 and the OK and Cancel buttons
				// fit below at 135.
				int y = 10 + i * 30;
				Label label = new Label();
				label.Text = names[i];
				label.SetBounds(10, y + 3, 55, 20);

				styleBoxes[i] = new ComboBox();
				styleBoxes[i].DropDownStyle = ComboBoxStyle.DropDownList;
				foreach(LineStyle style in Enum.GetValues(typeof(LineStyle)))
					styleBoxes[i].Items.Add(style);
				styleBoxes[i].SelectedItem = lines[i].Style;
				styleBoxes[i].SetBounds(70, y, 100, 21);

				colorButtons[i] = new Button();
				colorButtons[i].FlatStyle = FlatStyle.Flat;
				colorButtons[i].BackColor = lines[i].Color;
				colorButtons[i].SetBounds(180, y, 60, 21);
				colorButtons[i].Click += new EventHandler(ColorButtonClick);

				widthBoxes[i] = new NumericUpDown();
				widthBoxes[i].DecimalPlaces = 2;
				widthBoxes[i].Increment = 0.5m;
				widthBoxes[i].Maximum = 1000;
				// Setting Value throws when the width is above 1000 or below the box's Minimum.
				widthBoxes[i].Value = (decimal)lines[i].Width;
				widthBoxes[i].SetBounds(250, y, 70, 21);

				Controls.AddRange(new Control[] { label, styleBoxes[i], colorButtons[i], widthBoxes[i] });
			}

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(160, 135, 75, 23);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(245, 135, 75, 23);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>
		/// A new border built from the edited lines in the order top, bottom, left, right.
		/// </summary>
		public Border Border
		{
			get { return new Border(GetLine(0), GetLine(1), GetLine(2), GetLine(3)); }
		}

		private BorderLine GetLine(int i)
		{
			// The button's back color is the stored color, and the decimal width is cast back to
			// float.
			return new BorderLine((LineStyle)styleBoxes[i].SelectedItem, colorButtons[i].BackColor, (float)widthBoxes[i].Value);
		}

		private void ColorButtonClick(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			ColorDialog dialog = new ColorDialog();
			dialog.Color = button.BackColor;
			if(dialog.ShowDialog(this) == DialogResult.OK)
				button.BackColor = dialog.Color;
			dialog.Dispose();
		}
	}
}
