/*
 * A modal WinForms dialog that edits the options of an HtmlExportFilter. The constructor copies
 * each filter property into a control, turning enum values into fixed combo-box positions, and the
 * Closing handler copies them back on OK with the same position mapping. Because of this, the item
 * order in InitializeComboBoxes and both sets of switch blocks must stay in step. A toggle button
 * grows the form to show a row of advanced controls and a group box placed below the first client
 * area, and shrinks it again to hide them. Checking text only disables the image format and
 * resolution inputs.
 */
using System;
using System.Windows.Forms;

namespace JalveVex.Reporting.Export.Html
{
	internal class HtmlOptionsDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// The instance passed in by the caller; on OK its properties are overwritten directly, and
		/// no copy is made.
		/// </summary>
		private HtmlExportFilter filter;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.GroupBox imageSettingsGroupBox;
		private System.Windows.Forms.ComboBox imageFormatComboBox;
		private System.Windows.Forms.TextBox imageResolutionTextBox;
		private System.Windows.Forms.Label imageResolutionLabel;
		private System.Windows.Forms.Label imageFormatLabel;
		private System.Windows.Forms.CheckBox textOnlyCheckBox;
		private System.Windows.Forms.GroupBox additionalOptionsGroupBox;
		private System.Windows.Forms.CheckBox insertHyperlinksCheckBox;
		private System.Windows.Forms.CheckBox preserveLineBreaksCheckBox;
		private System.Windows.Forms.CheckBox preserveOriginalSizesCheckBox;
		private System.Windows.Forms.CheckBox ignoreFontsCheckBox;
		private System.Windows.Forms.CheckBox ignoreFillsCheckBox;
		private System.Windows.Forms.CheckBox ignoreBordersCheckBox;
		private System.Windows.Forms.CheckBox ignoreTextAlignmentCheckBox;
		private System.Windows.Forms.ComboBox formattingComboBox;
		private System.Windows.Forms.ComboBox resultTypeComboBox;
		private System.Windows.Forms.Label accuracyLabel;
		private System.Windows.Forms.Label resultTypeLabel;
		private System.Windows.Forms.Label FormattingLabel;
		private System.Windows.Forms.Label exportModeLabel;
		private System.Windows.Forms.Button moreHideButton;
		private PageRangeControl pageRangeControl;
		private System.Windows.Forms.CheckBox preserveBlankCellsCheckBox;
		private System.Windows.Forms.TextBox accuracyTextBox;
        JalveVex.Basics.Localization.ControlLocalizer cl;
		private System.Windows.Forms.CheckBox replaceWhiteSpaceWithNBSPCheckBox;
		private System.Windows.Forms.ComboBox exportModeComboBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Toggled by moreHideButton_Click. It starts false to match the designer, which creates
		/// the advanced controls disabled and hidden.
		/// </summary>
		private bool showAdvancedOptions = false;
		/// <summary>
		/// Outer form height captured each time the advanced area opens, so hiding it restores
		/// exactly that height.
		/// </summary>
		private int height = 0;
		/// <summary>
		/// Expanded height, computed on the first open and reused afterwards; 0 means it has not
		/// been computed yet.
		/// </summary>
		private int advancedHeight = 0;

