/*
 * Hosts a report designer control in a window, surrounded by a main menu, toolbar, toolbox, status
 * bar, a hidden error list and a right-hand tabbed tool window for properties, data sources and
 * the document tree. The constructor builds the controls, then InitActions binds most menu items
 * to named actions of the designer, registers the form as one of its tools and hooks its document
 * events. The designer calls UpdateTool back; that call rebuilds the Insert menu, shows or hides
 * template-only tabs and toggles the error list from the compiler results. Closing the window
 * first asks the designer whether the current document may be left.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using JalveVex.Reporting;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Designer;
using JalveVex.Basics.Localization;
using System.IO;


namespace JalveVex.Reporting.Designer
{
	/// <summary>
	/// Form in which designer will uses.
	/// </summary>
	public class DesignerForm : System.Windows.Forms.Form, IDesignerTool
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem fileMenuItem;
		private System.Windows.Forms.MenuItem newMenuItem;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem exitMenuItem;
		private System.Windows.Forms.MenuItem editMenuItem;
		private System.Windows.Forms.MenuItem viewMenuItem;
		private System.Windows.Forms.MenuItem reportMenuItem;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem addPageMenuItem;
		private System.Windows.Forms.MenuItem deletePageMenuItem;
		private System.Windows.Forms.MenuItem sepMenuItem2;
		private System.Windows.Forms.MenuItem testScriptMenuItem;
		private System.Windows.Forms.MenuItem previewMenuItem;
		private System.Windows.Forms.MenuItem windowMenuItem;
		private System.Windows.Forms.MenuItem errorListMenuItem;
		private System.Windows.Forms.MenuItem helpMenuItem;
		private System.Windows.Forms.MenuItem aboutMenuItem;
		private System.Windows.Forms.MenuItem selectMenuItem;
		private System.Windows.Forms.MenuItem panMenuItem;
		private JalveVex.Reporting.Designer.DesignerToolBar designerToolBarControl1;
		private System.Windows.Forms.MenuItem viewSep1MenuItem;
		private System.Windows.Forms.MenuItem zoomInMenuItem;
		private System.Windows.Forms.MenuItem zoomOutMenuItem;
		private System.Windows.Forms.MenuItem dynamicZoomMenuItem;
		private System.Windows.Forms.MenuItem customZoomMenuItem;
		private System.Windows.Forms.MenuItem windowZoomMenuItem;
		private System.Windows.Forms.MenuItem openMenuItem;
		private System.Windows.Forms.MenuItem saveMenuItem;
		private System.Windows.Forms.MenuItem saveAsMenuItem;
		private System.Windows.Forms.MenuItem documentPropertiesMenuItem;
		private System.Windows.Forms.MenuItem pagePropertiesMenuItem;
		private System.Windows.Forms.MenuItem cutObjectsMenuItem;
		private System.Windows.Forms.MenuItem copyObjectsMenuItem;
		private System.Windows.Forms.MenuItem deleteObjectsMenuItem;
		private System.Windows.Forms.MenuItem pasteObjectsMenuItem;
		private JalveVex.Reporting.Designer.DesignerStatusBar designerStatusBar;
		private System.Windows.Forms.MenuItem insertMenuItem;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem undoMenuItem;
		private System.Windows.Forms.MenuItem redoMenuItem;
		private System.Windows.Forms.Splitter errrorListSplitter;
		private JalveVex.Reporting.Designer.DesignerErrorList designerErrorList;
		private System.Windows.Forms.MenuItem toolWindowMenuItem;
		/// <summary>
		/// Backing value for ShowErrorList; it starts false to match the error list and its
		/// splitter, which InitializeComponent creates hidden.
		/// </summary>
		private bool showErrorList = false;
		private System.Windows.Forms.Panel panel1;
		private JalveVex.Reporting.Designer.DesignerToolBox designerToolBox;
		private System.Windows.Forms.Panel toolWindowPanel;
		private System.Windows.Forms.TabControl toolWindowTabControl;
		private System.Windows.Forms.TabPage propertiesTabPage;
		private JalveVex.Reporting.Designer.DesignerPropertyGrid objectsPropertyGrid;
		private System.Windows.Forms.TabPage dataSourceTabPage;
		private JalveVex.Reporting.Designer.DesignerDataSourcesTree designerDataSourcesTree1;
		private System.Windows.Forms.TabPage documentTreeTabPage;
		private JalveVex.Reporting.Designer.DesignerDocumentTree designerDocumentTree1;
		private ReportDesigner reportDesigner;
		private System.Windows.Forms.Splitter toolWindowSplitter;
		private System.Windows.Forms.MenuItem bringToFrontMenuItem;
		private System.Windows.Forms.MenuItem moveForwardMenuItem;
		private System.Windows.Forms.MenuItem moveBackMenuItem;
		private System.Windows.Forms.MenuItem sendToBackMenuItem;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem showGridMenuItem;
		private System.Windows.Forms.MenuItem snapToGridMenuItem;
		private System.Windows.Forms.MenuItem layoutBandsMenuItem;
		private System.Windows.Forms.MenuItem actualSizeMenuItem;
		private System.Windows.Forms.MenuItem pageWidthMenuItem;
		private System.Windows.Forms.MenuItem wholePageMenuItem;
		private System.Windows.Forms.MenuItem showObjectBoundsMenuItem;
		/// <summary>
		/// Localizer attached to this form under the DesignerForm section; its Localize event runs
		/// cl_Localize.
		/// </summary>
		private ControlLocalizer cl;
		private System.Windows.Forms.MenuItem arrangeMenuItem;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem selectLanguageMenuItem;
		private System.Windows.Forms.MenuItem showRulersMenuItem;



		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Control types offered in the Insert menu, filled in the same loop and order as the menu
		/// items so insertReportControl can map a clicked item back to its type.
		/// </summary>
		private System.Collections.ArrayList reportControls = new ArrayList();
		

		/// <summary>
		/// 构造函数。
		/// </summary>
		public DesignerForm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// Must run after InitializeComponent, because it reads reportDesigner and the menu
			// items created there.
			InitActions();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the container is disposed here; controls added to the form are released by the
			// base Form when it disposes.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DesignerForm));
			this.designerStatusBar = new JalveVex.Reporting.Designer.DesignerStatusBar();
			this.reportDesigner = new JalveVex.Reporting.Designer.ReportDesigner();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.fileMenuItem = new System.Windows.Forms.MenuItem();
			this.newMenuItem = new System.Windows.Forms.MenuItem();
			this.openMenuItem = new System.Windows.Forms.MenuItem();
			this.saveMenuItem = new System.Windows.Forms.MenuItem();
			this.saveAsMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.selectLanguageMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.exitMenuItem = new System.Windows.Forms.MenuItem();
			this.editMenuItem = new System.Windows.Forms.MenuItem();
			this.undoMenuItem = new System.Windows.Forms.MenuItem();
			this.redoMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.cutObjectsMenuItem = new System.Windows.Forms.MenuItem();
			this.copyObjectsMenuItem = new System.Windows.Forms.MenuItem();
			this.pasteObjectsMenuItem = new System.Windows.Forms.MenuItem();
			this.deleteObjectsMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.arrangeMenuItem = new System.Windows.Forms.MenuItem();
			this.bringToFrontMenuItem = new System.Windows.Forms.MenuItem();
			this.moveForwardMenuItem = new System.Windows.Forms.MenuItem();
			this.moveBackMenuItem = new System.Windows.Forms.MenuItem();
			this.sendToBackMenuItem = new System.Windows.Forms.MenuItem();
			this.insertMenuItem = new System.Windows.Forms.MenuItem();
			this.viewMenuItem = new System.Windows.Forms.MenuItem();
			this.selectMenuItem = new System.Windows.Forms.MenuItem();
			this.panMenuItem = new System.Windows.Forms.MenuItem();
			this.viewSep1MenuItem = new System.Windows.Forms.MenuItem();
			this.pageWidthMenuItem = new System.Windows.Forms.MenuItem();
			this.wholePageMenuItem = new System.Windows.Forms.MenuItem();
			this.actualSizeMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.zoomInMenuItem = new System.Windows.Forms.MenuItem();
			this.zoomOutMenuItem = new System.Windows.Forms.MenuItem();
			this.windowZoomMenuItem = new System.Windows.Forms.MenuItem();
			this.dynamicZoomMenuItem = new System.Windows.Forms.MenuItem();
			this.customZoomMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.showGridMenuItem = new System.Windows.Forms.MenuItem();
			this.snapToGridMenuItem = new System.Windows.Forms.MenuItem();
			this.showObjectBoundsMenuItem = new System.Windows.Forms.MenuItem();
			this.layoutBandsMenuItem = new System.Windows.Forms.MenuItem();
			this.showRulersMenuItem = new System.Windows.Forms.MenuItem();
			this.reportMenuItem = new System.Windows.Forms.MenuItem();
			this.documentPropertiesMenuItem = new System.Windows.Forms.MenuItem();
			this.pagePropertiesMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.addPageMenuItem = new System.Windows.Forms.MenuItem();
			this.deletePageMenuItem = new System.Windows.Forms.MenuItem();
			this.sepMenuItem2 = new System.Windows.Forms.MenuItem();
			this.testScriptMenuItem = new System.Windows.Forms.MenuItem();
			this.previewMenuItem = new System.Windows.Forms.MenuItem();
			this.windowMenuItem = new System.Windows.Forms.MenuItem();
			this.errorListMenuItem = new System.Windows.Forms.MenuItem();
			this.toolWindowMenuItem = new System.Windows.Forms.MenuItem();
			this.helpMenuItem = new System.Windows.Forms.MenuItem();
			this.aboutMenuItem = new System.Windows.Forms.MenuItem();
			this.designerToolBarControl1 = new JalveVex.Reporting.Designer.DesignerToolBar();
			this.designerErrorList = new JalveVex.Reporting.Designer.DesignerErrorList();
			this.errrorListSplitter = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolWindowSplitter = new System.Windows.Forms.Splitter();
			this.designerToolBox = new JalveVex.Reporting.Designer.DesignerToolBox();
			this.toolWindowPanel = new System.Windows.Forms.Panel();
			this.toolWindowTabControl = new System.Windows.Forms.TabControl();
			this.propertiesTabPage = new System.Windows.Forms.TabPage();
			this.objectsPropertyGrid = new JalveVex.Reporting.Designer.DesignerPropertyGrid();
			this.dataSourceTabPage = new System.Windows.Forms.TabPage();
			this.designerDataSourcesTree1 = new JalveVex.Reporting.Designer.DesignerDataSourcesTree();
			this.documentTreeTabPage = new System.Windows.Forms.TabPage();
			this.designerDocumentTree1 = new JalveVex.Reporting.Designer.DesignerDocumentTree();
			this.cl = new JalveVex.Basics.Localization.ControlLocalizer(this.components);
			this.panel1.SuspendLayout();
			this.toolWindowPanel.SuspendLayout();
			this.toolWindowTabControl.SuspendLayout();
			this.propertiesTabPage.SuspendLayout();
			this.dataSourceTabPage.SuspendLayout();
			this.documentTreeTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// designerStatusBar
			// 
			this.designerStatusBar.Designer = reportDesigner;
			this.designerStatusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.designerStatusBar.Location = new System.Drawing.Point(0, 385);
			this.designerStatusBar.Name = "designerStatusBar";
			this.designerStatusBar.Size = new System.Drawing.Size(592, 24);
			this.designerStatusBar.TabIndex = 2;
			// 
			// reportDesigner
			// 
			this.reportDesigner.AutoLayoutBands = false;
			this.reportDesigner.DataSourceManager = null;
			this.reportDesigner.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reportDesigner.Document = null;
			this.reportDesigner.Location = new System.Drawing.Point(24, 0);
			this.reportDesigner.Name = "reportDesigner";
			this.reportDesigner.PageNumber = 0;
			this.reportDesigner.Size = new System.Drawing.Size(333, 210);
			this.reportDesigner.TabIndex = 13;
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.fileMenuItem,
																					 this.editMenuItem,
																					 this.insertMenuItem,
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
																						 this.openMenuItem,
																						 this.saveMenuItem,
																						 this.saveAsMenuItem,
																						 this.menuItem6,
																						 this.selectLanguageMenuItem,
																						 this.menuItem2,
																						 this.exitMenuItem});
			this.fileMenuItem.Text = "&File";
			// 
			// newMenuItem
			// 
			this.newMenuItem.Index = 0;
			this.newMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.newMenuItem.Text = "&New";
			// 
			// openMenuItem
			// 
			this.openMenuItem.Index = 1;
			this.openMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.openMenuItem.Text = "&Open";
			// 
			// saveMenuItem
			// 
			this.saveMenuItem.Index = 2;
			this.saveMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.saveMenuItem.Text = "&Save";
			// 
			// saveAsMenuItem
			// 
			this.saveAsMenuItem.Index = 3;
			this.saveAsMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftS;
			this.saveAsMenuItem.Text = "Save &As ...";
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 4;
			this.menuItem6.Text = "-";
			// 
			// selectLanguageMenuItem
			// 
			this.selectLanguageMenuItem.Index = 5;
			this.selectLanguageMenuItem.Text = "Select Language";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 6;
			this.menuItem2.Text = "-";
			// 
			// exitMenuItem
			// 
			this.exitMenuItem.Index = 7;
			this.exitMenuItem.Text = "E&xit Designer";
			this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
			// 
			// editMenuItem
			// 
			this.editMenuItem.Index = 1;
			this.editMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.undoMenuItem,
																						 this.redoMenuItem,
																						 this.menuItem1,
																						 this.cutObjectsMenuItem,
																						 this.copyObjectsMenuItem,
																						 this.pasteObjectsMenuItem,
																						 this.deleteObjectsMenuItem,
																						 this.menuItem9,
																						 this.arrangeMenuItem});
			this.editMenuItem.Text = "&Edit";
			// 
			// undoMenuItem
			// 
			this.undoMenuItem.Index = 0;
			this.undoMenuItem.Text = "Undo";
			// 
			// redoMenuItem
			// 
			this.redoMenuItem.Index = 1;
			this.redoMenuItem.Text = "Redo";
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 2;
			this.menuItem1.Text = "-";
			// 
			// cutObjectsMenuItem
			// 
			this.cutObjectsMenuItem.Index = 3;
			this.cutObjectsMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.cutObjectsMenuItem.Text = "C&ut";
			// 
			// copyObjectsMenuItem
			// 
			this.copyObjectsMenuItem.Index = 4;
			this.copyObjectsMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.copyObjectsMenuItem.Text = "&Copy";
			// 
			// pasteObjectsMenuItem
			// 
			this.pasteObjectsMenuItem.Index = 5;
			this.pasteObjectsMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.pasteObjectsMenuItem.Text = "&Paste";
			// 
			// deleteObjectsMenuItem
			// 
			this.deleteObjectsMenuItem.Index = 6;
			this.deleteObjectsMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.deleteObjectsMenuItem.Text = "&Delete";
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 7;
			this.menuItem9.Text = "-";
			// 
			// arrangeMenuItem
			// 
			this.arrangeMenuItem.Index = 8;
			this.arrangeMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.bringToFrontMenuItem,
																							this.moveForwardMenuItem,
																							this.moveBackMenuItem,
																							this.sendToBackMenuItem});
			this.arrangeMenuItem.Text = "&Arrange";
			// 
			// bringToFrontMenuItem
			// 
			this.bringToFrontMenuItem.Index = 0;
			this.bringToFrontMenuItem.Text = "Put to Back";
			// 
			// moveForwardMenuItem
			// 
			this.moveForwardMenuItem.Index = 1;
			this.moveForwardMenuItem.Text = "Move To Front";
			// 
			// moveBackMenuItem
			// 
			this.moveBackMenuItem.Index = 2;
			this.moveBackMenuItem.Text = "Move Forward";
			// 
			// sendToBackMenuItem
			// 
			this.sendToBackMenuItem.Index = 3;
			this.sendToBackMenuItem.Text = "MoveBackward";
			// 
			// insertMenuItem
			// 
			this.insertMenuItem.Index = 2;
			this.insertMenuItem.Text = "&Insert";
			// 
			// viewMenuItem
			// 
			this.viewMenuItem.Index = 3;
			this.viewMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.selectMenuItem,
																						 this.panMenuItem,
																						 this.viewSep1MenuItem,
																						 this.pageWidthMenuItem,
																						 this.wholePageMenuItem,
																						 this.actualSizeMenuItem,
																						 this.menuItem13,
																						 this.zoomInMenuItem,
																						 this.zoomOutMenuItem,
																						 this.windowZoomMenuItem,
																						 this.dynamicZoomMenuItem,
																						 this.customZoomMenuItem,
																						 this.menuItem3,
																						 this.showGridMenuItem,
																						 this.snapToGridMenuItem,
																						 this.showObjectBoundsMenuItem,
																						 this.layoutBandsMenuItem,
																						 this.showRulersMenuItem});
			this.viewMenuItem.Text = "&View";
			// 
			// selectMenuItem
			// 
			this.selectMenuItem.Index = 0;
			this.selectMenuItem.Text = "Select";
			// 
			// panMenuItem
			// 
			this.panMenuItem.Index = 1;
			this.panMenuItem.Text = "Pan";
			// 
			// viewSep1MenuItem
			// 
			this.viewSep1MenuItem.Index = 2;
			this.viewSep1MenuItem.Text = "-";
			// 
			// pageWidthMenuItem
			// 
			this.pageWidthMenuItem.Index = 3;
			this.pageWidthMenuItem.Text = "PageWidth";
			// 
			// wholePageMenuItem
			// 
			this.wholePageMenuItem.Index = 4;
			this.wholePageMenuItem.Text = "WholePage";
			// 
			// actualSizeMenuItem
			// 
			this.actualSizeMenuItem.Index = 5;
			this.actualSizeMenuItem.Text = "ActualSize";
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 6;
			this.menuItem13.Text = "-";
			// 
			// zoomInMenuItem
			// 
			this.zoomInMenuItem.Index = 7;
			this.zoomInMenuItem.Text = "ZoomIn";
			// 
			// zoomOutMenuItem
			// 
			this.zoomOutMenuItem.Index = 8;
			this.zoomOutMenuItem.Text = "ZoomOut";
			// 
			// windowZoomMenuItem
			// 
			this.windowZoomMenuItem.Index = 9;
			this.windowZoomMenuItem.Text = "WindowZoom";
			// 
			// dynamicZoomMenuItem
			// 
			this.dynamicZoomMenuItem.Index = 10;
			this.dynamicZoomMenuItem.Text = "DynamicZoom";
			// 
			// customZoomMenuItem
			// 
			this.customZoomMenuItem.Index = 11;
			this.customZoomMenuItem.Text = "CustomZoom";
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 12;
			this.menuItem3.Text = "-";
			// 
			// showGridMenuItem
			// 
			this.showGridMenuItem.Index = 13;
			this.showGridMenuItem.Text = "ShowGrid";
			// 
			// snapToGridMenuItem
			// 
			this.snapToGridMenuItem.Index = 14;
			this.snapToGridMenuItem.Text = "SnapToGrid";
			// 
			// showObjectBoundsMenuItem
			// 
			this.showObjectBoundsMenuItem.Index = 15;
			this.showObjectBoundsMenuItem.Text = "ShowObjectBounds";
			// 
			// layoutBandsMenuItem
			// 
			this.layoutBandsMenuItem.Index = 16;
			this.layoutBandsMenuItem.Text = "LayoutBand";
			// 
			// showRulersMenuItem
			// 
			this.showRulersMenuItem.Checked = true;
			this.showRulersMenuItem.Index = 17;
			this.showRulersMenuItem.Text = "Show Rulers";
			// 
			// reportMenuItem
			// 
			this.reportMenuItem.Index = 4;
			this.reportMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.documentPropertiesMenuItem,
																						   this.pagePropertiesMenuItem,
																						   this.menuItem16,
																						   this.addPageMenuItem,
																						   this.deletePageMenuItem,
																						   this.sepMenuItem2,
																						   this.testScriptMenuItem,
																						   this.previewMenuItem});
			this.reportMenuItem.Text = "&Report";
			// 
			// documentPropertiesMenuItem
			// 
			this.documentPropertiesMenuItem.Index = 0;
			this.documentPropertiesMenuItem.Text = "D&ocument properties";
			// 
			// pagePropertiesMenuItem
			// 
			this.pagePropertiesMenuItem.Index = 1;
			this.pagePropertiesMenuItem.Text = "&Page  properties";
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
			// 
			// deletePageMenuItem
			// 
			this.deletePageMenuItem.Index = 4;
			this.deletePageMenuItem.Text = "&Delete Page";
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
			// 
			// previewMenuItem
			// 
			this.previewMenuItem.Index = 7;
			this.previewMenuItem.Text = "P&review Report";
			// 
			// windowMenuItem
			// 
			this.windowMenuItem.Index = 5;
			this.windowMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.errorListMenuItem,
																						   this.toolWindowMenuItem});
			this.windowMenuItem.Text = "&Window";
			// 
			// errorListMenuItem
			// 
			this.errorListMenuItem.Index = 0;
			this.errorListMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.errorListMenuItem.Text = "&Error List";
			this.errorListMenuItem.Click += new System.EventHandler(this.errorListMenuItem_Click);
			// 
			// toolWindowMenuItem
			// 
			this.toolWindowMenuItem.Checked = true;
			this.toolWindowMenuItem.Index = 1;
			this.toolWindowMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.toolWindowMenuItem.Text = "&Tool Window";
			this.toolWindowMenuItem.Click += new System.EventHandler(this.toolWindow_Click);
			// 
			// helpMenuItem
			// 
			this.helpMenuItem.Index = 6;
			this.helpMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.aboutMenuItem});
			this.helpMenuItem.Text = "&Help";
			// 
			// aboutMenuItem
			// 
			this.aboutMenuItem.Index = 0;
			this.aboutMenuItem.Text = "&About";
			// 
			// designerToolBarControl1
			// 
			this.designerToolBarControl1.Designer = reportDesigner;
			this.designerToolBarControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.designerToolBarControl1.Location = new System.Drawing.Point(0, 0);
			this.designerToolBarControl1.Name = "designerToolBarControl1";
			this.designerToolBarControl1.Size = new System.Drawing.Size(592, 72);
			this.designerToolBarControl1.TabIndex = 3;
			// 
			// designerErrorList
			// 
			this.designerErrorList.Designer = reportDesigner;
			this.designerErrorList.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.designerErrorList.Location = new System.Drawing.Point(0, 285);
			this.designerErrorList.Name = "designerErrorList";
			this.designerErrorList.Size = new System.Drawing.Size(592, 100);
			this.designerErrorList.TabIndex = 8;
			this.designerErrorList.Visible = false;
			// 
			// errrorListSplitter
			// 
			this.errrorListSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.errrorListSplitter.Location = new System.Drawing.Point(0, 282);
			this.errrorListSplitter.MinExtra = 100;
			this.errrorListSplitter.MinSize = 100;
			this.errrorListSplitter.Name = "errrorListSplitter";
			this.errrorListSplitter.Size = new System.Drawing.Size(592, 3);
			this.errrorListSplitter.TabIndex = 9;
			this.errrorListSplitter.TabStop = false;
			this.errrorListSplitter.Visible = false;
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.reportDesigner,
																				 this.toolWindowSplitter,
																				 this.designerToolBox,
																				 this.toolWindowPanel});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 72);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(592, 210);
			this.panel1.TabIndex = 11;
			// 
			// toolWindowSplitter
			// 
			this.toolWindowSplitter.Dock = System.Windows.Forms.DockStyle.Right;
			this.toolWindowSplitter.Location = new System.Drawing.Point(357, 0);
			this.toolWindowSplitter.MinSize = 100;
			this.toolWindowSplitter.Name = "toolWindowSplitter";
			this.toolWindowSplitter.Size = new System.Drawing.Size(3, 210);
			this.toolWindowSplitter.TabIndex = 14;
			this.toolWindowSplitter.TabStop = false;
			// 
			// designerToolBox
			// 
			this.designerToolBox.Designer = reportDesigner;
			this.designerToolBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.designerToolBox.Location = new System.Drawing.Point(0, 0);
			this.designerToolBox.Name = "designerToolBox";
			this.designerToolBox.Size = new System.Drawing.Size(24, 210);
			this.designerToolBox.TabIndex = 11;
			// 
			// toolWindowPanel
			// 
			this.toolWindowPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.toolWindowTabControl});
			this.toolWindowPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.toolWindowPanel.DockPadding.All = 2;
			this.toolWindowPanel.Location = new System.Drawing.Point(360, 0);
			this.toolWindowPanel.Name = "toolWindowPanel";
			this.toolWindowPanel.Size = new System.Drawing.Size(232, 210);
			this.toolWindowPanel.TabIndex = 12;
			// 
			// toolWindowTabControl
			// 
			this.toolWindowTabControl.Controls.AddRange(new System.Windows.Forms.Control[] {
																							   this.propertiesTabPage,
																							   this.dataSourceTabPage,
																							   this.documentTreeTabPage});
			this.toolWindowTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolWindowTabControl.ItemSize = new System.Drawing.Size(58, 18);
			this.toolWindowTabControl.Location = new System.Drawing.Point(2, 2);
			this.toolWindowTabControl.Name = "toolWindowTabControl";
			this.toolWindowTabControl.SelectedIndex = 0;
			this.toolWindowTabControl.Size = new System.Drawing.Size(228, 206);
			this.toolWindowTabControl.TabIndex = 7;
			// 
			// propertiesTabPage
			// 
			this.propertiesTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.objectsPropertyGrid});
			this.propertiesTabPage.Location = new System.Drawing.Point(4, 22);
			this.propertiesTabPage.Name = "propertiesTabPage";
			this.propertiesTabPage.Size = new System.Drawing.Size(220, 180);
			this.propertiesTabPage.TabIndex = 0;
			this.propertiesTabPage.Text = "Properties";
			// 
			// objectsPropertyGrid
			// 
			this.objectsPropertyGrid.Designer = reportDesigner;
			this.objectsPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.objectsPropertyGrid.DockPadding.All = 2;
			this.objectsPropertyGrid.Location = new System.Drawing.Point(0, 0);
			this.objectsPropertyGrid.Name = "objectsPropertyGrid";
			this.objectsPropertyGrid.Size = new System.Drawing.Size(220, 180);
			this.objectsPropertyGrid.TabIndex = 4;
			// 
			// dataSourceTabPage
			// 
			this.dataSourceTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.designerDataSourcesTree1});
			this.dataSourceTabPage.Location = new System.Drawing.Point(4, 22);
			this.dataSourceTabPage.Name = "dataSourceTabPage";
			this.dataSourceTabPage.Size = new System.Drawing.Size(220, 180);
			this.dataSourceTabPage.TabIndex = 2;
			this.dataSourceTabPage.Text = "Data Sources";
			this.dataSourceTabPage.Visible = false;
			// 
			// designerDataSourcesTree1
			// 
			this.designerDataSourcesTree1.Designer = reportDesigner;
			this.designerDataSourcesTree1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.designerDataSourcesTree1.Location = new System.Drawing.Point(0, 0);
			this.designerDataSourcesTree1.Name = "designerDataSourcesTree1";
			this.designerDataSourcesTree1.Size = new System.Drawing.Size(220, 180);
			this.designerDataSourcesTree1.TabIndex = 0;
			// 
			// documentTreeTabPage
			// 
			this.documentTreeTabPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																							  this.designerDocumentTree1});
			this.documentTreeTabPage.Location = new System.Drawing.Point(4, 22);
			this.documentTreeTabPage.Name = "documentTreeTabPage";
			this.documentTreeTabPage.Size = new System.Drawing.Size(220, 180);
			this.documentTreeTabPage.TabIndex = 3;
			this.documentTreeTabPage.Text = "Document Tree";
			this.documentTreeTabPage.Visible = false;
			// 
			// designerDocumentTree1
			// 
			this.designerDocumentTree1.Designer = reportDesigner;
			this.designerDocumentTree1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.designerDocumentTree1.Location = new System.Drawing.Point(0, 0);
			this.designerDocumentTree1.Name = "designerDocumentTree1";
			this.designerDocumentTree1.Size = new System.Drawing.Size(220, 180);
			this.designerDocumentTree1.TabIndex = 6;
			// 
			// cl
			// 
			this.cl.Control = this;
			this.cl.Section = "DesignerForm";
			this.cl.Localize += new System.EventHandler(this.cl_Localize);
			// 
			// DesignerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 409);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.panel1,
																		  this.errrorListSplitter,
																		  this.designerErrorList,
																		  this.designerStatusBar,
																		  this.designerToolBarControl1});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.MinimumSize = new System.Drawing.Size(400, 300);
			this.Name = "DesignerForm";
			this.Text = "Report Designer";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.DesignerForm_Closing);
			this.panel1.ResumeLayout(false);
			this.toolWindowPanel.ResumeLayout(false);
			this.toolWindowTabControl.ResumeLayout(false);
			this.propertiesTabPage.ResumeLayout(false);
			this.dataSourceTabPage.ResumeLayout(false);
			this.documentTreeTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// 是否显示错误提示窗体
		/// </summary>
		public bool ShowErrorList
		{
			get
			{
				return showErrorList;
			}
			set
			{
				// Returns without changes when the value is the same; otherwise the splitter, the
				// list and the menu check mark are set together so they stay in step.
				if (showErrorList != value)
				{
					showErrorList = value;
					errrorListSplitter.Visible = value;
					designerErrorList.Visible = value;
					errorListMenuItem.Checked = value;
				}
			}
		}
		/// <summary>
		/// Unlike ShowErrorList this has no backing field: the tool window panel's own Visible
		/// state is the value, and the setter makes the splitter and the menu check mark follow it.
		/// </summary>
		public bool ShowToolWindow
		{
			get
			{
				return toolWindowPanel.Visible;
			}
			set
			{
				toolWindowPanel.Visible = value;
				toolWindowMenuItem.Checked = value;
				toolWindowSplitter.Visible = value;
			}
		}

		/// <summary>
		/// 报表设计器实例
		/// </summary>
		public ReportDesigner  Designer
		{
			get
			{
				return reportDesigner;
			}
		}
		
		/// <summary>
		/// Adds the form to Designer.Tools so the designer calls UpdateTool on it, then binds each
		/// menu item to the designer action of the given name. Items left out of this list, such as
		/// exit, error list and tool window, are handled by Click events set in
		/// InitializeComponent.
		/// </summary>
		private void InitActions()
		{
			if (Designer!=null)
			{
				Designer.Tools.Add(this);
				
				Designer.Actions["SelectMode"].BindControl(this.selectMenuItem);
				Designer.Actions["PanMode"].BindControl(this.panMenuItem);
				Designer.Actions["ZoomInMode"].BindControl(this.zoomInMenuItem);
				Designer.Actions["ZoomOutMode"].BindControl(this.zoomOutMenuItem);
				Designer.Actions["WindowZoomMode"].BindControl(this.windowZoomMenuItem);
				Designer.Actions["DynamicZoomMode"].BindControl(this.dynamicZoomMenuItem);
				Designer.Actions["NewDocument"].BindControl(this.newMenuItem);
				Designer.Actions["Open"].BindControl(this.openMenuItem);
				Designer.Actions["Save"].BindControl(this.saveMenuItem);
				Designer.Actions["SaveAs"].BindControl(this.saveAsMenuItem);
				Designer.Actions["DeleteObjects"].BindControl(this.deleteObjectsMenuItem);
				Designer.Actions["AddPage"].BindControl(this.addPageMenuItem);
				Designer.Actions["DeletePage"].BindControl(this.deletePageMenuItem);
				Designer.Actions["DocumentProperties"].BindControl(this.documentPropertiesMenuItem);
				Designer.Actions["PageProperties"].BindControl(this.pagePropertiesMenuItem);
				Designer.Actions["CutObjects"].BindControl(this.cutObjectsMenuItem);
				Designer.Actions["CopyObjects"].BindControl(this.copyObjectsMenuItem);
				Designer.Actions["PasteObjects"].BindControl(this.pasteObjectsMenuItem);
				Designer.Actions["CustomZoom"].BindControl(this.customZoomMenuItem);
				Designer.Actions["Undo"].BindControl(this.undoMenuItem);
				Designer.Actions["Redo"].BindControl(this.redoMenuItem);
				Designer.Actions["Preview"].BindControl(this.previewMenuItem);
				Designer.Actions["CheckScript"].BindControl(this.testScriptMenuItem);
				Designer.Actions["BringToFront"].BindControl(this.bringToFrontMenuItem);
				Designer.Actions["MoveForward"].BindControl(this.moveForwardMenuItem);
				Designer.Actions["MoveBack"].BindControl(this.moveBackMenuItem);
				Designer.Actions["SendToBack"].BindControl(this.sendToBackMenuItem);
				Designer.Actions["PageWidth"].BindControl(this.pageWidthMenuItem);
				Designer.Actions["WholePage"].BindControl(this.wholePageMenuItem);
				Designer.Actions["ActualSize"].BindControl(this.actualSizeMenuItem);
				Designer.Actions["ShowGrid"].BindControl(showGridMenuItem);
				Designer.Actions["SnapToGrid"].BindControl(snapToGridMenuItem);
				Designer.Actions["ShowObjectBounds"].BindControl(showObjectBoundsMenuItem);
				Designer.Actions["LayoutBands"].BindControl(layoutBandsMenuItem);
				Designer.Actions["SelectLanguage"].BindControl(selectLanguageMenuItem);
				Designer.Actions["ShowRulers"].BindControl(showRulersMenuItem);
				Designer.Actions["About"].BindControl(aboutMenuItem);
				



				// Both property actions also switch the tool window to the Properties tab,
				// alongside whatever the action itself does.
				Designer.Actions["DocumentProperties"].Execute+=new EventHandler(DesignerForm_DocumentProperties_Execute);
				Designer.Actions["PageProperties"].Execute+=new EventHandler(DesignerForm_DocumentProperties_Execute);

				// Built here for the document present at start-up; UpdateTool rebuilds it on every
				// Init because the offered types depend on whether the document is a template.
				PrepareInsertMenu();
				// New, Save and Open reuse the Load handler so the window title follows the
				// current document name after each of them.
				Designer.Actions["NewDocument"].Execute+=new EventHandler(Designer_Load);
				Designer.Actions["Save"].Execute+=new EventHandler(Designer_Load);
				Designer.Actions["Open"].Execute+=new EventHandler(Designer_Load);
				Designer.Load+=new EventHandler(Designer_Load);
			}
		}
		/// <summary>
		/// With a document, puts its name in the title and enables the tool window; ordinary
		/// documents keep only the Properties tab, while templates also get Data Sources and
		/// Document Tree. With no document the whole panel is disabled and the tabs are left as
		/// they were.
		/// </summary>
		private void UpdateToolWindowVisible()
		{
			if (Designer.Document!=null)
			{
				Text =Designer.Document.Name;
				toolWindowPanel.Enabled = true;
				if (!Designer.Document.IsTemplate)
				{
					toolWindowTabControl.TabPages.Remove(dataSourceTabPage);
					toolWindowTabControl.TabPages.Remove(documentTreeTabPage);
				}
				else
					if (!toolWindowTabControl.TabPages.Contains(dataSourceTabPage))
				{
					// Only the data source tab is checked before adding, because the two tabs are
					// always removed and added as a pair; checking it is enough to avoid adding
					// both twice.
					toolWindowTabControl.TabPages.Add(dataSourceTabPage);
					toolWindowTabControl.TabPages.Add(documentTreeTabPage);
				}
			}
			else
			{
				toolWindowPanel.Enabled = false;
			}
		}
		private void PrepareActions()
		{
		}
		/// <summary>
		/// Does nothing when there is no document, so the previous Insert menu stays. Otherwise
		/// clears the menu and reportControls, then adds one item per type in
		/// ReportControl.ControlTypes, skipping Section subclasses unless the document is a
		/// template; for example, a non-template document gets no menu item and no reportControls
		/// entry for a type derived from Section.
		/// </summary>
		private void PrepareInsertMenu()
		{
			if (Designer.Document!=null)
			{
				insertMenuItem.MenuItems.Clear();
				int i =0;
				reportControls.Clear();
				foreach(Type type in ReportControl.ControlTypes)
				{
					if (Designer.Document.IsTemplate ||
						!type.IsSubclassOf(typeof(Section)))
					{
						MenuItem item = new MenuItem(LocalizationManager.GetString("Controls",type.Name,type.Name),new EventHandler(insertReportControl));
						item.Index=i;
						insertMenuItem.MenuItems.Add(item);
						reportControls.Add(type);
					}
				}
			}
		}

		#region IDesignerTool member

		/// <summary>
		/// Called back by the designer. An Init argument refreshes the document-dependent parts of
		/// the form; an UpdateErrorList argument shows the error list when Designer.CompilerResults
		/// is non-null and hides it when it is null.
		/// </summary>
		public void UpdateTool(DesignerToolArgs arg)
		{
			if (arg.Init)
			{
				PrepareInsertMenu();
				UpdateToolWindowVisible();
			}
			if ( arg.UpdateErrorList)
			{
				if (Designer.CompilerResults!=null)
					ShowErrorList = true;
				else
					ShowErrorList = false;
				// Repaints invalidated areas at once so the change to the error list shows before
				// the caller continues.
				Update();
			}
		}
		void IDesignerTool.SetStatusText(string text)
		{
		}


		#endregion

		/// <summary>
		/// Uses the clicked item's Index as the position in reportControls and asks the designer to
		/// insert a control of that type.
		/// </summary>
		private void insertReportControl(object sender, EventArgs e)
		{
			Designer.InsertControl((Type) reportControls[((MenuItem) sender).Index]);
		}

		/// <summary>
		/// Goes through the normal close path, so DesignerForm_Closing still gets to cancel it.
		/// </summary>
		private void exitMenuItem_Click(object sender, System.EventArgs e)
		{
			
			this.Close();
		}

		/// <summary>
		/// The form stays open whenever CheckSaveDocument returns false; true lets the close
		/// continue.
		/// </summary>
		private void DesignerForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = !Designer.CheckSaveDocument();
		}

		/// <summary>
		/// Flips the property, which also updates the menu check mark and the splitter.
		/// </summary>
		private void errorListMenuItem_Click(object sender, System.EventArgs e)
		{
			ShowErrorList = !ShowErrorList;
		}

		/// <summary>
		/// Flips the property, which also updates the splitter and the menu check mark.
		/// </summary>
		private void toolWindow_Click(object sender, System.EventArgs e)
		{
			ShowToolWindow = !ShowToolWindow;
		}

		/// <summary>
		/// Shared by the DocumentProperties and PageProperties actions; both bring the Properties
		/// tab forward so the property grid is in view.
		/// </summary>
		private void DesignerForm_DocumentProperties_Execute(object sender, EventArgs e)
		{
			toolWindowTabControl.SelectedTab = propertiesTabPage;
		}

		/// <summary>
		/// Replaces the captions of the form, the top-level menus, the items not bound to designer
		/// actions and the three tab pages with strings from the localizer, passing an English
		/// caption as the second argument of each call. Items bound to designer actions are not
		/// renamed here.
		/// </summary>
		private void cl_Localize(object sender, System.EventArgs e)
		{
			this.Text = cl.GetString("Text","Report Designer");
			exitMenuItem.Text = cl.GetString("ExitDesigner", "E&xit Designer");
			fileMenuItem.Text = cl.GetString("fileMenuItem", "&File");
			editMenuItem.Text = cl.GetString("editMenuItem", "&Edit");
			insertMenuItem.Text = cl.GetString("insertMenuItem", "&Insert");
			viewMenuItem.Text = cl.GetString("viewMenuItem", "&View");
			reportMenuItem.Text = cl.GetString("reportMenuItem", "&Report");
			windowMenuItem.Text = cl.GetString("windowMenuItem", "&Window");
			helpMenuItem.Text = cl.GetString("helpMenuItem", "&Help");
			aboutMenuItem.Text = cl.GetString("aboutMenuItem", "&About");
			arrangeMenuItem.Text = cl.GetString("arrangeMenuItem", "Arrange");
			errorListMenuItem.Text = cl.GetString("errorListMenuItem", "&Error List");
			toolWindowMenuItem.Text = cl.GetString("toolWindowMenuItem", "&Tool Window");
			propertiesTabPage.Text = cl.GetString("Properties", "Properties");
			dataSourceTabPage.Text = cl.GetString("DataSources", "Data Sources");
			documentTreeTabPage.Text = cl.GetString("DocumentTree", "DocumentTree");


		}

		/// <summary>
		/// Shared by the designer's Load event and the New, Save and Open actions. It puts the
		/// document name in front of a fixed suffix in the title, and leaves the title unchanged
		/// when there is no designer or no document.
		/// </summary>
		private void Designer_Load(object sender, EventArgs e)
		{
			if (this.Designer!=null && this.Designer.Document!=null)
				this.Text = this.Designer.Document.Name +" - Report Sharp-Shooter Designer";
		}

	}
}
