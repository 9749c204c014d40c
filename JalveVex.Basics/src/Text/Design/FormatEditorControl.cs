/*
 * Lets the user pick a FormatStyle from a list and a mask from a combo box whose suggestions
 * depend on that style, and shows a sample value formatted with the current choice. ShowFormat
 * pushes the private TextFormat into the controls. The handlers write user changes back into it
 * and refresh the sample. The updating flag stops the change events that ShowFormat itself raises
 * from writing back into the format.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalveVex.Basics.Text.Design
{
	/// <summary>
	/// Picks the style and mask of a TextFormat and shows a sample value formatted with them.
	/// The control edits a copy of the format it is given.
	/// </summary>
	public class FormatEditorControl : UserControl
	{
		/// <summary>
		/// Suggested masks per style; the leading empty entry stands for no mask, which the text
		/// handler stores as null.
		/// </summary>
		private static readonly string[] numberMasks = { "", "0", "0.00", "#,##0", "#,##0.00", "N0", "N2" };
		private static readonly string[] currencyMasks = { "", "C0", "C2", "#,##0.00" };
		private static readonly string[] dateMasks = { "", "d", "D", "t", "T", "g", "dd.MM.yyyy", "yyyy-MM-dd", "HH:mm" };
		private static readonly string[] percentMasks = { "", "P0", "P1", "P2" };

		private TextFormat textFormat = new TextFormat();
		/// <summary>
		/// True while ShowFormat sets the controls, so their change events do not write
		/// half-updated values back.
		/// </summary>
		private bool updating = false;
		private ListBox styleListBox;
		private ComboBox maskComboBox;
		private Label sampleLabel;

		public FormatEditorControl()
		{
			Label styleCaption = new Label();
			styleCaption.Text = "Style:";
			styleCaption.Location = new Point(8, 8);
			styleCaption.Size = new Size(120, 16);
			styleListBox = new ListBox();
			styleListBox.Location = new Point(8, 24);
			styleListBox.Size = new Size(120, 186);
			styleListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			styleListBox.IntegralHeight = false;
			foreach (FormatStyle fs in Enum.GetValues(typeof(FormatStyle)))
				styleListBox.Items.Add(fs);
			styleListBox.SelectedIndexChanged += new EventHandler(styleListBox_SelectedIndexChanged);
			Label maskCaption = new Label();
			maskCaption.Text = "Mask:";
			maskCaption.Location = new Point(136, 8);
			maskCaption.Size = new Size(200, 16);
			maskComboBox = new ComboBox();
			maskComboBox.Location = new Point(136, 24);
			maskComboBox.Size = new Size(200, 21);
			maskComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			maskComboBox.TextChanged += new EventHandler(maskComboBox_TextChanged);
			// Picking a list item and typing both go through the same handler.
			maskComboBox.SelectedIndexChanged += new EventHandler(maskComboBox_TextChanged);
			Label sampleCaption = new Label();
			sampleCaption.Text = "Sample:";
			sampleCaption.Location = new Point(136, 56);
			sampleCaption.Size = new Size(200, 16);
			sampleLabel = new Label();
			sampleLabel.Location = new Point(136, 72);
			sampleLabel.Size = new Size(200, 24);
			sampleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			sampleLabel.BorderStyle = BorderStyle.Fixed3D;
			sampleLabel.TextAlign = ContentAlignment.MiddleLeft;
			Controls.AddRange(new Control[] { styleCaption, styleListBox, maskCaption, maskComboBox, sampleCaption, sampleLabel });
			Size = new Size(346, 218);
			ShowFormat();
		}

		/// <summary>
		/// The edited format, never null; setting null starts from a plain-text format.
		/// </summary>
		public TextFormat TextFormat
		{
			get { return textFormat; }
			set
			{
				// Edits go to the result of Clone rather than to the object passed in.
				textFormat = value == null ? new TextFormat() : (TextFormat)value.Clone();
				ShowFormat();
			}
		}

		private void ShowFormat()
		{
			updating = true;
			styleListBox.SelectedItem = textFormat.FormatStyle;
			string[] masks;
			switch (textFormat.FormatStyle)
			{
				case FormatStyle.Number: masks = numberMasks; break;
				case FormatStyle.Currency: masks = currencyMasks; break;
				case FormatStyle.DateTime: masks = dateMasks; break;
				case FormatStyle.Percent: masks = percentMasks; break;
				// PlainText gets no mask suggestions.
				default: masks = new string[0]; break;
			}
			maskComboBox.Items.Clear();
			maskComboBox.Items.AddRange(masks);
			// Plain text takes no mask, so the box is disabled for it.
			maskComboBox.Enabled = textFormat.FormatStyle != FormatStyle.PlainText;
			// Setting Text raises TextChanged, but updating is still true, so the handler ignores
			// it.
			maskComboBox.Text = textFormat.FormatMask == null ? "" : textFormat.FormatMask;
			updating = false;
			// Called after updating is cleared; it only sets the sample label.
			ShowSample();
		}

		private void ShowSample()
		{
			object sample;
			switch (textFormat.FormatStyle)
			{
				// Each style gets a value of a fitting type: the current time for dates, 0.1234
				// for percent, a word for plain text, 1234.5678 for numbers and currency.
				case FormatStyle.DateTime: sample = DateTime.Now; break;
				case FormatStyle.Percent: sample = 0.1234; break;
				case FormatStyle.PlainText: sample = "Text"; break;
				default: sample = 1234.5678; break;
			}
			sampleLabel.Text = textFormat.FormatValue(sample);
		}

		private void styleListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Skips the events raised by ShowFormat and the moment when the list has no selection.
			if (updating || styleListBox.SelectedItem == null)
				return;
			// A mask of one style rarely fits another, so a new style starts with its standard mask.
			textFormat.FormatStyle = (FormatStyle)styleListBox.SelectedItem;
			textFormat.FormatMask = null;
			ShowFormat();
		}

		private void maskComboBox_TextChanged(object sender, EventArgs e)
		{
			if (updating)
				return;
			// An empty mask is stored as null, matching ShowFormat, which shows a null mask as
			// empty text.
			textFormat.FormatMask = maskComboBox.Text.Length == 0 ? null : maskComboBox.Text;
			ShowSample();
		}
	}
}
