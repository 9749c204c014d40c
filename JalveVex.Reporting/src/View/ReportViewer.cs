/*
 * Hosts a report preview: a canvas showing one page of the bound report's document at a time, with
 * a toolbar, a zoom menu and a status bar around it. Setting Source subscribes to the report's
 * render-completed event, so each finished render runs RefreshDoc. RefreshDoc returns to the first
 * page, clears the hyperlink history and refits the zoom when Page Width mode is on. Every page
 * change goes through the PageIndex setter, which rejects out-of-range values and updates the
 * status text, and the actions then call UpdateButtons so the toolbar's enabled states match the
 * new page and history. Dragging, keys, the wheel, hyperlinks and search all work by moving the
 * canvas Origin in page units; bookmark and search jumps set its Y to minus the target's top.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Drawing.Design;

namespace JalveVex.Reporting.View
{
	/// <summary>
	/// Preview window for Sharp-Shooter
	/// </summary>
	[ToolboxBitmap(typeof(ReportViewer))]
	public class ReportViewer : System.Windows.Forms.UserControl
	{		
		/// <summary>
		/// Child canvas that draws the current page. Its Origin, ZoomScale and PixelScale are the
		/// values every scroll, zoom and centering calculation here reads and writes.
		/// </summary>
		private ViewCanvas viewCanvas1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.StatusBarPanel statusBarPanel2;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.PrintDialog printDialog1;
		private System.Windows.Forms.SaveFileDialog exportFileDialog;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ToolBarButton printButton;
		private System.Windows.Forms.ToolBarButton loadButton;		
		private System.Windows.Forms.ToolBarButton saveButton;
		private System.Windows.Forms.ToolBarButton exportButton;		
		private System.Windows.Forms.ToolBarButton findButton;
		private System.Windows.Forms.ToolBarButton refreshButton;
		private System.Windows.Forms.ToolBarButton firstPageButton;
		private System.Windows.Forms.ToolBarButton nextPageButton;
		private System.Windows.Forms.ToolBarButton prevPageButton;
		private System.Windows.Forms.ToolBarButton lastPageButton;
		private System.Windows.Forms.ToolBarButton designButton;
		private System.Windows.Forms.ToolBarButton backButton;
		private System.Windows.Forms.ToolBarButton forwardButton;
		private System.Windows.Forms.ToolBarButton sepButton1;
		private System.Windows.Forms.ToolBarButton sepButton2;
		private System.Windows.Forms.ToolBarButton sepButton3;
		private System.Windows.Forms.ToolBarButton sepButton4;
		private System.Windows.Forms.ToolBarButton zoomButton;
		private System.Windows.Forms.ContextMenu zoomMenu;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.StatusBarPanel zoomPanel;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.ToolBarButton sepButton5;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.StatusBarPanel pagePanel;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem pageWidthMenuItem;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Report whose Document is previewed; null means nothing is shown and most actions return
		/// early.
		/// </summary>
		private JalveVex.Reporting.Components.ReportBase source;
		/// <summary>
		/// Backing delegate for ViewObjectClick, kept as a field because the event uses explicit
		/// add and remove accessors.
		/// </summary>
		private ReportViewEventHandler viewObjectClick;
		/// <summary>
		/// Zero-based index into source.Document.Pages. Only RefreshDoc writes it directly, to
		/// reset it to 0; everything else goes through PageIndex.
		/// </summary>
		private int pageIndex=0;
		public ReportViewer()
		{
			// This call is required by the Windows Form Designer.
			this.InitializeComponent();

			// The wheel is hooked on the viewer itself, not on the canvas, so wheel scrolling
			// works whenever the viewer has input focus.
			this.MouseWheel += new MouseEventHandler(viewCanvas1_MouseWheel);
			// Lets the user control take focus, which keyboard navigation needs.
			SetStyle(ControlStyles.Selectable,true);
			viewCanvas1.Cursor=ReportCursors.Pan;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only on explicit disposal: the components container owns imageList and toolTip1
			// because both were created with it.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base class disposes the child controls in Controls, including the canvas,
			// toolbar and status bar.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReportViewer));
			this.viewCanvas1 = new JalveVex.Reporting.View.ViewCanvas();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.zoomMenu = new System.Windows.Forms.ContextMenu();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.pageWidthMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.pagePanel = new System.Windows.Forms.StatusBarPanel();
			this.zoomPanel = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.printButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton1 = new System.Windows.Forms.ToolBarButton();
			this.loadButton = new System.Windows.Forms.ToolBarButton();
			this.saveButton = new System.Windows.Forms.ToolBarButton();
			this.exportButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton2 = new System.Windows.Forms.ToolBarButton();
			this.refreshButton = new System.Windows.Forms.ToolBarButton();
			this.zoomButton = new System.Windows.Forms.ToolBarButton();
			this.findButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton3 = new System.Windows.Forms.ToolBarButton();
			this.firstPageButton = new System.Windows.Forms.ToolBarButton();
			this.prevPageButton = new System.Windows.Forms.ToolBarButton();
			this.nextPageButton = new System.Windows.Forms.ToolBarButton();
			this.lastPageButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton4 = new System.Windows.Forms.ToolBarButton();
			this.designButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton5 = new System.Windows.Forms.ToolBarButton();
			this.backButton = new System.Windows.Forms.ToolBarButton();
			this.forwardButton = new System.Windows.Forms.ToolBarButton();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.pagePanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.zoomPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
			this.SuspendLayout();
			// 
			// viewCanvas1
			// 
			this.viewCanvas1.BackColor = System.Drawing.Color.SlateGray;
			this.viewCanvas1.Cursor = System.Windows.Forms.Cursors.Default;
			this.viewCanvas1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.viewCanvas1.Location = new System.Drawing.Point(0, 23);
			this.viewCanvas1.Name = "viewCanvas1";
			this.viewCanvas1.PageColumnCount = 1;
			this.viewCanvas1.PageRowCount = 1;
			this.viewCanvas1.Size = new System.Drawing.Size(468, 251);
			this.viewCanvas1.TabIndex = 0;
			this.viewCanvas1.Text = "viewCanvas1";
			this.viewCanvas1.ZoomScale = 1F;
			this.viewCanvas1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.viewCanvas1_KeyDown);
			this.viewCanvas1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.viewCanvas1_MouseUp);
			this.viewCanvas1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.viewCanvas1_MouseMove);
			this.viewCanvas1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.viewCanvas1_MouseDown);
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "rsd";
			this.saveFileDialog1.FileName = "doc1";
			this.saveFileDialog1.Filter = "Report Sharp-Shooter Documents(*.rsd)|*.rsd|xml files(*.xml)|*.xml|All files(*.*" +
				")|*.*";
			this.saveFileDialog1.FilterIndex = 0;
			this.saveFileDialog1.Title = "Save Report";
			// 
			// statusBar
			// 
			this.statusBar.ContextMenu = this.zoomMenu;
			this.statusBar.Location = new System.Drawing.Point(0, 274);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.pagePanel,
																						  this.zoomPanel,
																						  this.statusBarPanel2});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(468, 22);
			this.statusBar.TabIndex = 1;
			this.statusBar.PanelClick += new System.Windows.Forms.StatusBarPanelClickEventHandler(this.statusBar_PanelClick);
			// 
			// zoomMenu
			// 
			this.zoomMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItem4,
																					 this.menuItem3,
																					 this.menuItem2,
																					 this.menuItem1,
																					 this.menuItem5,
																					 this.menuItem6,
																					 this.menuItem10,
																					 this.menuItem11,
																					 this.pageWidthMenuItem,
																					 this.menuItem9,
																					 this.menuItem7});
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 0;
			this.menuItem4.Text = "200%";
			this.menuItem4.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Text = "150%";
			this.menuItem3.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 2;
			this.menuItem2.Text = "120%";
			this.menuItem2.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 3;
			this.menuItem1.Text = "100%";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 4;
			this.menuItem5.Text = "75%";
			this.menuItem5.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 5;
			this.menuItem6.Text = "50%";
			this.menuItem6.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 6;
			this.menuItem10.Text = "25%";
			this.menuItem10.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 7;
			this.menuItem11.Text = "10%";
			this.menuItem11.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// pageWidthMenuItem
			// 
			this.pageWidthMenuItem.Checked = true;
			this.pageWidthMenuItem.Index = 8;
			this.pageWidthMenuItem.Text = "Page Width";
			this.pageWidthMenuItem.Click += new System.EventHandler(this.menuItem8_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 9;
			this.menuItem9.Text = "Whole Page";
			this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 10;
			this.menuItem7.Text = "Custom";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			// 
			// pagePanel
			// 
			this.pagePanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.pagePanel.Text = "Page Number   ";
			this.pagePanel.Width = 84;
			// 
			// zoomPanel
			// 
			this.zoomPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.zoomPanel.Text = "Zoom: 100%";
			this.zoomPanel.ToolTipText = "Zoom";
			this.zoomPanel.Width = 78;
			// 
			// statusBarPanel2
			// 
			this.statusBarPanel2.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanel2.Width = 290;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "rsd";
			this.openFileDialog1.Filter = "Report Sharp-Shooter Documents(*.rsd)|*.rsd|xml files(*.xml)|*.xml|All files(*.*" +
				")|*.*";
			this.openFileDialog1.FilterIndex = 0;
			// 
			// printDialog1
			// 
			this.printDialog1.AllowSomePages = true;
			// 
			// exportFileDialog
			// 
			this.exportFileDialog.FileName = "doc1";
			this.exportFileDialog.Title = "Export Report To";
			// 
			// toolBar
			// 
			this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.printButton,
																					   this.sepButton1,
																					   this.loadButton,
																					   this.saveButton,
																					   this.exportButton,
																					   this.sepButton2,
																					   this.refreshButton,
																					   this.zoomButton,
																					   this.findButton,
																					   this.sepButton3,
																					   this.firstPageButton,
																					   this.prevPageButton,
																					   this.nextPageButton,
																					   this.lastPageButton,
																					   this.sepButton4,
																					   this.designButton,
																					   this.sepButton5,
																					   this.backButton,
																					   this.forwardButton});
			this.toolBar.ButtonSize = new System.Drawing.Size(26, 24);
			this.toolBar.Divider = false;
			this.toolBar.DropDownArrows = true;
			this.toolBar.ImageList = this.imageList;
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(468, 23);
			this.toolBar.TabIndex = 5;
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// printButton
			// 
			this.printButton.ImageIndex = 0;
			this.printButton.Tag = "Print";
			this.printButton.ToolTipText = "Print Report";
			// 
			// sepButton1
			// 
			this.sepButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// loadButton
			// 
			this.loadButton.ImageIndex = 2;
			this.loadButton.Tag = "Load";
			this.loadButton.ToolTipText = "Load Report";
			// 
			// saveButton
			// 
			this.saveButton.ImageIndex = 1;
			this.saveButton.Tag = "Save";
			this.saveButton.ToolTipText = "Save Report";
			// 
			// exportButton
			// 
			this.exportButton.ImageIndex = 7;
			this.exportButton.Tag = "Export";
			this.exportButton.ToolTipText = "Export Report";
			// 
			// sepButton2
			// 
			this.sepButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// refreshButton
			// 
			this.refreshButton.ImageIndex = 4;
			this.refreshButton.Tag = "Refresh";
			this.refreshButton.ToolTipText = "Refresh Report";
			// 
			// zoomButton
			// 
			this.zoomButton.DropDownMenu = this.zoomMenu;
			this.zoomButton.ImageIndex = 15;
			this.zoomButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.zoomButton.Tag = "Zoom";
			this.zoomButton.ToolTipText = "Zoom";
			// 
			// findButton
			// 
			this.findButton.ImageIndex = 3;
			this.findButton.Tag = "Find";
			this.findButton.ToolTipText = "Find Text";
			// 
			// sepButton3
			// 
			this.sepButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// firstPageButton
			// 
			this.firstPageButton.ImageIndex = 11;
			this.firstPageButton.Tag = "FirstPage";
			this.firstPageButton.ToolTipText = "First Page";
			// 
			// prevPageButton
			// 
			this.prevPageButton.ImageIndex = 5;
			this.prevPageButton.Tag = "PrevPage";
			this.prevPageButton.ToolTipText = "Previous Page";
			// 
			// nextPageButton
			// 
			this.nextPageButton.ImageIndex = 6;
			this.nextPageButton.Tag = "NextPage";
			this.nextPageButton.ToolTipText = "Next Page";
			// 
			// lastPageButton
			// 
			this.lastPageButton.ImageIndex = 12;
			this.lastPageButton.Tag = "LastPage";
			this.lastPageButton.ToolTipText = "Last Page";
			// 
			// sepButton4
			// 
			this.sepButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// designButton
			// 
			this.designButton.ImageIndex = 10;
			this.designButton.Tag = "Design";
			this.designButton.ToolTipText = "Run Designer";
			// 
			// sepButton5
			// 
			this.sepButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// backButton
			// 
			this.backButton.ImageIndex = 13;
			this.backButton.Tag = "Back";
			this.backButton.ToolTipText = "Back";
			// 
			// forwardButton
			// 
			this.forwardButton.ImageIndex = 14;
			this.forwardButton.Tag = "Forward";
			this.forwardButton.ToolTipText = "Forward";
			// 
			// menuItem12
			// 
			this.menuItem12.Index = -1;
			this.menuItem12.Text = "";
			// 
			// menuItem13
			// 
			this.menuItem13.Index = -1;
			this.menuItem13.Text = "";
			// 
			// ReportViewer
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.viewCanvas1,
																		  this.toolBar,
																		  this.statusBar});
			this.Name = "ReportViewer";
			this.Size = new System.Drawing.Size(468, 296);
			this.VisibleChanged += new System.EventHandler(this.ReportViewer_VisibleChanged);
			this.SizeChanged += new System.EventHandler(this.ReportViewer_SizeChanged);
			((System.ComponentModel.ISupportInitialize)(this.pagePanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.zoomPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Each Show* property maps straight onto a child's Visible flag, so the value survives in
		/// the designer and can change at run time.
		/// </summary>
		[Category("ToolBar"), Description("Show StatusBar"), DefaultValue(true)]
		public bool ShowStatusBar
		{
			get{return statusBar.Visible;}
			set{statusBar.Visible=value;}
		}

		[Category("ToolBar"), Description("Show Print button on ToolBar"),
		DefaultValue(true)]
		public bool ShowPrint
		{
			get{return printButton.Visible;}
			// The print button has its own separator, so both are hidden or shown together.
			set{printButton.Visible=value; sepButton1.Visible=value;}
		}

		[Category("ToolBar"), Description("Show Open report button on ToolBar"),
		DefaultValue(true)]
		public bool ShowOpen
		{
			get{return loadButton.Visible;}
			// The separator after the file buttons stays visible while any of load, save or export
			// is visible. Open, Save and Export all recompute it the same way.
			set{loadButton.Visible=value; sepButton2.Visible=loadButton.Visible | saveButton.Visible | exportButton.Visible;}
		}

		[Category("ToolBar"), Description("Show Save report button on ToolBar"),
		DefaultValue(true)]
		public bool ShowSave
		{
			get{return saveButton.Visible;}
			set{saveButton.Visible=value; sepButton2.Visible=loadButton.Visible | saveButton.Visible | exportButton.Visible;}
		}

		[Category("ToolBar"), Description("Show Export Report button on ToolBar"),
		DefaultValue(true)]
		public bool ShowExport
		{
			get{return exportButton.Visible;}
			set{exportButton.Visible=value; sepButton2.Visible=loadButton.Visible | saveButton.Visible | exportButton.Visible;}
		}
		
		[Category("ToolBar"), Description("Show Find button on ToolBar"),
		DefaultValue(true)]
		public bool ShowFind
		{
			get{return findButton.Visible;}
			// The separator after find, refresh and zoom stays visible while any one of the three
			// is visible.
			set{findButton.Visible=value; sepButton3.Visible=findButton.Visible | refreshButton.Visible | zoomButton.Visible;}
		}

		[Category("ToolBar"), Description("Show Zoom button on ToolBar"),
		DefaultValue(true)]
		public bool ShowScale
		{
			get{return zoomButton.Visible;}
			set{zoomButton.Visible=value; sepButton3.Visible=findButton.Visible | refreshButton.Visible | zoomButton.Visible;}
		}
		
		[Category("ToolBar"), Description("Show Refresh button on ToolBar"),
		DefaultValue(true)]
		public bool ShowRefresh
		{
			get{return refreshButton.Visible;}
			set{refreshButton.Visible=value; sepButton3.Visible=findButton.Visible | refreshButton.Visible | zoomButton.Visible;}
		}

		[Category("ToolBar"), Description("Show Designer button on ToolBar"),
		DefaultValue(true)]
		public bool ShowDesigner
		{
			get{return designButton.Visible;}
			set{designButton.Visible = value; sepButton5.Visible=value;}
		}

		[Category("ToolBar"), Description("Show Page Navigator buttons on ToolBar"),
		DefaultValue(true)]
		public bool ShowPageNavigator
		{
			// Reports only the next-page button, but the setter changes all four page buttons and
			// their separator together, so they always agree.
			get{return nextPageButton.Visible;}
			set{firstPageButton.Visible=value; 
					nextPageButton.Visible = value;
					prevPageButton.Visible = value;
					lastPageButton.Visible = value;
					sepButton4.Visible = value;
			}
		}
		
		[Category("ToolBar"), Description("Show Forward and Backward buttons on ToolBar"),
		DefaultValue(true)]
		public bool ShowNavigator
		{
			get{return backButton.Visible;}
			set{backButton.Visible=value; forwardButton.Visible=value;}
		}
				
		[Category("ToolBar"), Description("Show ToolBar"), DefaultValue(true)]
		public bool ShowToolBar
		{
			get{return toolBar.Visible;}
			set{toolBar.Visible=value;}
		}
		
		/// <summary>
		/// Read-only text for the property grid, opened through a custom UI type editor and hidden
		/// from code completion.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Editor(typeof(JalveVex.Reporting.Components.Design.AboutEditor), typeof(UITypeEditor))]
		public string About
		{
			get{return JalveVex.Reporting.Components.Design.AboutForm.Copyright;}
		}
		[DefaultValue(null)]
		public JalveVex.Reporting.Components.ReportBase Source
		{
			get{return source;}
			// Assigning the same report again does nothing. Otherwise the handler is moved from
			// the old report to the new one, so a report that is replaced no longer refreshes this
			// view.
			set{if(source!=value)
				{
					if(source!=null) source.RenderComplited -= new EventHandler(DocPrepared);
					source=value;
					// Called before subscribing, so the first page of any document the new report
					// already holds is shown at once.
					RefreshDoc();
					if(source!=null) source.RenderComplited += new EventHandler(DocPrepared);
					UpdateButtons();
				}
			}
		}

		[DefaultValue(0)]
		public int PageIndex
		{
			get{return pageIndex;}
			set{
				// Silently ignores assignments with no document, the same index or an index
				// outside 0..Count-1. For example, with 5 pages, setting 5 or -1 leaves the view
				// unchanged, which is what stops NextPage and PreviousPage at the ends.
				if(source!=null && source.Document!=null && pageIndex!=value &&
					value>=0 && value<source.Document.Pages.Count)
				{
					pageIndex=value;
					// Showing a new page leaves Origin unchanged, so the scroll position carries
					// over between pages.
					viewCanvas1.Page = source.Document.Pages[pageIndex];
					FillStatus();
				}
			}
		}

		[Category("Action"), Description("Occurs when the object clicked")]
		public event ReportViewEventHandler ViewObjectClick
		{
			// Explicit accessors over the private delegate, raised through OnViewObjectClick.
			add{viewObjectClick += value;}
			remove{viewObjectClick -= value;}
		}

		/// <summary>
		/// Raised for every mouse button press on a report control, before any hyperlink handling.
		/// </summary>
		protected virtual void OnViewObjectClick(ReportViewEventArgs e)
		{
			if(viewObjectClick!=null) viewObjectClick(this, e);
		}

		/// <summary>
		/// Centers the page horizontally and scrolls to its top. For example, a view 300 units wide
		/// with a page 200 wide gives Origin (50, 0); a page wider than the view gives a negative
		/// X.
		/// </summary>
		private void CenterPage(JalveVex.Reporting.DOM.Page page)
		{
			if(page!=null)
			{
				//CenterPage
				float ww=viewCanvas1.Width/viewCanvas1.PixelScale;
				float pw=page.Size.Width;
				viewCanvas1.Origin=new PointF((ww-pw)/2, 0);
			}
		}
	
		/// <summary>
		/// Rebuilds the view after the document changes. pageIndex is assigned directly because the
		/// PageIndex setter ignores a value equal to the current one.
		/// </summary>
		private void RefreshDoc()
		{
			pageIndex = 0;
			if(source!=null && source.Document!=null && source.Document.Pages.Count>0)
			{
				viewCanvas1.Page = source.Document.Pages[0];
				// Fit-to-width runs before centering, because centering depends on the zoom
				// through PixelScale.
				if(pageWidthMenuItem.Checked) ZoomPageWidth();
				CenterPage(source.Document.Pages[0]);
			}
			else
			{
				viewCanvas1.Page = null;
			}
			FillStatus();
			// History entries point at page indexes of the old document, so they are dropped.
			navigateStack.Clear();
			UpdateButtons();
		}

		/// <summary>
		/// A null position, such as history with nothing left in that direction, is ignored.
		/// Otherwise it switches page, then sets only the vertical scroll and keeps the horizontal
		/// one.
		/// </summary>
		private void GoTo(NavigatePosition n)
		{
			if(n!=null)
			{
				SetCurrentPage(n.Page); 
				viewCanvas1.Origin=new PointF(viewCanvas1.Origin.X, n.Y);
				UpdateButtons();
			}
		}

		/// <summary>
		/// Resolves a clicked link in a fixed order: the reserved words Back, Next and Top Page,
		/// then a control bookmark anywhere in the document, then the report's HyperlinkClick
		/// handler, then an external URL. Each stage runs only if the previous ones did not handle
		/// the link.
		/// </summary>
		private void GotoHyperlink(JalveVex.Reporting.DOM.ReportControl o)
		{
			string link = o.Hyperlink;
			bool handled=false;
			switch(link)
			{
				case "Back":
					GoTo(navigateStack.GetBack());
					handled=true;
					break;
				case "Next":
					GoTo(navigateStack.GetNext());
					handled=true;
					break;
				case "Top Page":
					// Pushes the current position and the top of the current page as a pair, so
					// Back returns to where the user was.
					navigateStack.AddLink(new NavigatePosition(PageIndex, viewCanvas1.Origin.Y),
						new NavigatePosition(PageIndex, 0));
					GoTo(navigateStack.Current());
					handled=true;
					break;
			}
			
			if(!handled)
			{
				// Pages and controls are scanned in document order, and the first control whose
				// Bookmark equals the link wins.
				for(int p=0; p<source.Document.Pages.Count; p++)
				{
					for(int i=0; i<source.Document.Pages[p].Controls.Count; i++)
					{ 
						if(source.Document.Pages[p].Controls[i].Bookmark==link)
						{	
							navigateStack.AddLink(new NavigatePosition(PageIndex, viewCanvas1.Origin.Y),
								new NavigatePosition(p, -source.Document.Pages[p].Controls[i].Location.Y));
							GoTo(navigateStack.Current());
							handled=true;
							break;
						}
					}
					// The inner break only leaves the control loop, so this second check is needed
					// to stop the page loop.
					if(handled) break;
				}
			}
			
			if(!handled)
			{
				JalveVex.Reporting.Components.HyperlinkEventArgs hyperlinkArgs = new JalveVex.Reporting.Components.HyperlinkEventArgs(link);
				// Handlers mark the link as consumed by setting Handled on the arguments.
				source.OnHyperlinkClick(hyperlinkArgs);
				handled = hyperlinkArgs.Handled;
			}
			if(!handled)
			{
				try 
				{
					// Only absolute http, https, ftp and mailto links are started as processes.
					// Other text that reaches this point is ignored, and any launch failure is
					// shown in a message box.
					if(IsExternalLink(link))
						System.Diagnostics.Process.Start(link);
				} 
				catch(Exception e) 
				{
					MessageBox.Show(e.Message, "Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			UpdateButtons();
		}
		
		/// <summary>
		/// A null or relative string such as "page2" fails TryCreate and returns false.
		/// </summary>
		private static bool IsExternalLink(string link)
		{
			Uri uri;
			if(link==null || !Uri.TryCreate(link, UriKind.Absolute, out uri)) return false;
			return uri.Scheme==Uri.UriSchemeHttp || uri.Scheme==Uri.UriSchemeHttps ||
				uri.Scheme==Uri.UriSchemeFtp || uri.Scheme==Uri.UriSchemeMailto;
		}

		private void viewCanvas1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Takes focus so the arrow, page and shortcut keys reach viewCanvas1_KeyDown after a
			// click.
			viewCanvas1.Focus();
			Reporting.DOM.ReportControl c = viewCanvas1.ObjectAt(new System.Drawing.Point(e.X, e.Y));
			if(c!=null)
			{
			  OnViewObjectClick(new ReportViewEventArgs(c));
			}
			// Only a left click on a control with a hyperlink follows it. Any other press,
			// including a right click on a link, starts a pan drag.
			if(c!=null && c.Hyperlink!=string.Empty && e.Button==MouseButtons.Left)
			{
				GotoHyperlink(c);
				return;
			}
			else
			{
				dragView=true;
				dragStartX=e.X;
				dragStartY=e.Y;
				viewCanvas1.Cursor=ReportCursors.PanPressed;
			}
		}

		/// <summary>
		/// Pan-drag state: whether a drag is active and the last mouse position in pixels.
		/// </summary>
		bool dragView=false;
		int dragStartX;
		int dragStartY;

		private void viewCanvas1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			float difX, difY;
			if(dragView)
			{
				// The pixel movement is divided by PixelScale to convert it to page units. For
				// example, 10 pixels at a PixelScale of 2 moves Origin by 5.
				difX = (e.X-dragStartX)/viewCanvas1.PixelScale;
				difY = (e.Y-dragStartY)/viewCanvas1.PixelScale;
				viewCanvas1.Origin=new PointF(viewCanvas1.Origin.X+difX, viewCanvas1.Origin.Y+difY);
				// The start point is reset on each move, so every event applies only the movement
				// since the previous one.
				dragStartX=e.X;
				dragStartY=e.Y;
			}
			else
			{
				Reporting.DOM.ReportControl c = viewCanvas1.ObjectAt(new System.Drawing.Point(e.X, e.Y));
				// When not dragging, hovering shows the link target in the last status panel and a
				// hand cursor.
				if(c!=null && c.Hyperlink!=string.Empty)
				{
					statusBarPanel2.Text = c.Hyperlink;
					viewCanvas1.Cursor=Cursors.Hand;
				}
				else
				{
					statusBarPanel2.Text="";
					viewCanvas1.Cursor=ReportCursors.Pan;
				}
				if(c!=null && c.ToolTip != string.Empty)
				{
					// The tooltip is set only when its text changes; an empty ToolTip clears it.
					if(toolTip1.GetToolTip(viewCanvas1)!=c.ToolTip)
					{
						toolTip1.SetToolTip(viewCanvas1, c.ToolTip);
					}
				}
				else toolTip1.SetToolTip(viewCanvas1, "");
			}
		}

		/// <summary>
		/// Ends a pan drag whichever button is released and restores the open-hand cursor.
		/// </summary>
		private void viewCanvas1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(dragView)
			{
				dragView=false;
				viewCanvas1.Cursor=ReportCursors.Pan;
			}
		}

		private void FillStatus()
		{
			if(viewCanvas1.Page!=null && viewCanvas1.Page.Document!=null)
			{
				// Shown one-based. For example, PageIndex 2 in a 10-page document reads "Page 3 of
				// 10".
				pagePanel.Text="Page "+(PageIndex+1).ToString()+" of "+viewCanvas1.Page.Document.Pages.Count.ToString();
			}
			else
			{
				pagePanel.Text="Page Number";
			}
		}

		void SetZoomScale(float zoom)
		{
			// Requests equal to the current zoom or outside 0.1 to 10 are ignored, with no message
			// and no change to the status text.
			if(viewCanvas1.ZoomScale != zoom && zoom>=0.1 && zoom<=10)
			{
				viewCanvas1.ZoomScale=zoom;
				// For example, a zoom of 1.147 is shown as "Zoom: 115%".
				zoomPanel.Text = "Zoom: "+Math.Round(zoom*100, 0).ToString()+"%";
				// Re-centers because the page's width in view units changes with the zoom.
				CenterPage(viewCanvas1.Page);
			}
		}

		private void zoomCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
		}
		#region Global methods
		public void SaveReport()
		{
			if(source==null || source.Document==null) return;
			if(source!=null)
			{
				// An empty document title is replaced by "doc1" as the proposed file name.
				if(source.Document.Title=="")
					saveFileDialog1.FileName = "doc1";
				else
					saveFileDialog1.FileName = source.Document.Title;
			}
			if(source!=null && saveFileDialog1.ShowDialog()==DialogResult.OK)
			{
				source.SaveDocument(saveFileDialog1.FileName);
			}
		}

		public void LoadReport()
		{
			if(source!=null && openFileDialog1.ShowDialog()==DialogResult.OK)
			{
				source.LoadDocument(openFileDialog1.FileName);
				RefreshDoc();
			}
		}

		public void PrintReport()
		{
			if(source==null || source.Document==null) return;
			// The page range is 1 to the page count. The same settings object is given to the
			// dialog and then to Print, so the range and printer the user picks there are the ones
			// used.
			PrinterSettings s = new PrinterSettings();
			s.MaximumPage=source.Document.Pages.Count;
			s.FromPage=1;
			s.ToPage=source.Document.Pages.Count;
			printDialog1.PrinterSettings=s;
			if(source!=null && printDialog1.ShowDialog()==DialogResult.OK)
			{
				source.Print(s);
			}
		}

		public void ExportReport()
		{
			if(source!=null)
			{
				if(source!=null)
				{
					// With no export filters registered, the user is told so and no dialog opens.
					if(JalveVex.Reporting.Export.ExportFilter.ExportFilters.Count==0)
					{
						MessageBox.Show("No filters installed", "Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					string filter = string.Empty;
					// Builds one dialog filter entry per factory, in ExportFilters order. For
					// example, two factories with extensions "abc" and "xyz" give
					// "A(*.abc)|*.abc|X(*.xyz)|*.xyz".
					foreach(JalveVex.Reporting.Export.ExportFilterFactory ff in JalveVex.Reporting.Export.ExportFilter.ExportFilters)
					{
						if(filter != string.Empty) filter+="|";
						string mask = "*."+ff.GetFilterFileExtension();
						filter+=ff.GetFilterFormat()+"("+mask+")|"+mask;
					}
					exportFileDialog.Filter = filter;
					exportFileDialog.FilterIndex = 1;
					if(source.Document.Title=="")
						exportFileDialog.FileName = "doc1";
					else
						exportFileDialog.FileName = source.Document.Title;
					if(exportFileDialog.ShowDialog()==DialogResult.OK)
					{
						// FilterIndex is one-based and the entries were built in list order, so
						// FilterIndex-1 selects the factory that produced the chosen entry.
						JalveVex.Reporting.Export.ExportFilter filter2 = ((JalveVex.Reporting.Export.ExportFilterFactory)JalveVex.Reporting.Export.ExportFilter.ExportFilters
							[exportFileDialog.FilterIndex-1]).CreateFilter();
						try
						{
							// The finally block restores the cursor before the catch shows any
							// export error.
							this.Cursor = Cursors.WaitCursor;
							try
							{
								filter2.Export(source.Document, exportFileDialog.FileName);
							}
							finally
							{
								this.Cursor = Cursors.Default;
							}
						}
						catch(Exception e)
						{
							MessageBox.Show(e.Message, "Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
			}
		}
	
		public void FirstPage()
		{
			PageIndex = 0;
			UpdateButtons();
		}

		public void NextPage()
		{
			PageIndex++;
			UpdateButtons();
		}

		public void PreviousPage()
		{
			PageIndex--;
			UpdateButtons();
		}

		public void LastPage()
		{
			if(source!=null)
			{
				// An empty document maps to index 0; with pages, the last index is Count-1.
				if(source.Document.Pages.Count>0)
					PageIndex = source.Document.Pages.Count-1;
				else
					PageIndex = 0;
			}
			UpdateButtons();
		}

		/// <summary>
		/// Relies on the PageIndex setter to reject an index outside the document.
		/// </summary>
		public void SetCurrentPage(int page)
		{
			PageIndex = page;
			UpdateButtons();
		}

		public void RefreshReport()
		{
			if(Source!=null)
			{
				// Re-renders the report. When rendering completes, DocPrepared refreshes the view,
				// so this call itself does not redraw.
				Source.Prepare();
				UpdateButtons();
			}
		}

		/// <summary>
		/// Handler for the report's render-completed event, wired in the Source setter.
		/// </summary>
		private void DocPrepared(object sender, EventArgs e)
		{
			RefreshDoc();
			UpdateButtons();
		}

		/// <summary>
		/// Opens the designer modally on the current document and page, then shows whatever
		/// document the designer holds when it closes.
		/// </summary>
		public void ChangeReport()
		{
			if(source!=null && source.Document!=null)
			{
				JalveVex.Reporting.Design.DesignerForm f = new JalveVex.Reporting.Design.DesignerForm();
				f.AttachDocument(source.Document, string.Empty, PageIndex);
				int pageNumber = PageIndex;
				f.ShowDialog();
				source.Document = f.Document;
				f.Dispose();
				RefreshDoc();
				// RefreshDoc has reset to page 0, so the page saved before the designer opened is
				// restored; the setter ignores it if the edited document is now shorter.
				PageIndex = pageNumber;
				UpdateButtons();
			}
		}
		#endregion

		#region Find text in document
		/// <summary>
		/// The find form is created once and reused. It shares findTextArgument with this viewer,
		/// so FindNextText repeats the last search criteria.
		/// </summary>
		private FindForm findForm;
		private FindTextArgument findTextArgument;

		public void FindText()
		{
			if(source!=null)
			{
				if(findForm == null) 
				{
					findTextArgument = new FindTextArgument();
					findForm = new FindForm(findTextArgument, new FindEventHandler(StartFindText));
				}
				findForm.Show();
			}
		}

		/// <summary>
		/// Search position kept between calls: a page index and an index into that page's
		/// location-sorted control list, not into Controls.
		/// </summary>
		int findCurrentPage;
		int findCurrentControl;

		/// <summary>
		/// Sorts the current search page's controls into reading order with the key X + Y *
		/// pageWidth. For example, with a page width of 200, a control at (150, 4) has key 950 and
		/// comes before one at (10, 5) with key 1010.
		/// </summary>
		private System.Array MakeListByLocation()
		{
			System.Array arr1 = System.Array.CreateInstance(typeof(float), source.Document.Pages[findCurrentPage].Controls.Count);
			System.Array arr2 = System.Array.CreateInstance(typeof(Reporting.DOM.ReportControl), source.Document.Pages[findCurrentPage].Controls.Count);
			for(int i=0; i<source.Document.Pages[findCurrentPage].Controls.Count; i++)
			{
				arr1.SetValue(source.Document.Pages[findCurrentPage].Controls[i].Location.X + 
					source.Document.Pages[findCurrentPage].Controls[i].Location.Y * source.Document.Pages[findCurrentPage].Size.Width, i);
				arr2.SetValue(source.Document.Pages[findCurrentPage].Controls[i], i);
			}
			// Array.Sort with two arrays reorders the controls to match their sorted keys.
			System.Array.Sort(arr1, arr2);
			return arr2;
		}

		public void StartFindText(object sender, FindEventArgs e)
		{
			if(source!=null && source.Document!=null)
			{
				// way is +1 for a downward search and -1 for an upward one; it steps both the
				// control index and the page index.
				int way=1;
				if(e.FindTextArgument.FindDirection == FindDirection.Up) way=-1;
				// From the beginning, the search starts at the first control of the first page, or
				// the last control of the last page when searching up. Otherwise it continues one
				// step past the previous match.
				if(e.FindTextArgument.FindScope == FindScope.FromBegin)
				{
					if(e.FindTextArgument.FindDirection == FindDirection.Up)
					{
						findCurrentPage = source.Document.Pages.Count-1;
						findCurrentControl = source.Document.Pages[findCurrentPage].Controls.Count-1;
					}
					else
					{
						findCurrentPage = 0;
						findCurrentControl = 0;
					}
				}
				else  findCurrentControl+=way;
				
				bool found=false;
				System.Array arr2=null;
				// Walks controls page by page until a match is found or the page index leaves
				// 0..Count-1. The sorted list is rebuilt for each page.
				while(findCurrentPage<source.Document.Pages.Count && findCurrentPage>=0 && !found)
				{
					arr2 = MakeListByLocation();
					while(findCurrentControl>=0 && findCurrentControl<arr2.Length && !found)
					{
						if(((JalveVex.Reporting.DOM.ReportControl)arr2.GetValue(findCurrentControl)).FindText(e.FindTextArgument.FindText, e.FindTextArgument.Options))
						{
							found=true; 
							break;
						}
						findCurrentControl +=way;
					}
					if(!found)
					{
						findCurrentPage+=way;
						// On moving to the next page, a downward search starts at index 0; an
						// upward search starts at the new page's last index, unless it has run
						// past the first page.
						if(way==1)
							findCurrentControl=0;
						else if(findCurrentPage>=0)
							findCurrentControl=source.Document.Pages[findCurrentPage].Controls.Count-1;
					}
				}
				if(found)
				{
					SetCurrentPage(findCurrentPage);
					JalveVex.Reporting.DOM.ReportControl c = (JalveVex.Reporting.DOM.ReportControl)arr2.GetValue(findCurrentControl);
					// Scrolls the matching control to the top of the view and keeps the horizontal
					// scroll.
					viewCanvas1.Origin=new PointF(viewCanvas1.Origin.X, -c.Location.Y);
				}
				else 
				{
					System.Windows.Forms.MessageBox.Show("Text not found", "Search result", 
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}	
			}
		}
		/// <summary>
		/// Does nothing until FindText has created the shared search criteria.
		/// </summary>
		public void FindNextText()
		{
			if(findTextArgument!=null)
				StartFindText(null, new FindEventArgs(findTextArgument));
		}
		#endregion
		private void viewCanvas1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			float x=viewCanvas1.Origin.X;
			float y=viewCanvas1.Origin.Y;
			float pageHeight=0;
			// The arrow and wheel step defaults to 1 page unit and becomes the document's GridStep
			// when a page is shown.
			float shift=1;
			if(viewCanvas1.Page!=null)
			{
				pageHeight=viewCanvas1.Page.Size.Y;
				shift = viewCanvas1.Page.Document.GridStep;
			}

			if(!e.Shift && !e.Control && !e.Alt)
			{
				switch(e.KeyCode)
				{
					case Keys.Down:
						// Lowering Origin.Y moves the content up, so Down reveals lower parts of
						// the page; Left and Right work the same way with X.
						viewCanvas1.Origin=new PointF(x, y-shift);
						break;
					case Keys.Up:
						viewCanvas1.Origin=new PointF(x, y+shift);
						break;
					case Keys.Left:
						viewCanvas1.Origin=new PointF(x+shift, y);
						break;
					case Keys.Right:
						viewCanvas1.Origin=new PointF(x-shift, y);
						break;
					case Keys.PageDown:
						NextPage();
						break;
					case Keys.PageUp:
						PreviousPage();
						break;
					case Keys.Home:
						viewCanvas1.Origin=new PointF(x, 0);
						break;
					case Keys.End:
						// Aligns the page bottom with the view bottom. For example, a view 250
						// units tall and a page 1000 tall give Y = -750.
						viewCanvas1.Origin=new PointF(x, viewCanvas1.Size.Height/viewCanvas1.PixelScale-pageHeight);
						break;
					// Keys.Add and Keys.Subtract are the numeric keypad plus and minus keys. Each
					// press changes zoom by 0.1 and marks the Custom menu item, even when
					// SetZoomScale rejects the result at a limit.
					case Keys.Add:
						SetZoomScale(viewCanvas1.ZoomScale+0.1f);
						foreach(MenuItem mi in zoomMenu.MenuItems) mi.Checked=false;
						menuItem7.Checked = true;
						break;
					case Keys.Subtract:
						SetZoomScale(viewCanvas1.ZoomScale-0.1f);
						foreach(MenuItem mi in zoomMenu.MenuItems) mi.Checked=false;
						menuItem7.Checked = true;
						break;
				}
			}
			else if(e.Control)
			{
				switch(e.KeyCode)
				{
					case Keys.Home:
						FirstPage();
						viewCanvas1.Origin=new PointF(x, 0);
						break;
					case Keys.End:
						LastPage();
						viewCanvas1.Origin=new PointF(x, viewCanvas1.Size.Height/viewCanvas1.PixelScale-pageHeight);
						break;
					case Keys.P:
						PrintReport();
						break;
					case Keys.O:
						LoadReport();
						break;
					case Keys.S:
						SaveReport();
						break;
					case Keys.E:
						ExportReport();
						break;
					case Keys.F:
						FindText();
						break;
					case Keys.R:
						RefreshReport();
						break;
					case Keys.D:
						ChangeReport();
						break;
				}
			}
			else if(e.Shift)
			{
				// Shift+F repeats the last search from where it stopped.
				switch(e.KeyCode)
				{
					case Keys.F:
						FindNextText();
						break;
				}
			}
		}

		/// <summary>
		/// Back and forward history of hyperlink jumps, cleared whenever the document is refreshed.
		/// </summary>
		private NavigateStack navigateStack=new NavigateStack();
		private void ReportViewer_VisibleChanged(object sender, System.EventArgs e)
		{
			// When the viewer is shown, the canvas takes focus and the current page is re-centered
			// for the size the viewer now has.
			if(Visible==true)
			{
				viewCanvas1.Focus();
				CenterPage(viewCanvas1.Page);
				UpdateButtons();
			}
		}
		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are told apart by their string Tag set in InitializeComponent; separator
			// buttons have no Tag and match no case.
			switch((string)e.Button.Tag)
			{
				case "Print":
					PrintReport();
					break;
				case "Load":
					LoadReport();
					break;
				case "Save":
					SaveReport();
					break;
				case "Export":
					ExportReport();
					break;
				case "Refresh":
					RefreshReport();
					break;
				case "Find":
					FindText();
					break;
				case "FirstPage":
					FirstPage();
					break;
				case "NextPage":
					NextPage();
					break;
				case "PrevPage":
					PreviousPage();
					break;
				case "LastPage":
					LastPage();
					break;
				case "Design":
					ChangeReport();
					break;
				case "Back":
					GoTo(navigateStack.GetBack());
					break;
				case "Forward":
					GoTo(navigateStack.GetNext());
					break;
				case "Zoom":
					// Clicking the zoom button itself, rather than its drop-down arrow, applies
					// the 100% menu item.
					menuItem1_Click(menuItem1, EventArgs.Empty);
					break;
			}
		}

		/// <summary>
		/// Shared by all percentage items: the label text, such as "150%", is stripped to "150",
		/// parsed and divided by 100 to give 1.5.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			string s = (sender as MenuItem).Text.Replace("%", "");
			float zoom = float.Parse(s);
			SetZoomScale(zoom/100);
			// Clears every check mark and checks only the clicked item, so the menu shows the
			// active zoom mode.
			foreach(MenuItem mi in zoomMenu.MenuItems) mi.Checked=false;
			(sender as MenuItem).Checked=true;
		}

		/// <summary>
		/// Scales so the page is slightly narrower than the view. For example, a view 468 pixels
		/// wide at PixelScale 2 and ZoomScale 1, with a page 200 wide, gives 468 / 2 * 1 / 204 ≈
		/// 1.147.
		/// </summary>
		private void ZoomPageWidth()
		{
			if(viewCanvas1.Page != null)
			{
				float zoom = viewCanvas1.Width/viewCanvas1.PixelScale*viewCanvas1.ZoomScale/
					(viewCanvas1.Page.Size.Width*1.02f);
				SetZoomScale(zoom);
				foreach(MenuItem mi in zoomMenu.MenuItems) mi.Checked=false;
				// Checking this item keeps fit-to-width active, so RefreshDoc and SizeChanged
				// refit the page later.
				pageWidthMenuItem.Checked = true;
			}
		}

		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			ZoomPageWidth();
		}

		private void menuItem9_Click(object sender, System.EventArgs e)
		{
			if(viewCanvas1.Page != null)
			{
				float zoomX = viewCanvas1.Width/viewCanvas1.PixelScale*viewCanvas1.ZoomScale/
					(viewCanvas1.Page.Size.Width);
				float zoomY = viewCanvas1.Height/viewCanvas1.PixelScale*viewCanvas1.ZoomScale/
					(viewCanvas1.Page.Size.Height);
			
				// The smaller of the width and height ratios is used, so the whole page fits in
				// both directions.
				float zoom =  Math.Min(zoomX, zoomY);
				SetZoomScale(zoom);
				foreach(MenuItem mi in zoomMenu.MenuItems) mi.Checked=false;
				(sender as MenuItem).Checked=true;
			}
		}

		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			if(viewCanvas1.Page!=null)
			{
				using(ZoomForm f = new ZoomForm())
				{
					f.ZoomScale = viewCanvas1.ZoomScale;
					if(f.ShowDialog()==DialogResult.OK)
					{
						SetZoomScale(f.ZoomScale);
						foreach(MenuItem mi in zoomMenu.MenuItems) mi.Checked=false;
						(sender as MenuItem).Checked=true;
					}
				}
			}
		}

		private void statusBar_PanelClick(object sender, System.Windows.Forms.StatusBarPanelClickEventArgs e)
		{
			// A left click on the page panel opens a page-number prompt limited to the document's
			// page count. A right click on the status bar opens its context menu, the zoom menu.
			if(e.Button==MouseButtons.Left && e.StatusBarPanel == pagePanel)
			{
				// Show Page number form
				if(viewCanvas1.Page!=null)
				{
					using(PageNumberForm f = new PageNumberForm())
					{
						f.MaxPage=source.Document.Pages.Count;
						if(f.ShowDialog()==DialogResult.OK)
						{
							// The chosen number goes through SetCurrentPage, so the PageIndex
							// setter range-checks it.
							SetCurrentPage(f.PageNumber);
						}
					}
				}
			}
		}

		private void UpdateButtons()
		{
			// Each && stops before reading source.Document when no document is loaded.
			bool hasDoc = source!=null && source.Document!=null && source.Document.Pages.Count>0;
			printButton.Enabled = hasDoc;
			saveButton.Enabled = hasDoc;
			exportButton.Enabled = hasDoc;
			zoomButton.Enabled = hasDoc;
			findButton.Enabled = hasDoc;
			firstPageButton.Enabled = hasDoc && PageIndex!=0;
			nextPageButton.Enabled = hasDoc && PageIndex < source.Document.Pages.Count-1;
			prevPageButton.Enabled = hasDoc && PageIndex > 0;
			lastPageButton.Enabled = hasDoc && PageIndex != source.Document.Pages.Count-1;
			designButton.Enabled = hasDoc;
			// Back is enabled once the history position is past its start, and Forward while it is
			// below MaxPosition.
			backButton.Enabled = hasDoc && navigateStack.Position >0;
			forwardButton.Enabled = hasDoc && navigateStack.Position < navigateStack.MaxPosition;
		}

		private void ReportViewer_SizeChanged(object sender, System.EventArgs e)
		{
			// Only in fit-to-width mode is the zoom recomputed when the viewer is resized.
			if(pageWidthMenuItem.Checked) ZoomPageWidth();
		}

		private void viewCanvas1_MouseWheel(object sender, MouseEventArgs e)
		{
			float x=viewCanvas1.Origin.X;
			float y=viewCanvas1.Origin.Y;
			float shift=1;
			if(viewCanvas1.Page!=null)
			{
				shift = viewCanvas1.Page.Document.GridStep;
			}

			// Each wheel event moves one step, whatever its Delta: Math.Sign turns a positive
			// Delta into +1, which scrolls like the Up key.
			viewCanvas1.Origin=new PointF(x, y + shift * Math.Sign((float)e.Delta/120));
		}
	}
}
