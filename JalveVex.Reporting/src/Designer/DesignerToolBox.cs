/*
 * Provides a docked toolbar of toggle buttons, one per type in ReportControl.ControlTypes, from
 * which the user picks a report control to place. The list is built at construction and rebuilt by
 * UpdateTool when an Init request finds that the document's template status has changed, because
 * section types are offered only for template documents. A click stores the chosen type and puts
 * the designer into an AddMouseMode for it. UpdateView keeps each button's pushed state in step
 * with the designer's current mouse mode, and disables every button while no document is open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.View;
using JalveVex.Basics;
using JalveVex.Basics.Localization;
using System.Reflection;

namespace JalveVex.Reporting.Designer
{
	[ToolboxItem(true), ToolboxBitmap(typeof(DesignerToolBox))]
	public class DesignerToolBox : DesignerToolControl 
	{
		private System.Windows.Forms.ImageList controlsImageList;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Type of the control currently being added, or null; the button whose Tag equals it is
		/// shown pushed.
		/// </summary>
		private Type controlType = null;

		private System.Windows.Forms.ToolBar objectsToolBar;

		/// <summary>
		/// Whether Section subclasses are listed; starts true and afterwards follows the document's
		/// IsTemplate.
		/// </summary>
		private bool sectionIncluded = true;

		public DesignerToolBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			Init();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.controlsImageList = new System.Windows.Forms.ImageList(this.components);
			this.objectsToolBar = new System.Windows.Forms.ToolBar();
			this.SuspendLayout();
			// 
			// controlsImageList
			// 
			this.controlsImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.controlsImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.controlsImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// objectsToolBar
			// 
			this.objectsToolBar.Divider = false;
			this.objectsToolBar.Dock = System.Windows.Forms.DockStyle.Left;
			this.objectsToolBar.DropDownArrows = true;
			this.objectsToolBar.ImageList = this.controlsImageList;
			this.objectsToolBar.Location = new System.Drawing.Point(0, 0);
			this.objectsToolBar.Name = "objectsToolBar";
			this.objectsToolBar.ShowToolTips = true;
			this.objectsToolBar.Size = new System.Drawing.Size(39, 104);
			this.objectsToolBar.TabIndex = 0;
			this.objectsToolBar.Resize += new System.EventHandler(this.objectsToolBar_Resize);
			this.objectsToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.objectsToolBar_ButtonClick);
			// 
			// DesignerToolBox
			// 
			this.Controls.Add(this.objectsToolBar);
			this.Name = "DesignerToolBox";
			this.Size = new System.Drawing.Size(40, 104);
			this.DockChanged += new System.EventHandler(this.DesignerToolBox_DockChanged);
			this.ResumeLayout(false);

		}
		#endregion
		
			 
		/// <summary>
		/// Only the Init and UpdateView flags are acted on; Init may rebuild the button list, and
		/// that rebuild itself ends with UpdateView.
		/// </summary>
		public override void UpdateTool(DesignerToolArgs args)
		{
			if( args.Init)
			{
				TestUpdateControlList();
			}
			if ( args.UpdateView )
			{
				UpdateView();
			}
		}


		private void UpdateView()
		{
			bool enabled = Designer!=null && Designer.Document!=null;
			foreach (ToolBarButton button in objectsToolBar.Buttons)
			{			
				button.Enabled = enabled;
			}
			if (enabled)
			{	
				// Leaving add mode for any other mouse mode drops the chosen type, so no button
				// stays pushed.
				if (Designer.MouseMode.GetType()!=typeof(AddMouseMode))
				{
					controlType = null;
				}
				foreach (ToolBarButton button in objectsToolBar.Buttons)
				{
					bool pushed = (controlType==(Type)button.Tag);
					// Pushed is written only when it differs, so unchanged buttons are not
					// touched.
					if (button.Pushed!=pushed)
						button.Pushed = pushed;					
				}
			}
		}
	
		private void Init()
		{
			InitControlList();
		}

		private void TestUpdateControlList()
		{
			if(Designer.Document!=null && sectionIncluded != Designer.Document.IsTemplate)
			{
				sectionIncluded = Designer.Document.IsTemplate;
				InitControlList();
			}
		}

		private void InitControlList()
		{
			objectsToolBar.DropDownArrows = false;
			objectsToolBar.Appearance = ToolBarAppearance.Flat;

			int index = 0;
			objectsToolBar.Buttons.Clear();

			foreach(Type type in ReportControl.ControlTypes)
			{
				// Section types are skipped unless the list was built for a template document.
				if(!sectionIncluded && type.IsSubclassOf(typeof(Section)))
					continue;
				int imageIndex= 0;
				object[] attrs = type.GetCustomAttributes( typeof(ToolboxBitmapAttribute), true);
				if (attrs.Length >0)
				{
					ToolboxBitmapAttribute attr = (ToolboxBitmapAttribute)attrs[0];
					Image image = attr.GetImage(type);
					// Fuchsia pixels in the bitmap become transparent; a type without a bitmap
					// keeps image index 0.
					if (image!=null)
						imageIndex = controlsImageList.Images.Add(image, System.Drawing.Color.Fuchsia);
				}

				ToolBarButton button = new ToolBarButton();
				button.Style = ToolBarButtonStyle.ToggleButton;
				button.ImageIndex = imageIndex;
				button.Tag = type;
				button.ToolTipText = LocalizationManager.GetString("Controls", type.Name, type.Name);
				objectsToolBar.Buttons.Add(button);
				index++;
			}				
			UpdateView();
		}

		private void objectsToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			controlType = (Type)e.Button.Tag;
			Designer.MouseMode = new AddMouseMode(controlType);
			Designer.UpdateView();
		}

		private void DesignerToolBox_DockChanged(object sender, System.EventArgs e)
		{
			objectsToolBar.Dock = Dock;
		}

		private void objectsToolBar_Resize(object sender, System.EventArgs e)
		{
			// Keeps the box the same size as its toolbar whenever the toolbar resizes.
			Size = objectsToolBar.Size;
		}

	}
}
