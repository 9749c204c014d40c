/*
 * A designer panel that edits one DataWizardInfo section: its data source, its field layout, the
 * visible fields with caption, width and aggregate, and the group fields. Setting Section or Rds
 * loads the controls through UpdateControls, and UpdateWizard writes them back to the section. A
 * change to the data source text rebuilds the field tree through FillAllFieldsList, clears both
 * lists and raises DataSourceChanged. The toolbar, tree double-clicks and drag-and-drop all lead
 * to the same move, add and remove helpers, and these act on whichever tab is active.
 * UpdateButtonsState keeps the buttons and editors in step with the current selections.
 */
using System;
using System.ComponentModel;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.DOM.Design;
using System.Drawing;
using System.Windows.Forms;
using JalveVex.Reporting.Designer;
using JalveVex.Basics.Localization;

namespace JalveVex.Reporting.Wizards
{
	/// <summary>
	/// Summary description for DataWizardControl.
	/// </summary>
	[ToolboxItem(false)]
	internal class DataWizardControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TextBox dataSourceTextBox;
		private System.Windows.Forms.Button dataSourceButton;
		private System.Windows.Forms.ComboBox fieldLayoutComboBox;
		/// <summary>
		/// Localizes this control under the section "DataWizardControl". It also supplies the texts
		/// for the enum combo items, the aggregate column and the tooltips.
		/// </summary>
		private JalveVex.Basics.Localization.ControlLocalizer cl;
		/// <summary>
		/// The source of all fields. The Tag of each node is read as ReportDragData, whose
		/// DataField is the full field path used by MoveRight and AddGroup.
		/// </summary>
		private JalveVex.Reporting.DOM.Design.DataSourceTreeView dataTreeView;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox widthTextBox;
		private JalveVex.Basics.Windows.Forms.AdvancedLabel widthLabel;
		private System.Windows.Forms.TextBox captionTextBox;
		private JalveVex.Basics.Windows.Forms.AdvancedLabel captionLabel;
		/// <summary>
		/// One row per visible field. Each Tag holds a FieldInfo, and sub-items 1 to 3 show
		/// caption, width and aggregate.
		/// </summary>
		private System.Windows.Forms.ListView fieldsListView;
		private System.Windows.Forms.ColumnHeader fieldName;
		private System.Windows.Forms.ColumnHeader caption;
		private System.Windows.Forms.ColumnHeader width;
		private System.Windows.Forms.ColumnHeader aggregate;
		/// <summary>
		/// Holds plain strings, the full data field paths of the groups.
		/// </summary>
		private System.Windows.Forms.ListBox groupsListBox;
		private System.Windows.Forms.TabControl fieldsTabControl;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.GroupBox allFieldsGroupBox;
		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ToolBarButton moveRightButton;
		private System.Windows.Forms.ToolBarButton moveLeftButton;
		private System.Windows.Forms.ToolBarButton blankButton;
		private System.Windows.Forms.ToolBarButton moveUpButton;
		private System.Windows.Forms.ToolBarButton moveDownButton;
		private System.Windows.Forms.ComboBox aggregateComboBox;
		private JalveVex.Basics.Windows.Forms.AdvancedLabel aggregateLabel;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private JalveVex.Basics.Windows.Forms.AdvancedLabel dataSourceLabel;
		private JalveVex.Basics.Windows.Forms.AdvancedLabel fieldLayoutLabel;
		private System.Windows.Forms.TabPage visibleFieldsTabPage;
		private System.Windows.Forms.TabPage groupsTabPage;
		/// <summary>
		/// Owns cl and imageList, so disposing it releases both.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// DataWizardControl constructor.
		/// </summary>
		public DataWizardControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs after InitializeComponent because it fills combo boxes created there and reads
			// strings from cl.
			Init();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose releases the component container. The base call still runs
			// in both cases.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DataWizardControl));
			this.allFieldsGroupBox = new System.Windows.Forms.GroupBox();
			this.dataTreeView = new JalveVex.Reporting.DOM.Design.DataSourceTreeView();
			this.panel2 = new System.Windows.Forms.Panel();
			this.dataSourceTextBox = new System.Windows.Forms.TextBox();
			this.dataSourceButton = new System.Windows.Forms.Button();
			this.dataSourceLabel = new JalveVex.Basics.Windows.Forms.AdvancedLabel();
			this.fieldLayoutComboBox = new System.Windows.Forms.ComboBox();
			this.fieldLayoutLabel = new JalveVex.Basics.Windows.Forms.AdvancedLabel();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cl = new JalveVex.Basics.Localization.ControlLocalizer(this.components);
			this.fieldsTabControl = new System.Windows.Forms.TabControl();
			this.visibleFieldsTabPage = new System.Windows.Forms.TabPage();
			this.fieldsListView = new System.Windows.Forms.ListView();
			this.fieldName = new System.Windows.Forms.ColumnHeader();
			this.caption = new System.Windows.Forms.ColumnHeader();
			this.width = new System.Windows.Forms.ColumnHeader();
			this.aggregate = new System.Windows.Forms.ColumnHeader();
			this.panel1 = new System.Windows.Forms.Panel();
			this.aggregateComboBox = new System.Windows.Forms.ComboBox();
			this.aggregateLabel = new JalveVex.Basics.Windows.Forms.AdvancedLabel();
			this.widthTextBox = new System.Windows.Forms.TextBox();
			this.widthLabel = new JalveVex.Basics.Windows.Forms.AdvancedLabel();
			this.captionTextBox = new System.Windows.Forms.TextBox();
			this.captionLabel = new JalveVex.Basics.Windows.Forms.AdvancedLabel();
			this.groupsTabPage = new System.Windows.Forms.TabPage();
			this.groupsListBox = new System.Windows.Forms.ListBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.moveRightButton = new System.Windows.Forms.ToolBarButton();
			this.moveLeftButton = new System.Windows.Forms.ToolBarButton();
			this.blankButton = new System.Windows.Forms.ToolBarButton();
			this.moveUpButton = new System.Windows.Forms.ToolBarButton();
			this.moveDownButton = new System.Windows.Forms.ToolBarButton();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.allFieldsGroupBox.SuspendLayout();
			this.panel2.SuspendLayout();
			this.fieldsTabControl.SuspendLayout();
			this.visibleFieldsTabPage.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupsTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// allFieldsGroupBox
			// 
			this.allFieldsGroupBox.Controls.Add(this.dataTreeView);
			this.allFieldsGroupBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.allFieldsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.allFieldsGroupBox.Location = new System.Drawing.Point(0, 60);
			this.allFieldsGroupBox.Name = "allFieldsGroupBox";
			this.allFieldsGroupBox.Size = new System.Drawing.Size(176, 404);
			this.allFieldsGroupBox.TabIndex = 1;
			this.allFieldsGroupBox.TabStop = false;
			this.allFieldsGroupBox.Text = "All fields";
			// 
			// dataTreeView
			// 
			this.dataTreeView.AllowDrop = true;
			this.dataTreeView.CurrentControl = null;
			this.dataTreeView.DataSource = null;
			this.dataTreeView.DataSourceTreeType = JalveVex.Reporting.DOM.Design.DataSourceTreeType.ByDataSource;
			this.dataTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataTreeView.HideSelection = false;
			this.dataTreeView.ImageIndex = -1;
			this.dataTreeView.Location = new System.Drawing.Point(3, 16);
			this.dataTreeView.Manager = null;
			this.dataTreeView.Name = "dataTreeView";
			this.dataTreeView.PathSeparator = ".";
			this.dataTreeView.SelectedImageIndex = -1;
			this.dataTreeView.ShowNoneValue = false;
			this.dataTreeView.ShowSpecialFields = true;
			this.dataTreeView.Size = new System.Drawing.Size(170, 385);
			this.dataTreeView.Sorted = true;
			this.dataTreeView.TabIndex = 1;
			this.dataTreeView.DragOver += new System.Windows.Forms.DragEventHandler(this.dataTreeView_DragOver);
			this.dataTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataTreeView_DragDrop);
			this.dataTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.dataTreeView_AfterSelect);
			this.dataTreeView.DoubleClick += new System.EventHandler(this.dataTreeView_DoubleClick);
			this.dataTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.dataTreeView_ItemDrag);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.dataSourceTextBox);
			this.panel2.Controls.Add(this.dataSourceButton);
			this.panel2.Controls.Add(this.dataSourceLabel);
			this.panel2.Controls.Add(this.fieldLayoutComboBox);
			this.panel2.Controls.Add(this.fieldLayoutLabel);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(496, 60);
			this.panel2.TabIndex = 0;
			// 
			// dataSourceTextBox
			// 
			this.dataSourceTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.dataSourceTextBox.Location = new System.Drawing.Point(80, 8);
			this.dataSourceTextBox.Name = "dataSourceTextBox";
			this.dataSourceTextBox.ReadOnly = true;
			this.dataSourceTextBox.Size = new System.Drawing.Size(276, 20);
			this.dataSourceTextBox.TabIndex = 1;
			this.dataSourceTextBox.Text = "";
			this.dataSourceTextBox.TextChanged += new System.EventHandler(this.dataSourceTextBox_TextChanged);
			// 
			// dataSourceButton
			// 
			this.dataSourceButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.dataSourceButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.dataSourceButton.Location = new System.Drawing.Point(356, 8);
			this.dataSourceButton.Name = "dataSourceButton";
			this.dataSourceButton.Size = new System.Drawing.Size(24, 22);
			this.dataSourceButton.TabIndex = 2;
			this.dataSourceButton.Text = "...";
			this.dataSourceButton.Click += new System.EventHandler(this.dataSourceButton_Click);
			// 
			// dataSourceLabel
			// 
			this.dataSourceLabel.AutoSize = true;
			this.dataSourceLabel.ControlMinWidth = 0;
			this.dataSourceLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.dataSourceLabel.LinkControl = this.dataSourceTextBox;
			this.dataSourceLabel.Location = new System.Drawing.Point(8, 11);
			this.dataSourceLabel.Name = "dataSourceLabel";
			this.dataSourceLabel.Size = new System.Drawing.Size(67, 16);
			this.dataSourceLabel.TabIndex = 0;
			this.dataSourceLabel.Text = "Data Source";
			// 
			// fieldLayoutComboBox
			// 
			this.fieldLayoutComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.fieldLayoutComboBox.Location = new System.Drawing.Point(70, 32);
			this.fieldLayoutComboBox.Name = "fieldLayoutComboBox";
			this.fieldLayoutComboBox.Size = new System.Drawing.Size(176, 21);
			this.fieldLayoutComboBox.TabIndex = 4;
			// 
			// fieldLayoutLabel
			// 
			this.fieldLayoutLabel.AutoSize = true;
			this.fieldLayoutLabel.ControlMinWidth = 0;
			this.fieldLayoutLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.fieldLayoutLabel.LinkControl = this.fieldLayoutComboBox;
			this.fieldLayoutLabel.Location = new System.Drawing.Point(8, 35);
			this.fieldLayoutLabel.Name = "fieldLayoutLabel";
			this.fieldLayoutLabel.Size = new System.Drawing.Size(62, 16);
			this.fieldLayoutLabel.TabIndex = 3;
			this.fieldLayoutLabel.Text = "Field layout";
			// 
			// checkBox1
			// 
			this.checkBox1.Location = new System.Drawing.Point(8, 288);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.TabIndex = 5;
			this.checkBox1.Text = "Add detail data";
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(8, 88);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(424, 192);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Fields";
			// 
			// cl
			// 
			this.cl.Control = this;
			this.cl.NeedMirror = true;
			this.cl.Section = "DataWizardControl";
			this.cl.Localize += new System.EventHandler(this.cl_Localize);
			// 
			// fieldsTabControl
			// 
			this.fieldsTabControl.Controls.Add(this.visibleFieldsTabPage);
			this.fieldsTabControl.Controls.Add(this.groupsTabPage);
			this.fieldsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fieldsTabControl.Location = new System.Drawing.Point(208, 60);
			this.fieldsTabControl.Name = "fieldsTabControl";
			this.fieldsTabControl.SelectedIndex = 0;
			this.fieldsTabControl.Size = new System.Drawing.Size(288, 404);
			this.fieldsTabControl.TabIndex = 3;
			this.fieldsTabControl.SelectedIndexChanged += new System.EventHandler(this.fieldsTabControl_SelectedIndexChanged);
			// 
			// visibleFieldsTabPage
			// 
			this.visibleFieldsTabPage.Controls.Add(this.fieldsListView);
			this.visibleFieldsTabPage.Controls.Add(this.panel1);
			this.visibleFieldsTabPage.Location = new System.Drawing.Point(4, 22);
			this.visibleFieldsTabPage.Name = "visibleFieldsTabPage";
			this.visibleFieldsTabPage.Size = new System.Drawing.Size(280, 378);
			this.visibleFieldsTabPage.TabIndex = 0;
			this.visibleFieldsTabPage.Text = "Visible fields";
			// 
			// fieldsListView
			// 
			this.fieldsListView.AllowDrop = true;
			this.fieldsListView.AutoArrange = false;
			this.fieldsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.fieldName,
																							  this.caption,
																							  this.width,
																							  this.aggregate});
			this.fieldsListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fieldsListView.FullRowSelect = true;
			this.fieldsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.fieldsListView.HideSelection = false;
			this.fieldsListView.LabelWrap = false;
			this.fieldsListView.Location = new System.Drawing.Point(0, 0);
			this.fieldsListView.MultiSelect = false;
			this.fieldsListView.Name = "fieldsListView";
			this.fieldsListView.Size = new System.Drawing.Size(280, 318);
			this.fieldsListView.TabIndex = 0;
			this.fieldsListView.View = System.Windows.Forms.View.Details;
			this.fieldsListView.DragOver += new System.Windows.Forms.DragEventHandler(this.fieldsListView_DragOver);
			this.fieldsListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.fieldsListView_DragDrop);
			this.fieldsListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.fieldsListView_ItemDrag);
			this.fieldsListView.SelectedIndexChanged += new System.EventHandler(this.fieldsListView_SelectedIndexChanged);
			// 
			// fieldName
			// 
			this.fieldName.Text = "Field Name";
			this.fieldName.Width = 80;
			// 
			// caption
			// 
			this.caption.Text = "Caption";
			this.caption.Width = 80;
			// 
			// width
			// 
			this.width.Text = "Width";
			this.width.Width = 50;
			// 
			// aggregate
			// 
			this.aggregate.Text = "Aggregate";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.aggregateComboBox);
			this.panel1.Controls.Add(this.aggregateLabel);
			this.panel1.Controls.Add(this.widthTextBox);
			this.panel1.Controls.Add(this.widthLabel);
			this.panel1.Controls.Add(this.captionTextBox);
			this.panel1.Controls.Add(this.captionLabel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 318);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(280, 60);
			this.panel1.TabIndex = 1;
			// 
			// aggregateComboBox
			// 
			this.aggregateComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.aggregateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.aggregateComboBox.Enabled = false;
			this.aggregateComboBox.Location = new System.Drawing.Point(168, 32);
			this.aggregateComboBox.Name = "aggregateComboBox";
			this.aggregateComboBox.Size = new System.Drawing.Size(100, 21);
			this.aggregateComboBox.TabIndex = 5;
			this.aggregateComboBox.SelectedIndexChanged += new System.EventHandler(this.aggregateComboBox_SelectedIndexChanged);
			// 
			// aggregateLabel
			// 
			this.aggregateLabel.AutoSize = true;
			this.aggregateLabel.ControlMinWidth = 70;
			this.aggregateLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.aggregateLabel.LinkControl = this.aggregateComboBox;
			this.aggregateLabel.Location = new System.Drawing.Point(108, 36);
			this.aggregateLabel.Name = "aggregateLabel";
			this.aggregateLabel.Size = new System.Drawing.Size(56, 16);
			this.aggregateLabel.TabIndex = 4;
			this.aggregateLabel.Text = "Aggregate";
			// 
			// widthTextBox
			// 
			this.widthTextBox.Enabled = false;
			this.widthTextBox.Location = new System.Drawing.Point(41, 32);
			this.widthTextBox.Name = "widthTextBox";
			this.widthTextBox.Size = new System.Drawing.Size(40, 20);
			this.widthTextBox.TabIndex = 3;
			this.widthTextBox.Text = "0";
			this.widthTextBox.TextChanged += new System.EventHandler(this.widthTextBox_TextChanged);
			// 
			// widthLabel
			// 
			this.widthLabel.AutoSize = true;
			this.widthLabel.ControlMinWidth = 0;
			this.widthLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.widthLabel.LinkControl = this.widthTextBox;
			this.widthLabel.Location = new System.Drawing.Point(8, 35);
			this.widthLabel.Name = "widthLabel";
			this.widthLabel.Size = new System.Drawing.Size(33, 16);
			this.widthLabel.TabIndex = 2;
			this.widthLabel.Text = "Width";
			// 
			// captionTextBox
			// 
			this.captionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.captionTextBox.Enabled = false;
			this.captionTextBox.Location = new System.Drawing.Point(52, 8);
			this.captionTextBox.Name = "captionTextBox";
			this.captionTextBox.Size = new System.Drawing.Size(216, 20);
			this.captionTextBox.TabIndex = 1;
			this.captionTextBox.Text = "";
			this.captionTextBox.TextChanged += new System.EventHandler(this.captionTextBox_TextChanged);
			// 
			// captionLabel
			// 
			this.captionLabel.AutoSize = true;
			this.captionLabel.ControlMinWidth = 50;
			this.captionLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.captionLabel.LinkControl = this.captionTextBox;
			this.captionLabel.Location = new System.Drawing.Point(8, 11);
			this.captionLabel.Name = "captionLabel";
			this.captionLabel.Size = new System.Drawing.Size(43, 16);
			this.captionLabel.TabIndex = 0;
			this.captionLabel.Text = "Caption";
			// 
			// groupsTabPage
			// 
			this.groupsTabPage.Controls.Add(this.groupsListBox);
			this.groupsTabPage.Location = new System.Drawing.Point(4, 22);
			this.groupsTabPage.Name = "groupsTabPage";
			this.groupsTabPage.Size = new System.Drawing.Size(280, 378);
			this.groupsTabPage.TabIndex = 1;
			this.groupsTabPage.Text = "Groups";
			// 
			// groupsListBox
			// 
			this.groupsListBox.AllowDrop = true;
			this.groupsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupsListBox.Location = new System.Drawing.Point(0, 0);
			this.groupsListBox.Name = "groupsListBox";
			this.groupsListBox.Size = new System.Drawing.Size(280, 368);
			this.groupsListBox.TabIndex = 0;
			this.groupsListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.groupsListBox_MouseDown);
			this.groupsListBox.DragOver += new System.Windows.Forms.DragEventHandler(this.groupsListBox_DragOver);
			this.groupsListBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.groupsListBox_DragDrop);
			this.groupsListBox.SelectedIndexChanged += new System.EventHandler(this.groupsListBox_SelectedIndexChanged);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(176, 60);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 404);
			this.splitter1.TabIndex = 6;
			this.splitter1.TabStop = false;
			// 
			// toolBar
			// 
			this.toolBar.AutoSize = false;
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.toolBarButton2,
																					   this.toolBarButton1,
																					   this.toolBarButton3,
																					   this.toolBarButton4,
																					   this.toolBarButton5,
																					   this.moveRightButton,
																					   this.moveLeftButton,
																					   this.blankButton,
																					   this.moveUpButton,
																					   this.moveDownButton});
			this.toolBar.ButtonSize = new System.Drawing.Size(24, 24);
			this.toolBar.Divider = false;
			this.toolBar.Dock = System.Windows.Forms.DockStyle.Left;
			this.toolBar.DropDownArrows = true;
			this.toolBar.ImageList = this.imageList;
			this.toolBar.Location = new System.Drawing.Point(179, 60);
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(29, 404);
			this.toolBar.TabIndex = 2;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// moveRightButton
			// 
			this.moveRightButton.ImageIndex = 0;
			this.moveRightButton.Tag = "moveRightButton";
			this.moveRightButton.ToolTipText = "Move Right";
			// 
			// moveLeftButton
			// 
			this.moveLeftButton.ImageIndex = 1;
			this.moveLeftButton.Tag = "moveLeftButton";
			this.moveLeftButton.ToolTipText = "Move Left";
			// 
			// blankButton
			// 
			this.blankButton.ImageIndex = 2;
			this.blankButton.Tag = "blankButton";
			this.blankButton.ToolTipText = "Add Blank";
			// 
			// moveUpButton
			// 
			this.moveUpButton.ImageIndex = 3;
			this.moveUpButton.Tag = "moveUpButton";
			this.moveUpButton.ToolTipText = "Move Up";
			// 
			// moveDownButton
			// 
			this.moveDownButton.ImageIndex = 4;
			this.moveDownButton.Tag = "moveDownButton";
			this.moveDownButton.ToolTipText = "Move Down";
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// DataWizardControl
			// 
			this.Controls.Add(this.fieldsTabControl);
			this.Controls.Add(this.toolBar);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.allFieldsGroupBox);
			this.Controls.Add(this.panel2);
			this.Name = "DataWizardControl";
			this.Size = new System.Drawing.Size(496, 464);
			this.allFieldsGroupBox.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.fieldsTabControl.ResumeLayout(false);
			this.visibleFieldsTabPage.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.groupsTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The section being edited. While it is null, UpdateControls and UpdateWizard return at
		/// once.
		/// </summary>
		private DataWizardInfo section;
		/// <summary>
		/// Supplies the DataSourceManager for both the embedded tree and the data source picker.
		/// </summary>
		private JalveVex.Reporting.Designer.IReportDesignerService rds;
		/// <summary>
		/// Defaults to VB.NET. FillAllFieldsList hands it to dataTreeView.
		/// </summary>
		private JalveVex.Reporting.DOM.ScriptLanguage scriptLanguage = JalveVex.Reporting.DOM.ScriptLanguage.VisualBasicNET;
		/// <summary>
		/// Gets or sets the data wizard info object.
		/// </summary>
		/// <value>Data wizard info object.</value>
		public DataWizardInfo Section
		{
			get { return section; }
			set 
			{ 
				// Reloads all controls from the new section. Nothing is reloaded when Section is
				// null.
				section = value; 
				UpdateControls();
			}
		}
		/// <summary>
		/// Gets or sets the RDS object.
		/// </summary>
		/// <value>RDS object.</value>
		public JalveVex.Reporting.Designer.IReportDesignerService Rds
		{
			set 
			{
				// Reloading here matters because FillAllFieldsList builds nothing until rds is
				// set.
				rds = value;
				// Either setting order ends in a full load. When Section comes first, this later
				// call clears the lists and refills them with rds in place. When Rds comes first,
				// UpdateControls returns until Section is set.
				UpdateControls();
			}
			get { return rds; }
		}
		/// <summary>
		/// Gets or sets script language.
		/// </summary>
		/// <value>Script language.</value>
		public JalveVex.Reporting.DOM.ScriptLanguage ScriptLanguage
		{
			set 
			{
				// Custom is rejected. The value is handed to the tree view when it builds the
				// field tree.
				if (value == JalveVex.Reporting.DOM.ScriptLanguage.Custom)
					throw new ArgumentException();

				// Storing the value does not rebuild the tree. It takes effect the next time
				// FillAllFieldsList runs.
				scriptLanguage = value;
			}
			get { return scriptLanguage; }
		}

		private DataWizardControlCollection nestedControls = new DataWizardControlCollection();
		/// <summary>
		/// Gets the collection of nested wizard controls.
		/// </summary>
		/// <value> Nested wizard controls.</value>
		public DataWizardControlCollection NestedControls
		{
			get { return nestedControls; }
		}
		/// <summary>
		/// Gets the name of the current DataSource
		/// </summary>
		/// <value> Name of the current data source.</value>
		public string DataSource
		{
			// Reflects the text box, so it can differ from Section.DataSource until UpdateWizard
			// runs.
			get { return dataSourceTextBox.Text; }
		}
		/// <summary>
		/// A combo box entry. Name keeps the enum member name for parsing and lookup, while
		/// ToString shows the localized Description.
		/// </summary>
		private struct EnumValue
		{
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

		/// <summary>
		/// A struct, but it only wraps a FieldWizardInfo reference. Copies taken from item.Tag
		/// share one field object, so edits made through a copy reach the field that UpdateWizard
		/// later stores.
		/// </summary>
		private struct FieldInfo
		{
			private FieldWizardInfo field;
			public FieldInfo(FieldWizardInfo fieldInfo)
			{
				field = fieldInfo;
			}
			/// <summary>
			/// The title is the text after the last dot. For example, "Orders.Total" gives the
			/// title "Total". The default width is 100.
			/// </summary>
			public FieldInfo(string name)
			{
				field = new FieldWizardInfo();
				field.DataMember = name;
				// For an empty name LastIndexOf gives -1, so the title is the empty name itself.
				int dotIndex = name.LastIndexOf(".");
				if (dotIndex != -1)
					field.Title = name.Substring(dotIndex+1);
				else
					field.Title = name;
				field.Width = 100;
			}

			public FieldWizardInfo Field
			{
				get { return field; }
			}

			public override string ToString()
			{
				// Returns the full path, while the list row shows the path without its data source
				// prefix.
				return Field.DataMember;
			}
		}

		#region PrivateMethods
		/// <summary>
		/// Matches on Name, so lookup does not depend on the localized text. It returns -1 when
		/// there is no match, and assigning that to SelectedIndex clears the selection.
		/// </summary>
		private int GetItemByName(ComboBox comboBox, string name)
		{
			// Every item is cast to EnumValue, which holds because InitEnums adds only EnumValue
			// entries.
			for (int i = 0; i < comboBox.Items.Count; i++)
				if (((EnumValue)comboBox.Items[i]).Name == name)
					return i;

			return -1;
		}

		private void Init()
		{
			InitEnums();
		}
		
		/// <summary>
		/// Items follow Enum.GetNames order. Each text falls back to the member name when no
		/// localized string exists.
		/// </summary>
		private void InitEnums()
		{
			// Clearing first means a repeated call does not duplicate the entries.
			fieldLayoutComboBox.Items.Clear();
			foreach (string s in Enum.GetNames(typeof (DataLayoutType)))
			{
				fieldLayoutComboBox.Items.Add(new EnumValue(s, cl.GetString(s, s)));
			}
			aggregateComboBox.Items.Clear();
			foreach (string s in Enum.GetNames(typeof (WizardAggregateType)))
			{
				aggregateComboBox.Items.Add(new EnumValue(s, cl.GetString(s, s)));
			}
		}

		/// <summary>
		/// Drops a leading data source name plus its "." separator. For example, with data source
		/// "Orders", "Orders.Total" becomes "Total".
		/// </summary>
		private string GetFieldWithoutDataSource(string fieldName)
		{
			// With an empty data source the prefix is just ".", so a name such as "Total" is left
			// unchanged.
			string dataSourcePrefix = dataSourceTextBox.Text + ".";
			if (fieldName.StartsWith(dataSourcePrefix))
				fieldName = fieldName.Substring(dataSourcePrefix.Length);
			return fieldName;
		}

		/// <summary>
		/// A freshly added item holds only its main text, so the three columns are appended.
		/// Otherwise they are overwritten. Sub-items 1 to 3 are caption, width and aggregate, and
		/// the edit handlers write those indices directly.
		/// </summary>
		private void UpdateListItem(ListViewItem item, FieldWizardInfo field)
		{
			// A new ListViewItem has one sub-item, its own text, so a count below 4 means the
			// three columns are still missing.
			if (item.SubItems.Count < 4)
			{
				item.SubItems.Add(field.Title);
				item.SubItems.Add(field.Width.ToString());
				item.SubItems.Add(cl.GetString(field.AggregateType.ToString(), field.AggregateType.ToString()));
			}
			else
			{
				item.SubItems[1].Text = field.Title;
				item.SubItems[2].Text = field.Width.ToString();
				item.SubItems[3].Text = cl.GetString(field.AggregateType.ToString(), field.AggregateType.ToString());
			}
		}

		/// <summary>
		/// Each section field is copied before it is listed. Edits in the panel leave Section
		/// untouched until UpdateWizard writes the list back.
		/// </summary>
		private void FillFieldsBySection()
		{
			foreach (FieldWizardInfo field in Section.Fields)
			{
				FieldWizardInfo fieldInfo = new FieldWizardInfo();
				fieldInfo.DataMember = field.DataMember;
				fieldInfo.Title = field.Title;
				fieldInfo.Width = field.Width;
				fieldInfo.AggregateType = field.AggregateType;
				// The row shows the shortened name, while the copy keeps the full DataMember that
				// UpdateWizard stores.
				ListViewItem item = fieldsListView.Items.Add(GetFieldWithoutDataSource(fieldInfo.DataMember));
				item.Tag = new FieldInfo(fieldInfo);
				UpdateListItem(item, fieldInfo);
			}
		}

		private void UpdateControls()
		{
			// Without a section the controls keep whatever they showed before.
			if (Section == null) return;
			
			// Setting the text raises TextChanged, which rebuilds the tree and clears both lists.
			// So the fields and groups are filled only after this and FillAllFieldsList have run.
			// Otherwise they would be wiped.
			dataSourceTextBox.Text = Section.DataSource;
			// This explicit call covers the case where the text already held this value and so
			// raised no TextChanged.
			FillAllFieldsList(dataSourceTextBox.Text);
			// A layout name that is not found gives -1, which leaves no layout selected.
			fieldLayoutComboBox.SelectedIndex = GetItemByName(fieldLayoutComboBox, Section.LayoutType.ToString());
			FillFieldsBySection();

			// Only the DataMember of each group is shown and later kept.
			foreach (GroupWizardInfo group in Section.Groups)
			{
				groupsListBox.Items.Add(group.DataMember);
			}
			
			// Selecting the first group raises SelectedIndexChanged, which refreshes the buttons.
			if (groupsListBox.Items.Count > 0)
				groupsListBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Updates all wizard controls.
		/// </summary>
		public void UpdateWizard()
		{
			// Replaces the section's fields and groups entirely, in list order. A layout must be
			// selected, because SelectedItem is cast to the EnumValue struct.
			if (Section == null) return;

			Section.DataSource = dataSourceTextBox.Text;
			
			EnumValue enumValue = (EnumValue)fieldLayoutComboBox.SelectedItem;
			Section.LayoutType = (DataLayoutType)Enum.Parse(typeof(DataLayoutType), enumValue.Name);

			// The FieldWizardInfo objects held by the rows are added themselves, not copies. Later
			// edits in the panel therefore change Section.Fields directly.
			Section.Fields.Clear();
			
			foreach (ListViewItem item in fieldsListView.Items)
			{
				// Unboxing copies the struct, but the copy holds the same field reference.
				FieldInfo fieldInfo = (FieldInfo)item.Tag;
				Section.Fields.Add(fieldInfo.Field);
			}
			Section.Groups.Clear();
			// Groups are stored by data member only.
			foreach (string item in groupsListBox.Items)
			{
				// A new object is made per string, with every other property left at its default.
				GroupWizardInfo group = new GroupWizardInfo();
				group.DataMember = item;
				Section.Groups.Add(group);
			}
		}
		
		/// <summary>
		/// Without rds nothing is cleared or built and only the button states change. With rds, any
		/// data source change discards the chosen fields and groups.
		/// </summary>
		private void FillAllFieldsList(string dataSourceName)
		{
			if (rds != null)
			{
				dataTreeView.Nodes.Clear();
				fieldsListView.Items.Clear();
				groupsListBox.Items.Clear();
				// An empty name leaves the tree with no nodes. UpdateButtonsState tests
				// SelectedNode first and only then reads Nodes[0].
				if (dataSourceName != string.Empty)
				{
					dataTreeView.DataSource = dataSourceName;
					dataTreeView.Manager = rds.DataSourceManager;
					dataTreeView.ScriptLanguage = ScriptLanguage;
					dataTreeView.BuildTree(string.Empty, false, false);
				}
			}
			// Runs whether or not rds is set, so the buttons always match the current tree and
			// lists.
			UpdateButtonsState();
		}

		private void MoveRight()
		{
			// Needs a selected node whose Tag is ReportDragData. The toolbar and double-click
			// paths check moveRightButton.Enabled first, and the drop handlers select the node
			// first.
			string fieldName = ((ReportDragData)dataTreeView.SelectedNode.Tag).DataField;
			// For example, with data source "Orders" the path "Orders.Total" gives title "Total",
			// width 100 and row text "Total".
			FieldInfo fieldInfo = new FieldInfo(fieldName);
			ListViewItem item = fieldsListView.Items.Add(GetFieldWithoutDataSource(fieldName));
			item.Tag = fieldInfo;
			UpdateListItem(item, fieldInfo.Field);
			// Selecting the new row raises SelectedIndexChanged, which fills the caption, width
			// and aggregate editors.
			item.Selected = true;
		}

		/// <summary>
		/// After removal, the item now at the same index is selected. If the removed one was last,
		/// the new last item is selected instead. For example, removing index 2 of 3 selects index
		/// 1.
		/// </summary>
		private void MoveLeft()
		{
			if (fieldsListView.Items.Count>0)
			{
				FieldInfo fieldInfo = (FieldInfo)fieldsListView.SelectedItems[0].Tag;
				int oldIndex = fieldsListView.SelectedItems[0].Index;
				// The removed row's FieldInfo goes with it, so any edits made to that field are
				// discarded.
				fieldsListView.Items.Remove(fieldsListView.SelectedItems[0]);
				if (oldIndex<fieldsListView.Items.Count)
					fieldsListView.Items[oldIndex].Selected = true;
				else
					if (fieldsListView.Items.Count>0)
					fieldsListView.Items[fieldsListView.Items.Count-1].Selected = true;
			}
		}

		/// <summary>
		/// Expects one selected item that is not first, which UpdateButtonsState enforces for the
		/// Move Up button.
		/// </summary>
		private void MoveUp()
		{
			ListViewItem item = fieldsListView.SelectedItems[0];
			int oldIndex = fieldsListView.SelectedItems[0].Index;
			// The same item object is removed and reinserted one place higher. For example, index
			// 2 goes to 1 and its Tag stays the same.
			fieldsListView.Items.RemoveAt(oldIndex);
			fieldsListView.Items.Insert(oldIndex-1, item);
			// The selection is cleared and set again on the moved item, so SelectedIndexChanged
			// refreshes the buttons for its new index.
			fieldsListView.SelectedItems.Clear();
			item.Selected = true;
			toolBar.Focus();
		}

		/// <summary>
		/// Expects one selected item that is not last, as enforced for the Move Down button.
		/// </summary>
		private void MoveDown()
		{
			ListViewItem item = fieldsListView.SelectedItems[0];
			int oldIndex = fieldsListView.SelectedItems[0].Index;
			fieldsListView.Items.RemoveAt(oldIndex);
			// The mirror of MoveUp. For example, index 0 of 3 goes to index 1.
			fieldsListView.Items.Insert(oldIndex+1, item);
			fieldsListView.SelectedItems.Clear();
			item.Selected = true;
			toolBar.Focus();
		}

		private void AddBlank()
		{
			// A placeholder column with an empty data member and title, keeping the constructor's
			// width of 100.
			FieldInfo fieldInfo = new FieldInfo(string.Empty);
			// Field returns a reference, so this write through the struct copy reaches the object
			// stored in the Tag.
			fieldInfo.Field.Title = string.Empty;
			ListViewItem item = fieldsListView.Items.Add(string.Empty);
			item.Tag = fieldInfo;
			UpdateListItem(item, fieldInfo.Field);
			item.Selected = true;
		}

		/// <summary>
		/// Groups keep the full data field path, unlike visible fields, and the same field may be
		/// added more than once.
		/// </summary>
		private void AddGroup()
		{
			string fieldName = ((ReportDragData)dataTreeView.SelectedNode.Tag).DataField;
			groupsListBox.Items.Add(fieldName);
			// Selecting the new last entry raises SelectedIndexChanged, which refreshes the button
			// states.
			groupsListBox.SelectedIndex = groupsListBox.Items.Count-1;
		}

		private void RemoveGroup()
		{
			int index = groupsListBox.SelectedIndex;
			if (index != -1)
			{
				groupsListBox.Items.RemoveAt(index);
				// The same selection rule as MoveLeft. For example, removing the only group leaves
				// nothing selected.
				if (index<groupsListBox.Items.Count)
					groupsListBox.SelectedIndex = index;
				else
					if (groupsListBox.Items.Count>0)
					groupsListBox.SelectedIndex = groupsListBox.Items.Count-1;
			}
		}

		private void MoveGroupUp()
		{
			int index = groupsListBox.SelectedIndex;
			// The index must be above 0, which also rules out -1 when nothing is selected.
			if (index > 0)
			{
				string group = (string)groupsListBox.SelectedItem;
				groupsListBox.Items.RemoveAt(index);
				groupsListBox.Items.Insert(index-1, group);
				groupsListBox.SelectedIndex = index-1;
			}
		}

		private void MoveGroupDown()
		{
			int index = groupsListBox.SelectedIndex;
			if (index < groupsListBox.Items.Count-1)
			{
				// Swaps the selected group with the next one. For example, index 0 of 3 moves to 1
				// and stays selected.
				string group = (string)groupsListBox.SelectedItem;
				groupsListBox.Items.RemoveAt(index);
				groupsListBox.Items.Insert(index+1, group);
				groupsListBox.SelectedIndex = index+1;
			}
		}

		/// <summary>
		/// Node 0 is the tree root and can never be moved. Add Blank applies only to the visible
		/// fields tab. The caption, width and aggregate editors are enabled exactly when a field is
		/// selected.
		/// </summary>
		private void UpdateButtonsState()
		{
			// Tab 0 is Visible fields and tab 1 is Groups.
			blankButton.Enabled = fieldsTabControl.SelectedIndex == 0;
			// The && stops Nodes[0] from being read when no node is selected.
			moveRightButton.Enabled = dataTreeView.SelectedNode != null &&
				dataTreeView.SelectedNode != dataTreeView.Nodes[0];
			if (fieldsTabControl.SelectedIndex == 0)
			{
				moveLeftButton.Enabled = fieldsListView.SelectedItems.Count != 0;
				moveUpButton.Enabled = fieldsListView.SelectedItems.Count != 0 && 
					fieldsListView.SelectedItems[0].Index > 0;	
				moveDownButton.Enabled = fieldsListView.SelectedItems.Count != 0 && 
					fieldsListView.SelectedItems[0].Index < fieldsListView.Items.Count-1;

				captionTextBox.Enabled = moveLeftButton.Enabled;
				widthTextBox.Enabled = moveLeftButton.Enabled;
				aggregateComboBox.Enabled = moveLeftButton.Enabled;
			}
			else
			{
				// On the Groups tab these buttons follow the group selection, and the field
				// editors are left as they were.
				moveLeftButton.Enabled = groupsListBox.SelectedIndex!=-1;
				moveUpButton.Enabled = groupsListBox.SelectedIndex > 0;	
				moveDownButton.Enabled = groupsListBox.SelectedIndex < groupsListBox.Items.Count-1;
			}
		}
		#endregion

		#region Handlers
		private void dataSourceButton_Click(object sender, System.EventArgs e)
		{
			// The picker needs a DataSourceManager, so without one the click does nothing.
			if (Rds == null || Rds.DataSourceManager == null)
				return;

			using (DataFieldTreeViewForm form = new DataFieldTreeViewForm())
			{
				// Places the picker just below the text box, as wide as the text box plus the
				// button.
				form.Location = panel2.PointToScreen(new Point(dataSourceTextBox.Left, dataSourceTextBox.Top+dataSourceTextBox.Height));
				form.Width = dataSourceTextBox.Width+dataSourceButton.Width;
				form.DataSourceTreeView.Manager = Rds.DataSourceManager;
				// The picker tree opens at the current data source path.
				form.DataSourceTreeView.BuildTree(dataSourceTextBox.Text, 
					true, false);
				if (form.ShowDialog(ParentForm) == DialogResult.OK)
				{
					string fieldName = form.DataSourceTreeView.CurrentPath;
					// "(none)" means no data source and is stored as empty text.
					if (fieldName != "(none)")
						dataSourceTextBox.Text = fieldName;
					else
						dataSourceTextBox.Text = string.Empty;
				}
			}
		}
		
		/// <summary>
		/// This also fires when UpdateControls sets the text, so loading a section raises
		/// DataSourceChanged too.
		/// </summary>
		private void dataSourceTextBox_TextChanged(object sender, System.EventArgs e)
		{
			FillAllFieldsList(dataSourceTextBox.Text);
			// Raised only when a handler is attached.
			if (dataSourceChanged != null)
				dataSourceChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Writes the caption into the shared field object and into sub-item 1 of the selected row.
		/// </summary>
		private void captionTextBox_TextChanged(object sender, System.EventArgs e)
		{
			((FieldInfo)fieldsListView.SelectedItems[0].Tag).Field.Title = captionTextBox.Text;
			if (fieldsListView.SelectedItems.Count > 0)
				fieldsListView.SelectedItems[0].SubItems[1].Text = captionTextBox.Text;
		}
		
		/// <summary>
		/// Parses the selected entry's Name back into the enum. The row shows the localized
		/// Description.
		/// </summary>
		private void aggregateComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			((FieldInfo)fieldsListView.SelectedItems[0].Tag).Field.AggregateType = 
				(WizardAggregateType)Enum.Parse(typeof(WizardAggregateType), 
				((EnumValue)aggregateComboBox.SelectedItem).Name);
			if (fieldsListView.SelectedItems.Count > 0)
				fieldsListView.SelectedItems[0].SubItems[3].Text = ((EnumValue)aggregateComboBox.SelectedItem).Description;
		}

		/// <summary>
		/// Button states are refreshed first so that moveLeftButton.Enabled tells whether an item
		/// is selected. Filling the editors fires their change handlers, which write the same
		/// values back.
		/// </summary>
		private void fieldsListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtonsState();
			if (moveLeftButton.Enabled)
			{
				captionTextBox.Text = ((FieldInfo)fieldsListView.SelectedItems[0].Tag).Field.Title;
				widthTextBox.Text = ((FieldInfo)fieldsListView.SelectedItems[0].Tag).Field.Width.ToString();
				aggregateComboBox.SelectedIndex = GetItemByName(aggregateComboBox, 
					((FieldInfo)fieldsListView.SelectedItems[0].Tag).Field.AggregateType.ToString());
			}
		}

		/// <summary>
		/// A new tree selection decides whether Move Right is enabled.
		/// </summary>
		private void dataTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			UpdateButtonsState();
		}

		/// <summary>
		/// Empty or unparsable text stores width 0 and shows "0". float.TryParse uses the current
		/// culture.
		/// </summary>
		private void widthTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// The copy shares the field reference, so writing Width here changes the field held in
			// the row's Tag.
			FieldInfo fieldInfo = ((FieldInfo)fieldsListView.SelectedItems[0].Tag);
			float widthValue;
			// For example, "120" stores 120 and shows "120", while "abc" or "" stores 0 and shows
			// "0".
			if (widthTextBox.Text.Length > 0 && float.TryParse(widthTextBox.Text, out widthValue))
			{
				fieldInfo.Field.Width = widthValue;
				fieldsListView.SelectedItems[0].SubItems[2].Text = widthTextBox.Text;
			}
			else
			{
				fieldInfo.Field.Width = 0;
				fieldsListView.SelectedItems[0].SubItems[2].Text = "0";
			}
		}
		
		private void widthTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Lets through only the digits 0 to 9 and backspace (character 8). Setting Handled
			// drops any other key.
			if (((e.KeyChar < '0') || (e.KeyChar > '9')) && (e.KeyChar != 0x8))
			{
				e.Handled = true;
			}	
		}

		private void dataTreeView_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click follows the same rule as the Move Right button, adding to whichever
			// tab is active.
			if (moveRightButton.Enabled)
			{
				if (fieldsTabControl.SelectedIndex == 0)
					MoveRight();
				else AddGroup();
			}
		}

		/// <summary>
		/// Switching tabs changes which list the buttons act on, so their states are recomputed.
		/// </summary>
		private void fieldsTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtonsState();
		}

		private void groupsListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateButtonsState();
		}

		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Dispatches on the Tag strings set in InitializeComponent, so a Tag must match its
			// case label. Every button except Add Blank acts on whichever tab is active.
			switch ((string)e.Button.Tag)
			{
				case "moveRightButton":
					if (fieldsTabControl.SelectedIndex == 0)
						MoveRight();
					else AddGroup();
					break;
				case "moveLeftButton":
					if (fieldsTabControl.SelectedIndex == 0)
						MoveLeft();
					else RemoveGroup();
					break;
				case "blankButton":
					AddBlank();
					break;
				case "moveUpButton":
					if (fieldsTabControl.SelectedIndex == 0)
						MoveUp();
					else MoveGroupUp();
					break;
				case "moveDownButton":
					if (fieldsTabControl.SelectedIndex == 0)
						MoveDown();
					else MoveGroupDown();
					break;
			}
		}

		private void dataTreeView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			// The root node cannot be dragged, matching the Move Right rule. Only left-button
			// drags start.
			if ((e.Button == MouseButtons.Left) && (e.Item != dataTreeView.Nodes[0]))
				dataTreeView.DoDragDrop(e.Item, DragDropEffects.Copy);
		}

		private void fieldsListView_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Only a TreeNode, a drag from the field tree, is accepted here.
			if (e.Data.GetDataPresent(typeof(TreeNode)))
				e.Effect = DragDropEffects.Copy;
		}

		private void fieldsListView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			TreeNode node = (TreeNode)e.Data.GetData(typeof(TreeNode));
			// MoveRight reads the selected node's tag, so the dropped node is selected first.
			dataTreeView.SelectedNode = node;
			MoveRight();
			// Focus moves to the toolbar after the drop, as it does after the move buttons.
			toolBar.Focus();
		}

		private void fieldsListView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// The ListViewItem itself is the drag data, which dataTreeView_DragOver recognizes by
			// type.
			fieldsListView.DoDragDrop(e.Item, DragDropEffects.Move);
		}

		private void dataTreeView_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Accepts a list item from the visible fields list or a string from the groups list.
			if (e.Data.GetDataPresent(typeof(ListViewItem)) || 
				e.Data.GetDataPresent(typeof(string)))
				e.Effect = DragDropEffects.Move;
		}

		private void dataTreeView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Acts on the current selection in the matching list, not on the dropped data itself.
			if (e.Data.GetDataPresent(typeof(ListViewItem)))
				MoveLeft();
			else RemoveGroup();
		}

		private void groupsListBox_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(TreeNode)))
				e.Effect = DragDropEffects.Copy;
		}

		private void groupsListBox_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			TreeNode node = (TreeNode)e.Data.GetData(typeof(TreeNode));
			// AddGroup reads the selected node's tag, so the dropped node is selected first.
			dataTreeView.SelectedNode = node;
			AddGroup();
			// Focus moves to the toolbar after the drop, as in fieldsListView_DragDrop.
			toolBar.Focus();
		}

		private void groupsListBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Any mouse press starts a drag of the selected group string when one is selected.
			// That string is the type dataTreeView_DragOver accepts.
			if (groupsListBox.SelectedIndex != -1)
				groupsListBox.DoDragDrop(groupsListBox.SelectedItem, DragDropEffects.Move);
		}

		#endregion

		/// <summary>
		/// Each text is localized with its current value as the fallback.
		/// </summary>
		private void cl_Localize(object sender, System.EventArgs e)
		{
			// Keys such as "ColumnFieldName" are looked up in the "DataWizardControl" section.
			fieldName.Text = cl.GetString("ColumnFieldName", fieldName.Text);
			caption.Text = cl.GetString("ColumnCaption", caption.Text);
			width.Text = cl.GetString("ColumnWidth", width.Text);
			aggregate.Text = cl.GetString("ColumnAggregate", aggregate.Text);
			moveRightButton.ToolTipText = cl.GetString("MoveRightButton", moveRightButton.ToolTipText);
			moveLeftButton.ToolTipText = cl.GetString("MoveLeftButton", moveLeftButton.ToolTipText);
			moveUpButton.ToolTipText = cl.GetString("MoveUpButton", moveUpButton.ToolTipText);
			moveDownButton.ToolTipText = cl.GetString("MoveDownButton", moveDownButton.ToolTipText);
			blankButton.ToolTipText = cl.GetString("BlankButton", blankButton.ToolTipText);
		}
		/// <summary>
		/// Raised from dataSourceTextBox_TextChanged whenever the data source text changes.
		/// </summary>
		private System.EventHandler dataSourceChanged;
		/// <summary>
		/// Occurs when the data source changes.
		/// </summary>
		public event EventHandler DataSourceChanged 
		{
			// The handlers are kept in the private delegate so that dataSourceTextBox_TextChanged
			// can test it for null and invoke it.
			add { dataSourceChanged += value; }
			remove { dataSourceChanged -= value; }
		}
		
	}
}
