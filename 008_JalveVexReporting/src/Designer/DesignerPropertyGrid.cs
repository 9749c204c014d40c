using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JalveVex.Reporting.DOM.Design;

namespace JalveVex.Reporting.Designer
{
	/// <summary>
	/// Property grid over the designer's selection. Its tabs show the report properties and
	/// the data bindings; their descriptors report each edit to the designer, which records it
	/// for undo.
	/// </summary>
	[ToolboxItem(true)]
	public class DesignerPropertyGrid : DesignerToolControl
	{
		private ReportPropertyGrid propertyGrid;

		public DesignerPropertyGrid()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.propertyGrid = new ReportPropertyGrid();
			this.SuspendLayout();
			this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.PropertyTabs.AddTabType(typeof(BindingsPropertyTab), PropertyTabScope.Static);
			this.Controls.Add(this.propertyGrid);
			this.Name = "DesignerPropertyGrid";
			this.Size = new System.Drawing.Size(220, 300);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The grid's site answers the editors' requests for the designer's services.
		/// </summary>
		public override ReportDesigner Designer
		{
			get
			{
				return base.Designer;
			}
			set
			{
				base.Designer = value;
				propertyGrid.Site = value == null ? null : new ReportDesignerSite(null, propertyGrid, "grid", value);
			}
		}

		public override void UpdateTool(DesignerToolArgs args)
		{
			if (args.Init || args.SelectionChange)
				propertyGrid.SelectedObjects = Designer.Document == null ? new object[0] : Designer.Selection.SelectedObjects;
			else if (args.DocumentChanged || args.UpdateView)
				propertyGrid.Refresh();
		}

		/// <summary>
		/// A grid whose default tab is the report properties tab.
		/// </summary>
		private class ReportPropertyGrid : PropertyGrid
		{
			protected override Type DefaultTabType
			{
				get { return typeof(ReportPropertyTab); }
			}
		}
	}
}
