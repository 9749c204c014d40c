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
		private int reportsSeen = 0;
		private string valuesItem = null;
		private object[] oldValues = new object[0];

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
			this.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
			this.propertyGrid.SelectedGridItemChanged += new SelectedGridItemChangedEventHandler(this.propertyGrid_SelectedGridItemChanged);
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
			TakeValues();
		}

		/// <summary>
		/// Keeps the values the selected row shows, so an edit of it can be undone.
		/// </summary>
		private void TakeValues()
		{
			GridItem item = propertyGrid.SelectedGridItem;
			object[] objects = propertyGrid.SelectedObjects;
			valuesItem = null;
			oldValues = new object[objects.Length];
			if (item != null && item.PropertyDescriptor != null && (item.Parent == null || item.Parent.GridItemType != GridItemType.Property))
			{
				valuesItem = item.PropertyDescriptor.Name;
				for (int i = 0; i < objects.Length; i++)
					oldValues[i] = item.PropertyDescriptor.GetValue(objects[i]);
			}
		}

		private void propertyGrid_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
		{
			TakeValues();
		}

		/// <summary>
		/// Where the grid gives its tabs' descriptors no way to the designer (Mono's grid does
		/// not pass them its context), the edit of a top-level row is reported here instead,
		/// with the values kept before it.
		/// </summary>
		private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			GridItem item = e.ChangedItem;
			object[] objects = propertyGrid.SelectedObjects;
			if (Designer.ChangeReports == reportsSeen && item.PropertyDescriptor != null &&
				item.PropertyDescriptor.Name == valuesItem && objects.Length == oldValues.Length)
			{
				for (int i = 0; i < objects.Length; i++)
				{
					object value = item.PropertyDescriptor.GetValue(objects[i]);
					if (propertyGrid.SelectedTab is BindingsPropertyTab)
						Designer.ObjectBindingChanged(objects[i], valuesItem, (string)oldValues[i], (string)value);
					else
						Designer.ObjectPropertyChanged(objects[i], valuesItem, oldValues[i], value);
				}
			}
			reportsSeen = Designer.ChangeReports;
			TakeValues();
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