		public HtmlOptionsDialog(HtmlExportFilter filter)
		{
			// Must run first, because every control used below is created here.
			InitializeComponent();
			this.filter = filter;
			// Items must exist before SelectedIndex is set below, because setting index 0–2 on an
			// empty combo box throws ArgumentOutOfRangeException.
			InitializeComboBoxes();
			pageRangeControl.PageRange = filter.PagesRange;
			accuracyTextBox.Text = filter.Accuracy.ToString();
			// A filter value that no case matches leaves the combo box unselected (index -1). On
			// OK the matching switch then writes nothing, so the filter keeps that value.
			switch(filter.ResultType)
			{
				case ResultType.HtmlFile:
					resultTypeComboBox.SelectedIndex = 0;
					break;
				case ResultType.HtmlFragment:
					resultTypeComboBox.SelectedIndex = 1;
					break;
			}
			ignoreTextAlignmentCheckBox.Checked = filter.IgnoreTextAlignment;
			switch(filter.ExportMode)
			{
				case ExportMode.Span:
					exportModeComboBox.SelectedIndex = 0;
					break;
				case ExportMode.Table:
					exportModeComboBox.SelectedIndex = 1;
					break;
				case ExportMode.TablePerPage:
					exportModeComboBox.SelectedIndex = 2;
					break;
			}
			switch(filter.Formatting)
			{
				case Formatting.Compact:
					formattingComboBox.SelectedIndex = 0;
					break;
				case Formatting.Readable:
					formattingComboBox.SelectedIndex = 1;
					break;
			}
			switch(filter.ImagesFormat)
			{
				case ImagesFormat.Jpeg:
					imageFormatComboBox.SelectedIndex = 0;
					break;
				case ImagesFormat.Gif:
					imageFormatComboBox.SelectedIndex = 1;
					break;
				case ImagesFormat.Png:
					imageFormatComboBox.SelectedIndex = 2;
					break;
			}
			imageResolutionTextBox.Text = filter.ImagesResolution.ToString();
			// Setting this to true raises CheckedChanged and disables the image inputs. Leaving it
			// false raises no event, and those inputs stay enabled as the designer made them.
			textOnlyCheckBox.Checked = filter.TextObjectOnly;
			insertHyperlinksCheckBox.Checked = filter.InsertHyperLinks;
			// The designer checks this box and the next two by default, but the filter's values
			// always replace those defaults here.
			replaceWhiteSpaceWithNBSPCheckBox.Checked = filter.ReplaceWhiteSpaceWithNBSP;
			preserveLineBreaksCheckBox.Checked = filter.PreserveLineBreaks;
			preserveBlankCellsCheckBox.Checked = filter.PreserveBlankCells;
			preserveOriginalSizesCheckBox.Checked = filter.PreserveOriginalSizes;
			ignoreFontsCheckBox.Checked = filter.IgnoreFonts;
			ignoreFillsCheckBox.Checked = filter.IgnoreFills;
			ignoreBordersCheckBox.Checked = filter.IgnoreBorders;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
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
			this.components = new System.ComponentModel.Container();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.pageRangeControl = new PageRangeControl();
			this.imageSettingsGroupBox = new System.Windows.Forms.GroupBox();
			this.imageFormatComboBox = new System.Windows.Forms.ComboBox();
			this.imageResolutionTextBox = new System.Windows.Forms.TextBox();
			this.imageResolutionLabel = new System.Windows.Forms.Label();
			this.imageFormatLabel = new System.Windows.Forms.Label();
			this.textOnlyCheckBox = new System.Windows.Forms.CheckBox();
			this.moreHideButton = new System.Windows.Forms.Button();
			this.exportModeComboBox = new System.Windows.Forms.ComboBox();
			this.resultTypeComboBox = new System.Windows.Forms.ComboBox();
			this.accuracyLabel = new System.Windows.Forms.Label();
			this.resultTypeLabel = new System.Windows.Forms.Label();
			this.exportModeLabel = new System.Windows.Forms.Label();
			this.additionalOptionsGroupBox = new System.Windows.Forms.GroupBox();
			this.preserveBlankCellsCheckBox = new System.Windows.Forms.CheckBox();
			this.insertHyperlinksCheckBox = new System.Windows.Forms.CheckBox();
			this.replaceWhiteSpaceWithNBSPCheckBox = new System.Windows.Forms.CheckBox();
			this.preserveLineBreaksCheckBox = new System.Windows.Forms.CheckBox();
			this.preserveOriginalSizesCheckBox = new System.Windows.Forms.CheckBox();
			this.ignoreFontsCheckBox = new System.Windows.Forms.CheckBox();
			this.ignoreFillsCheckBox = new System.Windows.Forms.CheckBox();
			this.ignoreBordersCheckBox = new System.Windows.Forms.CheckBox();
			this.ignoreTextAlignmentCheckBox = new System.Windows.Forms.CheckBox();
			this.formattingComboBox = new System.Windows.Forms.ComboBox();
			this.FormattingLabel = new System.Windows.Forms.Label();
			this.accuracyTextBox = new System.Windows.Forms.TextBox();
			this.cl = new JalveVex.Basics.Localization.ControlLocalizer(this.components);
			this.imageSettingsGroupBox.SuspendLayout();
			this.additionalOptionsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Location = new System.Drawing.Point(8, 191);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 12;
			this.okButton.Text = "Ok";
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(92, 191);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 13;
			this.cancelButton.Text = "Cancel";
			// 
			// pageRangeControl
			// 
			this.pageRangeControl.Location = new System.Drawing.Point(4, 0);
			this.pageRangeControl.Name = "pageRangeControl";
			this.pageRangeControl.Size = new System.Drawing.Size(248, 128);
			this.pageRangeControl.TabIndex = 0;
			// 
			// imageSettingsGroupBox
			// 
			this.imageSettingsGroupBox.Controls.Add(this.imageFormatComboBox);
			this.imageSettingsGroupBox.Controls.Add(this.imageResolutionTextBox);
			this.imageSettingsGroupBox.Controls.Add(this.imageResolutionLabel);
			this.imageSettingsGroupBox.Controls.Add(this.imageFormatLabel);
			this.imageSettingsGroupBox.Controls.Add(this.textOnlyCheckBox);
			this.imageSettingsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.imageSettingsGroupBox.Location = new System.Drawing.Point(256, 0);
			this.imageSettingsGroupBox.Name = "imageSettingsGroupBox";
			this.imageSettingsGroupBox.Size = new System.Drawing.Size(212, 112);
			this.imageSettingsGroupBox.TabIndex = 1;
			this.imageSettingsGroupBox.TabStop = false;
			this.imageSettingsGroupBox.Text = "Image settings";
			// 
			// imageFormatComboBox
			// 
			this.imageFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.imageFormatComboBox.Location = new System.Drawing.Point(128, 44);
			this.imageFormatComboBox.Name = "imageFormatComboBox";
			this.imageFormatComboBox.Size = new System.Drawing.Size(76, 21);
			this.imageFormatComboBox.TabIndex = 2;
			this.imageFormatComboBox.Tag = "";
			// 
			// imageResolutionTextBox
			// 
			this.imageResolutionTextBox.Location = new System.Drawing.Point(128, 68);
			this.imageResolutionTextBox.Name = "imageResolutionTextBox";
			this.imageResolutionTextBox.Size = new System.Drawing.Size(76, 20);
			this.imageResolutionTextBox.TabIndex = 4;
			this.imageResolutionTextBox.Text = "96";
			// 
			// imageResolutionLabel
			// 
			this.imageResolutionLabel.AutoSize = true;
			this.imageResolutionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.imageResolutionLabel.Location = new System.Drawing.Point(8, 72);
			this.imageResolutionLabel.Name = "imageResolutionLabel";
			this.imageResolutionLabel.Size = new System.Drawing.Size(92, 16);
			this.imageResolutionLabel.TabIndex = 3;
			this.imageResolutionLabel.Text = "Image Resolution";
			// 
			// imageFormatLabel
			// 
			this.imageFormatLabel.AutoSize = true;
			this.imageFormatLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.imageFormatLabel.Location = new System.Drawing.Point(8, 48);
			this.imageFormatLabel.Name = "imageFormatLabel";
			this.imageFormatLabel.Size = new System.Drawing.Size(76, 16);
			this.imageFormatLabel.TabIndex = 1;
			this.imageFormatLabel.Text = "Images format";
			// 
			// textOnlyCheckBox
			// 
			this.textOnlyCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.textOnlyCheckBox.Location = new System.Drawing.Point(8, 20);
			this.textOnlyCheckBox.Name = "textOnlyCheckBox";
			this.textOnlyCheckBox.Size = new System.Drawing.Size(200, 24);
			this.textOnlyCheckBox.TabIndex = 0;
			this.textOnlyCheckBox.Text = "Text only";
			this.textOnlyCheckBox.CheckedChanged += new System.EventHandler(this.textOnlyCheckBox_CheckedChanged);
			// 
			// moreHideButton
			// 
			this.moreHideButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.moreHideButton.Location = new System.Drawing.Point(8, 160);
			this.moreHideButton.Name = "moreHideButton";
			this.moreHideButton.Size = new System.Drawing.Size(160, 23);
			this.moreHideButton.TabIndex = 4;
			this.moreHideButton.Tag = "0";
			this.moreHideButton.Text = "Show advanced options";
			this.moreHideButton.Click += new System.EventHandler(this.moreHideButton_Click);
			// 
			// exportModeComboBox
			// 
			this.exportModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.exportModeComboBox.DropDownWidth = 150;
			this.exportModeComboBox.Enabled = false;
			this.exportModeComboBox.Location = new System.Drawing.Point(264, 328);
			this.exportModeComboBox.Name = "exportModeComboBox";
			this.exportModeComboBox.Size = new System.Drawing.Size(80, 21);
			this.exportModeComboBox.TabIndex = 9;
			this.exportModeComboBox.Visible = false;
			// 
			// resultTypeComboBox
			// 
			this.resultTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.resultTypeComboBox.Enabled = false;
			this.resultTypeComboBox.Location = new System.Drawing.Point(100, 328);
			this.resultTypeComboBox.Name = "resultTypeComboBox";
			this.resultTypeComboBox.Size = new System.Drawing.Size(72, 21);
			this.resultTypeComboBox.TabIndex = 7;
			this.resultTypeComboBox.Visible = false;
			// 
			// accuracyLabel
			// 
			this.accuracyLabel.AutoSize = true;
			this.accuracyLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.accuracyLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.accuracyLabel.Location = new System.Drawing.Point(352, 332);
			this.accuracyLabel.Name = "accuracyLabel";
			this.accuracyLabel.Size = new System.Drawing.Size(51, 16);
			this.accuracyLabel.TabIndex = 10;
			this.accuracyLabel.Text = "Accuracy";
			this.accuracyLabel.Visible = false;
			// 
			// resultTypeLabel
			// 
			this.resultTypeLabel.AutoSize = true;
			this.resultTypeLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.resultTypeLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.resultTypeLabel.Location = new System.Drawing.Point(12, 332);
			this.resultTypeLabel.Name = "resultTypeLabel";
			this.resultTypeLabel.Size = new System.Drawing.Size(65, 16);
			this.resultTypeLabel.TabIndex = 6;
			this.resultTypeLabel.Text = "Result Type";
			this.resultTypeLabel.Visible = false;
			// 
			// exportModeLabel
			// 
			this.exportModeLabel.AutoSize = true;
			this.exportModeLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.exportModeLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.exportModeLabel.Location = new System.Drawing.Point(180, 332);
			this.exportModeLabel.Name = "exportModeLabel";
			this.exportModeLabel.Size = new System.Drawing.Size(68, 16);
			this.exportModeLabel.TabIndex = 8;
			this.exportModeLabel.Text = "Export Mode";
			this.exportModeLabel.Visible = false;
			// 
			// additionalOptionsGroupBox
			// 
			this.additionalOptionsGroupBox.Controls.Add(this.preserveBlankCellsCheckBox);
			this.additionalOptionsGroupBox.Controls.Add(this.insertHyperlinksCheckBox);
			this.additionalOptionsGroupBox.Controls.Add(this.replaceWhiteSpaceWithNBSPCheckBox);
			this.additionalOptionsGroupBox.Controls.Add(this.preserveLineBreaksCheckBox);
			this.additionalOptionsGroupBox.Controls.Add(this.preserveOriginalSizesCheckBox);
			this.additionalOptionsGroupBox.Controls.Add(this.ignoreFontsCheckBox);
			this.additionalOptionsGroupBox.Controls.Add(this.ignoreFillsCheckBox);
			this.additionalOptionsGroupBox.Controls.Add(this.ignoreBordersCheckBox);
			this.additionalOptionsGroupBox.Controls.Add(this.ignoreTextAlignmentCheckBox);
			this.additionalOptionsGroupBox.Enabled = false;
			this.additionalOptionsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.additionalOptionsGroupBox.Location = new System.Drawing.Point(4, 184);
			this.additionalOptionsGroupBox.Name = "additionalOptionsGroupBox";
			this.additionalOptionsGroupBox.Size = new System.Drawing.Size(464, 136);
			this.additionalOptionsGroupBox.TabIndex = 5;
			this.additionalOptionsGroupBox.TabStop = false;
			this.additionalOptionsGroupBox.Visible = false;
			// 
			// preserveBlankCellsCheckBox
			// 
			this.preserveBlankCellsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.preserveBlankCellsCheckBox.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.preserveBlankCellsCheckBox.Location = new System.Drawing.Point(8, 112);
			this.preserveBlankCellsCheckBox.Name = "preserveBlankCellsCheckBox";
			this.preserveBlankCellsCheckBox.Size = new System.Drawing.Size(240, 20);
			this.preserveBlankCellsCheckBox.TabIndex = 4;
			this.preserveBlankCellsCheckBox.Text = "Preserve Blank Cells";
			// 
			// insertHyperlinksCheckBox
			// 
			this.insertHyperlinksCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.insertHyperlinksCheckBox.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.insertHyperlinksCheckBox.Location = new System.Drawing.Point(8, 16);
			this.insertHyperlinksCheckBox.Name = "insertHyperlinksCheckBox";
			this.insertHyperlinksCheckBox.Size = new System.Drawing.Size(240, 20);
			this.insertHyperlinksCheckBox.TabIndex = 0;
			this.insertHyperlinksCheckBox.Text = "Insert Hyperlinks";
			// 
			// replaceWhiteSpaceWithNBSPCheckBox
			// 
			this.replaceWhiteSpaceWithNBSPCheckBox.Checked = true;
			this.replaceWhiteSpaceWithNBSPCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.replaceWhiteSpaceWithNBSPCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.replaceWhiteSpaceWithNBSPCheckBox.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.replaceWhiteSpaceWithNBSPCheckBox.Location = new System.Drawing.Point(8, 40);
			this.replaceWhiteSpaceWithNBSPCheckBox.Name = "replaceWhiteSpaceWithNBSPCheckBox";
			this.replaceWhiteSpaceWithNBSPCheckBox.Size = new System.Drawing.Size(240, 20);
			this.replaceWhiteSpaceWithNBSPCheckBox.TabIndex = 1;
			this.replaceWhiteSpaceWithNBSPCheckBox.Text = "Replace White Space With NBSP";
			// 
			// preserveLineBreaksCheckBox
			// 
			this.preserveLineBreaksCheckBox.Checked = true;
			this.preserveLineBreaksCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.preserveLineBreaksCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.preserveLineBreaksCheckBox.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.preserveLineBreaksCheckBox.Location = new System.Drawing.Point(8, 64);
			this.preserveLineBreaksCheckBox.Name = "preserveLineBreaksCheckBox";
			this.preserveLineBreaksCheckBox.Size = new System.Drawing.Size(240, 20);
			this.preserveLineBreaksCheckBox.TabIndex = 2;
			this.preserveLineBreaksCheckBox.Text = "Preserve Line Breaks";
			// 
			// preserveOriginalSizesCheckBox
			// 
			this.preserveOriginalSizesCheckBox.Checked = true;
			this.preserveOriginalSizesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.preserveOriginalSizesCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.preserveOriginalSizesCheckBox.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.preserveOriginalSizesCheckBox.Location = new System.Drawing.Point(8, 88);
			this.preserveOriginalSizesCheckBox.Name = "preserveOriginalSizesCheckBox";
			this.preserveOriginalSizesCheckBox.Size = new System.Drawing.Size(240, 20);
			this.preserveOriginalSizesCheckBox.TabIndex = 3;
			this.preserveOriginalSizesCheckBox.Text = "Preserve Original Sizes";
			// 
			// ignoreFontsCheckBox
			// 
			this.ignoreFontsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ignoreFontsCheckBox.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.ignoreFontsCheckBox.Location = new System.Drawing.Point(252, 16);
			this.ignoreFontsCheckBox.Name = "ignoreFontsCheckBox";
			this.ignoreFontsCheckBox.Size = new System.Drawing.Size(204, 20);
			this.ignoreFontsCheckBox.TabIndex = 5;
			this.ignoreFontsCheckBox.Text = "Ignore Fonts";
			// 
			// ignoreFillsCheckBox
			// 
			this.ignoreFillsCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ignoreFillsCheckBox.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.ignoreFillsCheckBox.Location = new System.Drawing.Point(252, 40);
			this.ignoreFillsCheckBox.Name = "ignoreFillsCheckBox";
			this.ignoreFillsCheckBox.Size = new System.Drawing.Size(204, 20);
			this.ignoreFillsCheckBox.TabIndex = 6;
			this.ignoreFillsCheckBox.Text = "Ignore Fills";
			// 
			// ignoreBordersCheckBox
			// 
			this.ignoreBordersCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ignoreBordersCheckBox.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.ignoreBordersCheckBox.Location = new System.Drawing.Point(252, 64);
			this.ignoreBordersCheckBox.Name = "ignoreBordersCheckBox";
			this.ignoreBordersCheckBox.Size = new System.Drawing.Size(204, 20);
			this.ignoreBordersCheckBox.TabIndex = 7;
			this.ignoreBordersCheckBox.Text = "Ignore Borders";
			// 
			// ignoreTextAlignmentCheckBox
			// 
			this.ignoreTextAlignmentCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ignoreTextAlignmentCheckBox.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.ignoreTextAlignmentCheckBox.Location = new System.Drawing.Point(252, 88);
			this.ignoreTextAlignmentCheckBox.Name = "ignoreTextAlignmentCheckBox";
			this.ignoreTextAlignmentCheckBox.Size = new System.Drawing.Size(204, 20);
			this.ignoreTextAlignmentCheckBox.TabIndex = 8;
			this.ignoreTextAlignmentCheckBox.Text = "Ignore Text Alignment";
			// 
			// formattingComboBox
			// 
			this.formattingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.formattingComboBox.Location = new System.Drawing.Point(128, 132);
			this.formattingComboBox.Name = "formattingComboBox";
			this.formattingComboBox.Size = new System.Drawing.Size(124, 21);
			this.formattingComboBox.TabIndex = 3;
			// 
			// FormattingLabel
			// 
			this.FormattingLabel.AutoSize = true;
			this.FormattingLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.FormattingLabel.Location = new System.Drawing.Point(8, 136);
			this.FormattingLabel.Name = "FormattingLabel";
			this.FormattingLabel.Size = new System.Drawing.Size(58, 16);
			this.FormattingLabel.TabIndex = 2;
			this.FormattingLabel.Text = "Formatting";
			// 
			// accuracyTextBox
			// 
			this.accuracyTextBox.Enabled = false;
			this.accuracyTextBox.Location = new System.Drawing.Point(420, 332);
			this.accuracyTextBox.Name = "accuracyTextBox";
			this.accuracyTextBox.Size = new System.Drawing.Size(44, 20);
			this.accuracyTextBox.TabIndex = 11;
			this.accuracyTextBox.Text = "10";
			this.accuracyTextBox.Visible = false;
			// 
			// cl
			// 
			this.cl.Control = this;
			this.cl.Section = "HtmlOptionsDialog";
			// 
			// HtmlOptionsDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(470, 219);
			this.Controls.Add(this.accuracyTextBox);
			this.Controls.Add(this.FormattingLabel);
			this.Controls.Add(this.accuracyLabel);
			this.Controls.Add(this.resultTypeLabel);
			this.Controls.Add(this.exportModeLabel);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.moreHideButton);
			this.Controls.Add(this.imageSettingsGroupBox);
			this.Controls.Add(this.pageRangeControl);
			this.Controls.Add(this.formattingComboBox);
			this.Controls.Add(this.additionalOptionsGroupBox);
			this.Controls.Add(this.exportModeComboBox);
			this.Controls.Add(this.resultTypeComboBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HtmlOptionsDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "HTML Options Dialog";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OptionsDialog_Closing);
			this.imageSettingsGroupBox.ResumeLayout(false);
			this.additionalOptionsGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void moreHideButton_Click(object sender, System.EventArgs e)
		{
			showAdvancedOptions = !showAdvancedOptions;
			if(showAdvancedOptions)
			{
				// The form is a FixedDialog, so the user cannot resize it and this is the
				// collapsed height.
				height = Size.Height;
				if(advancedHeight == 0)
				{
					// Puts the anchored OK and Cancel buttons 8 px below the advanced label row.
					// With the designer values, the label bottom is 332+16=348, and the button is
					// 23 high with its bottom at 214 in a 219 client area. The client height
					// becomes 348+23+8+5=384, which moves the buttons to top 356, or 348+8.
					advancedHeight = resultTypeLabel.Bottom + okButton.Height + 8 + (height - okButton.Bottom);
				}
				Size = new System.Drawing.Size(Size.Width, advancedHeight);
			}
			else
			{
				Size = new System.Drawing.Size(Size.Width, height);
			}
			// The button caption follows the new state.
			moreHideButton.Text = showAdvancedOptions ? "Hide advanced options" : "Show advanced options";

			// The advanced controls are both enabled and made visible, so they also leave the tab
			// order while hidden. formattingComboBox is not part of this set and is always shown.
			additionalOptionsGroupBox.Enabled = showAdvancedOptions;
			resultTypeComboBox.Enabled = showAdvancedOptions;
			exportModeComboBox.Enabled = showAdvancedOptions;
			accuracyTextBox.Enabled = showAdvancedOptions;

			additionalOptionsGroupBox.Visible = showAdvancedOptions;
			resultTypeLabel.Visible = showAdvancedOptions;
			exportModeLabel.Visible = showAdvancedOptions;
			accuracyLabel.Visible = showAdvancedOptions;
			resultTypeComboBox.Visible = showAdvancedOptions;
			exportModeComboBox.Visible = showAdvancedOptions;
			accuracyTextBox.Visible = showAdvancedOptions;
		}

