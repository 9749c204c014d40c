using System;
using System.ComponentModel;
using System.Windows.Forms;
using JalveVex.Reporting.Data;

namespace JalveVex.Reporting.DOM.Design
{
	/// <summary>
	/// Tree of what an expression can name: the data sources the manager knows, or (ByBand) the
	/// bands with a data source around CurrentControl, innermost first. Each node's Tag is the
	/// ReportDragData dragged onto the report.
	/// </summary>
	[ToolboxItem(false)]
	public class DataSourceTreeView : TreeView
	{
		private IDataSourceManager manager;
		private ScriptLanguage scriptLanguage;
		private DataSourceTreeType dataSourceTreeType = DataSourceTreeType.ByDataSource;
		private bool showNoneValue;
		private bool showSpecialFields;
		private ReportControl currentControl;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDataSourceManager Manager
		{
			get { return manager; }
			set { manager = value; }
		}

		public ScriptLanguage ScriptLanguage
		{
			get { return scriptLanguage; }
			set { scriptLanguage = value; }
		}

		public DataSourceTreeType DataSourceTreeType
		{
			get { return dataSourceTreeType; }
			set { dataSourceTreeType = value; }
		}

		/// <summary>
		/// Puts a "(none)" node first.
		/// </summary>
		public bool ShowNoneValue
		{
			get { return showNoneValue; }
			set { showNoneValue = value; }
		}

		public bool ShowSpecialFields
		{
			get { return showSpecialFields; }
			set { showSpecialFields = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ReportControl CurrentControl
		{
			get { return currentControl; }
			set { currentControl = value; }
		}

		public void BuildTree()
		{
			BeginUpdate();
			Nodes.Clear();
			if(showNoneValue)
			{
				Nodes.Add("(none)");
			}
			if(dataSourceTreeType==DataSourceTreeType.ByBand)
			{
				for(ReportControl c = currentControl; c!=null; c = c.Parent as ReportControl)
				{
					DataBand band = c as DataBand;
					if(band!=null && band.DataSource!=string.Empty)
					{
						AddNode(band.Name);
					}
				}
			}
			else if(manager!=null)
			{
				foreach(string name in manager.GetKnownDataSourceNames())
				{
					AddNode(name);
				}
			}
			EndUpdate();
		}

		private void AddNode(string name)
		{
			TreeNode node = Nodes.Add(name);
			node.Tag = new ReportDragData(name, name);
		}
	}
}
