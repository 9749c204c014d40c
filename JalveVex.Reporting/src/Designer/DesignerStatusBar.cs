/*
 * Designer status line with three panels: free text that SetStatusText replaces, the zoom as a
 * percentage and the measure unit's name. UpdateTool refreshes the last two and blanks them while
 * there is no designer or document.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalveVex.Reporting.Designer
{
	/// <summary>
	/// Status line of the designer: the status text (location and size of the selection), the
	/// zoom and the document's unit.
	/// </summary>
	[ToolboxItem(true)]
	public class DesignerStatusBar : DesignerToolControl
	{
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.StatusBarPanel textPanel;
		private System.Windows.Forms.StatusBarPanel zoomPanel;
		private System.Windows.Forms.StatusBarPanel unitPanel;

		public DesignerStatusBar()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.textPanel = new System.Windows.Forms.StatusBarPanel();
			this.zoomPanel = new System.Windows.Forms.StatusBarPanel();
			this.unitPanel = new System.Windows.Forms.StatusBarPanel();
			this.SuspendLayout();
			this.textPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.zoomPanel.Width = 60;
			this.unitPanel.Width = 90;
			this.statusBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {this.textPanel, this.zoomPanel, this.unitPanel});
			this.statusBar.ShowPanels = true;
			this.Controls.Add(this.statusBar);
			this.Name = "DesignerStatusBar";
			this.Size = new System.Drawing.Size(400, 24);
			this.ResumeLayout(false);
		}

		public override void SetStatusText(string text)
		{
			textPanel.Text = text;
		}

		public override void UpdateTool(DesignerToolArgs args)
		{
			if (Designer == null || Designer.Document == null)
			{
				zoomPanel.Text = string.Empty;
				unitPanel.Text = string.Empty;
				return;
			}
			// A scale of 1.25 rounds to 125 and shows "125%".
			zoomPanel.Text = Math.Round(Designer.ViewController.Zoom.Scale * 100) + "%";
			unitPanel.Text = Designer.MeasureUnit.Name;
		}
	}
}
