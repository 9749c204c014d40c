/*
 * A Windows Forms panel that edits the shared settings of a report wizard: title, measure unit,
 * style sheet, script language, paper size and orientation, and where page numbers go. The
 * constructor builds the layout and then fills every list. Setting the Wizard property pushes the
 * wizard's values into the controls through UpdateControls. Reading the property, or calling
 * UpdateWizard, copies the controls back into the wizard. The enum lists hold EnumValue items, so
 * lookups and parsing use the invariant Name while the list shows the localized Description.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using JalveVex.Basics.Windows.Forms;
using JalveVex.Basics.Localization;

using JalveVex.Reporting.DOM;
using DrawingUnit = JalveVex.Basics.Drawing.Unit;


namespace JalveVex.Reporting.Wizards
{
    /// <summary>
    /// Keeps the control out of the designer toolbox; it is only created in code, inside the
    /// wizard.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
	internal class CommonWizardControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.CheckBox showTitleCheckBox;
		private System.Windows.Forms.TextBox titleTextBox;
		private System.Windows.Forms.RadioButton landscapeRadioButton;
		private System.Windows.Forms.ComboBox paperKindComboBox;
		private JalveVex.Basics.Windows.Forms.AdvancedLabel measureUnitLabel;
		private System.Windows.Forms.ComboBox measureUnitComboBox;
		private System.Windows.Forms.GroupBox reportTitleGroupBox;
		private System.Windows.Forms.GroupBox paperGroupBox;
		private System.Windows.Forms.GroupBox orientationGroupBox;
		private System.Windows.Forms.GroupBox paperKindGroupBox;
		private System.Windows.Forms.GroupBox pageNumberGroupBox;
		private JalveVex.Basics.Windows.Forms.AdvancedLabel pageNumberAlignLabel;
		private System.Windows.Forms.ComboBox pageNumberAlignComboBox;
		private JalveVex.Basics.Windows.Forms.AdvancedLabel pageNumberPositionLabel;
		private System.Windows.Forms.ComboBox pageNumberPositionComboBox;
		private System.Windows.Forms.RadioButton portraitRradioButton;
		private System.Windows.Forms.ComboBox scriptLanguageComboBox;
		private JalveVex.Basics.Windows.Forms.AdvancedLabel styleSheetLabel;
		private System.Windows.Forms.ComboBox styleSheetComboBox;
		private System.Windows.Forms.TextBox customPageSizeTextBox;
		private JalveVex.Basics.Windows.Forms.AdvancedLabel customPageSizeLabel;

		/// <summary>
		/// Localizer bound to this control under the "CommonWizardControl" section; it is owned by
		/// components, so Dispose releases it.
		/// </summary>
		private JalveVex.Basics.Localization.ControlLocalizer cl;
		private JalveVex.Basics.Windows.Forms.AdvancedLabel scriptLanguageLabel;
		private JalveVex.Basics.Windows.Forms.AdvancedLabel standardPageSizeLabel;


		/// <summary>
		/// The wizard being edited; while it is null, both UpdateControls and UpdateWizard leave
		/// everything unchanged.
		/// </summary>
		private CommonWizard wizard;

		public CommonWizardControl()
		{
			InitializeComponent();
            // Must run after InitializeComponent, since it fills combo boxes created there.
            Init();
		}


		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only on an explicit Dispose call; components then releases the
			// localizer it owns.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.showTitleCheckBox = new System.Windows.Forms.CheckBox();
            this.titleTextBox = new System.Windows.Forms.TextBox();
            this.orientationGroupBox = new System.Windows.Forms.GroupBox();
            this.landscapeRadioButton = new System.Windows.Forms.RadioButton();
            this.portraitRradioButton = new System.Windows.Forms.RadioButton();
            this.paperKindComboBox = new System.Windows.Forms.ComboBox();
            this.measureUnitLabel = new JalveVex.Basics.Windows.Forms.AdvancedLabel();
            this.measureUnitComboBox = new System.Windows.Forms.ComboBox();
            this.pageNumberAlignLabel = new JalveVex.Basics.Windows.Forms.AdvancedLabel();
            this.pageNumberAlignComboBox = new System.Windows.Forms.ComboBox();
            this.pageNumberPositionLabel = new JalveVex.Basics.Windows.Forms.AdvancedLabel();
            this.pageNumberPositionComboBox = new System.Windows.Forms.ComboBox();
            this.paperKindGroupBox = new System.Windows.Forms.GroupBox();
            this.standardPageSizeLabel = new JalveVex.Basics.Windows.Forms.AdvancedLabel();
            this.customPageSizeTextBox = new System.Windows.Forms.TextBox();
            this.customPageSizeLabel = new JalveVex.Basics.Windows.Forms.AdvancedLabel();
            this.reportTitleGroupBox = new System.Windows.Forms.GroupBox();
            this.styleSheetLabel = new JalveVex.Basics.Windows.Forms.AdvancedLabel();
            this.styleSheetComboBox = new System.Windows.Forms.ComboBox();
            this.scriptLanguageLabel = new JalveVex.Basics.Windows.Forms.AdvancedLabel();
            this.scriptLanguageComboBox = new System.Windows.Forms.ComboBox();
            this.pageNumberGroupBox = new System.Windows.Forms.GroupBox();
            this.paperGroupBox = new System.Windows.Forms.GroupBox();
            this.cl = new JalveVex.Basics.Localization.ControlLocalizer(this.components);
            this.orientationGroupBox.SuspendLayout();
            this.paperKindGroupBox.SuspendLayout();
            this.reportTitleGroupBox.SuspendLayout();
            this.pageNumberGroupBox.SuspendLayout();
            this.paperGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // showTitleCheckBox
            // 
            this.showTitleCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.showTitleCheckBox.Location = new System.Drawing.Point(8, 16);
            this.showTitleCheckBox.Name = "showTitleCheckBox";
            this.showTitleCheckBox.Size = new System.Drawing.Size(80, 24);
            this.showTitleCheckBox.TabIndex = 0;
            this.showTitleCheckBox.Text = "Show Title";
            // 
            // titleTextBox
            // 
            this.titleTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left;
            this.titleTextBox.Location = new System.Drawing.Point(112, 16);
            this.titleTextBox.Name = "titleTextBox";
            this.titleTextBox.Size = new System.Drawing.Size(424, 20);
            this.titleTextBox.TabIndex = 1;
            this.titleTextBox.Text = "Report Title";
            // 
            // orientationGroupBox
            // 
            this.orientationGroupBox.Controls.Add(this.landscapeRadioButton);
            this.orientationGroupBox.Controls.Add(this.portraitRradioButton);
            this.orientationGroupBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.orientationGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.orientationGroupBox.Location = new System.Drawing.Point(184, 16);
            this.orientationGroupBox.Name = "orientationGroupBox";
            this.orientationGroupBox.Size = new System.Drawing.Size(120, 73);
            this.orientationGroupBox.TabIndex = 1;
            this.orientationGroupBox.TabStop = false;
            this.orientationGroupBox.Text = "Orientation";
            // 
            // landscapeRadioButton
            // 
            this.landscapeRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left;
            this.landscapeRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.landscapeRadioButton.Location = new System.Drawing.Point(8, 40);
            this.landscapeRadioButton.Name = "landscapeRadioButton";
            this.landscapeRadioButton.Size = new System.Drawing.Size(99, 24);
            this.landscapeRadioButton.TabIndex = 1;
            this.landscapeRadioButton.Text = "Landscape";
            // 
            // portraitRradioButton
            // 
            this.portraitRradioButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left;
            this.portraitRradioButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.portraitRradioButton.Location = new System.Drawing.Point(8, 16);
            this.portraitRradioButton.Name = "portraitRradioButton";
            this.portraitRradioButton.Size = new System.Drawing.Size(99, 24);
            this.portraitRradioButton.TabIndex = 0;
            this.portraitRradioButton.Text = "Portrait";
            // 
            // paperKindComboBox
            // 
            this.paperKindComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left;
            this.paperKindComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.paperKindComboBox.Location = new System.Drawing.Point(64, 16);
            this.paperKindComboBox.Name = "paperKindComboBox";
            this.paperKindComboBox.Size = new System.Drawing.Size(109, 21);
            this.paperKindComboBox.TabIndex = 1;
            this.paperKindComboBox.SelectedIndexChanged += new System.EventHandler(this.paperKindComboBox_SelectedIndexChanged);
            // 
            // measureUnitLabel
            // 
            this.measureUnitLabel.AutoSize = true;
            this.measureUnitLabel.ControlMinWidth = 100;
            this.measureUnitLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.measureUnitLabel.LinkControl = this.measureUnitComboBox;
            this.measureUnitLabel.Location = new System.Drawing.Point(8, 43);
            this.measureUnitLabel.Name = "measureUnitLabel";
            this.measureUnitLabel.Size = new System.Drawing.Size(71, 16);
            this.measureUnitLabel.TabIndex = 2;
            this.measureUnitLabel.Text = "Measure Unit";
            // 
            // measureUnitComboBox
            // 
            this.measureUnitComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left;
            this.measureUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.measureUnitComboBox.Location = new System.Drawing.Point(112, 40);
            this.measureUnitComboBox.Name = "measureUnitComboBox";
            this.measureUnitComboBox.Size = new System.Drawing.Size(216, 21);
            this.measureUnitComboBox.TabIndex = 3;
            // 
            // pageNumberAlignLabel
            // 
            this.pageNumberAlignLabel.AutoSize = true;
            this.pageNumberAlignLabel.ControlMinWidth = 80;
            this.pageNumberAlignLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.pageNumberAlignLabel.LinkControl = this.pageNumberAlignComboBox;
            this.pageNumberAlignLabel.Location = new System.Drawing.Point(8, 43);
            this.pageNumberAlignLabel.Name = "pageNumberAlignLabel";
            this.pageNumberAlignLabel.Size = new System.Drawing.Size(29, 16);
            this.pageNumberAlignLabel.TabIndex = 2;
            this.pageNumberAlignLabel.Text = "Align";
            // 
            // pageNumberAlignComboBox
            // 
            this.pageNumberAlignComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left;
            this.pageNumberAlignComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pageNumberAlignComboBox.Location = new System.Drawing.Point(56, 40);
            this.pageNumberAlignComboBox.Name = "pageNumberAlignComboBox";
            this.pageNumberAlignComboBox.Size = new System.Drawing.Size(176, 21);
            this.pageNumberAlignComboBox.TabIndex = 3;
            // 
            // pageNumberPositionLabel
            // 
            this.pageNumberPositionLabel.AutoSize = true;
            this.pageNumberPositionLabel.ControlMinWidth = 80;
            this.pageNumberPositionLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.pageNumberPositionLabel.LinkControl = this.pageNumberPositionComboBox;
            this.pageNumberPositionLabel.Location = new System.Drawing.Point(8, 19);
            this.pageNumberPositionLabel.Name = "pageNumberPositionLabel";
            this.pageNumberPositionLabel.Size = new System.Drawing.Size(45, 16);
            this.pageNumberPositionLabel.TabIndex = 0;
            this.pageNumberPositionLabel.Text = "Position";
            // 
            // pageNumberPositionComboBox
            // 
            this.pageNumberPositionComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left;
            this.pageNumberPositionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.pageNumberPositionComboBox.Location = new System.Drawing.Point(56, 16);
            this.pageNumberPositionComboBox.Name = "pageNumberPositionComboBox";
            this.pageNumberPositionComboBox.Size = new System.Drawing.Size(176, 21);
            this.pageNumberPositionComboBox.TabIndex = 1;
            this.pageNumberPositionComboBox.SelectedIndexChanged += new System.EventHandler(this.pageNumberPositionComboBox_SelectedIndexChanged);
            // 
            // paperKindGroupBox
            // 
            this.paperKindGroupBox.Controls.Add(this.standardPageSizeLabel);
            this.paperKindGroupBox.Controls.Add(this.customPageSizeTextBox);
            this.paperKindGroupBox.Controls.Add(this.customPageSizeLabel);
            this.paperKindGroupBox.Controls.Add(this.paperKindComboBox);
            this.paperKindGroupBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.paperKindGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.paperKindGroupBox.Location = new System.Drawing.Point(3, 16);
            this.paperKindGroupBox.Name = "paperKindGroupBox";
            this.paperKindGroupBox.Size = new System.Drawing.Size(181, 73);
            this.paperKindGroupBox.TabIndex = 0;
            this.paperKindGroupBox.TabStop = false;
            this.paperKindGroupBox.Text = "Size";
            // 
            // standardPageSizeLabel
            // 
            this.standardPageSizeLabel.AutoSize = true;
            this.standardPageSizeLabel.ControlMinWidth = 50;
            this.standardPageSizeLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.standardPageSizeLabel.LinkControl = this.paperKindComboBox;
            this.standardPageSizeLabel.Location = new System.Drawing.Point(8, 19);
            this.standardPageSizeLabel.Name = "standardPageSizeLabel";
            this.standardPageSizeLabel.Size = new System.Drawing.Size(50, 16);
            this.standardPageSizeLabel.TabIndex = 0;
            this.standardPageSizeLabel.Text = "Standard";
            // 
            // customPageSizeTextBox
            // 
            this.customPageSizeTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left;
            this.customPageSizeTextBox.Location = new System.Drawing.Point(64, 40);
            this.customPageSizeTextBox.Name = "customPageSizeTextBox";
            this.customPageSizeTextBox.Size = new System.Drawing.Size(109, 20);
            this.customPageSizeTextBox.TabIndex = 3;
            this.customPageSizeTextBox.Text = "";
            // 
            // customPageSizeLabel
            // 
            this.customPageSizeLabel.AutoSize = true;
            this.customPageSizeLabel.ControlMinWidth = 50;
            this.customPageSizeLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.customPageSizeLabel.LinkControl = this.customPageSizeTextBox;
            this.customPageSizeLabel.Location = new System.Drawing.Point(8, 43);
            this.customPageSizeLabel.Name = "customPageSizeLabel";
            this.customPageSizeLabel.Size = new System.Drawing.Size(43, 16);
            this.customPageSizeLabel.TabIndex = 2;
            this.customPageSizeLabel.Text = "Custom";
            // 
            // reportTitleGroupBox
            // 
            this.reportTitleGroupBox.Controls.Add(this.showTitleCheckBox);
            this.reportTitleGroupBox.Controls.Add(this.titleTextBox);
            this.reportTitleGroupBox.Controls.Add(this.measureUnitLabel);
            this.reportTitleGroupBox.Controls.Add(this.measureUnitComboBox);
            this.reportTitleGroupBox.Controls.Add(this.styleSheetLabel);
            this.reportTitleGroupBox.Controls.Add(this.styleSheetComboBox);
            this.reportTitleGroupBox.Controls.Add(this.scriptLanguageLabel);
            this.reportTitleGroupBox.Controls.Add(this.scriptLanguageComboBox);
            this.reportTitleGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.reportTitleGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.reportTitleGroupBox.Location = new System.Drawing.Point(4, 4);
            this.reportTitleGroupBox.Name = "reportTitleGroupBox";
            this.reportTitleGroupBox.Size = new System.Drawing.Size(548, 116);
            this.reportTitleGroupBox.TabIndex = 0;
            this.reportTitleGroupBox.TabStop = false;
            this.reportTitleGroupBox.Text = "Report template properties";
            // 
            // styleSheetLabel
            // 
            this.styleSheetLabel.AutoSize = true;
            this.styleSheetLabel.ControlMinWidth = 100;
            this.styleSheetLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.styleSheetLabel.LinkControl = this.styleSheetComboBox;
            this.styleSheetLabel.Location = new System.Drawing.Point(8, 67);
            this.styleSheetLabel.Name = "styleSheetLabel";
            this.styleSheetLabel.Size = new System.Drawing.Size(62, 16);
            this.styleSheetLabel.TabIndex = 4;
            this.styleSheetLabel.Text = "Style Sheet";
            // 
            // styleSheetComboBox
            // 
            this.styleSheetComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left;
            this.styleSheetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.styleSheetComboBox.Location = new System.Drawing.Point(112, 64);
            this.styleSheetComboBox.Name = "styleSheetComboBox";
            this.styleSheetComboBox.Size = new System.Drawing.Size(424, 21);
            this.styleSheetComboBox.TabIndex = 5;
            // 
            // scriptLanguageLabel
            // 
            this.scriptLanguageLabel.AutoSize = true;
            this.scriptLanguageLabel.ControlMinWidth = 168;
            this.scriptLanguageLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.scriptLanguageLabel.LinkControl = this.scriptLanguageComboBox;
            this.scriptLanguageLabel.Location = new System.Drawing.Point(8, 91);
            this.scriptLanguageLabel.Name = "scriptLanguageLabel";
            this.scriptLanguageLabel.Size = new System.Drawing.Size(87, 16);
            this.scriptLanguageLabel.TabIndex = 6;
            this.scriptLanguageLabel.Text = "Script Language";
            // 
            // scriptLanguageComboBox
            // 
            this.scriptLanguageComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Left;
            this.scriptLanguageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.scriptLanguageComboBox.Location = new System.Drawing.Point(112, 88);
            this.scriptLanguageComboBox.Name = "scriptLanguageComboBox";
            this.scriptLanguageComboBox.Size = new System.Drawing.Size(424, 21);
            this.scriptLanguageComboBox.TabIndex = 7;
            // 
            // pageNumberGroupBox
            // 
            this.pageNumberGroupBox.Controls.Add(this.pageNumberPositionComboBox);
            this.pageNumberGroupBox.Controls.Add(this.pageNumberAlignLabel);
            this.pageNumberGroupBox.Controls.Add(this.pageNumberAlignComboBox);
            this.pageNumberGroupBox.Controls.Add(this.pageNumberPositionLabel);
            this.pageNumberGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageNumberGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.pageNumberGroupBox.Location = new System.Drawing.Point(304, 16);
            this.pageNumberGroupBox.Name = "pageNumberGroupBox";
            this.pageNumberGroupBox.Size = new System.Drawing.Size(241, 73);
            this.pageNumberGroupBox.TabIndex = 2;
            this.pageNumberGroupBox.TabStop = false;
            this.pageNumberGroupBox.Text = "Page Numbers";
            // 
            // paperGroupBox
            // 
            this.paperGroupBox.Controls.Add(this.pageNumberGroupBox);
            this.paperGroupBox.Controls.Add(this.orientationGroupBox);
            this.paperGroupBox.Controls.Add(this.paperKindGroupBox);
            this.paperGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.paperGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.paperGroupBox.Location = new System.Drawing.Point(4, 120);
            this.paperGroupBox.Name = "paperGroupBox";
            this.paperGroupBox.Size = new System.Drawing.Size(548, 92);
            this.paperGroupBox.TabIndex = 1;
            this.paperGroupBox.TabStop = false;
            this.paperGroupBox.Text = "Page properties";
            // 
            // cl
            // 
            this.cl.Control = this;
            this.cl.Section = "CommonWizardControl";
            this.cl.Localize += new System.EventHandler(this.cl_Localize);
            // 
            // CommonWizardControl
            // 
            this.Controls.Add(this.paperGroupBox);
            this.Controls.Add(this.reportTitleGroupBox);
            this.DockPadding.All = 4;
            this.Name = "CommonWizardControl";
            this.Size = new System.Drawing.Size(556, 212);
            this.orientationGroupBox.ResumeLayout(false);
            this.paperKindGroupBox.ResumeLayout(false);
            this.reportTitleGroupBox.ResumeLayout(false);
            this.pageNumberGroupBox.ResumeLayout(false);
            this.paperGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region PROPERTIES
		[System.ComponentModel.Browsable(false)]
		public CommonWizard Wizard
		{
			// Reading this property first copies the control values into the wizard, so every read
			// has that side effect. Setting it loads the wizard's values into the controls.
			get 
			{
				UpdateWizard();
				return wizard;
			}
			set 
			{
				wizard = value;
				UpdateControls();
			}
		}
		#endregion

		#region SPECIALIS
		/// <summary>
		/// Lists whatever standard values the type's converter reports, which also covers Unit, not
		/// just enums. Each value's ToString becomes the item Name, so it must match what later
		/// lookups compare and parse: Unit.Name and Unit.FromName for the measure unit, Enum.Parse
		/// for the others.
		/// </summary>
		private void FillEnum(Type enumType, ComboBox comboBox)
		{
			comboBox.Items.Clear();

			TypeConverter tc = TypeDescriptor.GetConverter(enumType);
			foreach (object o in tc.GetStandardValues())
			{
				// Name keeps the enum's invariant text for matching and parsing. Description holds
				// the localized text shown in the list, falling back to the name.
				comboBox.Items.Add(new EnumValue(o.ToString(), 
					LocalizationManager.GetString("Enums", o.ToString(), o.ToString())));
			}
		}
		/// <summary>
		/// Items here are plain strings, not EnumValue, so GetItemByName would fail on this box;
		/// UpdateControls and UpdateWizard use Items.IndexOf and a string cast instead.
		/// </summary>
		private void FillScriptLanguage()
		{
			scriptLanguageComboBox.Items.Clear();
			foreach(ScriptLanguage o in Enum.GetValues(typeof(ScriptLanguage)))
			{
				// Custom is never offered, so a wizard whose ScriptLanguage is Custom shows no
				// selection.
				if (o != ScriptLanguage.Custom)
					scriptLanguageComboBox.Items.Add(o.ToString());
			}
		}
		/// <summary>
		/// The titles listed here are passed back unchanged to CommonWizard.LoadBuiltInStyleSheet
		/// when the wizard is updated.
		/// </summary>
		private void FillStyleSheetList()
		{
			styleSheetComboBox.Items.Clear();
			// "None" must stay at index 0, because index 0 is read as "no style sheet" in both
			// directions.
			styleSheetComboBox.Items.Add("None");
			foreach(string s in CommonWizard.BuildInStyleSheet)
				styleSheetComboBox.Items.Add(s);
		}
		#endregion
        #region INIT
        /// <summary>
        /// After this every list has items but nothing is selected; selections appear only once the
        /// Wizard setter runs UpdateControls.
        /// </summary>
        private void Init()
        {
            FillEnum(typeof(DrawingUnit), measureUnitComboBox);
            FillEnum(typeof(PaperKind), paperKindComboBox);
            FillEnum(typeof(PageNumberAlign), pageNumberAlignComboBox);
            FillEnum(typeof(PageNumberPosition), pageNumberPositionComboBox);
            FillScriptLanguage();
            FillStyleSheetList();
        }
		#endregion
        #region PROCS
        /// <summary>
        /// Returns -1 when no item matches, and assigning -1 to SelectedIndex clears the selection.
        /// Works only on combo boxes filled with EnumValue items.
        /// </summary>
        private int GetItemByName(ComboBox comboBox, string name)
		{
			// Linear scan by Name; for example, if the paper list held Letter, A4 and Custom and
			// the name were "A4", the result is 1.
			for(int i = 0; i < comboBox.Items.Count; i++)
             if (((EnumValue)comboBox.Items[i]).Name == name) return i;

			return -1;
		}

		/// <summary>
		/// Setting SelectedIndex on the paper kind and page number position lists raises their
		/// SelectedIndexChanged handlers when the index changes, so the enabled state of the custom
		/// size box and the align list follows the loaded values. An orientation that is neither
		/// Portrait nor Landscape leaves both buttons unchecked.
		/// </summary>
		private void UpdateControls()
		{
			if (wizard != null)
			{
				showTitleCheckBox.Checked = wizard.InsertTitle;
				titleTextBox.Text = wizard.ReportTitle;

				portraitRradioButton.Checked = wizard.PageOrientation == PageOrientation.Portrait;
				landscapeRadioButton.Checked = wizard.PageOrientation == PageOrientation.Landscape;

				measureUnitComboBox.SelectedIndex = GetItemByName(measureUnitComboBox, wizard.MeasureUnit.Name);
				
				paperKindComboBox.SelectedIndex = GetItemByName(paperKindComboBox, wizard.PaperKind.ToString());

				// The custom size is stored in InternalUnit and shown in the chosen measure unit.
				// UpdateWizard converts it back the other way.
				TypeConverter tc = TypeDescriptor.GetConverter(typeof(Vector));
				customPageSizeTextBox.Text = (string)tc
					.ConvertTo(wizard.CustomPageSize.ConvertUnits(DrawingUnit.InternalUnit, 
									wizard.MeasureUnit), typeof(string)); 

				pageNumberPositionComboBox.SelectedIndex = 
					GetItemByName(pageNumberPositionComboBox, wizard.PageNumberPosition.ToString());
				pageNumberAlignComboBox.SelectedIndex = 
					GetItemByName(pageNumberAlignComboBox, wizard.PageNumberAlign.ToString());

				scriptLanguageComboBox.SelectedIndex = 
					scriptLanguageComboBox.Items.IndexOf(wizard.ScriptLanguage.ToString());

				// A title that is not in the list gives -1, which UpdateWizard writes back as no
				// style sheet.
				if (wizard.StyleSheet != null)
				{
					styleSheetComboBox.SelectedIndex = 
						styleSheetComboBox.Items.IndexOf(wizard.StyleSheet.Title);
				}
				else
				{
					styleSheetComboBox.SelectedIndex = 0;
				}
			}
		}
		/// <summary>
		/// Called by the Wizard getter and also directly by outside code; it overwrites every
		/// wizard setting the control shows, so it always writes the current control state.
		/// </summary>
		public void UpdateWizard()
		{
			if (wizard != null)
			{
				wizard.InsertTitle = showTitleCheckBox.Checked;
				wizard.ReportTitle = titleTextBox.Text;
				
				// If neither button is checked, the orientation falls back to Landscape.
				if (portraitRradioButton.Checked)
					wizard.PageOrientation = PageOrientation.Portrait;
				else
					wizard.PageOrientation = PageOrientation.Landscape;

				// MeasureUnit is written before CustomPageSize because the size conversion below
				// uses the new unit.
				wizard.MeasureUnit = DrawingUnit.FromName(((EnumValue)measureUnitComboBox.SelectedItem).Name);
				
				// Parsing by Name and not the display text keeps this working whatever language
				// the list is shown in.
				wizard.PaperKind = (PaperKind)Enum.Parse(typeof(PaperKind), ((EnumValue)paperKindComboBox.SelectedItem).Name);

				TypeConverter tc = TypeDescriptor.GetConverter(typeof(Vector));
				// If the text cannot be converted to a Vector, the previous CustomPageSize is
				// kept.
				try
				{
					// Converts from the shown unit back to InternalUnit; this is the inverse of
					// the conversion in UpdateControls.
					wizard.CustomPageSize = ((Vector)tc.ConvertFrom(customPageSizeTextBox.Text))
									.ConvertUnits(wizard.MeasureUnit, DrawingUnit.InternalUnit); 
				}
				catch
				{
				}
				wizard.PageNumberPosition = (PageNumberPosition)
					Enum.Parse(typeof(PageNumberPosition),
					((EnumValue)pageNumberPositionComboBox.SelectedItem).Name);
				wizard.PageNumberAlign = (PageNumberAlign)
					Enum.Parse(typeof(PageNumberAlign),
					((EnumValue)pageNumberAlignComboBox.SelectedItem).Name);

				// Custom never appears in the list, so this never writes ScriptLanguage.Custom.
				wizard.ScriptLanguage = (ScriptLanguage)Enum.Parse(typeof(ScriptLanguage),
					(string)scriptLanguageComboBox.SelectedItem);

				// Any other index loads the built-in sheet again by its title, so the wizard gets
				// a new StyleSheet object on every update.
				if (styleSheetComboBox.SelectedIndex != 0 
					&& styleSheetComboBox.SelectedIndex != -1)
				{
					// SelectedItem is a plain string here, because FillStyleSheetList adds only
					// strings.
					wizard.StyleSheet = CommonWizard.LoadBuiltInStyleSheet((string)styleSheetComboBox.SelectedItem);
				}
				else
				{
					wizard.StyleSheet = null;
				}
			}
		}
		#endregion
		#region EVENT HANDLERS
		/// <summary>
		/// Runs both on user selection and when UpdateControls assigns SelectedIndex.
		/// </summary>
		private void pageNumberPositionComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Alignment applies only when page numbers are shown.
			pageNumberAlignComboBox.Enabled =
				((EnumValue)pageNumberPositionComboBox.SelectedItem).Name != "None";
		}
		private void paperKindComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The custom size can be edited only when the paper kind is Custom.
			customPageSizeTextBox.Enabled = ((EnumValue)paperKindComboBox.SelectedItem).Name == "Custom";
		}
		/// <summary>
		/// Handler for the localizer's Localize event; it does no work of its own.
		/// </summary>
		private void cl_Localize(object sender, System.EventArgs e)
		{
		}
		#endregion
		/// <summary>
		/// Pairs an enum name with its display text. ToString returns Description, so the combo box
		/// shows the localized text.
		/// </summary>
		private struct EnumValue
		{
			/// <summary>
			/// Invariant text compared by GetItemByName and passed to Enum.Parse or Unit.FromName;
			/// it is never shown to the user.
			/// </summary>
			public string Name;
			public string Description;

			public EnumValue(string name, string description)
			{
				Name = name;
				Description = description;
			}
			public override string ToString()
			{
				return Description;
			}
		}
	}
}
