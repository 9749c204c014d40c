using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using JalveVex.Reporting.Components;
using JalveVex.Reporting.Data;

namespace JalveVex.Reporting.DOM.Design
{
	/// <summary>
	/// Tree of what an expression can name: the data sources the manager knows, or (ByBand) the
	/// bands with a data source around CurrentControl, innermost first. Each node's Tag is the
	/// ReportDragData dragged onto the report. With DataSource set, the tree is that data source
	/// with its fields ("Source.Field") below it.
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
		private string dataSource = string.Empty;
		private string currentPath = "(none)";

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

		/// <summary>
		/// The data source whose fields are listed; empty (or null) lists the data sources.
		/// </summary>
		[DefaultValue("")]
		public string DataSource
		{
			get { return dataSource; }
			set { dataSource = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// The data field of the node selected last, or "(none)" when nothing or the none node is
		/// selected. It is kept from the selection, so it can still be read once the form holding
		/// the tree has closed.
		/// </summary>
		[Browsable(false)]
		public string CurrentPath
		{
			get { return currentPath; }
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			ReportDragData data = e.Node == null ? null : e.Node.Tag as ReportDragData;
			currentPath = data == null ? "(none)" : data.DataField;
			base.OnAfterSelect(e);
		}

		/// <summary>
		/// Builds the tree and selects the node whose data field is selectPath.
		/// </summary>
		public void BuildTree(string selectPath, bool showNoneValue, bool showSpecialFields)
		{
			this.showNoneValue = showNoneValue;
			this.showSpecialFields = showSpecialFields;
			BuildTree();
			foreach(TreeNode node in Nodes)
			{
				SelectPath(node, selectPath);
			}
			if(SelectedNode == null && Nodes.Count > 0)
			{
				SelectedNode = Nodes[0];
			}
		}

		private void SelectPath(TreeNode node, string path)
		{
			ReportDragData data = node.Tag as ReportDragData;
			if(data != null && data.DataField == path)
			{
				SelectedNode = node;
			}
			foreach(TreeNode child in node.Nodes)
			{
				SelectPath(child, path);
			}
		}

		public void BuildTree()
		{
			BeginUpdate();
			Nodes.Clear();
			currentPath = "(none)";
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
						AddNode(Nodes, band.Name, band.Name);
					}
				}
			}
			else if(manager!=null && dataSource!=string.Empty)
			{
				AddFields(AddNode(Nodes, dataSource, dataSource));
			}
			else if(manager!=null)
			{
				foreach(string name in manager.GetKnownDataSourceNames())
				{
					TreeNode node = AddNode(Nodes, name, name);
					// The tables of a DataSet are data sources of their own.
					DataSet dataSet = manager.GetDataSource(name) as DataSet;
					if(dataSet != null)
					{
						foreach(DataTable table in dataSet.Tables)
						{
							AddNode(node.Nodes, table.TableName, name + "." + table.TableName);
						}
					}
				}
			}
			EndUpdate();
		}

		private TreeNode AddNode(TreeNodeCollection nodes, string text, string path)
		{
			TreeNode node = nodes.Add(text);
			node.Tag = new ReportDragData(path, path);
			return node;
		}

		/// <summary>
		/// Adds the columns of a table (or of a relation's child table) or the properties of a
		/// list's items, found the way the render engine finds the data source.
		/// </summary>
		private void AddFields(TreeNode root)
		{
			string[] names = manager.GetKnownDataSourceNames();
			object[] objects = new object[names.Length];
			for(int i = 0; i < names.Length; i++)
			{
				objects[i] = manager.GetDataSource(names[i]);
			}
			object source = new ObjectPointerCollection(names, objects)[dataSource];
			if(source is DataRelation)
			{
				source = ((DataRelation)source).ChildTable;
			}
			if(source != null)
			{
				foreach(PropertyDescriptor pd in ListBindingHelper.GetListItemProperties(source))
				{
					AddNode(root.Nodes, pd.Name, dataSource + "." + pd.Name);
				}
			}
			root.Expand();
		}
	}
}