		private void textOnlyCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// Image format and resolution only apply when images are exported, so both follow the
			// inverse of the checkbox.
			imageFormatComboBox.Enabled = imageResolutionTextBox.Enabled = !textOnlyCheckBox.Checked;
		}

		private void OptionsDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Settings are written back only on OK. Any exception in the block cancels the close
			// and keeps the dialog open with the user's input. That includes Int32.Parse on empty,
			// non-numeric or out-of-range text; both numbers and the page range are read before
			// anything is written, so a refused OK leaves the filter as it was.
			if(DialogResult == DialogResult.OK)
			{
				try
				{
					int accuracy = Int32.Parse(accuracyTextBox.Text.Trim());
					int imagesResolution = Int32.Parse(imageResolutionTextBox.Text.Trim());
					filter.PagesRange = pageRangeControl.PageRange;
					filter.Accuracy = accuracy;
					// Cases follow the item order from InitializeComboBoxes and must match the
					// switch on ResultType in the constructor.
					switch(resultTypeComboBox.SelectedIndex)
					{
						case 0:
							filter.ResultType = ResultType.HtmlFile;
							break;
						case 1:
							filter.ResultType = ResultType.HtmlFragment;
							break;
					}
					filter.IgnoreTextAlignment = ignoreTextAlignmentCheckBox.Checked;
					// Span, Table, TablePerPage map to indices 0, 1, 2, the same order as the
					// constructor and the combo items.
					switch(exportModeComboBox.SelectedIndex)
					{
						case 0:
							filter.ExportMode = ExportMode.Span;
							break;
						case 1:
							filter.ExportMode = ExportMode.Table;
							break;
						case 2:
							filter.ExportMode = ExportMode.TablePerPage;
							break;
					}
					switch(formattingComboBox.SelectedIndex)
					{
						case 0:
							filter.Formatting = Formatting.Compact;
							break;
						case 1:
							filter.Formatting = Formatting.Readable;
							break;
					}
					switch(imageFormatComboBox.SelectedIndex)
					{
						case 0:
							filter.ImagesFormat = ImagesFormat.Jpeg;
							break;
						case 1:
							filter.ImagesFormat = ImagesFormat.Gif;
							break;
						case 2:
							filter.ImagesFormat = ImagesFormat.Png;
							break;
					}
					// The value parsed earlier is written here, so a bad resolution never leaves
					// some properties updated and others not.
					filter.ImagesResolution = imagesResolution;
					filter.TextObjectOnly = textOnlyCheckBox.Checked;
					filter.InsertHyperLinks = insertHyperlinksCheckBox.Checked;
					filter.ReplaceWhiteSpaceWithNBSP = replaceWhiteSpaceWithNBSPCheckBox.Checked;
					filter.PreserveLineBreaks = preserveLineBreaksCheckBox.Checked;
					filter.PreserveBlankCells = preserveBlankCellsCheckBox.Checked;
					filter.PreserveOriginalSizes = preserveOriginalSizesCheckBox.Checked;
					filter.IgnoreFonts = ignoreFontsCheckBox.Checked;
					filter.IgnoreFills = ignoreFillsCheckBox.Checked;
					filter.IgnoreBorders = ignoreBordersCheckBox.Checked;
				}
				catch
				{
					// Shows a localized error text and then cancels the close, so the user can
					// correct the field.
					MessageBox.Show(JalveVex.Basics.Localization.LocalizationManager.GetString("DefaultOptionDialog", "InvalidInputFormat", "Invalid format input"), "Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Item positions, not their text, carry the meaning that the constructor and Closing
		/// handler read back. Only the image format names are literal. The other items come from
		/// LocalizationManager under the "HtmlOptionsDialog" section, so translated text never
		/// affects the mapping.
		/// </summary>
		private void InitializeComboBoxes()
		{
			imageFormatComboBox.Items.Add("Jpeg");
			imageFormatComboBox.Items.Add("Gif");
			imageFormatComboBox.Items.Add("Png");

			// Index 0 is Compact and index 1 is Readable, matching the Formatting switches.
			formattingComboBox.Items.Add(JalveVex.Basics.Localization.LocalizationManager.GetString("HtmlOptionsDialog", "Compact", "Compact"));
			formattingComboBox.Items.Add(JalveVex.Basics.Localization.LocalizationManager.GetString("HtmlOptionsDialog", "Readable", "Readable"));

			exportModeComboBox.Items.Add(JalveVex.Basics.Localization.LocalizationManager.GetString("HtmlOptionsDialog", "Span", "Span"));
			exportModeComboBox.Items.Add(JalveVex.Basics.Localization.LocalizationManager.GetString("HtmlOptionsDialog", "Table", "Table"));
			exportModeComboBox.Items.Add(JalveVex.Basics.Localization.LocalizationManager.GetString("HtmlOptionsDialog", "TablePerPage", "TablePerPage"));

			// Index 0 is HtmlFile and index 1 is HtmlFragment, matching the ResultType switches.
			resultTypeComboBox.Items.Add(JalveVex.Basics.Localization.LocalizationManager.GetString("HtmlOptionsDialog", "HtmlFile", "HtmlFile"));
			resultTypeComboBox.Items.Add(JalveVex.Basics.Localization.LocalizationManager.GetString("HtmlOptionsDialog", "HtmlFragment", "HtmlFragment"));
		}
	}
}
