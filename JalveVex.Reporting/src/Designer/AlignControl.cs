/*
 * Hosts three groups of radio buttons that let the user choose a horizontal alignment, a vertical
 * alignment and the area to align within. The HAlign, VAlign and AlignBoundKind properties read
 * whichever buttons are checked and map them to AlignAction and AlignBoundKind values. These types
 * match the parameters of Aligner.Align. The control keeps no state of its own beyond the buttons,
 * so the properties always reflect the current UI.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JalveVex.Basics.Localization;
using JalveVex.Basics.Drawing;

namespace JalveVex.Reporting.Designer
{
	/// <summary>
	/// Keeps this control out of the designer toolbox, since it is only built from code.
	/// </summary>
	[ToolboxItem(false)]
	internal class AlignControl : UserControl
	{
		private System.Windows.Forms.RadioButton radioButton11;
		private System.Windows.Forms.RadioButton vAlignNoneRadioButton;
		private System.Windows.Forms.RadioButton vAlignTopRadioButton;
		private System.Windows.Forms.RadioButton vAlignCenterRadioButton;
		private System.Windows.Forms.RadioButton vAlignBottomRadioButton;
		private System.Windows.Forms.RadioButton vAlignJustifyRadioButton;
		private System.Windows.Forms.RadioButton hAlignNoneRadioButton;
		private System.Windows.Forms.RadioButton hAlignLeftRadioButton;
		private System.Windows.Forms.RadioButton hAlignCenterRadioButton;
		private System.Windows.Forms.RadioButton hAlignRightRadioButton;
		private System.Windows.Forms.RadioButton hAlignJustifyRadioButton;
		private System.Windows.Forms.RadioButton bandRadioButton;
		private System.Windows.Forms.RadioButton selectionRadioButton;
		private System.Windows.Forms.RadioButton pageRadioButton;
		/// <summary>
		/// Created on the components container with Section "AlignControl", so it is disposed
		/// together with that container.
		/// </summary>
		private JalveVex.Basics.Localization.ControlLocalizer cl;
		private System.Windows.Forms.GroupBox vAlignGroupBox;
		private System.Windows.Forms.GroupBox withinGroupBox;
		private System.Windows.Forms.GroupBox hAlignGroupBox;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// After InitializeComponent the None buttons and the Selection button are checked, so a
		/// fresh control reports AlignAction.None for both axes and AlignBoundKind.Selection.
		/// </summary>
		public AlignControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Only the components container is disposed here; the child controls are released
				// by base.Dispose.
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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.vAlignGroupBox = new System.Windows.Forms.GroupBox();
			this.vAlignTopRadioButton = new System.Windows.Forms.RadioButton();
			this.vAlignCenterRadioButton = new System.Windows.Forms.RadioButton();
			this.vAlignBottomRadioButton = new System.Windows.Forms.RadioButton();
			this.vAlignNoneRadioButton = new System.Windows.Forms.RadioButton();
			this.vAlignJustifyRadioButton = new System.Windows.Forms.RadioButton();
			this.hAlignGroupBox = new System.Windows.Forms.GroupBox();
			this.hAlignNoneRadioButton = new System.Windows.Forms.RadioButton();
			this.hAlignLeftRadioButton = new System.Windows.Forms.RadioButton();
			this.hAlignCenterRadioButton = new System.Windows.Forms.RadioButton();
			this.hAlignRightRadioButton = new System.Windows.Forms.RadioButton();
			this.radioButton11 = new System.Windows.Forms.RadioButton();
			this.hAlignJustifyRadioButton = new System.Windows.Forms.RadioButton();
			this.withinGroupBox = new System.Windows.Forms.GroupBox();
			this.bandRadioButton = new System.Windows.Forms.RadioButton();
			this.selectionRadioButton = new System.Windows.Forms.RadioButton();
			this.pageRadioButton = new System.Windows.Forms.RadioButton();
			this.cl = new JalveVex.Basics.Localization.ControlLocalizer(this.components);
			this.vAlignGroupBox.SuspendLayout();
			this.hAlignGroupBox.SuspendLayout();
			this.withinGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// vAlignGroupBox
			// 
			this.vAlignGroupBox.Controls.Add(this.vAlignTopRadioButton);
			this.vAlignGroupBox.Controls.Add(this.vAlignCenterRadioButton);
			this.vAlignGroupBox.Controls.Add(this.vAlignBottomRadioButton);
			this.vAlignGroupBox.Controls.Add(this.vAlignNoneRadioButton);
			this.vAlignGroupBox.Controls.Add(this.vAlignJustifyRadioButton);
			this.vAlignGroupBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.vAlignGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.vAlignGroupBox.Location = new System.Drawing.Point(0, 48);
			this.vAlignGroupBox.Name = "vAlignGroupBox";
			this.vAlignGroupBox.Size = new System.Drawing.Size(136, 144);
			this.vAlignGroupBox.TabIndex = 0;
			this.vAlignGroupBox.TabStop = false;
			this.vAlignGroupBox.Text = "Vertical";
			// 
			// vAlignTopRadioButton
			// 
			this.vAlignTopRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.vAlignTopRadioButton.Location = new System.Drawing.Point(8, 40);
			this.vAlignTopRadioButton.Name = "vAlignTopRadioButton";
			this.vAlignTopRadioButton.Size = new System.Drawing.Size(120, 24);
			this.vAlignTopRadioButton.TabIndex = 0;
			this.vAlignTopRadioButton.Text = "Top";
			// 
			// vAlignCenterRadioButton
			// 
			this.vAlignCenterRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.vAlignCenterRadioButton.Location = new System.Drawing.Point(8, 64);
			this.vAlignCenterRadioButton.Name = "vAlignCenterRadioButton";
			this.vAlignCenterRadioButton.Size = new System.Drawing.Size(120, 24);
			this.vAlignCenterRadioButton.TabIndex = 4;
			this.vAlignCenterRadioButton.Text = "Center";
			// 
			// vAlignBottomRadioButton
			// 
			this.vAlignBottomRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.vAlignBottomRadioButton.Location = new System.Drawing.Point(8, 88);
			this.vAlignBottomRadioButton.Name = "vAlignBottomRadioButton";
			this.vAlignBottomRadioButton.Size = new System.Drawing.Size(120, 24);
			this.vAlignBottomRadioButton.TabIndex = 5;
			this.vAlignBottomRadioButton.Text = "Bottom";
			// 
			// vAlignNoneRadioButton
			// 
			this.vAlignNoneRadioButton.Checked = true;
			this.vAlignNoneRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.vAlignNoneRadioButton.Location = new System.Drawing.Point(8, 16);
			this.vAlignNoneRadioButton.Name = "vAlignNoneRadioButton";
			this.vAlignNoneRadioButton.Size = new System.Drawing.Size(120, 24);
			this.vAlignNoneRadioButton.TabIndex = 6;
			this.vAlignNoneRadioButton.TabStop = true;
			this.vAlignNoneRadioButton.Text = "None";
			// 
			// vAlignJustifyRadioButton
			// 
			this.vAlignJustifyRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.vAlignJustifyRadioButton.Location = new System.Drawing.Point(8, 112);
			this.vAlignJustifyRadioButton.Name = "vAlignJustifyRadioButton";
			this.vAlignJustifyRadioButton.Size = new System.Drawing.Size(120, 24);
			this.vAlignJustifyRadioButton.TabIndex = 7;
			this.vAlignJustifyRadioButton.Text = "Justify";
			// 
			// hAlignGroupBox
			// 
			this.hAlignGroupBox.Controls.Add(this.hAlignNoneRadioButton);
			this.hAlignGroupBox.Controls.Add(this.hAlignLeftRadioButton);
			this.hAlignGroupBox.Controls.Add(this.hAlignCenterRadioButton);
			this.hAlignGroupBox.Controls.Add(this.hAlignRightRadioButton);
			this.hAlignGroupBox.Controls.Add(this.radioButton11);
			this.hAlignGroupBox.Controls.Add(this.hAlignJustifyRadioButton);
			this.hAlignGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.hAlignGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.hAlignGroupBox.Location = new System.Drawing.Point(0, 0);
			this.hAlignGroupBox.Name = "hAlignGroupBox";
			this.hAlignGroupBox.Size = new System.Drawing.Size(416, 48);
			this.hAlignGroupBox.TabIndex = 2;
			this.hAlignGroupBox.TabStop = false;
			this.hAlignGroupBox.Text = "Horizontal";
			// 
			// hAlignNoneRadioButton
			// 
			this.hAlignNoneRadioButton.Checked = true;
			this.hAlignNoneRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.hAlignNoneRadioButton.Location = new System.Drawing.Point(8, 16);
			this.hAlignNoneRadioButton.Name = "hAlignNoneRadioButton";
			this.hAlignNoneRadioButton.Size = new System.Drawing.Size(80, 24);
			this.hAlignNoneRadioButton.TabIndex = 13;
			this.hAlignNoneRadioButton.TabStop = true;
			this.hAlignNoneRadioButton.Text = "None";
			// 
			// hAlignLeftRadioButton
			// 
			this.hAlignLeftRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.hAlignLeftRadioButton.Location = new System.Drawing.Point(88, 16);
			this.hAlignLeftRadioButton.Name = "hAlignLeftRadioButton";
			this.hAlignLeftRadioButton.Size = new System.Drawing.Size(80, 24);
			this.hAlignLeftRadioButton.TabIndex = 8;
			this.hAlignLeftRadioButton.Text = "Left";
			// 
			// hAlignCenterRadioButton
			// 
			this.hAlignCenterRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.hAlignCenterRadioButton.Location = new System.Drawing.Point(168, 16);
			this.hAlignCenterRadioButton.Name = "hAlignCenterRadioButton";
			this.hAlignCenterRadioButton.Size = new System.Drawing.Size(80, 24);
			this.hAlignCenterRadioButton.TabIndex = 9;
			this.hAlignCenterRadioButton.Text = "Center";
			// 
			// hAlignRightRadioButton
			// 
			this.hAlignRightRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.hAlignRightRadioButton.Location = new System.Drawing.Point(248, 16);
			this.hAlignRightRadioButton.Name = "hAlignRightRadioButton";
			this.hAlignRightRadioButton.Size = new System.Drawing.Size(80, 24);
			this.hAlignRightRadioButton.TabIndex = 10;
			this.hAlignRightRadioButton.Text = "Right";
			// 
			// radioButton11
			// 
			this.radioButton11.Location = new System.Drawing.Point(68, -28);
			this.radioButton11.Name = "radioButton11";
			this.radioButton11.Size = new System.Drawing.Size(80, 24);
			this.radioButton11.TabIndex = 11;
			this.radioButton11.Text = "None";
			// 
			// hAlignJustifyRadioButton
			// 
			this.hAlignJustifyRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.hAlignJustifyRadioButton.Location = new System.Drawing.Point(328, 16);
			this.hAlignJustifyRadioButton.Name = "hAlignJustifyRadioButton";
			this.hAlignJustifyRadioButton.Size = new System.Drawing.Size(80, 24);
			this.hAlignJustifyRadioButton.TabIndex = 12;
			this.hAlignJustifyRadioButton.Text = "Justify";
			// 
			// withinGroupBox
			// 
			this.withinGroupBox.Controls.Add(this.bandRadioButton);
			this.withinGroupBox.Controls.Add(this.selectionRadioButton);
			this.withinGroupBox.Controls.Add(this.pageRadioButton);
			this.withinGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.withinGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.withinGroupBox.Location = new System.Drawing.Point(136, 48);
			this.withinGroupBox.Name = "withinGroupBox";
			this.withinGroupBox.Size = new System.Drawing.Size(280, 144);
			this.withinGroupBox.TabIndex = 3;
			this.withinGroupBox.TabStop = false;
			this.withinGroupBox.Text = "Within:";
			// 
			// bandRadioButton
			// 
			this.bandRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.bandRadioButton.Location = new System.Drawing.Point(8, 64);
			this.bandRadioButton.Name = "bandRadioButton";
			this.bandRadioButton.Size = new System.Drawing.Size(264, 24);
			this.bandRadioButton.TabIndex = 2;
			this.bandRadioButton.Text = "Band";
			// 
			// selectionRadioButton
			// 
			this.selectionRadioButton.Checked = true;
			this.selectionRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.selectionRadioButton.Location = new System.Drawing.Point(8, 40);
			this.selectionRadioButton.Name = "selectionRadioButton";
			this.selectionRadioButton.Size = new System.Drawing.Size(264, 24);
			this.selectionRadioButton.TabIndex = 1;
			this.selectionRadioButton.TabStop = true;
			this.selectionRadioButton.Text = "Selection";
			// 
			// pageRadioButton
			// 
			this.pageRadioButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.pageRadioButton.Location = new System.Drawing.Point(8, 16);
			this.pageRadioButton.Name = "pageRadioButton";
			this.pageRadioButton.Size = new System.Drawing.Size(264, 24);
			this.pageRadioButton.TabIndex = 0;
			this.pageRadioButton.Text = "Page";
			// 
			// cl
			// 
			this.cl.Control = this;
			this.cl.Section = "AlignControl";
			// 
			// AlignControl
			// 
			this.Controls.Add(this.withinGroupBox);
			this.Controls.Add(this.vAlignGroupBox);
			this.Controls.Add(this.hAlignGroupBox);
			this.Name = "AlignControl";
			this.Size = new System.Drawing.Size(416, 192);
			this.vAlignGroupBox.ResumeLayout(false);
			this.hAlignGroupBox.ResumeLayout(false);
			this.withinGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		
		/// <summary>
		/// Tests Left, Center, Right and Justify in that order and falls back to None, so the None
		/// button and any other unchecked state both yield AlignAction.None.
		/// </summary>
		public AlignAction HAlign
		{
			get
			{
				if(hAlignLeftRadioButton.Checked)
					return AlignAction.Near;
				if(hAlignCenterRadioButton.Checked)
					return AlignAction.Center;
				if(hAlignRightRadioButton.Checked)
					return AlignAction.Far;
				if(hAlignJustifyRadioButton.Checked)
					return AlignAction.Justify;
				return AlignAction.None;
			}
		}

		/// <summary>
		/// Top maps to Near and Bottom to Far, the same values Left and Right give horizontally.
		/// </summary>
		public AlignAction VAlign
		{
			get
			{
				if(vAlignTopRadioButton.Checked)
					return AlignAction.Near;
				if(vAlignCenterRadioButton.Checked)
					return AlignAction.Center;
				if(vAlignBottomRadioButton.Checked)
					return AlignAction.Far;
				if(vAlignJustifyRadioButton.Checked)
					return AlignAction.Justify;
				return AlignAction.None;
			}
		}

		/// <summary>
		/// Band has no button test of its own; it is returned whenever neither Page nor Selection
		/// is checked.
		/// </summary>
		public AlignBoundKind AlignBoundKind
		{
			get
			{
				if(pageRadioButton.Checked)
					return AlignBoundKind.Page;
				if(selectionRadioButton.Checked)
					return AlignBoundKind.Selection;
				return AlignBoundKind.Band;
			}
		}

	}
}
