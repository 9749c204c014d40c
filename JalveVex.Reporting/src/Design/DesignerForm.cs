/*
 * Runs the report designer window. It holds one Document, shows one of its pages on a ViewCanvas,
 * and keeps the property grid, the object combo box, the page tabs and both toolbars in step with
 * the current selection. Creating, opening and pasting content all go through AttachDocument and
 * IncludeInContainer; for templates these register every control by name in controlsHash, which
 * keeps names unique and lets compiler errors be traced back to controls. The SelectionGroup's
 * Changed event drives the property grid, and the grid and combo box feed back through
 * SelectObject, which a reentrancy flag guards. Most commands end with UpdateActions, which
 * recomputes button, menu and status-bar state from mode, selection and document.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using JalveVex.Reporting.Components;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Rendering;
using System.IO;
using System.CodeDom.Compiler;
using JalveVex.Reporting.View;
using JalveVex.Basics;
using System.Reflection;
using JalveVex.Reporting.DOM.Design;
using JalveVex.Basics.Serialization;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.Components.Design;
using JalveVex.Basics.Drawing.Design;
using JalveVex.Reporting.Designer;
using IContainerControl = JalveVex.Reporting.DOM.IContainerControl;
using ContainerControl = JalveVex.Reporting.DOM.ContainerControl;
namespace JalveVex.Reporting.Design
{
	partial class DesignerForm : System.Windows.Forms.Form, IReportDesignerService, IServiceProvider, IMeasureUnitService
	{
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ImageList controlsImageList;
		private System.Windows.Forms.PropertyGrid propertyGrid1;
		private ViewCanvas viewCanvas;
		private System.Windows.Forms.ContextMenu viewMenu;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.MenuItem saveItem;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.MenuItem openItem;
		private System.Windows.Forms.MenuItem saveAsItem;
		private System.Windows.Forms.MenuItem docPropertiesItem;
		private System.Windows.Forms.MenuItem pagePropertiesItem;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem cutItem;
		private System.Windows.Forms.MenuItem copyItem;
		private System.Windows.Forms.MenuItem pasteItem;
		private System.Windows.Forms.MenuItem deleteIten;
		private System.Windows.Forms.ImageList images;
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.StatusBarPanel statusBarPanel2;
		private System.Windows.Forms.MenuItem popupSelectModeItem;
		private System.Windows.Forms.MenuItem popupPanModeItem;
		private System.Windows.Forms.MenuItem popupZoomModeItem;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem selectModeItem;
		private System.Windows.Forms.MenuItem panModeItem;
		private System.Windows.Forms.MenuItem zoomModeItem;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem exitMenuItem;
		/// <summary>
		/// Shows the entries of objectNames; after InitReportControlList its item index equals the
		/// index of the same object in objectList.
		/// </summary>
		private System.Windows.Forms.ComboBox objectComboBox;
		private System.Windows.Forms.ContextMenu propertyMenu;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem resetMenuItem;
		private System.Windows.Forms.MenuItem descrMenuItem;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Filled by TestScript and ShowErrorInScript; a selected line's index is read back as an
		/// index into compilerResults.Errors.
		/// </summary>
		private System.Windows.Forms.ListBox errorListBox;
		private System.Windows.Forms.Splitter splitter3;
		private System.Windows.Forms.MenuItem errorListMenuItem;
		private System.Windows.Forms.GroupBox errorListGroupBox;
		private System.Windows.Forms.MenuItem propertyGridMenuItem;
		/// <summary>
		/// Each button's Tag is a string that toolBar_ButtonClick switches on.
		/// </summary>
		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ToolBarButton openDocButton;
		private System.Windows.Forms.ToolBarButton saveDocButton;
		private System.Windows.Forms.ToolBarButton cutButton;
		private System.Windows.Forms.ToolBarButton copyButton;
		private System.Windows.Forms.ToolBarButton pasteButton;
		private System.Windows.Forms.ToolBarButton sepButton1;
		private System.Windows.Forms.ToolBarButton sepButton2;
		private System.Windows.Forms.ToolBarButton sepButton3;
		private System.Windows.Forms.ToolBarButton sepButton4;
		private System.Windows.Forms.ToolBarButton sepButton5;
		private System.Windows.Forms.ToolBarButton sepButton6;
		private System.Windows.Forms.ToolBarButton selectModeButton;
		private System.Windows.Forms.ToolBarButton zoomModeButton;
		private System.Windows.Forms.ToolBarButton panModeButton;
		private System.Windows.Forms.ToolBarButton showGridButton;
		private System.Windows.Forms.ToolBarButton snapGridButton;
		private System.Windows.Forms.ToolBarButton moveBackwardButton;
		private System.Windows.Forms.ToolBarButton bringToFrontButton;
		private System.Windows.Forms.ToolBarButton putToBackButton;
		private System.Windows.Forms.ToolBarButton addPageButton;
		private System.Windows.Forms.ToolBarButton deletePageButton;
		private System.Windows.Forms.ToolBarButton pagePropertiesButton;
		private System.Windows.Forms.ToolBarButton docPropertiesButton;
		private System.Windows.Forms.ToolBarButton bandsLayoutButton;
		private System.Windows.Forms.ToolBarButton testScriptButton;
		private System.Windows.Forms.ToolBarButton previewButton;
		/// <summary>
		/// Rebuilt by InitControlList; each button's Tag holds the control Type to create.
		/// </summary>
		private System.Windows.Forms.ToolBar objectsToolBar;
		private System.Windows.Forms.ToolBarButton NewDocButton;
		/// <summary>
		/// One tab per document page, in page order; each tab's Tag is its Page, set in
		/// UpdatePagesPanel.
		/// </summary>
		private System.Windows.Forms.TabControl pagesTabControl;
		/// <summary>
		/// Shows the zoom percent written by FillZoomCombo.
		/// </summary>
		private System.Windows.Forms.StatusBarPanel zoomPanel;
		private System.Windows.Forms.ContextMenu zoomMenu;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem menuItem18;
		private System.Windows.Forms.MenuItem menuItem19;
		private System.Windows.Forms.MenuItem menuItem20;
		private System.Windows.Forms.MenuItem menuItem21;
		private System.Windows.Forms.MenuItem menuItem23;
		private System.Windows.Forms.MenuItem fileMenuItem;
		private System.Windows.Forms.MenuItem newMenuItem;
		private System.Windows.Forms.MenuItem editMenuItem;
		private System.Windows.Forms.MenuItem modeMenuItem;
		private System.Windows.Forms.MenuItem viewMenuItem;
		private System.Windows.Forms.MenuItem reportMenuItem;
		private System.Windows.Forms.MenuItem addPageMenuItem;
		private System.Windows.Forms.MenuItem deletePageMenuItem;
		private System.Windows.Forms.MenuItem sepMenuItem2;
		private System.Windows.Forms.MenuItem testScriptMenuItem;
		private System.Windows.Forms.MenuItem previewMenuItem;
		private System.Windows.Forms.MenuItem windowMenuItem;
		/// <summary>
		/// Opens zoomMenu just below itself instead of switching mode.
		/// </summary>
		private System.Windows.Forms.ToolBarButton customZommButton;
		private System.Windows.Forms.MenuItem customMenuItem;
		/// <summary>
		/// Shows the document's unit, refreshed in UpdateActions.
		/// </summary>
		private System.Windows.Forms.StatusBarPanel unitPanel;
		private System.Windows.Forms.MenuItem helpMenuItem;
		private System.Windows.Forms.MenuItem aboutMenuItem;
		/// <summary>
		/// While checked, the zoom is refitted to the page width on every canvas resize and when
		/// the properties panel is toggled.
		/// </summary>
		private System.Windows.Forms.MenuItem pageWidthMenuItem;
		private System.Windows.Forms.ToolBarButton moveForwardButton;
		private System.Windows.Forms.ToolBarButton sepButton7;
		/// <summary>
		/// True while a mouse operation is in progress; viewCanvas_MouseUp clears it and finishes
		/// the operation for the current mode.
		/// </summary>
		private bool drag = false;
		/// <summary>
		/// Current interaction mode; the Switch methods and objectsToolBar_ButtonClick set it, and
		/// UpdateActions mirrors it into buttons and menu checks.
		/// </summary>
		private Mode mode = Mode.Select;
		private DragMode dragMode = DragMode.None;
		/// <summary>
		/// Created in InitDesigner; its Main member is the primary control, which is listed first
		/// in the grid and targets the z-order commands.
		/// </summary>
		private SelectionGroup selectionGroup;
		private VectorRect resizeRect;
		private Vector movePoint;
		/// <summary>
		/// The control made from a toolbox click. objectsToolBar_ButtonClick sets it together with
		/// Mode.Add, so it is non-null whenever mode is Add.
		/// </summary>
		private ReportControl newObject = null;
		/// <summary>
		/// Index in Document.Pages of the page on the canvas; every path that changes
		/// viewCanvas.Page also updates it.
		/// </summary>
		private int pageIndex = 0;
		/// <summary>
		/// Maps each registered component name to the component. It is filled only for templates,
		/// its keys stay unique, and SelectErrorObject uses it to resolve error file names.
		/// </summary>
		private Hashtable controlsHash = new System.Collections.Hashtable();
		/// <summary>
		/// An empty name means the document has no file yet, so SaveDocument turns into
		/// SaveDocumentAs.
		/// </summary>
		private string docFileName = String.Empty;
		private int dragStartX;
		private int dragStartY;
		private float dragZoom;
		/// <summary>
		/// objectList and objectNames are parallel lists, sorted together by display text, so one
		/// index names the same object in both.
		/// </summary>
		private ArrayList objectList = new ArrayList();
		private ArrayList objectNames = new ArrayList();
		private Document document;
		/// <summary>
		/// Data sources handed to the report generator for preview; the preview commands are shown
		/// only when this is non-empty at attach time.
		/// </summary>
		private ObjectPointerCollection dataObjects;
		/// <summary>
		/// While true, Paint draws the dotted rectangle between fromSelection and toSelection, and
		/// mouse up turns it into a selection.
		/// </summary>
		private bool lassoMode = false;
		private PointF fromSelection;
		private PointF toSelection;
		private VectorConverter vectorConverter = new VectorConverter();
		/// <summary>
		/// GetControlList appends to controlList every control whose page bounds lie wholly inside
		/// boundRect.
		/// </summary>
		private ArrayList controlList = new ArrayList();
		private RectangleF boundRect = RectangleF.Empty;
		/// <summary>
		/// Set while SelectObject runs, so changes it makes to the combo box or the grid cannot
		/// re-enter it through their change events.
		/// </summary>
		private bool inSelectObjectFlag = false;
		/// <summary>
		/// Compiler output of the last failed compile, or null after a success or after a failure
		/// that was not a ScriptException.
		/// </summary>
		private CompilerResults compilerResults = null;

		/// <summary>
		/// InitializeComponent must run first, because InitDesigner uses the toolbars, grid and
		/// canvas it creates.
		/// </summary>
		public DesignerForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			InitDesigner();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container owns the image lists and the tooltip created with it, so
			// disposing it releases them.
			if( disposing )
			{
				if (components != null) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DesignerForm));
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.zoomPanel = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
			this.unitPanel = new System.Windows.Forms.StatusBarPanel();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.fileMenuItem = new System.Windows.Forms.MenuItem();
			this.newMenuItem = new System.Windows.Forms.MenuItem();
			this.openItem = new System.Windows.Forms.MenuItem();
			this.saveItem = new System.Windows.Forms.MenuItem();
			this.saveAsItem = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.exitMenuItem = new System.Windows.Forms.MenuItem();
			this.editMenuItem = new System.Windows.Forms.MenuItem();
			this.cutItem = new System.Windows.Forms.MenuItem();
			this.copyItem = new System.Windows.Forms.MenuItem();
			this.pasteItem = new System.Windows.Forms.MenuItem();
			this.deleteIten = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.modeMenuItem = new System.Windows.Forms.MenuItem();
			this.selectModeItem = new System.Windows.Forms.MenuItem();
			this.panModeItem = new System.Windows.Forms.MenuItem();
			this.zoomModeItem = new System.Windows.Forms.MenuItem();
			this.viewMenuItem = new System.Windows.Forms.MenuItem();
			this.reportMenuItem = new System.Windows.Forms.MenuItem();
			this.docPropertiesItem = new System.Windows.Forms.MenuItem();
			this.pagePropertiesItem = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.addPageMenuItem = new System.Windows.Forms.MenuItem();
			this.deletePageMenuItem = new System.Windows.Forms.MenuItem();
			this.sepMenuItem2 = new System.Windows.Forms.MenuItem();
			this.testScriptMenuItem = new System.Windows.Forms.MenuItem();
			this.previewMenuItem = new System.Windows.Forms.MenuItem();
			this.windowMenuItem = new System.Windows.Forms.MenuItem();
			this.errorListMenuItem = new System.Windows.Forms.MenuItem();
			this.propertyGridMenuItem = new System.Windows.Forms.MenuItem();
			this.helpMenuItem = new System.Windows.Forms.MenuItem();
			this.aboutMenuItem = new System.Windows.Forms.MenuItem();
			this.controlsImageList = new System.Windows.Forms.ImageList(this.components);
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.propertyMenu = new System.Windows.Forms.ContextMenu();
			this.resetMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.descrMenuItem = new System.Windows.Forms.MenuItem();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.viewCanvas = new ViewCanvas();
			this.viewMenu = new System.Windows.Forms.ContextMenu();
			this.popupSelectModeItem = new System.Windows.Forms.MenuItem();
			this.popupPanModeItem = new System.Windows.Forms.MenuItem();
			this.popupZoomModeItem = new System.Windows.Forms.MenuItem();
			this.images = new System.Windows.Forms.ImageList(this.components);
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.objectComboBox = new System.Windows.Forms.ComboBox();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.errorListGroupBox = new System.Windows.Forms.GroupBox();
			this.errorListBox = new System.Windows.Forms.ListBox();
			this.splitter3 = new System.Windows.Forms.Splitter();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.NewDocButton = new System.Windows.Forms.ToolBarButton();
			this.openDocButton = new System.Windows.Forms.ToolBarButton();
			this.saveDocButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton1 = new System.Windows.Forms.ToolBarButton();
			this.cutButton = new System.Windows.Forms.ToolBarButton();
			this.copyButton = new System.Windows.Forms.ToolBarButton();
			this.pasteButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton2 = new System.Windows.Forms.ToolBarButton();
			this.selectModeButton = new System.Windows.Forms.ToolBarButton();
			this.panModeButton = new System.Windows.Forms.ToolBarButton();
			this.zoomModeButton = new System.Windows.Forms.ToolBarButton();
			this.zoomMenu = new System.Windows.Forms.ContextMenu();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.menuItem18 = new System.Windows.Forms.MenuItem();
			this.menuItem19 = new System.Windows.Forms.MenuItem();
			this.menuItem20 = new System.Windows.Forms.MenuItem();
			this.menuItem21 = new System.Windows.Forms.MenuItem();
			this.pageWidthMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem23 = new System.Windows.Forms.MenuItem();
			this.customMenuItem = new System.Windows.Forms.MenuItem();
			this.customZommButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton3 = new System.Windows.Forms.ToolBarButton();
			this.showGridButton = new System.Windows.Forms.ToolBarButton();
			this.snapGridButton = new System.Windows.Forms.ToolBarButton();
			this.bandsLayoutButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton4 = new System.Windows.Forms.ToolBarButton();
			this.moveForwardButton = new System.Windows.Forms.ToolBarButton();
			this.moveBackwardButton = new System.Windows.Forms.ToolBarButton();
			this.bringToFrontButton = new System.Windows.Forms.ToolBarButton();
			this.putToBackButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton5 = new System.Windows.Forms.ToolBarButton();
			this.addPageButton = new System.Windows.Forms.ToolBarButton();
			this.deletePageButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton6 = new System.Windows.Forms.ToolBarButton();
			this.pagePropertiesButton = new System.Windows.Forms.ToolBarButton();
			this.docPropertiesButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton7 = new System.Windows.Forms.ToolBarButton();
			this.testScriptButton = new System.Windows.Forms.ToolBarButton();
			this.previewButton = new System.Windows.Forms.ToolBarButton();
			this.objectsToolBar = new System.Windows.Forms.ToolBar();
			this.pagesTabControl = new System.Windows.Forms.TabControl();
			((System.ComponentModel.ISupportInitialize)(this.zoomPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.unitPanel)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.errorListGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 399);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.zoomPanel,
																						  this.statusBarPanel1,
																						  this.statusBarPanel2,
																						  this.unitPanel});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(664, 22);
			this.statusBar1.SizingGrip = false;
			this.statusBar1.TabIndex = 0;
			this.statusBar1.Text = "statusBar1";
			// 
			// zoomPanel
			// 
			this.zoomPanel.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.zoomPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.zoomPanel.Text = "Zoom: 100%";
			this.zoomPanel.Width = 78;
			// 
			// statusBarPanel1
			// 
			this.statusBarPanel1.Width = 200;
			// 
			// statusBarPanel2
			// 
			this.statusBarPanel2.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanel2.Width = 376;
			// 
			// unitPanel
			// 
			this.unitPanel.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.unitPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.unitPanel.Width = 10;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.fileMenuItem,
																					  this.editMenuItem,
																					  this.viewMenuItem,
																					  this.reportMenuItem,
																					  this.windowMenuItem,
																					  this.helpMenuItem});
			// 
			// fileMenuItem
			// 
			this.fileMenuItem.Index = 0;
			this.fileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.newMenuItem,
																						 this.openItem,
																						 this.saveItem,
																						 this.saveAsItem,
																						 this.menuItem6,
																						 this.exitMenuItem});
			this.fileMenuItem.Text = "&File";
			// 
			// newMenuItem
			// 
			this.newMenuItem.Index = 0;
			this.newMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.newMenuItem.Text = "&New";
			this.newMenuItem.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// openItem
			// 
			this.openItem.Index = 1;
			this.openItem.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.openItem.Text = "&Open";
			this.openItem.Click += new System.EventHandler(this.openItem_Click);
			// 
			// saveItem
			// 
			this.saveItem.Index = 2;
			this.saveItem.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.saveItem.Text = "&Save";
			this.saveItem.Click += new System.EventHandler(this.saveItem_Click);
			// 
			// saveAsItem
			// 
			this.saveAsItem.Index = 3;
			this.saveAsItem.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftS;
			this.saveAsItem.Text = "Save &As ...";
			this.saveAsItem.Click += new System.EventHandler(this.saveAsItem_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 4;
			this.menuItem6.Text = "-";
			// 
			// exitMenuItem
			// 
			this.exitMenuItem.Index = 5;
			this.exitMenuItem.Text = "&Exit";
			this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
			// 
			// editMenuItem
			// 
			this.editMenuItem.Index = 1;
			this.editMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.cutItem,
																						 this.copyItem,
																						 this.pasteItem,
																						 this.deleteIten,
																						 this.menuItem4,
																						 this.modeMenuItem});
			this.editMenuItem.Text = "&Edit";
			// 
			// cutItem
			// 
			this.cutItem.Index = 0;
			this.cutItem.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.cutItem.Text = "C&ut";
			this.cutItem.Click += new System.EventHandler(this.cutItem_Click);
			// 
			// copyItem
			// 
			this.copyItem.Index = 1;
			this.copyItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.copyItem.Text = "&Copy";
			this.copyItem.Click += new System.EventHandler(this.copyItem_Click);
			// 
			// pasteItem
			// 
			this.pasteItem.Index = 2;
			this.pasteItem.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.pasteItem.Text = "&Paste";
			this.pasteItem.Click += new System.EventHandler(this.pasteItem_Click);
			// 
			// deleteIten
			// 
			this.deleteIten.Index = 3;
			this.deleteIten.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.deleteIten.Text = "&Delete";
			this.deleteIten.Click += new System.EventHandler(this.deleteIten_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 4;
			this.menuItem4.Text = "-";
			// 
			// modeMenuItem
			// 
			this.modeMenuItem.Index = 5;
			this.modeMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.selectModeItem,
																						 this.panModeItem,
																						 this.zoomModeItem});
			this.modeMenuItem.Text = "&Mode";
			// 
			// selectModeItem
			// 
			this.selectModeItem.Index = 0;
			this.selectModeItem.Shortcut = System.Windows.Forms.Shortcut.F2;
			this.selectModeItem.Text = "&Select";
			this.selectModeItem.Click += new System.EventHandler(this.selectModeItem_Click);
			// 
			// panModeItem
			// 
			this.panModeItem.Index = 1;
			this.panModeItem.Shortcut = System.Windows.Forms.Shortcut.F3;
			this.panModeItem.Text = "&Pan";
			this.panModeItem.Click += new System.EventHandler(this.panModeItem_Click);
			// 
			// zoomModeItem
			// 
			this.zoomModeItem.Index = 2;
			this.zoomModeItem.Shortcut = System.Windows.Forms.Shortcut.F4;
			this.zoomModeItem.Text = "&Zoom";
			this.zoomModeItem.Click += new System.EventHandler(this.zoomModeItem_Click);
			// 
			// viewMenuItem
			// 
			this.viewMenuItem.Index = 2;
			this.viewMenuItem.Text = "&View";
			this.viewMenuItem.Visible = false;
			// 
			// reportMenuItem
			// 
			this.reportMenuItem.Index = 3;
			this.reportMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.docPropertiesItem,
																						   this.pagePropertiesItem,
																						   this.menuItem16,
																						   this.addPageMenuItem,
																						   this.deletePageMenuItem,
																						   this.sepMenuItem2,
																						   this.testScriptMenuItem,
																						   this.previewMenuItem});
			this.reportMenuItem.Text = "&Report";
			// 
			// docPropertiesItem
			// 
			this.docPropertiesItem.Index = 0;
			this.docPropertiesItem.Text = "D&ocument properties";
			this.docPropertiesItem.Click += new System.EventHandler(this.docPropertiesItem_Click);
			// 
			// pagePropertiesItem
			// 
			this.pagePropertiesItem.Index = 1;
			this.pagePropertiesItem.Text = "&Page  properties";
			this.pagePropertiesItem.Click += new System.EventHandler(this.pagePropertiesItem_Click);
			// 
			// menuItem16
			// 
			this.menuItem16.Index = 2;
			this.menuItem16.Text = "-";
			// 
			// addPageMenuItem
			// 
			this.addPageMenuItem.Index = 3;
			this.addPageMenuItem.Text = "&Add Page";
			this.addPageMenuItem.Click += new System.EventHandler(this.menuItem15_Click);
			// 
			// deletePageMenuItem
			// 
			this.deletePageMenuItem.Index = 4;
			this.deletePageMenuItem.Text = "&Delete Page";
			this.deletePageMenuItem.Click += new System.EventHandler(this.menuItem17_Click);
			// 
			// sepMenuItem2
			// 
			this.sepMenuItem2.Index = 5;
			this.sepMenuItem2.Text = "-";
			// 
			// testScriptMenuItem
			// 
			this.testScriptMenuItem.Index = 6;
			this.testScriptMenuItem.Text = "&Test Script";
			this.testScriptMenuItem.Click += new System.EventHandler(this.menuItem26_Click);
			// 
			// previewMenuItem
			// 
			this.previewMenuItem.Index = 7;
			this.previewMenuItem.Text = "P&review Report";
			this.previewMenuItem.Click += new System.EventHandler(this.menuItem27_Click);
			// 
			// windowMenuItem
			// 
			this.windowMenuItem.Index = 4;
			this.windowMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.errorListMenuItem,
																						   this.propertyGridMenuItem});
			this.windowMenuItem.Text = "&Window";
			// 
			// errorListMenuItem
			// 
			this.errorListMenuItem.Index = 0;
			this.errorListMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.errorListMenuItem.Text = "&Error List";
			this.errorListMenuItem.Click += new System.EventHandler(this.errorListMenuItem_Click);
			// 
			// propertyGridMenuItem
			// 
			this.propertyGridMenuItem.Checked = true;
			this.propertyGridMenuItem.Index = 1;
			this.propertyGridMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.propertyGridMenuItem.Text = "Properties Window";
			this.propertyGridMenuItem.Click += new System.EventHandler(this.propertyGridMenuItem_Click);
			// 
			// helpMenuItem
			// 
			this.helpMenuItem.Index = 5;
			this.helpMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.aboutMenuItem});
			this.helpMenuItem.Text = "&Help";
			// 
			// aboutMenuItem
			// 
			this.aboutMenuItem.Index = 0;
			this.aboutMenuItem.Text = "&About";
			this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
			// 
			// controlsImageList
			// 
			this.controlsImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.controlsImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.controlsImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// propertyGrid1
			// 
			this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.propertyGrid1.CommandsVisibleIfAvailable = true;
			this.propertyGrid1.ContextMenu = this.propertyMenu;
			this.propertyGrid1.LargeButtons = false;
			this.propertyGrid1.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid1.Location = new System.Drawing.Point(4, 30);
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.Size = new System.Drawing.Size(208, 340);
			this.propertyGrid1.TabIndex = 0;
			this.propertyGrid1.Text = "propertyGrid1";
			this.propertyGrid1.ViewBackColor = System.Drawing.SystemColors.Window;
			this.propertyGrid1.ViewForeColor = System.Drawing.SystemColors.WindowText;
			this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
			this.propertyGrid1.SelectedObjectsChanged += new System.EventHandler(this.propertyGrid1_SelectedObjectsChanged);
			// 
			// propertyMenu
			// 
			this.propertyMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.resetMenuItem,
																						 this.menuItem8,
																						 this.descrMenuItem});
			this.propertyMenu.Popup += new System.EventHandler(this.propertyMenu_Popup);
			// 
			// resetMenuItem
			// 
			this.resetMenuItem.Index = 0;
			this.resetMenuItem.Text = "&Reset";
			this.resetMenuItem.Click += new System.EventHandler(this.resetMenuItem_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 1;
			this.menuItem8.Text = "-";
			// 
			// descrMenuItem
			// 
			this.descrMenuItem.Checked = true;
			this.descrMenuItem.Index = 2;
			this.descrMenuItem.Text = "&Description";
			this.descrMenuItem.Click += new System.EventHandler(this.descrMenuItem_Click);
			// 
			// splitter1
			// 
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Location = new System.Drawing.Point(443, 25);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(5, 374);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// viewCanvas
			// 
			this.viewCanvas.AllowDrop = true;
			this.viewCanvas.BackColor = System.Drawing.Color.Gainsboro;
			this.viewCanvas.ContextMenu = this.viewMenu;
			this.viewCanvas.DesignerMode = true;
			this.viewCanvas.Dock = System.Windows.Forms.DockStyle.Fill;
			this.viewCanvas.Location = new System.Drawing.Point(25, 25);
			this.viewCanvas.Name = "viewCanvas";
			this.viewCanvas.PageColumnCount = 1;
			this.viewCanvas.PageRowCount = 1;
			this.viewCanvas.Size = new System.Drawing.Size(418, 241);
			this.viewCanvas.TabIndex = 3;
			this.viewCanvas.Text = "viewCanvas1";
			this.viewCanvas.SizeChanged += new System.EventHandler(this.viewCanvas_SizeChanged);
			this.viewCanvas.Paint += new System.Windows.Forms.PaintEventHandler(this.viewCanvas_Paint);
			this.viewCanvas.KeyDown += new System.Windows.Forms.KeyEventHandler(this.viewCanvas_KeyDown);
			this.viewCanvas.MouseUp += new System.Windows.Forms.MouseEventHandler(this.viewCanvas_MouseUp);
			this.viewCanvas.MouseMove += new System.Windows.Forms.MouseEventHandler(this.viewCanvas_MouseMove);
			this.viewCanvas.MouseDown += new System.Windows.Forms.MouseEventHandler(this.viewCanvas_MouseDown);
			// 
			// viewMenu
			// 
			this.viewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.popupSelectModeItem,
																					 this.popupPanModeItem,
																					 this.popupZoomModeItem});
			// 
			// popupSelectModeItem
			// 
			this.popupSelectModeItem.Index = 0;
			this.popupSelectModeItem.Text = "Select";
			this.popupSelectModeItem.Click += new System.EventHandler(this.popupSelectModeItem_Click);
			// 
			// popupPanModeItem
			// 
			this.popupPanModeItem.Index = 1;
			this.popupPanModeItem.Text = "Pan";
			this.popupPanModeItem.Click += new System.EventHandler(this.popupPanModeItem_Click);
			// 
			// popupZoomModeItem
			// 
			this.popupZoomModeItem.Index = 2;
			this.popupZoomModeItem.Text = "Zoom";
			this.popupZoomModeItem.Click += new System.EventHandler(this.popupZoomModeItem_Click);
			// 
			// images
			// 
			this.images.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.images.ImageSize = new System.Drawing.Size(16, 16);
			this.images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("images.ImageStream")));
			this.images.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// panel2
			// 
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.panel3,
																				 this.splitter2});
			this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel2.Location = new System.Drawing.Point(448, 25);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(216, 374);
			this.panel2.TabIndex = 5;
			// 
			// panel3
			// 
			this.panel3.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.objectComboBox,
																				 this.propertyGrid1});
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(216, 371);
			this.panel3.TabIndex = 0;
			// 
			// objectComboBox
			// 
			this.objectComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.objectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.objectComboBox.Location = new System.Drawing.Point(4, 6);
			this.objectComboBox.Name = "objectComboBox";
			this.objectComboBox.Size = new System.Drawing.Size(208, 21);
			this.objectComboBox.TabIndex = 1;
			this.objectComboBox.SelectedIndexChanged += new System.EventHandler(this.objectComboBox_SelectedIndexChanged);
			// 
			// splitter2
			// 
			this.splitter2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter2.Location = new System.Drawing.Point(0, 371);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(216, 3);
			this.splitter2.TabIndex = 1;
			this.splitter2.TabStop = false;
			this.splitter2.Visible = false;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "rst";
			this.openFileDialog1.Filter = "Report Sharp-Shooter Templates(*.rst)|*.rst|Report Sharp-Shooter Documents(*.rsd)" +
				"|*.rsd|xml files(*.xml)|*.xml|All files(*.*)|*.*";
			this.openFileDialog1.Title = "Open Report";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "rst";
			this.saveFileDialog1.FileName = "doc1";
			this.saveFileDialog1.Filter = "Report Sharp-Shooter Templates(*.rst)|*.rst|Report Sharp-Shooter Documents(*.rsd)" +
				"|*.rsd|xml files(*.xml)|*.xml|All files(*.*)|*.*";
			this.saveFileDialog1.Title = "Save Report";
			// 
			// errorListGroupBox
			// 
			this.errorListGroupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.errorListBox});
			this.errorListGroupBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.errorListGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.errorListGroupBox.Location = new System.Drawing.Point(25, 271);
			this.errorListGroupBox.Name = "errorListGroupBox";
			this.errorListGroupBox.Size = new System.Drawing.Size(418, 104);
			this.errorListGroupBox.TabIndex = 9;
			this.errorListGroupBox.TabStop = false;
			this.errorListGroupBox.Text = "Errors list";
			this.errorListGroupBox.Visible = false;
			// 
			// errorListBox
			// 
			this.errorListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.errorListBox.IntegralHeight = false;
			this.errorListBox.Location = new System.Drawing.Point(3, 16);
			this.errorListBox.Name = "errorListBox";
			this.errorListBox.Size = new System.Drawing.Size(412, 85);
			this.errorListBox.TabIndex = 0;
			this.errorListBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ErrorKeyDown);
			this.errorListBox.DoubleClick += new System.EventHandler(this.ErrorDoubleClick);
			// 
			// splitter3
			// 
			this.splitter3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter3.Location = new System.Drawing.Point(25, 266);
			this.splitter3.Name = "splitter3";
			this.splitter3.Size = new System.Drawing.Size(418, 5);
			this.splitter3.TabIndex = 10;
			this.splitter3.TabStop = false;
			this.splitter3.Visible = false;
			// 
			// toolBar
			// 
			this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.NewDocButton,
																					   this.openDocButton,
																					   this.saveDocButton,
																					   this.sepButton1,
																					   this.cutButton,
																					   this.copyButton,
																					   this.pasteButton,
																					   this.sepButton2,
																					   this.selectModeButton,
																					   this.panModeButton,
																					   this.zoomModeButton,
																					   this.customZommButton,
																					   this.sepButton3,
																					   this.showGridButton,
																					   this.snapGridButton,
																					   this.bandsLayoutButton,
																					   this.sepButton4,
																					   this.moveForwardButton,
																					   this.moveBackwardButton,
																					   this.bringToFrontButton,
																					   this.putToBackButton,
																					   this.sepButton5,
																					   this.addPageButton,
																					   this.deletePageButton,
																					   this.sepButton6,
																					   this.pagePropertiesButton,
																					   this.docPropertiesButton,
																					   this.sepButton7,
																					   this.testScriptButton,
																					   this.previewButton});
			this.toolBar.ButtonSize = new System.Drawing.Size(26, 24);
			this.toolBar.DropDownArrows = true;
			this.toolBar.ImageList = this.images;
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(664, 25);
			this.toolBar.TabIndex = 11;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// NewDocButton
			// 
			this.NewDocButton.ImageIndex = 3;
			this.NewDocButton.Tag = "NewDoc";
			this.NewDocButton.ToolTipText = "New Report Template";
			// 
			// openDocButton
			// 
			this.openDocButton.ImageIndex = 4;
			this.openDocButton.Tag = "OpenDoc";
			this.openDocButton.ToolTipText = "Open Report Template";
			// 
			// saveDocButton
			// 
			this.saveDocButton.ImageIndex = 5;
			this.saveDocButton.Tag = "SaveDoc";
			this.saveDocButton.ToolTipText = "Save Report Template";
			// 
			// sepButton1
			// 
			this.sepButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// cutButton
			// 
			this.cutButton.ImageIndex = 7;
			this.cutButton.Tag = "Cut";
			this.cutButton.ToolTipText = "Cut selected objects to clipboard";
			// 
			// copyButton
			// 
			this.copyButton.ImageIndex = 8;
			this.copyButton.Tag = "Copy";
			this.copyButton.ToolTipText = "Copy selected objects to clipboard";
			// 
			// pasteButton
			// 
			this.pasteButton.ImageIndex = 9;
			this.pasteButton.Tag = "Paste";
			this.pasteButton.ToolTipText = "Paste objects from clipbord";
			// 
			// sepButton2
			// 
			this.sepButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// selectModeButton
			// 
			this.selectModeButton.ImageIndex = 0;
			this.selectModeButton.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.selectModeButton.Tag = "Select";
			this.selectModeButton.ToolTipText = "Select Mode";
			// 
			// panModeButton
			// 
			this.panModeButton.ImageIndex = 2;
			this.panModeButton.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.panModeButton.Tag = "Pan";
			this.panModeButton.ToolTipText = "Pan Mode";
			// 
			// zoomModeButton
			// 
			this.zoomModeButton.DropDownMenu = this.zoomMenu;
			this.zoomModeButton.ImageIndex = 1;
			this.zoomModeButton.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.zoomModeButton.Tag = "Zoom";
			this.zoomModeButton.ToolTipText = "Zoom Mode";
			// 
			// zoomMenu
			// 
			this.zoomMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItem9,
																					 this.menuItem10,
																					 this.menuItem13,
																					 this.menuItem14,
																					 this.menuItem18,
																					 this.menuItem19,
																					 this.menuItem20,
																					 this.menuItem21,
																					 this.pageWidthMenuItem,
																					 this.menuItem23,
																					 this.customMenuItem});
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 0;
			this.menuItem9.Text = "200%";
			this.menuItem9.Click += new System.EventHandler(this.menuItem14_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 1;
			this.menuItem10.Text = "150%";
			this.menuItem10.Click += new System.EventHandler(this.menuItem14_Click);
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 2;
			this.menuItem13.Text = "120%";
			this.menuItem13.Click += new System.EventHandler(this.menuItem14_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Index = 3;
			this.menuItem14.Text = "100%";
			this.menuItem14.Click += new System.EventHandler(this.menuItem14_Click);
			// 
			// menuItem18
			// 
			this.menuItem18.Index = 4;
			this.menuItem18.Text = "75%";
			this.menuItem18.Click += new System.EventHandler(this.menuItem14_Click);
			// 
			// menuItem19
			// 
			this.menuItem19.Index = 5;
			this.menuItem19.Text = "50%";
			this.menuItem19.Click += new System.EventHandler(this.menuItem14_Click);
			// 
			// menuItem20
			// 
			this.menuItem20.Index = 6;
			this.menuItem20.Text = "25%";
			this.menuItem20.Click += new System.EventHandler(this.menuItem14_Click);
			// 
			// menuItem21
			// 
			this.menuItem21.Index = 7;
			this.menuItem21.Text = "10%";
			this.menuItem21.Click += new System.EventHandler(this.menuItem14_Click);
			// 
			// pageWidthMenuItem
			// 
			this.pageWidthMenuItem.Checked = true;
			this.pageWidthMenuItem.Index = 8;
			this.pageWidthMenuItem.Text = "Page Width";
			this.pageWidthMenuItem.Click += new System.EventHandler(this.menuItem22_Click);
			// 
			// menuItem23
			// 
			this.menuItem23.Index = 9;
			this.menuItem23.Text = "Whole Page";
			this.menuItem23.Click += new System.EventHandler(this.menuItem23_Click);
			// 
			// customMenuItem
			// 
			this.customMenuItem.Index = 10;
			this.customMenuItem.Text = "Custom";
			this.customMenuItem.Click += new System.EventHandler(this.menuItem24_Click);
			// 
			// customZommButton
			// 
			this.customZommButton.ImageIndex = 23;
			this.customZommButton.Tag = "CustomZoom";
			this.customZommButton.ToolTipText = "Zoom";
			// 
			// sepButton3
			// 
			this.sepButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// showGridButton
			// 
			this.showGridButton.ImageIndex = 10;
			this.showGridButton.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.showGridButton.Tag = "ShowGrid";
			this.showGridButton.ToolTipText = "Show Grid";
			// 
			// snapGridButton
			// 
			this.snapGridButton.ImageIndex = 11;
			this.snapGridButton.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.snapGridButton.Tag = "SnapGrid";
			this.snapGridButton.ToolTipText = "Snap to Grid";
			// 
			// bandsLayoutButton
			// 
			this.bandsLayoutButton.ImageIndex = 20;
			this.bandsLayoutButton.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.bandsLayoutButton.Tag = "Layout";
			this.bandsLayoutButton.ToolTipText = "Line-up bands";
			// 
			// sepButton4
			// 
			this.sepButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// moveForwardButton
			// 
			this.moveForwardButton.ImageIndex = 12;
			this.moveForwardButton.Tag = "MoveForward";
			this.moveForwardButton.ToolTipText = "Move forward selected objects";
			// 
			// moveBackwardButton
			// 
			this.moveBackwardButton.ImageIndex = 13;
			this.moveBackwardButton.Tag = "MoveBackward";
			this.moveBackwardButton.ToolTipText = "Move backward selected objects";
			// 
			// bringToFrontButton
			// 
			this.bringToFrontButton.ImageIndex = 14;
			this.bringToFrontButton.Tag = "BringToFront";
			this.bringToFrontButton.ToolTipText = "Bring to front selected objects";
			// 
			// putToBackButton
			// 
			this.putToBackButton.ImageIndex = 15;
			this.putToBackButton.Tag = "PutToBack";
			this.putToBackButton.ToolTipText = "Send to back selected objects";
			// 
			// sepButton5
			// 
			this.sepButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// addPageButton
			// 
			this.addPageButton.ImageIndex = 16;
			this.addPageButton.Tag = "AddPage";
			this.addPageButton.ToolTipText = "Add new Page";
			// 
			// deletePageButton
			// 
			this.deletePageButton.ImageIndex = 17;
			this.deletePageButton.Tag = "DeletePage";
			this.deletePageButton.ToolTipText = "Delete current page";
			// 
			// sepButton6
			// 
			this.sepButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// pagePropertiesButton
			// 
			this.pagePropertiesButton.ImageIndex = 18;
			this.pagePropertiesButton.Tag = "PageProperties";
			this.pagePropertiesButton.ToolTipText = "Show page properties";
			// 
			// docPropertiesButton
			// 
			this.docPropertiesButton.ImageIndex = 19;
			this.docPropertiesButton.Tag = "DocProperties";
			this.docPropertiesButton.ToolTipText = "Show Template properties";
			// 
			// sepButton7
			// 
			this.sepButton7.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// testScriptButton
			// 
			this.testScriptButton.ImageIndex = 22;
			this.testScriptButton.Tag = "TestScript";
			this.testScriptButton.ToolTipText = "Test script on errors";
			// 
			// previewButton
			// 
			this.previewButton.ImageIndex = 21;
			this.previewButton.Tag = "Preview";
			this.previewButton.ToolTipText = "Preview Report";
			// 
			// objectsToolBar
			// 
			this.objectsToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.objectsToolBar.ButtonSize = new System.Drawing.Size(25, 25);
			this.objectsToolBar.Dock = System.Windows.Forms.DockStyle.Left;
			this.objectsToolBar.DropDownArrows = true;
			this.objectsToolBar.ImageList = this.controlsImageList;
			this.objectsToolBar.Location = new System.Drawing.Point(0, 25);
			this.objectsToolBar.Name = "objectsToolBar";
			this.objectsToolBar.ShowToolTips = true;
			this.objectsToolBar.Size = new System.Drawing.Size(25, 374);
			this.objectsToolBar.TabIndex = 12;
			this.objectsToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.objectsToolBar_ButtonClick);
			// 
			// pagesTabControl
			// 
			this.pagesTabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.pagesTabControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pagesTabControl.Location = new System.Drawing.Point(25, 375);
			this.pagesTabControl.Name = "pagesTabControl";
			this.pagesTabControl.SelectedIndex = 0;
			this.pagesTabControl.Size = new System.Drawing.Size(418, 24);
			this.pagesTabControl.TabIndex = 13;
			this.pagesTabControl.TabStop = false;
			this.pagesTabControl.SelectedIndexChanged += new System.EventHandler(this.pagesTabControl_SelectedIndexChanged);
			// 
			// DesignerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(664, 421);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.viewCanvas,
																		  this.splitter3,
																		  this.errorListGroupBox,
																		  this.pagesTabControl,
																		  this.splitter1,
																		  this.panel2,
																		  this.objectsToolBar,
																		  this.toolBar,
																		  this.statusBar1});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "DesignerForm";
			this.Text = "Report Sharp-Shooter Designer";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			((System.ComponentModel.ISupportInitialize)(this.zoomPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.unitPanel)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.errorListGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Null until AttachDocument receives a document.
		/// </summary>
		public Document Document
		{
			get {return document;}
		}

		/// <summary>
		/// Set this before AttachDocument, because the preview commands are shown or hidden from
		/// its count at attach time.
		/// </summary>
		public ObjectPointerCollection DataObjects
		{
			get { return dataObjects; } 
			set { dataObjects = value; }
		}

		/// <summary>
		/// Returns the main control of the current selection.
		/// </summary>
		public ReportControl ReportControl
		{
			get {return selectionGroup.Main;}
		}

		/// <summary>
		/// Replaces the edited document. The old name registry is unhooked first; then
		/// template-only commands are shown or hidden, an empty document gets one page, the page
		/// index is clamped, and the grid shows the document. With a null document only the
		/// registry, file name and lists are reset.
		/// </summary>
		internal void AttachDocument(Document document, string fileName, int currentPage)
		{
			ClearContainer();
			this.document = document;
			if(document != null)
			{
				// Band layout, script testing and page tabs apply only to templates, so a plain
				// document hides them.
				bandsLayoutButton.Visible = IsTemplate;
				testScriptButton.Visible = IsTemplate;
				testScriptMenuItem.Visible = IsTemplate;
				sepMenuItem2.Visible = IsTemplate;
				pagesTabControl.Visible = IsTemplate;
				// Preview needs data sources, so it is hidden when there are none even for a
				// template.
				if(DataObjects != null && DataObjects.Count > 0)
				{
					previewButton.Visible = IsTemplate;
					previewMenuItem.Visible = IsTemplate;
				}
				else
				{
					previewButton.Visible = false;
					previewMenuItem.Visible = false;
				}
				
				// An empty document gets one page, so the canvas always has a page to show;
				// InitNew runs after the page is added to the document.
				if(document.Pages.Count==0)
				{
					Page p = new Page();
					document.Pages.Add(p);
					p.InitNew();
				}
				pageIndex = currentPage;
				// An out-of-range start page falls back to the first; for example, currentPage 3
				// with 2 pages gives 0.
				if(pageIndex>=document.Pages.Count)
				{
					pageIndex = 0;
				}
				viewCanvas.Page = document.Pages[pageIndex];
				propertyGrid1.SelectedObject = document;
				if(IsTemplate)
				{
					// Registers all pages and their nested controls, renaming any empty or
					// duplicate names.
					LoadContainer();
				}
				UpdateActions();
			}
			docFileName = fileName;
			// The toolbox is rebuilt because Section types are offered only for templates.
			InitControlList();
			InitReportControlList();
		}

		/// <summary>
		/// The setter ignores out-of-range values and the current value. At the ends NextPage and
		/// PreviousPage therefore do nothing: with 3 pages at index 2, a request for 3 is dropped.
		/// </summary>
		public int PageIndex
		{
			get
			{
				return pageIndex;
			}
			set
			{
				if(Document!=null && pageIndex!=value && value>=0 && value<Document.Pages.Count)
				{
					pageIndex = value;
					viewCanvas.Page = Document.Pages[pageIndex];
					selectionGroup.Clear();
					propertyGrid1.SelectedObject = viewCanvas.Page;
				}
			}
		}
		/// <summary>
		/// Falls back to 0.2 when no document is attached; keyboard nudges and band layout use this
		/// value.
		/// </summary>
		private float GridStep
		{
			get
			{
				if(Document!=null)
				{
					return Document.GridStep;
				}
				return 0.2f;
			}
		}
		private bool GridEnabled
		{
			get
			{
				return Document!=null && Document.SnapToGrid;
			}
		}
		private bool GridShowed
		{
			get
			{
				return Document!=null && Document.ShowGrid;
			}
		}

		private bool IsTemplate
		{
			get
			{
				if(Document==null)
				{
					return false;
				}
				return Document.IsTemplate;
			}
		}
		/// <summary>
		/// Builds the selection group, hooks the wheel, and initializes two assemblies before
		/// InitControlList reads ReportControl.ControlTypes.
		/// </summary>
		private void InitDesigner()
		{
			selectionGroup = new SelectionGroup();
			selectionGroup.Changed+=new EventHandler(Selection_Changed);
			viewCanvas.MouseWheel+=new MouseEventHandler(viewCanvas_MouseWheel);
			Initializator.InitializeAssembly(typeof(Initializator).Assembly);
			Initializator.InitializeAssembly(typeof(ReportControl).Assembly);

			InitControlList();
			// The canvas starts at zoom 0, which it cannot draw or fit to the page width.
			viewCanvas.ZoomScale = 1;
			FillZoomCombo();
			// Adds the bindings tab to every object the grid shows, not just to one type.
			propertyGrid1.PropertyTabs.AddTabType(typeof(BindingsPropertyTab),PropertyTabScope.Static);
			UpdateActions();

			// The grid's site is given this form, the service provider implemented below.
			propertyGrid1.Site = new ReportDesignerSite(null,propertyGrid1,"grid",this);

		}
		/// <summary>
		/// Rebuilds the toolbox as one toggle button per entry of ReportControl.ControlTypes,
		/// skipping Section subclasses unless a template is open. The Type goes in the Tag, and a
		/// type without a usable ToolboxBitmap gets image index 0.
		/// </summary>
		private void InitControlList()
		{
			int imageIndex = 0;
			objectsToolBar.Buttons.Clear();
			foreach(Type t in ReportControl.ControlTypes)
			{
				if(IsTemplate || !t.IsSubclassOf(typeof(Section)))
				{
					imageIndex = 0;
					object[] attr = t.GetCustomAttributes(typeof(ToolboxBitmapAttribute),true);
					if(attr.Length>0)
					{
						ToolboxBitmapAttribute tbbmAttr = (ToolboxBitmapAttribute)attr[0];
						Image img = tbbmAttr.GetImage(t);
						if(img!=null)
						{
							// White pixels of the bitmap are treated as transparent when it is
							// added.
							imageIndex = controlsImageList.Images.Add(img, Color.White);
						}
					}
			
					ToolBarButton tb = new ToolBarButton();
					tb.Style = ToolBarButtonStyle.ToggleButton;
					tb.ImageIndex = imageIndex;
					tb.Tag = t;
					tb.ToolTipText = t.Name;
					objectsToolBar.Buttons.Add(tb);
				}
			}
		}

		/// <summary>
		/// Keeps controlsHash keyed by each control's current name. The old key is found by value
		/// because the control already has its new name. A clash is resolved with a fresh name: if
		/// label1 and label2 exist and label2 is renamed to label1, the old key is dropped and the
		/// control becomes label2 again.
		/// </summary>
		private void controlNameChanged(object sender, PropertyChangedEventArgs e)
		{
			if(e.PropertyName=="Name")
			{
				ReportControl r = (ReportControl)sender;
				string oldName = String.Empty;
				//Find old name
				foreach(string s in controlsHash.Keys)
				{
					if(controlsHash[s]==r)
					{
						oldName = s;
						break;
					}
				}
				// If no entry holds the control, oldName stays empty and Hashtable.Remove of a
				// missing key does nothing.
				controlsHash.Remove(oldName);
				//Check on exist name
				if(controlsHash.Contains(r.Name))
				{
					r.Name = GenerateName(r.GetType());
				}
				controlsHash[r.Name] = r;
			}
		}
		
		/// <summary>
		/// Each page is registered recursively, so nested bands and controls are registered too.
		/// </summary>
		private void LoadContainer()
		{
			if(!IsTemplate)
			{
				return;
			}
			foreach(Page p in document.Pages)
			{
				IncludeInContainer(p);
			}
		}
		
		/// <summary>
		/// Unsubscribes every registered control before emptying the map, so controls of the old
		/// document no longer call back into controlNameChanged.
		/// </summary>
		private void ClearContainer()
		{
			foreach(ReportControl r in controlsHash.Values)
			{
				r.PropertyChanged-=new PropertyChangedEventHandler(controlNameChanged);
			}
			controlsHash.Clear();
		}
		
		/// <summary>
		/// Unregisters the control and, recursively, every control inside it; it does nothing for
		/// non-templates, mirroring IncludeInContainer.
		/// </summary>
		private void RemoveFromContainer(ReportControl c)
		{
			if(!IsTemplate)
			{
				return;
			}
			controlsHash.Remove(c.Name);
			c.PropertyChanged-=new PropertyChangedEventHandler(controlNameChanged);
			if(c is IContainerControl)
			{
				foreach(ReportControl rr in (c as IContainerControl).Controls)
				{
					RemoveFromContainer(rr);
				}
			}
		}
		
		/// <summary>
		/// Returns the first name prefix plus N, counting from 1, that is not a key; with label1
		/// and label2 taken, label produces label3.
		/// </summary>
		private string GenerateName(string prefix)
		{
			string retVal = string.Empty;
			int number = 1;
			do
			{
				retVal = prefix+(number++).ToString();
			}while(controlsHash.Contains(retVal));
			return retVal;
		}
		
		/// <summary>
		/// Lowercases the first letter of the type name, so a type named TextBox yields textBox1,
		/// textBox2 and so on.
		/// </summary>
		private string GenerateName(Type t)
		{
			string prefix = t.Name.Substring(0,1).ToLower()+t.Name.Substring(1);
			return GenerateName(prefix);
		}
		
		/// <summary>
		/// Registers a control and its descendants. An empty or already-used name is replaced
		/// first, which keeps the Add below from hitting a duplicate key; the rename also happens
		/// before subscribing, so it does not reach controlNameChanged.
		/// </summary>
		private void IncludeInContainer(ReportControl c)
		{
			if(!IsTemplate)
			{
				return;
			}
			if(c.Name==String.Empty || controlsHash.Contains(c.Name))
			{
				c.Name = GenerateName(c.GetType());
			}
			c.PropertyChanged+=new PropertyChangedEventHandler(controlNameChanged);
			controlsHash.Add(c.Name, c);
			if(c is IContainerControl)
			{
				foreach(ReportControl rr in (c as IContainerControl).Controls)
				{
					IncludeInContainer(rr);
				}
			}
		}

		#region IServiceProvider Members

		/// <summary>
		/// Only IReportDesignerService (both the Design and the Designer one) and IMeasureUnitService
		/// are provided; any other request gets null.
		/// </summary>
		object IServiceProvider.GetService(Type serviceType)
		{
			if(serviceType==typeof(IReportDesignerService) || serviceType==typeof(JalveVex.Reporting.Designer.IReportDesignerService) || serviceType==typeof(IMeasureUnitService))
			{
				return this;
			}
			else
			{
				return null;
			}
		}

		#endregion

		#region IMeasureUnitService Members

		/// <summary>
		/// Millimeters are reported when no document is attached.
		/// </summary>
		public Unit MeasureUnit
		{
			get
			{
				if(Document==null)
				{
					return Unit.Millimeter;
				}
				else
				{
					return Document.MetricUnit;
				}
			}
		}

		#endregion

		#region
		/// <summary>
		/// Each Switch method sets the mode and its cursor, then calls UpdateActions so the toolbar
		/// buttons, menu checks and popup checks follow.
		/// </summary>
		private void SwitchSelect()
		{
			mode = Mode.Select;
			viewCanvas.Cursor = Cursors.Arrow;
			UpdateActions();
		}
		private void SwitchPan()
		{
			mode = Mode.Pan;
			viewCanvas.Cursor = ReportCursors.Pan;
			UpdateActions();
		}
		private void SwitchZoom()
		{
			mode = Mode.Zoom;
			viewCanvas.Cursor = ReportCursors.Zoom;
			UpdateActions();
		}

		private void FillZoomCombo()
		{
			// Rounds to a whole percent; for example, ZoomScale 1.234 shows as Zoom: 123%.
			zoomPanel.Text = "Zoom: "+Math.Round(viewCanvas.ZoomScale*100, 0).ToString()+"%";
		}
		
		/// <summary>
		/// Zooms outside 0.1 to 10 are ignored without notice, so pressing minus at 10% leaves the
		/// zoom alone; an accepted zoom also recentres the page.
		/// </summary>
		private void SetZoomScale(float zoom)
		{
			if( zoom>=0.1f && zoom<=10 )
			{
				viewCanvas.ZoomScale = zoom;
				FillZoomCombo();
				CenterPage();
			}
		}
		
		/// <summary>
		/// Writes the document as XML to docFileName. Errors are shown in a message box and
		/// swallowed, so callers cannot tell whether the save succeeded.
		/// </summary>
		private void SaveTemplate()
		{
			try
			{
				XmlSerializationManager xsm = new XmlSerializationManager();
				xsm.Serialize(document, docFileName);
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message, "Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		private void SaveDocument()
		{
			// With no file name yet, saving asks for one first.
			if(docFileName==String.Empty)
			{
				SaveDocumentAs();
			}
			else
			{
				SaveTemplate();
			}
		}
		
		/// <summary>
		/// The default extension and the filter (1-based: 1 is templates, 2 is documents) follow
		/// the document kind. Cancelling leaves docFileName unchanged.
		/// </summary>
		private void SaveDocumentAs()
		{
			if(Document!=null && Document.IsTemplate)
			{
				saveFileDialog1.DefaultExt = "rst";
				saveFileDialog1.FilterIndex = 1;
			}
			else
			{
				saveFileDialog1.DefaultExt = "rsd";
				saveFileDialog1.FilterIndex = 2;
			}

			if(saveFileDialog1.ShowDialog()==DialogResult.OK)
			{
				docFileName = saveFileDialog1.FileName;
				SaveTemplate();
			}

		}
		
		private void AddReportControlToList(ReportComponent r)
		{
			objectList.Add(r);
			// The display text is the name, two spaces, then the type name; this text is also the
			// sort key.
			objectNames.Add( r.Name+"  "+r.GetType().Name);
		}
		
		/// <summary>
		/// Adds a component and then, depth first, every control nested in it.
		/// </summary>
		private void AddControlList(ReportComponent r)
		{
			AddReportControlToList(r);
			if(r is IContainerControl)
			{
				foreach(ReportControl c in (r as IContainerControl).Controls)
				{
					AddControlList(c);
				}
			}
		}
		
		/// <summary>
		/// Rebuilds the combo box: the document, every page, and the controls of the current page
		/// only. The two lists are sorted together by display text, and the object now in the grid
		/// is reselected. If it is not listed, IndexOf gives -1 and the combo shows no selection.
		/// </summary>
		private void InitReportControlList()
		{
			try
			{
				if(Document!=null)
				{
					ReportComponent selObj = (ReportComponent)propertyGrid1.SelectedObject;
					if(viewCanvas.Page!=null)
					{
						objectComboBox.Items.Clear();
						objectList.Clear();
						objectNames.Clear();
						AddReportControlToList(Document);
						foreach(Page p in Document.Pages)
						{
							AddReportControlToList(p);
						}
						foreach(ReportComponent r in viewCanvas.Page.Controls)
						{
							AddControlList(r);
						}

					}
					object[] objArray = objectList.ToArray();
					object[] names = objectNames.ToArray();
					// Array.Sort with a keys array reorders objArray in step with names, which
					// keeps the two lists parallel.
					Array.Sort(names, objArray);
					objectList.Clear();
					objectList.AddRange(objArray);
					objectNames.Clear();
					objectNames.AddRange(names);
					objectComboBox.Items.AddRange(objectNames.ToArray());
					int index = objectList.IndexOf(selObj);
					// Setting SelectedIndex raises SelectedIndexChanged and so calls SelectObject,
					// unless inSelectObjectFlag is already set.
					objectComboBox.SelectedIndex = index;
				}
				else
				{
					objectComboBox.SelectedItem = null;
				}
				// Page tabs are resynchronised here too, since this runs after pages are added,
				// removed or renamed.
				UpdatePagesPanel();
			}
			catch
			{
				MessageBox.Show("111");
			}
		}
		
		private void NewDocument()
		{
			// A new document starts at page 0 with no file name, so the first save asks for a
			// path.
			AttachDocument(new Document(), String.Empty, 0);
			docFileName = String.Empty;
		}
		
		/// <summary>
		/// A file that fails to load or whose root is not a Document is reported in a message box;
		/// AttachDocument is not reached, so the current document stays attached.
		/// </summary>
		private void OpenDocument()
		{
			if(openFileDialog1.ShowDialog()==DialogResult.OK)
			{
				try
				{
					XmlSerializationManager xsm = new XmlSerializationManager();
					Document doc = (Document)xsm.DeSerialize(openFileDialog1.FileName);
					docFileName = openFileDialog1.FileName;
					AttachDocument(doc, docFileName, 0);
				}
				catch(Exception e)
				{
					MessageBox.Show(e.Message, "Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Clears the selection before assigning the grid, so the document is the last thing
		/// written to the grid.
		/// </summary>
		private void ShowDocumentProperties()
		{
			selectionGroup.Clear();
			propertyGrid1.SelectedObject = Document;
			viewCanvas.Invalidate();

		}
		
		/// <summary>
		/// Same order as ShowDocumentProperties, but the grid shows the current page.
		/// </summary>
		private void ShowPageProperties()
		{
			selectionGroup.Clear();
			propertyGrid1.SelectedObject = viewCanvas.Page;
			viewCanvas.Invalidate();

		}
		
		/// <summary>
		/// Serialises the main selection into a ReportClipboard as XML text and puts that string on
		/// the system clipboard; with an empty selection the clipboard is left untouched.
		/// </summary>
		internal void CopyToClipboard()
		{
			if(!selectionGroup.IsEmpty)
			{
				ReportClipboard rc = new ReportClipboard();
				foreach(ReportControl r in selectionGroup.MainSelection)
				{
					rc.Controls.Add(r);
				}
				StringWriter sw = new StringWriter();
				XmlSerializationManager xsm = new XmlSerializationManager();
				xsm.Serialize(rc, sw);
				DataObject dataObject = new DataObject(sw.GetStringBuilder().ToString());
				Clipboard.SetDataObject(dataObject);
			}

		}
		
		/// <summary>
		/// Copying runs before deleting, so the controls are serialised while still in their
		/// parents.
		/// </summary>
		private void CutToClipboard()
		{
			CopyToClipboard();
			DeleteSelection();
		}	
		
		/// <summary>
		/// Reads clipboard text, deserialises it as a ReportClipboard and moves its controls into
		/// the main selected control if that is a container, otherwise into the current page. Each
		/// pasted control is registered, so a name already in use is renamed. Any failure shows a
		/// message, and controls added before it remain.
		/// </summary>
		internal void PasteFromClipboard()
		{
			IDataObject dataObject = Clipboard.GetDataObject();
			String dataS = dataObject==null ? null : (String)dataObject.GetData(typeof(String));
			if(dataS!=null && dataS!=String.Empty)
			{
				ReportClipboard rc=null;
				try
				{
					StringReader sr = new StringReader(dataS);
					XmlSerializationManager xsm = new XmlSerializationManager();
					rc = (ReportClipboard)xsm.DeSerialize(sr);
					IContainerControl parent = null;
					if(!selectionGroup.IsEmpty && selectionGroup.Main is IContainerControl)
					{
						parent = selectionGroup.Main as IContainerControl;
					}
					else
					{
						parent = viewCanvas.Page;
					}
					foreach(ReportControl r in rc.Controls)
					{
						parent.Controls.Add(r);
						IncludeInContainer(r);
					}
					// Emptying rc.Controls after the move leaves the pasted controls only in their
					// new parent.
					rc.Controls.Clear();
				}
				catch
				{
					MessageBox.Show("Can't paste data from clipboard", "Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				viewCanvas.Invalidate();
			}
		}
		
		/// <summary>
		/// Works in two passes: first every selected control with a container parent is detached
		/// and collected, then each collected control is unregistered with its children. Selected
		/// controls without a container parent stay where they are.
		/// </summary>
		private void DeleteSelection()
		{
			ArrayList list = new ArrayList();
			foreach(ReportControl r in selectionGroup.Selection)
			{
				if(r.Parent!=null && r.Parent is IContainerControl)
				{
					(r.Parent as IContainerControl).Controls.Remove(r);
					list.Add(r);
				}
			}
			foreach(ReportControl r in list)
			{
				RemoveFromContainer(r);
			}
			// The grid falls back to the document because no control is selected after deletion;
			// bands are re-laid out while the line-up toggle is pressed.
			selectionGroup.Clear();
			propertyGrid1.SelectedObject = Document;
			if(bandsLayoutButton.Pushed)
			{
				LayoutBands();
			}
			viewCanvas.Invalidate();
		}
		
		/// <summary>
		/// Appends a page, initialises it after adding it, registers it, then shows it through the
		/// PageIndex setter, which also clears the selection.
		/// </summary>
		public void AddPage()
		{
			Page p = new Page();
			Document.Pages.Add(p);
			p.InitNew();
			IncludeInContainer(p);
			PageIndex = Document.Pages.Count-1;
			InitReportControlList();
			propertyGrid1.SelectedObject = viewCanvas.Page;
			UpdateActions();
		}
		
		/// <summary>
		/// Keeps at least one page and asks before deleting. If the last page was removed, the
		/// index moves to the new last page; otherwise the same index now shows the next page. For
		/// example, deleting B from A, B, C at index 1 shows C at index 1.
		/// </summary>
		public void DeletePage()
		{
			if(Document.Pages.Count>1)
			{
				if(MessageBox.Show("Page '"+viewCanvas.Page.Name+"' will be deleted permanently.", 
					"Report Sharp-Shooter", 
					MessageBoxButtons.OKCancel, 
					MessageBoxIcon.Warning)==DialogResult.OK)
				{
					int oldPageIndex=PageIndex;                      
					Page p = viewCanvas.Page;
					Document.Pages.Remove(p);
					RemoveFromContainer(p);
					if(oldPageIndex>Document.Pages.Count-1)
					{
						PageIndex = Document.Pages.Count-1;
					}
					// The canvas page is set here because the PageIndex setter does nothing when
					// the index is unchanged.
					viewCanvas.Page = Document.Pages[PageIndex];
					propertyGrid1.SelectedObject = viewCanvas.Page;
					InitReportControlList();
					UpdateActions();
				}

			}

		}
		
		public void NextPage()
		{
			PageIndex++;
			UpdateActions();
		}
		
		public void PreviousPage()
		{
			PageIndex--;
			UpdateActions();
		}
		
		/// <summary>
		/// Writes pageIndex directly instead of using the setter; a page not in the document gives
		/// an index of -1.
		/// </summary>
		public void SelectPage(Page p)
		{
			selectionGroup.Clear();
			pageIndex = Document.Pages.IndexOf(p);
			viewCanvas.Page = p;
			propertyGrid1.SelectedObject = p;
			UpdateActions();
		}
		
		/// <summary>
		/// Requires an attached document. The grid is refreshed only when it shows the document,
		/// the only object whose ShowGrid it displays.
		/// </summary>
		public void ToggleShowGrid()
		{
			Document.ShowGrid ^= true;
			if(propertyGrid1.SelectedObject==Document)
			{
				propertyGrid1.Refresh();
			}
			viewCanvas.Invalidate();
			UpdateActions();
		}

		/// <summary>
		/// Same pattern as ToggleShowGrid, for SnapToGrid.
		/// </summary>
		public void ToggleSnapToGrid()
		{
			Document.SnapToGrid ^= true;
			if(propertyGrid1.SelectedObject==Document)
			{
				propertyGrid1.Refresh();
			}
			viewCanvas.Invalidate();
			UpdateActions();
		}		

		/// <summary>
		/// This and the next three z-order commands act only on the main selected control, not on
		/// the whole selection.
		/// </summary>
		public void SelectionBringToFront()
		{
			if(!selectionGroup.IsEmpty)
			{
				selectionGroup.Main.BringToFront();
				viewCanvas.Invalidate();
				UpdateActions();
			}

		}
		public void SelectionPutToBack()
		{
			if(!selectionGroup.IsEmpty)
			{
				selectionGroup.Main.PutToBack();
				viewCanvas.Invalidate();
				UpdateActions();
			}

		}
		public void SelectionMoveForward()
		{
			if(!selectionGroup.IsEmpty)
			{
				selectionGroup.Main.MoveForward();
				viewCanvas.Invalidate();
				UpdateActions();
			}

		}
		public void SelectionMoveBackward()
		{
			if(!selectionGroup.IsEmpty)
			{
				selectionGroup.Main.MoveBackward();
				viewCanvas.Invalidate();
				UpdateActions();
			}

		}
		
		/// <summary>
		/// Makes the tab strip match the pages: missing tabs are appended, extra tabs are removed
		/// from the end and disposed, then every tab's text and Tag are reset by position and the
		/// current page's tab is selected. For example, 3 tabs and 2 pages removes and disposes tab
		/// index 2.
		/// </summary>
		private void UpdatePagesPanel()
		{
			if(Document==null)
			{
				return;
			}
			if(!IsTemplate)
			{
				return;
			}
			if(pagesTabControl.TabCount<Document.Pages.Count)
			{
				for(int i=pagesTabControl.TabCount;i<Document.Pages.Count;i++)
				{
					Page p = Document.Pages[i];
					TabPage page = new TabPage();
					page.Text = p.Name;
					page.Tag = p;
                    pagesTabControl.TabPages.Add(page);
					page.ToolTipText = p.Name;
				}
			}
			if(pagesTabControl.TabCount>Document.Pages.Count)
			{
				for(int i=pagesTabControl.TabCount-1;i>Document.Pages.Count-1;i--)
				{
					TabPage tabPage = pagesTabControl.TabPages[i];
					pagesTabControl.TabPages.Remove(tabPage);
					tabPage.Dispose();
				}
			}
			foreach(TabPage tabPage in pagesTabControl.TabPages)
			{
				Page p = Document.Pages[pagesTabControl.TabPages.IndexOf(tabPage)];
				tabPage.Text = p.Name;
				tabPage.Tag = p;
				if(viewCanvas.Page==tabPage.Tag)
				{
					pagesTabControl.SelectedTab = tabPage;
				}
			}
		}
		
		private void UpdateActions()
		{
			if(Document!=null)
			{
				unitPanel.Text = "Units = "+Document.MetricUnit;
				UpdatePagesPanel();
			}
			// Each mode button is updated only when its Pushed state differs; the matching menu
			// items and popup items are set unconditionally.
			if(selectModeButton.Pushed!=(mode==Mode.Select))
			{
				selectModeButton.Pushed = (mode==Mode.Select);
			}
			selectModeItem.Checked = mode==Mode.Select;
			popupSelectModeItem.Checked = mode==Mode.Select;
			if(panModeButton.Pushed!=(mode==Mode.Pan))
			{
				panModeButton.Pushed = (mode==Mode.Pan);
			}
			panModeItem.Checked = mode==Mode.Pan;
			popupPanModeItem.Checked = mode==Mode.Pan;
			if(zoomModeButton.Pushed!=(mode==Mode.Zoom))
			{
				zoomModeButton.Pushed = mode==Mode.Zoom;
			}
			zoomModeItem.Checked = mode==Mode.Zoom;	
			popupZoomModeItem.Checked = mode==Mode.Zoom;
			foreach(ToolBarButton b in objectsToolBar.Buttons)
			{
				// newObject is read only when mode is Add, thanks to the short-circuit &&; the
				// button whose Tag is the new object's Type shows pushed.
				if(b.Pushed !=(mode==Mode.Add && newObject.GetType()==b.Tag))
				{
					b.Pushed = (mode==Mode.Add && newObject.GetType()==b.Tag);
				}
				
			}
			snapGridButton.Pushed = GridEnabled;
			showGridButton.Pushed = GridShowed;
			// The four z-order buttons need exactly one selected control.
			bool enbl = selectionGroup.Single!=null;
			bringToFrontButton.Enabled = enbl;
			putToBackButton.Enabled = enbl;
			moveBackwardButton.Enabled = enbl;
			moveForwardButton.Enabled = enbl;
			if(Document!=null)
			{
				// Mirrors DeletePage, which refuses to remove the only page.
				deletePageButton.Enabled = Document.Pages.Count>1;
			}
			else
			{
				deletePageButton.Enabled = false;
			}
			FillZoomCombo();
		}

		#region Bands Layout
		/// <summary>
		/// Grows a band so its lowest child fits; it never shrinks. Children with bottoms 10 and 25
		/// in a band of height 20 give a height of 25.
		/// </summary>
		private void LayoutBand(BandBase band)
		{
			float distY = 0;
			foreach(ReportControl r in band.Controls)
			{
				float bottom = r.Bounds.Bottom;
				distY = Math.Max(bottom, distY);
			}
			if(distY>band.Size.Height)
			{
				band.Size = new Vector(band.Size.X, distY);
			}
		}

		/// <summary>
		/// Stacks a data band's child bands from Y = 50, each laid out first (nested data bands
		/// recursively), placed through Quant with the grid step, and followed by a one-step gap.
		/// The band's height becomes the final offset, so unlike LayoutBand this can shrink it.
		/// With step 0.2 and before Quant, a child 5 high at 50 ends at 55, and the next starts at
		/// 55.2.
		/// </summary>
		private void LayoutDataBand(DataBand band)
		{
			float distY = 50;
			BandBase[] bands = GetSortedBands(band);
			foreach(BandBase r in bands)
			{
				if(r is DataBand)
				{
					LayoutDataBand((DataBand)r);
				}
				else
				{
					LayoutBand(r);
				}
				r.Location = new Vector(0,distY).Quant( GridStep, GridStep);
				distY = r.Bounds.Bottom+GridStep;
			}
			band.Size = new Vector(band.Size.X, distY);
		}

		/// <summary>
		/// Collects only BandBase children and orders them by SortPriority, then by current Y,
		/// using an exchange sort. Equal priority keeps the user's vertical order, so of two bands
		/// with the same priority at Y 30 and Y 10, the one at 10 comes first.
		/// </summary>
		private BandBase[] GetSortedBands(IContainerControl cont)
		{
				ArrayList bands = new ArrayList();
				foreach(ReportControl r in cont.Controls)
				{
					if(r is BandBase)
					{
						bands.Add(r);
					}
				}
				BandBase[] bs = (BandBase[])bands.ToArray(typeof(BandBase));
				for(int i=0;i<bs.Length;i++)
				{
					for(int j=i+1; j<bs.Length; j++)
					{
						if(bs[i].SortPriority>bs[j].SortPriority || 
							(bs[i].SortPriority==bs[j].SortPriority && 
							bs[i].Location.Y>bs[j].Location.Y)
							)
						{
							BandBase b = bs[i];
							bs[i] = bs[j];
							bs[j] = b;
						}
					}
				}
				return bs;
		}

		/// <summary>
		/// Stacks the page's bands from the top margin with a one-grid-step gap, after laying out
		/// each band's content; the page itself is not resized.
		/// </summary>
		private void LayoutPage(Page p)
		{
			float distY = p.Margins.Top;
			BandBase[] bands = GetSortedBands(p);

			foreach(BandBase r in bands)
			{
				if(r is DataBand)
				{
					LayoutDataBand((DataBand)r);
				}
				else
				{
					LayoutBand(r);
				}
				r.Location = new Vector(0,distY).Quant( GridStep, GridStep);
				distY = r.Bounds.Bottom;
				distY+=GridStep;
			}
		}

		/// <summary>
		/// Only the page on the canvas is laid out.
		/// </summary>
		private void LayoutBands()
		{
			LayoutPage(viewCanvas.Page);
			viewCanvas.Invalidate();
		}
		#endregion

		#endregion
		#region
		/// <summary>
		/// Appends and never clears, and it recurses into every container, even one lying outside
		/// boundRect; callers must set boundRect and empty controlList first.
		/// </summary>
		private void GetControlList(ContainerControl rr)
		{
			foreach(ReportControl r in rr.Controls)
			{
				if(boundRect.Contains(r.PageBounds))
				{
					controlList.Add(r);
				}
				if(r is ContainerControl)
				{
					GetControlList((ContainerControl)r);
				}
			}
		}
		#endregion

		#region
		private void viewCanvas_MouseUp(object sender, MouseEventArgs e)
		{
			// Finishing a lasso replaces the selection unless Shift is held, in which case the
			// lasso adds to it.
			if(lassoMode)
			{
				if((ModifierKeys & Keys.Shift) == 0)
				{
					selectionGroup.Clear();
				}
				SelectObjects();
				lassoMode = false;
				viewCanvas.Invalidate();
			}
			if(drag)
			{
				switch(mode)
				{
					case Mode.Select:
					{
						drag = false;
						propertyGrid1.Refresh();
						if(bandsLayoutButton.Pushed)
						{
							LayoutBands();
						}
						break;
					}
					case Mode.Pan:
					{
						drag = false;
						viewCanvas.Cursor = ReportCursors.Pan;
						break;
					}
					// After placing a new object the designer returns to select mode and shows
					// that object in the grid.
					case Mode.Add:
					{
						drag = false;
						viewCanvas.Cursor = Cursors.Arrow;
						SwitchSelect();
						propertyGrid1.SelectedObject = newObject;
						if(bandsLayoutButton.Pushed)
						{
							LayoutBands();
						}

						break;
					}
					case Mode.Zoom:
					{
						drag = false;
						break;
					}
				}
			}
		}

		/// <summary>
		/// One or no selected control goes to SelectedObject. Several go to SelectedObjects with
		/// Main first and the rest in selection order: {a, b, c} with main b gives [b, a, c].
		/// </summary>
		private void Selection_Changed(object sender, EventArgs e)
		{
			if(selectionGroup.IsSingle || selectionGroup.Selection.Count==0)
			{
				propertyGrid1.SelectedObject = selectionGroup.Main;

			}
			else
			{
				object[] objArray = new object [selectionGroup.Selection.Count];
				int i = 1;
				foreach(ReportControl r in selectionGroup.Selection)
				{
					if(r!=selectionGroup.Main)
					{
						objArray[i] = r;
						i++;
					}
				}
				objArray[0] = selectionGroup.Main;
				propertyGrid1.SelectedObjects = objArray;
			}
		}

		private void popupSelectModeItem_Click(object sender, EventArgs e)
		{
			SwitchSelect();
		}

		private void popupPanModeItem_Click(object sender, EventArgs e)
		{
			SwitchPan();
		}
		/// <summary>
		/// Draws a 7 by 7 handle centred on the given point.
		/// </summary>
		private void DrawController(Graphics g, int x, int y, Color color)
		{
			Rectangle rect = new Rectangle(x-3, y-3, 7, 7);
			if(rect.Width!=0 && rect.Height!=0)
			{
				g.FillEllipse(new SolidBrush(color), rect);
				g.DrawEllipse(Pens.Black, rect);
			}
		}
		/// <summary>
		/// Draws eight handles per selected control, at corners and edge midpoints, with darker
		/// corners for the main one. The lasso rectangle is normalised with Min and Abs so any drag
		/// direction works: from (50,40) to (10,60) gives x 10, y 40, width 40, height 20.
		/// </summary>
		private void viewCanvas_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			foreach(ReportControl r in selectionGroup.Selection)
			{
				Rectangle rect = viewCanvas.ToView(r.PageBounds);
				Color edgePointColor = Color.LightSteelBlue;
				Color sidePointColor = Color.Azure;
				if(r==selectionGroup.Main)
				{
					edgePointColor = Color.SteelBlue;
				}
				DrawController(e.Graphics, rect.Left, rect.Top, edgePointColor);
				DrawController(e.Graphics, rect.Right, rect.Bottom, edgePointColor);
				DrawController(e.Graphics, rect.Right, rect.Top, edgePointColor);
				DrawController(e.Graphics, rect.Left, rect.Bottom, edgePointColor);

				int midX = rect.Left + rect.Width / 2;
				int midY = rect.Top + rect.Height / 2;
				DrawController(e.Graphics, rect.Left, midY, sidePointColor);
				DrawController(e.Graphics, rect.Right, midY, sidePointColor);
				DrawController(e.Graphics, midX, rect.Top, sidePointColor);
				DrawController(e.Graphics, midX, rect.Bottom, sidePointColor);
			}

			if(lassoMode)
			{
				using(Pen rectPen = new Pen(Color.Black))
				{
					rectPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					float x = Math.Min(fromSelection.X, toSelection.X);
					float y = Math.Min(fromSelection.Y, toSelection.Y);
					float width = Math.Abs(toSelection.X-fromSelection.X);
					float height = Math.Abs(toSelection.Y-fromSelection.Y);
					e.Graphics.DrawRectangle(rectPen, x, y, width, height);
				}
			}
		}

		private void popupZoomModeItem_Click(object sender, EventArgs e)
		{
			SwitchZoom();
		}

		private void saveItem_Click(object sender, EventArgs e)
		{
			SaveDocument();
		}

		private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// A rename changes the combo's display text and sort order, so the list is rebuilt.
			if(e.ChangedItem.Label == "Name")
			{
				InitReportControlList();
			}
			UpdateActions();
			viewCanvas.Invalidate();
		}

		private void docPropertiesItem_Click(object sender, System.EventArgs e)
		{
			ShowDocumentProperties();
		}

		private void pagePropertiesItem_Click(object sender, System.EventArgs e)
		{
			ShowPageProperties();
		}

		private void openItem_Click(object sender, System.EventArgs e)
		{
			OpenDocument();
		}

		private void cutItem_Click(object sender, System.EventArgs e)
		{
			CutToClipboard();
		}

		private void copyItem_Click(object sender, System.EventArgs e)
		{
			CopyToClipboard();
		}

		private void pasteItem_Click(object sender, System.EventArgs e)
		{
			PasteFromClipboard();
		}

		private void deleteIten_Click(object sender, System.EventArgs e)
		{
			DeleteSelection();
		}

		private void saveAsItem_Click(object sender, System.EventArgs e)
		{
			SaveDocumentAs();
		}

		private void menuItem15_Click(object sender, System.EventArgs e)
		{
			AddPage();
		}

		private void menuItem17_Click(object sender, System.EventArgs e)
		{
			DeletePage();
		}
		
		private void nextPageItem_Click(object sender, System.EventArgs e)
		{
			NextPage();
		}

		private void previousPageItem_Click(object sender, System.EventArgs e)
		{
			PreviousPage();
		}

		private void selectModeItem_Click(object sender, EventArgs e)
		{
			SwitchSelect();
		}

		private void panModeItem_Click(object sender, EventArgs e)
		{
			SwitchPan();
		}

		private void zoomModeItem_Click(object sender, EventArgs e)
		{
			SwitchZoom();
		}



		private void menuItem2_Click(object sender, EventArgs e)
		{
			NewDocument();
		}

		private void exitMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}
		#endregion

		#region
		/// <summary>
		/// Applies one keyboard edit to a control: Shift resizes by a tenth of the grid step,
		/// Control moves by a tenth, Alt moves by a full step. Shift is tested first, so
		/// Shift+Control resizes. With step 0.2, Control+Right moves 0.02 and Shift+Left narrows by
		/// 0.02. It returns false for plain arrows and other keys.
		/// </summary>
		private bool ProcessKey(ReportControl r, KeyEventArgs e)
		{
			bool retVal = false;
			switch(e.KeyCode)
			{
				case Keys.Left:
				{
					if(e.Shift)
					{
						float step = viewCanvas.Page.Document.GridStep/10;
						r.Size = new Vector(r.Size.Width-step, r.Size.Height);
						retVal = true;
					}
					else if(e.Control)
					{
						float step = viewCanvas.Page.Document.GridStep/10;
						r.Location = new Vector(r.Location.X-step, r.Location.Y);
						retVal = true;
					}
					else if(e.Alt)
					{
						float step = viewCanvas.Page.Document.GridStep;
						r.Location = new Vector(r.Location.X-step, r.Location.Y);
						retVal = true;
					}
					break;
				}
				case Keys.Right:
				{
					if(e.Shift)
					{
						float step = viewCanvas.Page.Document.GridStep/10;
						r.Size = new Vector(r.Size.Width+step, r.Size.Height);
						retVal = true;
					}
					else if(e.Control)
					{
						float step = viewCanvas.Page.Document.GridStep/10;
						r.Location = new Vector(r.Location.X+step, r.Location.Y);
						retVal = true;
					}
					else if(e.Alt)
					{
						float step = viewCanvas.Page.Document.GridStep;
						r.Location = new Vector(r.Location.X+step, r.Location.Y);
						retVal = true;
					}
					break;
				}
				case Keys.Up:
				{
					if(e.Shift)
					{
						float step = viewCanvas.Page.Document.GridStep/10;
						r.Size = new Vector(r.Size.Width, r.Size.Height-step);
						retVal = true;
					}
					else if(e.Control)
					{
						float step = viewCanvas.Page.Document.GridStep/10;
						r.Location = new Vector(r.Location.X, r.Location.Y-step);
						retVal = true;
					}
					else if(e.Alt)
					{
						float step = viewCanvas.Page.Document.GridStep;
						r.Location = new Vector(r.Location.X, r.Location.Y-step);
						retVal = true;
					}
					break;
				}
				case Keys.Down:
				{
					if(e.Shift)
					{
						float step = viewCanvas.Page.Document.GridStep/10;
						r.Size = new Vector(r.Size.Width, r.Size.Height+step);
						retVal = true;
					}
					else if(e.Control)
					{
						float step = viewCanvas.Page.Document.GridStep/10;
						r.Location = new Vector(r.Location.X, r.Location.Y+step);
						retVal = true;
					}
					else if(e.Alt)
					{
						float step = viewCanvas.Page.Document.GridStep;
						r.Location = new Vector(r.Location.X, r.Location.Y+step);
						retVal = true;
					}
					break;
				}
			}
			return retVal;
		}

		#endregion		
		
		/// <summary>
		/// Plain Delete removes the selection. Other plain keys scroll or zoom the view, and any
		/// modified arrow key is then applied to each main selected control through ProcessKey; the
		/// canvas repaints only if something changed.
		/// </summary>
		private void viewCanvas_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Delete && !e.Alt && !e.Shift && !e.Control)
			{
				DeleteSelection();
			}
			else
			{
				bool processKey = false;

				if(!e.Alt && !e.Control && !e.Shift && viewCanvas.Page!=null)
				{
					// Plain arrows shift the view origin by one grid step, and selected controls
					// are not moved, since ProcessKey ignores unmodified arrows.
					float bigStep = viewCanvas.Page.Document.GridStep;
					switch(e.KeyCode)
					{
						case Keys.Separator:
							break;
						case Keys.Left:
						{
							viewCanvas.Origin = new PointF(viewCanvas.Origin.X+bigStep, viewCanvas.Origin.Y);
							processKey = true;
							break;
						}
						case Keys.Right:
						{
							viewCanvas.Origin = new PointF(viewCanvas.Origin.X-bigStep, viewCanvas.Origin.Y);
							processKey = true;
							break;
						}
						case Keys.Up:
						{
							viewCanvas.Origin = new PointF(viewCanvas.Origin.X, viewCanvas.Origin.Y+bigStep);
							processKey = true;
							break;
						}
						case Keys.Down:
						{
							viewCanvas.Origin = new PointF(viewCanvas.Origin.X, viewCanvas.Origin.Y-bigStep);
							processKey = true;
							break;
						}
						case Keys.PageUp:
						{
							// Page Up and Page Down scroll by a third of the page height.
							viewCanvas.Origin = new PointF(viewCanvas.Origin.X, viewCanvas.Origin.Y + viewCanvas.Page.Size.Height/3);
							processKey = true;
							break;
						}
						case Keys.PageDown:
						{
							viewCanvas.Origin = new PointF(viewCanvas.Origin.X, viewCanvas.Origin.Y - viewCanvas.Page.Size.Height/3);
							processKey = true;
							break;
						}
						case Keys.Home:
						{
							viewCanvas.Origin = new PointF(viewCanvas.Origin.X, 0);
							processKey = true;
							break;
						}
						case Keys.End:
						{
							// End sets the origin so the page's bottom edge lines up with the
							// bottom of the canvas, in page units.
							viewCanvas.Origin = new PointF(viewCanvas.Origin.X, viewCanvas.Size.Height/viewCanvas.PixelScale - viewCanvas.Page.Size.Y);
							processKey = true;
							break;
						}
						case Keys.Add:
						{
							// Plus and minus step the zoom by 0.1 and mark Custom as the checked
							// zoom entry.
							ClearZoomChecked();
							customMenuItem.Checked = true;
							SetZoomScale(viewCanvas.ZoomScale+0.1f);
							processKey = true;
							break;
						}
						case Keys.Subtract:
						{
							ClearZoomChecked();
							customMenuItem.Checked = true;
							SetZoomScale(viewCanvas.ZoomScale-0.1f);
							processKey = true;
							break;
						}
					}
				}
				if(!selectionGroup.IsEmpty)
				{
					foreach(ReportControl r in selectionGroup.MainSelection)
					{
						processKey |= ProcessKey(r, e);
					}
				}
				if(processKey)
				{
					viewCanvas.Invalidate();
				}
			}
		}
		#region Selection
		/// <summary>
		/// Handles an object chosen in the combo (fromCombo) or shown in the grid. A page from the
		/// combo becomes the canvas page and the list is rebuilt. A page from the grid only
		/// rebuilds the list. The document clears the selection, and a control is selected only
		/// when it comes from the combo. Index -1 does nothing.
		/// </summary>
		private void SelectObject(int index, bool fromCombo)
		{
			if(!inSelectObjectFlag)
			{
				inSelectObjectFlag = true;
				if(index!=-1)
				{
					object o = objectList[index];
					if(objectComboBox.SelectedIndex!=index)
					{
						objectComboBox.SelectedIndex=index;
					}
					if(o is Page)
					{
						if(fromCombo)
						{
							if(viewCanvas.Page!=o)
							{
								selectionGroup.Clear();
								pageIndex = Document.Pages.IndexOf((Page)o);
								viewCanvas.Page=(Page)o;
								InitReportControlList();
								// The index is looked up again because the rebuilt list holds
								// another page's controls and is sorted afresh.
								index = objectList.IndexOf(o);
								if(objectComboBox.SelectedIndex!=index)
								{
									objectComboBox.SelectedIndex=index;
								}
								if(propertyGrid1.SelectedObject!=o)
								{
									propertyGrid1.SelectedObject = o;
								}
								viewCanvas.Invalidate();
								UpdatePagesPanel();
							}
						}
						else
						{
							// Rebuilding after a page shows in the grid picks up pages added since
							// the last rebuild.
							InitReportControlList();
							index = objectList.IndexOf(o);
							if(objectComboBox.SelectedIndex!=index)
							{
								objectComboBox.SelectedIndex=index;
							}
						}
						if(objectComboBox.SelectedIndex!=index)
						{
							objectComboBox.SelectedIndex=index;
						}
						if(propertyGrid1.SelectedObject!=o)
						{
							propertyGrid1.SelectedObject = o;
						}
					}
					else if(o is Document)
					{
						selectionGroup.Clear();
						if(propertyGrid1.SelectedObject!=o)
						{
							propertyGrid1.SelectedObject = o;
						}
						viewCanvas.Invalidate();
					}
					else if(o is ReportControl)
					{
						if(fromCombo)
						{
							selectionGroup.Clear();
							selectionGroup.Add((ReportControl)o);
							viewCanvas.Invalidate();
						}

					}
					else
					{
						MessageBox.Show("Unknow object type "+o.GetType().ToString(), "Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				inSelectObjectFlag = false;
			}
		}
		
		private void propertyGrid1_SelectedObjectsChanged(object sender, EventArgs e)
		{
			// An object missing from objectList, such as a control on another page, gives -1 and
			// is ignored.
			SelectObject(objectList.IndexOf(propertyGrid1.SelectedObject), false);
			UpdateActions();
		}

		private void objectComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			SelectObject(objectComboBox.SelectedIndex, true);
			UpdateActions();
		}
		#endregion
		#region
		/// <summary>
		/// Looks for a public method named Reset plus the property name, such as ResetFont for
		/// Font.
		/// </summary>
		private MethodInfo GetResetMethod(Type t, string name)
		{
			return t.GetMethod("Reset"+name);
		}

		/// <summary>
		/// Reset is enabled only when the grid's object type has a matching Reset method for the
		/// focused property.
		/// </summary>
		private void propertyMenu_Popup(object sender, EventArgs e)
		{
			if(propertyGrid1.SelectedGridItem!=null && 
				propertyGrid1.SelectedGridItem.PropertyDescriptor!=null)
			{
				resetMenuItem.Enabled = GetResetMethod(propertyGrid1.SelectedObject.GetType(), 
					propertyGrid1.SelectedGridItem.PropertyDescriptor.Name) != null;
			}
			else
			{
				resetMenuItem.Enabled = false;
			}
		}

		private void descrMenuItem_Click(object sender, EventArgs e)
		{
			descrMenuItem.Checked = !descrMenuItem.Checked;
			propertyGrid1.HelpVisible = descrMenuItem.Checked;
		}

		/// <summary>
		/// Only controls in the selection are reset, not the document or a page shown in the grid.
		/// </summary>
		private void resetMenuItem_Click(object sender, EventArgs e)
		{
			// The reset method is looked up again on each selected control's own type; a type
			// without one is left as it is.
			foreach(ReportControl r in selectionGroup.Selection)
			{
				MethodInfo reset = GetResetMethod(r.GetType(), propertyGrid1.SelectedGridItem.PropertyDescriptor.Name);
				if(reset!=null) reset.Invoke(r, null);
			}
			propertyGrid1.Refresh();
			viewCanvas.Invalidate();
		}
		#endregion
		#region
		/// <summary>
		/// Keeps the menu check, the splitter and the group box in one visibility state.
		/// </summary>
		private void ErrorListVisile(bool visible)
		{
			errorListMenuItem.Checked = visible;
			splitter3.Visible = visible;
			errorListGroupBox.Visible = visible;
		}

		/// <summary>
		/// Each error shows the file name after the last backslash (or slash) with '$' turned into '.'. The
		/// list is shown only when it has items.
		/// </summary>
		private void ShowErrorInScript()
		{
			if(compilerResults!=null && compilerResults.Errors.Count>0)
			{
				errorListBox.BeginUpdate();
				foreach(CompilerError ce in compilerResults.Errors)
				{
					string fileName = ce.FileName;
					// With no separator both searches return -1 and Substring(0) keeps the whole
					// name; for a path ending in \page1$x.cs the result is page1.x.cs.
					int pos = Math.Max(fileName.LastIndexOf("\\"), fileName.LastIndexOf("/"));
					string s = fileName.Substring(pos+1).Replace("$", ".");
					errorListBox.Items.Add(s+"  line: "+ ce.Line +" column: "+ ce.Column +" "+ ce.ErrorText);
				}
				errorListBox.EndUpdate();
			}
			// The panel visibility follows the item count, so a failure without messages leaves it
			// hidden.
			ErrorListVisile(errorListBox.Items.Count>0);
		}
		
		/// <summary>
		/// Generates and compiles the document's script and returns true only when both steps
		/// finish. A ScriptException keeps its compiler results for the error list; any other
		/// exception adds its message directly and leaves compilerResults null.
		/// </summary>
		private bool TestScript()
		{
			bool retVal = true;
			ScriptGenerator sg = new ScriptGenerator(Document);
			errorListBox.Items.Clear();
			compilerResults = null;
			try
			{
				sg.GenerateScript();
				sg.CompileScript();
			}
			catch(ScriptException e)
			{
				this.compilerResults = e.CompilerResults;
				retVal = false;
			}
			catch(Exception e)
			{
				errorListBox.Items.Add(e.Message);
				retVal = false;
			}
			return retVal;
		}
		
		/// <summary>
		/// A success is confirmed in a message box; a failure fills and shows the error list.
		/// </summary>
		private void TestGenerateScript()
		{
			if(TestScript())
			{
				MessageBox.Show("Report Script is correct.", 
							"Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				ShowErrorInScript();
			}
		}
		
		/// <summary>
		/// Treats the list index as an index into compilerResults.Errors, takes the part of the
		/// error file name before the first dot, and looks it up in controlsHash. page1.x.cs looks
		/// up page1; a name not in the map only repaints.
		/// </summary>
		private void SelectErrorObject(int errorIndex)
		{
			if(compilerResults != null && errorIndex>=0 && errorIndex<compilerResults.Errors.Count)
			{
				CompilerError ce = compilerResults.Errors[errorIndex];
				string fileName = ce.FileName;
				int pos = Math.Max(fileName.LastIndexOf("\\"), fileName.LastIndexOf("/"));
				string s = fileName.Substring(pos+1).Replace("$", ".");
				string[] parts = s.Split('.');
				object o = controlsHash[parts[0]];
				if(o is Document)
				{
					propertyGrid1.SelectedObject = o;
				}
				else if(o is ReportControl)
				{
					selectionGroup.Clear();
					selectionGroup.Add((ReportControl)o);
				}
				viewCanvas.Invalidate();
			}
		}

		private void ErrorDoubleClick(object sender, EventArgs e)
		{
			SelectErrorObject((sender as ListBox).SelectedIndex);
		}

		private void ErrorKeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter)
			{
				SelectErrorObject((sender as ListBox).SelectedIndex);
			}
		}
		
		private void TestScript_Click(object sender, EventArgs e)
		{
			TestGenerateScript();
		}

		private void errorListMenuItem_Click(object sender, EventArgs e)
		{
			ErrorListVisile(!errorListMenuItem.Checked);
		}
		#endregion
		#region Preview
		/// <summary>
		/// The template is prepared for preview only after its script compiles; a failure in either
		/// step goes to ShowErrorInScript.
		/// </summary>
		private void PreviewReport()
		{
			if(TestScript())
			{
				ReportGenerator report = new ReportGenerator();
				report.Template = Document;
				report.DataSources = DataObjects;

				try
				{
					report.ModalProgressForm = true;
					report.Prepare();
					ShowPreviewReport(report);
				}
				catch
				{
					ShowErrorInScript();
				}
			}
			else
			{
				ShowErrorInScript();
			}
		}
	
		/// <summary>
		/// The preview is modal and maximised, and it is disposed once closed.
		/// </summary>
		private void ShowPreviewReport(ReportGenerator report)
		{
			using(PreviewForm pf = new PreviewForm(report))
			{
				pf.WindowState = FormWindowState.Maximized;
				pf.ShowDialog(this);
			}
		}
		private void previewButton_Click(object sender, EventArgs e)
		{
			PreviewReport();

		}

		/// <summary>
		/// Hides or shows the splitter and the properties panel together; in Page Width mode the
		/// zoom is refitted to the changed canvas width.
		/// </summary>
		private void propertyGridMenuItem_Click(object sender, System.EventArgs e)
		{
			propertyGridMenuItem.Checked = !propertyGridMenuItem.Checked;
			splitter1.Visible = propertyGridMenuItem.Checked;
			panel2.Visible = propertyGridMenuItem.Checked;
			if(pageWidthMenuItem.Checked)
			{
				ZoomPageWidth();
			}
		}
		#endregion
		#region
		/// <summary>
		/// Dispatches toolbar clicks on the button's string Tag; a tag matching no case does
		/// nothing.
		/// </summary>
		private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			switch((string)e.Button.Tag)
			{
				case "NewDoc":
				{
					NewDocument();
					break;
				}
				case "OpenDoc":
				{
					OpenDocument();
					break;
				}
				case "SaveDoc":
				{
					SaveDocument();
					break;
				}
				case "Cut":
				{
					CutToClipboard();
					break;
				}
				case "Copy":
				{
					CopyToClipboard();
					break;
				}
				case "Paste":
				{
					PasteFromClipboard();
					break;
				}
				case "Select":
				{
					SwitchSelect();
					break;
				}
				case "Pan":
				{
					SwitchPan();
					break;
				}
				case "Zoom":
				{
					SwitchZoom();
					break;
				}
				case "CustomZoom":
				{
					zoomMenu.Show(toolBar, new Point(e.Button.Rectangle.Left, e.Button.Rectangle.Bottom));
					break;
				}
				case "ShowGrid":
				{
					ToggleShowGrid();
					break;
				}
				case "SnapGrid":
				{
					ToggleSnapToGrid();
					break;
				}
				// Lays out the page on every click, whatever the toggle's new state; while the
				// toggle is pressed, deletes and mouse edits also re-lay out.
				case "Layout":
				{
					LayoutBands();
					break;
				}
				case "MoveForward":
				{
					SelectionMoveForward();
					break;
				}
				case "MoveBackward":
				{
					SelectionMoveBackward();
					break;
				}
				case "BringToFront":
				{
					SelectionBringToFront();
					break;
				}
				case "PutToBack":
				{
					SelectionPutToBack();
					break;
				}
				case "AddPage":
				{
					AddPage();
					break;
				}
				case "DeletePage":
				{
					DeletePage();
					break;
				}
				case "PageProperties":
				{
					ShowPageProperties();
					break;
				}
				case "DocProperties":
				{
					ShowDocumentProperties();
					break;
				}
				case "TestScript":
				{
					TestGenerateScript();
					break;
				}
				case "Preview":
				{
					PreviewReport();
					break;
				}
			}
		}

		/// <summary>
		/// Creates the control straight away through its parameterless constructor and enters add
		/// mode with the pen cursor; UpdateActions then shows that toolbox button pushed.
		/// </summary>
		private void objectsToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			ToolBarButton tb = e.Button;
			Type t = (Type)tb.Tag;
			mode = Mode.Add;
			newObject = (ReportControl)t.GetConstructor(new Type[0]).Invoke(null);
			newObject.InitNew();
			viewCanvas.Cursor = ReportCursors.Pen;
			UpdateActions();
		}
		#endregion

		/// <summary>
		/// The tab's Tag is the Page set by UpdatePagesPanel.
		/// </summary>
		private void pagesTabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TabPage tabPage = pagesTabControl.SelectedTab;
			Page p = (Page)tabPage.Tag;
			SelectPage(p);
		}

		private void menuItem26_Click(object sender, System.EventArgs e)
		{
			TestGenerateScript();
		}

		private void menuItem27_Click(object sender, System.EventArgs e)
		{
			PreviewReport();
		}

		/// <summary>
		/// Reads the percentage from the item's text, so 150% becomes 150 and then a zoom of 1.5;
		/// the clicked item is checked after all checks are cleared.
		/// </summary>
		private void menuItem14_Click(object sender, System.EventArgs e)
		{
			string zoom = (sender as MenuItem).Text.Replace("%", "");
			float value = float.Parse(zoom);
			SetZoomScale(value/100);
			ClearZoomChecked();
			(sender as MenuItem).Checked = true;
		}
		private void ClearZoomChecked()
		{
			foreach(MenuItem m in zoomMenu.MenuItems)
			{
				m.Checked = false;
			}
		}
		/// <summary>
		/// Picks a zoom at which the page width plus 2% fills the canvas width. With Width 1000,
		/// PixelScale 4, ZoomScale 1 and a page width of 200, zoom = 1000 / 4 × 1 / 204 ≈ 1.225.
		/// </summary>
		private void ZoomPageWidth()
		{
			if(viewCanvas.Page!=null)
			{
				float zoom = viewCanvas.Width/viewCanvas.PixelScale*viewCanvas.ZoomScale/(viewCanvas.Page.Size.Width*1.02f);
				SetZoomScale(zoom);
				ClearZoomChecked();
				pageWidthMenuItem.Checked=true;
			}
		}

		private void menuItem22_Click(object sender, System.EventArgs e)
		{
			ZoomPageWidth();
		}

		/// <summary>
		/// Fits the whole page: the smaller of the width and height ratios is used, with no margin.
		/// </summary>
		private void menuItem23_Click(object sender, System.EventArgs e)
		{
			if(viewCanvas.Page!=null)
			{
				float zoomX = viewCanvas.Width/viewCanvas.PixelScale*viewCanvas.ZoomScale/(viewCanvas.Page.Size.Width);
				float zoomY = viewCanvas.Height/viewCanvas.PixelScale*viewCanvas.ZoomScale/(viewCanvas.Page.Size.Height);
				float zoom = Math.Min(zoomX, zoomY);
				SetZoomScale(zoom);
				ClearZoomChecked();
				(sender as MenuItem).Checked=true;
			}
		}

		/// <summary>
		/// The dialog opens at the current zoom; Cancel changes nothing.
		/// </summary>
		private void menuItem24_Click(object sender, System.EventArgs e)
		{
			if(viewCanvas.Page!=null)
			{
				using(ZoomForm zf = new ZoomForm())
				{
					zf.ZoomScale = viewCanvas.ZoomScale;
					if(zf.ShowDialog()==DialogResult.OK)
					{
						SetZoomScale(zf.ZoomScale);
						ClearZoomChecked();
						(sender as MenuItem).Checked=true;
					}
				}
			}
		}
		/// <summary>
		/// Centres the page horizontally and puts its top at the view's top: a view 300 units wide
		/// and a page 200 wide give an origin X of 50, and a page wider than the view gives a
		/// negative X.
		/// </summary>
		private void CenterPage()
		{
			if(viewCanvas.Page!=null)
			{
				float vcw = viewCanvas.Width/viewCanvas.PixelScale;
				float w = viewCanvas.Page.Size.Width;
				viewCanvas.Origin = new PointF((vcw-w)/2,0);
			}
		}

		private void aboutMenuItem_Click(object sender, System.EventArgs e)
		{
			using(AboutForm af = new AboutForm())
			{
				af.ShowDialog();
			}

		}

		/// <summary>
		/// In Page Width mode the zoom is refitted on every resize. The properties panel toggle
		/// refits as well.
		/// </summary>
		private void viewCanvas_SizeChanged(object sender, System.EventArgs e)
		{
			if(pageWidthMenuItem.Checked)
			{
				ZoomPageWidth();
			}
		}

		/// <summary>
		/// Each wheel event scrolls by one grid step, or by 1 with no page. Only the sign of Delta
		/// counts, so a delta of 240 still moves a single step, and scrolling up raises Origin.Y.
		/// </summary>
		private void viewCanvas_MouseWheel(object sender, MouseEventArgs e)
		{
			float step = 1;
			if(viewCanvas.Page!=null)
			{
				step = viewCanvas.Page.Document.GridStep;
			}
			viewCanvas.Origin = new PointF(viewCanvas.Origin.X, viewCanvas.Origin.Y + step * Math.Sign(e.Delta/120f));
		}

	}
}
