/*
 * Hosts a single flat WinForms ToolBar whose buttons, split into groups by separator buttons,
 * cover document files, clipboard, undo, view modes and zoom, grid and layout, page and script
 * commands. InitializeComponent creates every button with an image index into one resource-loaded
 * ImageList. BindControls then ties each button to a designer command by name through the
 * inherited BindControl. The control's own size tracks the ToolBar's size as buttons wrap. Dispose
 * releases the component container and drops the designer reference before base disposal.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Design;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.View;
using JalveVex.Basics;

namespace JalveVex.Reporting.Designer
{
	/// <summary>
	/// This class attaches no click handler of its own. Its buttons reach designer commands only
	/// through the bindings made in BindControls.
	/// </summary>
	[ToolboxItem(true), ToolboxBitmap(typeof(DesignerToolBar))]
	public class DesignerToolBar : DesignerToolControl 
	{
		/// <summary>
		/// The only child control. Its button order comes from the AddRange list in
		/// InitializeComponent, not from the order of these fields.
		/// </summary>
		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ToolBarButton sepButton1;
		private System.Windows.Forms.ToolBarButton sepButton2;
		private System.Windows.Forms.ToolBarButton selectModeButton;
		private System.Windows.Forms.ToolBarButton panModeButton;
		private System.Windows.Forms.ToolBarButton sepButton3;
		private System.Windows.Forms.ToolBarButton showGridButton;
		private System.Windows.Forms.ToolBarButton snapGridButton;
		private System.Windows.Forms.ToolBarButton sepButton4;
		private System.Windows.Forms.ToolBarButton moveForwardButton;
		private System.Windows.Forms.ToolBarButton bringToFrontButton;
		private System.Windows.Forms.ToolBarButton sepButton5;
		private System.Windows.Forms.ToolBarButton addPageButton;
		private System.Windows.Forms.ToolBarButton deletePageButton;
		private System.Windows.Forms.ToolBarButton sepButton6;
		private System.Windows.Forms.ToolBarButton pagePropertiesButton;
		private System.Windows.Forms.ToolBarButton sepButton7;
		private System.Windows.Forms.ToolBarButton testScriptButton;
		private System.Windows.Forms.ToolBarButton previewButton;
		/// <summary>
		/// The ImageIndex values below are positions in this list, which is read from the resource
		/// stream. Reordering the images in that resource changes which icon each button shows.
		/// </summary>
		private System.Windows.Forms.ImageList images;
		private System.Windows.Forms.ToolBarButton dynamicZoomButton;
		private System.Windows.Forms.ToolBarButton zoomInButton;
		private System.Windows.Forms.ToolBarButton zoomOutButton;
		private System.Windows.Forms.ToolBarButton windowZoomButton;
		private System.Windows.Forms.ToolBarButton documentPropertiesButton;
		private System.Windows.Forms.ToolBarButton newDocumentButton;
		private System.Windows.Forms.ToolBarButton openDocumentButton;
		private System.Windows.Forms.ToolBarButton saveDocumentButton;
		private System.Windows.Forms.ToolBarButton undoButton;
		private System.Windows.Forms.ToolBarButton redoButton;
		/// <summary>
		/// Separators are ordinary ToolBarButtons with Separator style. This one and sep6Button sit
		/// in the bar where AddRange places them, whatever their numbers suggest.
		/// </summary>
		private System.Windows.Forms.ToolBarButton sep8Button;
		private System.Windows.Forms.ToolBarButton deleteObjectButton;
		private System.Windows.Forms.ToolBarButton cutObjectsButton;
		private System.Windows.Forms.ToolBarButton copyObjectsButton;
		private System.Windows.Forms.ToolBarButton pasteObjectsButton;
		private System.Windows.Forms.ToolBarButton moveBackButton;
		private System.Windows.Forms.ToolBarButton sendToBackButton;
		private System.Windows.Forms.ToolBarButton layoutBandsButton;
		private System.Windows.Forms.ToolBarButton pageWidthButton;
		private System.Windows.Forms.ToolBarButton wholePageButton;
		private System.Windows.Forms.ToolBarButton actualSizeButton;
		private System.Windows.Forms.ToolBarButton sep6Button;
		private System.Windows.Forms.ToolBarButton showObjectBoundsToolBarButton;
		private System.Windows.Forms.ToolBarButton showAlignFormButton;
		private System.Windows.Forms.ToolBarButton showRulersButton;
		/// <summary>
		/// Owns the ImageList, which is constructed with this container, so disposing the container
		/// releases the images.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Only builds the controls. No button is tied to a command until BindControls runs.
		/// </summary>
		public DesignerToolBar()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Other objects are touched only when disposing is true, as in the standard dispose
			// pattern. A finalizer call goes straight to the base.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// Clears the designer reference while disposing, so the disposed bar no longer
				// refers to it.
				Designer = null;
			}
			// The base call runs last and also disposes the child ToolBar, since that sits in
			// Controls.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DesignerToolBar));
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.newDocumentButton = new System.Windows.Forms.ToolBarButton();
			this.openDocumentButton = new System.Windows.Forms.ToolBarButton();
			this.saveDocumentButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton1 = new System.Windows.Forms.ToolBarButton();
			this.cutObjectsButton = new System.Windows.Forms.ToolBarButton();
			this.copyObjectsButton = new System.Windows.Forms.ToolBarButton();
			this.pasteObjectsButton = new System.Windows.Forms.ToolBarButton();
			this.deleteObjectButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton2 = new System.Windows.Forms.ToolBarButton();
			this.undoButton = new System.Windows.Forms.ToolBarButton();
			this.redoButton = new System.Windows.Forms.ToolBarButton();
			this.sep8Button = new System.Windows.Forms.ToolBarButton();
			this.selectModeButton = new System.Windows.Forms.ToolBarButton();
			this.panModeButton = new System.Windows.Forms.ToolBarButton();
			this.dynamicZoomButton = new System.Windows.Forms.ToolBarButton();
			this.zoomInButton = new System.Windows.Forms.ToolBarButton();
			this.zoomOutButton = new System.Windows.Forms.ToolBarButton();
			this.windowZoomButton = new System.Windows.Forms.ToolBarButton();
			this.sep6Button = new System.Windows.Forms.ToolBarButton();
			this.pageWidthButton = new System.Windows.Forms.ToolBarButton();
			this.wholePageButton = new System.Windows.Forms.ToolBarButton();
			this.actualSizeButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton3 = new System.Windows.Forms.ToolBarButton();
			this.showGridButton = new System.Windows.Forms.ToolBarButton();
			this.snapGridButton = new System.Windows.Forms.ToolBarButton();
			this.showObjectBoundsToolBarButton = new System.Windows.Forms.ToolBarButton();
			this.showRulersButton = new System.Windows.Forms.ToolBarButton();
			this.layoutBandsButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton4 = new System.Windows.Forms.ToolBarButton();
			this.showAlignFormButton = new System.Windows.Forms.ToolBarButton();
			this.moveForwardButton = new System.Windows.Forms.ToolBarButton();
			this.moveBackButton = new System.Windows.Forms.ToolBarButton();
			this.bringToFrontButton = new System.Windows.Forms.ToolBarButton();
			this.sendToBackButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton5 = new System.Windows.Forms.ToolBarButton();
			this.addPageButton = new System.Windows.Forms.ToolBarButton();
			this.deletePageButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton6 = new System.Windows.Forms.ToolBarButton();
			this.pagePropertiesButton = new System.Windows.Forms.ToolBarButton();
			this.documentPropertiesButton = new System.Windows.Forms.ToolBarButton();
			this.sepButton7 = new System.Windows.Forms.ToolBarButton();
			this.testScriptButton = new System.Windows.Forms.ToolBarButton();
			this.previewButton = new System.Windows.Forms.ToolBarButton();
			this.images = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.newDocumentButton,
																					   this.openDocumentButton,
																					   this.saveDocumentButton,
																					   this.sepButton1,
																					   this.cutObjectsButton,
																					   this.copyObjectsButton,
																					   this.pasteObjectsButton,
																					   this.deleteObjectButton,
																					   this.sepButton2,
																					   this.undoButton,
																					   this.redoButton,
																					   this.sep8Button,
																					   this.selectModeButton,
																					   this.panModeButton,
																					   this.dynamicZoomButton,
																					   this.zoomInButton,
																					   this.zoomOutButton,
																					   this.windowZoomButton,
																					   this.sep6Button,
																					   this.pageWidthButton,
																					   this.wholePageButton,
																					   this.actualSizeButton,
																					   this.sepButton3,
																					   this.showGridButton,
																					   this.snapGridButton,
																					   this.showObjectBoundsToolBarButton,
																					   this.showRulersButton,
																					   this.layoutBandsButton,
																					   this.sepButton4,
																					   this.showAlignFormButton,
																					   this.moveForwardButton,
																					   this.moveBackButton,
																					   this.bringToFrontButton,
																					   this.sendToBackButton,
																					   this.sepButton5,
																					   this.addPageButton,
																					   this.deletePageButton,
																					   this.sepButton6,
																					   this.pagePropertiesButton,
																					   this.documentPropertiesButton,
																					   this.sepButton7,
																					   this.testScriptButton,
																					   this.previewButton});
			this.toolBar.ButtonSize = new System.Drawing.Size(26, 24);
			this.toolBar.Divider = false;
			this.toolBar.DropDownArrows = true;
			this.toolBar.ImageList = this.images;
			this.toolBar.Location = new System.Drawing.Point(0, 0);
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(392, 114);
			this.toolBar.TabIndex = 12;
			this.toolBar.SizeChanged += new System.EventHandler(this.toolBar_SizeChanged);
			// 
			// newDocumentButton
			// 
			this.newDocumentButton.ImageIndex = 10;
			this.newDocumentButton.Tag = "";
			this.newDocumentButton.ToolTipText = "New Report Template";
			// 
			// openDocumentButton
			// 
			this.openDocumentButton.ImageIndex = 9;
			this.openDocumentButton.Tag = "";
			this.openDocumentButton.ToolTipText = "Open Report Template";
			// 
			// saveDocumentButton
			// 
			this.saveDocumentButton.ImageIndex = 12;
			this.saveDocumentButton.Tag = "";
			this.saveDocumentButton.ToolTipText = "Save Report Template";
			// 
			// sepButton1
			// 
			this.sepButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// cutObjectsButton
			// 
			this.cutObjectsButton.ImageIndex = 26;
			this.cutObjectsButton.Tag = "";
			this.cutObjectsButton.ToolTipText = "Cut selected objects to clipboard";
			// 
			// copyObjectsButton
			// 
			this.copyObjectsButton.ImageIndex = 25;
			this.copyObjectsButton.Tag = "";
			this.copyObjectsButton.ToolTipText = "Copy selected objects to clipboard";
			// 
			// pasteObjectsButton
			// 
			this.pasteObjectsButton.ImageIndex = 11;
			this.pasteObjectsButton.Tag = "";
			this.pasteObjectsButton.ToolTipText = "Paste objects from clipbord";
			// 
			// deleteObjectButton
			// 
			this.deleteObjectButton.ImageIndex = 1;
			// 
			// sepButton2
			// 
			this.sepButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// undoButton
			// 
			this.undoButton.ImageIndex = 2;
			// 
			// redoButton
			// 
			this.redoButton.ImageIndex = 3;
			// 
			// sep8Button
			// 
			this.sep8Button.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// selectModeButton
			// 
			this.selectModeButton.ImageIndex = 31;
			this.selectModeButton.Tag = "Select";
			this.selectModeButton.ToolTipText = "Select Mode";
			// 
			// panModeButton
			// 
			this.panModeButton.ImageIndex = 21;
			this.panModeButton.Tag = "Pan";
			this.panModeButton.ToolTipText = "Pan Mode";
			// 
			// dynamicZoomButton
			// 
			this.dynamicZoomButton.ImageIndex = 14;
			this.dynamicZoomButton.Tag = "Zoom";
			this.dynamicZoomButton.ToolTipText = "Zoom Mode";
			// 
			// zoomInButton
			// 
			this.zoomInButton.ImageIndex = 15;
			// 
			// zoomOutButton
			// 
			this.zoomOutButton.ImageIndex = 16;
			// 
			// windowZoomButton
			// 
			this.windowZoomButton.ImageIndex = 17;
			// 
			// sep6Button
			// 
			this.sep6Button.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// pageWidthButton
			// 
			this.pageWidthButton.ImageIndex = 19;
			// 
			// wholePageButton
			// 
			this.wholePageButton.ImageIndex = 20;
			// 
			// actualSizeButton
			// 
			this.actualSizeButton.ImageIndex = 22;
			// 
			// sepButton3
			// 
			this.sepButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// showGridButton
			// 
			this.showGridButton.ImageIndex = 29;
			this.showGridButton.Tag = "ShowGrid";
			this.showGridButton.ToolTipText = "Show Grid";
			// 
			// snapGridButton
			// 
			this.snapGridButton.ImageIndex = 32;
			this.snapGridButton.Tag = "SnapGrid";
			this.snapGridButton.ToolTipText = "Snap to Grid";
			// 
			// showObjectBoundsToolBarButton
			// 
			this.showObjectBoundsToolBarButton.ImageIndex = 8;
			// 
			// showRulersButton
			// 
			this.showRulersButton.ImageIndex = 33;
			// 
			// layoutBandsButton
			// 
			this.layoutBandsButton.ImageIndex = 24;
			this.layoutBandsButton.Tag = "";
			this.layoutBandsButton.ToolTipText = "Line-up bands";
			// 
			// sepButton4
			// 
			this.sepButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// showAlignFormButton
			// 
			this.showAlignFormButton.ImageIndex = 34;
			// 
			// moveForwardButton
			// 
			this.moveForwardButton.ImageIndex = 6;
			this.moveForwardButton.Tag = "";
			this.moveForwardButton.ToolTipText = "Move forward selected objects";
			// 
			// moveBackButton
			// 
			this.moveBackButton.ImageIndex = 7;
			this.moveBackButton.Tag = "";
			this.moveBackButton.ToolTipText = "Move backward selected objects";
			// 
			// bringToFrontButton
			// 
			this.bringToFrontButton.ImageIndex = 5;
			this.bringToFrontButton.Tag = "";
			this.bringToFrontButton.ToolTipText = "Bring to front selected objects";
			// 
			// sendToBackButton
			// 
			this.sendToBackButton.ImageIndex = 4;
			this.sendToBackButton.Tag = "";
			this.sendToBackButton.ToolTipText = "Send to back selected objects";
			// 
			// sepButton5
			// 
			this.sepButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// addPageButton
			// 
			this.addPageButton.ImageIndex = 23;
			this.addPageButton.Tag = "AddPage";
			this.addPageButton.ToolTipText = "Add new Page";
			// 
			// deletePageButton
			// 
			this.deletePageButton.ImageIndex = 27;
			this.deletePageButton.Tag = "DeletePage";
			this.deletePageButton.ToolTipText = "Delete current page";
			// 
			// sepButton6
			// 
			this.sepButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// pagePropertiesButton
			// 
			this.pagePropertiesButton.ImageIndex = 30;
			this.pagePropertiesButton.Tag = "PageProperties";
			this.pagePropertiesButton.ToolTipText = "Show page properties";
			// 
			// documentPropertiesButton
			// 
			this.documentPropertiesButton.ImageIndex = 28;
			this.documentPropertiesButton.Tag = "DocProperties";
			this.documentPropertiesButton.ToolTipText = "Show Template properties";
			// 
			// sepButton7
			// 
			this.sepButton7.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// testScriptButton
			// 
			this.testScriptButton.ImageIndex = 0;
			this.testScriptButton.Tag = "TestScript";
			this.testScriptButton.ToolTipText = "Test script on errors";
			// 
			// previewButton
			// 
			this.previewButton.ImageIndex = 18;
			this.previewButton.Tag = "Preview";
			this.previewButton.ToolTipText = "Preview Report";
			// 
			// images
			// 
			this.images.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.images.ImageSize = new System.Drawing.Size(16, 16);
			this.images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("images.ImageStream")));
			this.images.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// DesignerToolBar
			// 
			this.Controls.Add(this.toolBar);
			this.Name = "DesignerToolBar";
			this.Size = new System.Drawing.Size(392, 80);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Each string is a designer command name tied to a button. These names are separate from
		/// the button Tags set above and sometimes differ from them: "SnapToGrid" against Tag
		/// "SnapGrid", "CheckScript" against "TestScript". Renaming a Tag does not change a
		/// binding, and renaming a command here does not change a Tag.
		/// </summary>
		protected override void BindControls() 
		{
			// All 34 non-separator buttons are bound exactly once, and no separator is bound.
			BindControl( "SelectMode", selectModeButton);
			BindControl( "PanMode", panModeButton);
			// Zoom in, zoom out and window zoom have no Tag or ToolTipText set in
			// InitializeComponent, so this binding is their only link to a command.
			BindControl( "ZoomInMode", zoomInButton);
			BindControl( "ZoomOutMode", zoomOutButton);
			BindControl( "WindowZoomMode", windowZoomButton);
			BindControl( "DynamicZoomMode", dynamicZoomButton); 
			BindControl( "DocumentProperties", documentPropertiesButton);
			BindControl( "PageProperties", pagePropertiesButton);
			BindControl( "Open", openDocumentButton);
			BindControl( "Save", saveDocumentButton);
			BindControl( "Undo", undoButton);
			BindControl( "Redo", redoButton);
			BindControl( "NewDocument", newDocumentButton);
			BindControl( "AddPage", addPageButton);
			BindControl( "DeletePage", deletePageButton);
			BindControl( "DeleteObjects", deleteObjectButton);
			BindControl( "CutObjects", cutObjectsButton);
			BindControl( "CopyObjects", copyObjectsButton);
			BindControl( "PasteObjects", pasteObjectsButton);
			BindControl( "SendToBack", sendToBackButton);
			BindControl( "BringToFront", bringToFrontButton);
			BindControl( "MoveForward", moveForwardButton);
			BindControl( "MoveBack", moveBackButton);
			BindControl( "ShowGrid", showGridButton);
			BindControl( "SnapToGrid", snapGridButton);
			BindControl( "LayoutBands", layoutBandsButton);
			BindControl( "Preview",previewButton);
			BindControl( "CheckScript",testScriptButton); 
			BindControl( "PageWidth",pageWidthButton);
			BindControl( "WholePage",wholePageButton);
			BindControl( "ActualSize",actualSizeButton);
			BindControl( "ShowObjectBounds",showObjectBoundsToolBarButton);
			BindControl( "ShowAlignForm",showAlignFormButton);
			BindControl( "ShowRulers",showRulersButton);
		}
	
		/// <summary>
		/// The ToolBar sizes itself as its buttons wrap onto more rows: the designer gives it
		/// 392x114 while the control is 392x80. Copying its size keeps the host layout from
		/// clipping the extra rows or leaving a gap below them.
		/// </summary>
		private void toolBar_SizeChanged(object sender, System.EventArgs e)
		{
			// Only the size is copied. The ToolBar keeps its (0,0) location inside the control.
			Size = toolBar.Size;
		}
	}
}
