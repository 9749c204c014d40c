/*
 * Shows the designer's document as a tree: the document is the root node, pages are its children,
 * and container controls nest their child controls. UpdateTool syncs the tree with the model in
 * place, adding, removing or moving only the nodes that differ, and then mirrors the designer's
 * selection. Picking a node pushes that choice back to the designer, and updateFlag stops
 * programmatic selections from echoing back. Updates that arrive while the tool is hidden are
 * replayed from VisibleChanged, and a pending Init is remembered in init.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using JalveVex.Reporting.DOM;
using JalveVex.Basics.Localization;

namespace JalveVex.Reporting.Designer
{
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(DesignerDocumentTree))]
	public class DesignerDocumentTree : DesignerToolControl
	{
		private System.Windows.Forms.TreeView treeView;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.GroupBox documentTreeGroupBox;
		private JalveVex.Basics.Localization.ControlLocalizer cl;
		private System.ComponentModel.IContainer components;

		public DesignerDocumentTree()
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
				if (components != null) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DesignerDocumentTree));
			this.treeView = new System.Windows.Forms.TreeView();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.documentTreeGroupBox = new System.Windows.Forms.GroupBox();
			this.cl = new JalveVex.Basics.Localization.ControlLocalizer(this.components);
			this.documentTreeGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeView
			// 
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.HideSelection = false;
			this.treeView.ImageList = this.imageList;
			this.treeView.Location = new System.Drawing.Point(3, 16);
			this.treeView.Name = "treeView";
			this.treeView.Size = new System.Drawing.Size(162, 197);
			this.treeView.TabIndex = 0;
			this.treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView_KeyDown);
			this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// documentTreeGroupBox
			// 
			this.documentTreeGroupBox.Controls.Add(this.treeView);
			this.documentTreeGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.documentTreeGroupBox.Location = new System.Drawing.Point(0, 0);
			this.documentTreeGroupBox.Name = "documentTreeGroupBox";
			this.documentTreeGroupBox.Size = new System.Drawing.Size(168, 216);
			this.documentTreeGroupBox.TabIndex = 1;
			this.documentTreeGroupBox.TabStop = false;
			this.documentTreeGroupBox.Text = "Document Tree";
			// 
			// cl
			// 
			this.cl.Control = this;
			this.cl.Section = "DesignerDocumentTree";
			// 
			// DesignerDocumentTree
			// 
			this.Controls.Add(this.documentTreeGroupBox);
			this.Name = "DesignerDocumentTree";
			this.Size = new System.Drawing.Size(168, 216);
			this.VisibleChanged += new System.EventHandler(this.DesignerDocumentTree_VisibleChanged);
			this.documentTreeGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Init()
		{
			// Appends one image for each control type that carries a ToolboxBitmap, after the
			// images loaded from resources. UpdateNode computes control icons as the type's
			// position plus 2.
			foreach (Type type in ReportControl.ControlTypes)
			{
				object[] objList = type.GetCustomAttributes(typeof(ToolboxBitmapAttribute),true);
				if (objList.Length > 0)
				{
					ToolboxBitmapAttribute attr = (ToolboxBitmapAttribute)objList[0];
					Image image = attr.GetImage(type);
					if (image != null)
						imageList.Images.Add(image, Color.White);
				}
			}
			InitTreeView();
		}

		private void InitTreeView()
		{
			treeView.Nodes.Clear();
			if (Designer != null && Designer.Document != null)
			{
				TreeNode node = new TreeNode(Designer.Document.Name, -1, -1);
				node.Tag = Designer.Document;
				treeView.Nodes.Add(node);
			}
		}

		private TreeNode GetNode(TreeNode parentNode, ReportControl control)
		{
			// Searches direct children only, comparing tags by reference.
			foreach (TreeNode node in parentNode.Nodes)
			{
				if (node.Tag == control)
				{
					return node;
				}
			}
			return null;
		}

		private void UpdateNode(TreeNode node)
		{
			node.Text = (node.Tag as ReportComponent).Name;
			IList childrens = null;
			if (node.Tag is Document)
				childrens = (node.Tag as Document).Pages;
			else if (node.Tag is JalveVex.Reporting.DOM.IContainerControl)
				childrens = (node.Tag as JalveVex.Reporting.DOM.IContainerControl).Controls;
			if (childrens != null)
			{
				// Stale nodes are collected first and removed afterwards, because the collection
				// cannot change while it is enumerated. Removing them before the insert pass keeps
				// node positions aligned with the model list.
				ArrayList removedNodes = new ArrayList();
				foreach (TreeNode n in node.Nodes)
				{
					if (!childrens.Contains(n.Tag))
						removedNodes.Add(n);
				}
				foreach (TreeNode n in removedNodes)
					node.Nodes.Remove(n);
				foreach (ReportControl control in childrens)
				{
					TreeNode n = GetNode(node, control);
					if (n == null)
					{
						n = new TreeNode(control.Name);
						n.Tag = control;
						if (control is Page)
							n.ImageIndex = 1;
						else
							n.ImageIndex = ReportControl.ControlTypes.IndexOf(control.GetType()) + 2;
						n.SelectedImageIndex = n.ImageIndex;
						node.Nodes.Insert(childrens.IndexOf(control), n);
					}
					else
						if (node.Nodes.IndexOf(n) != childrens.IndexOf(control)) 
					{
						node.Nodes.Remove(n);
						node.Nodes.Insert(childrens.IndexOf(control), n);
					}
					UpdateNode(n);
				}
			}
		}

		/// <summary>
		/// Depth-first search from root that returns the first node whose tag is obj, or null.
		/// </summary>
		private TreeNode FindNode(TreeNode root, object obj)
		{
			if (root.Tag == obj)
				return root;
			foreach (TreeNode node in root.Nodes)
			{
				TreeNode n = FindNode(node, obj);
				if (n != null)
					return n;
			}
			return null;
		}

		private void SelectNode(object obj)
		{
			if (treeView.Nodes != null && treeView.Nodes.Count > 0)
			{
				TreeNode node = FindNode(treeView.Nodes[0], obj);
				// If obj is not in the tree, node is null and the tree's selection is cleared. The
				// inequality check avoids raising AfterSelect when nothing changes.
				if (treeView.SelectedNode != node)
					treeView.SelectedNode = node;
			}
		}

		public override void UpdateTool(DesignerToolArgs args)
		{
			if (Visible)
			{
				treeView.BeginUpdate();
				// Marks the update so that AfterSelect, which fires when SelectedNode is set, does
				// not write the selection back to the designer.
				updateFlag = true;
				if (args.DocumentChanged || args.Init)
				{
					if (treeView.Nodes.Count == 0 || args.Init)
						InitTreeView();
					if (Designer.Document != null)
						UpdateNode(treeView.Nodes[0]);
					if (Designer.Selection.SelectedObject != null)
						SelectNode(Designer.Selection.SelectedObject);
				}
				if (args.SelectionChange)
				{
					if (Designer.Selection.SelectedObject != null)
						SelectNode(Designer.Selection.SelectedObject);
				}
				updateFlag = false;
				treeView.EndUpdate();
			}
			else
				init |= args.Init;
		}

		private bool updateFlag = false;
		private void treeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Ignores selections made during UpdateTool and selections that already match the
			// designer's main object.
			if (!updateFlag && treeView.SelectedNode != null && 
				Designer.Selection.Main != treeView.SelectedNode.Tag)
			{
				Designer.Selection.SelectedObject = treeView.SelectedNode.Tag;
				// A page also switches the designer to that page and other report controls are
				// scrolled into view. Any other tag, such as the document root, selects the
				// document.
				if (treeView.SelectedNode.Tag is Page)
					Designer.PageNumber = Designer.Document.Pages.IndexOf(treeView.SelectedNode.Tag as Page);
				else if (treeView.SelectedNode.Tag is ReportControl)
					Designer.ViewController.EnsureVisible(treeView.SelectedNode.Tag as ReportControl);
				else
					Designer.Selection.SelectedObject = Designer.Document;
			}
		}

		private void treeView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete && treeView.SelectedNode != null && !Designer.Selection.IsEmpty)
				Designer.DeleteSelectedObjects();
		}

		private void DesignerDocumentTree_VisibleChanged(object sender, System.EventArgs e)
		{
			if (Visible && Designer != null)
			{
				DesignerToolArgs args = new DesignerToolArgs();
				args.DocumentChanged = true;
				args.SelectionChange = true;
				args.Init |= init;
				init = false;
				UpdateTool(args);
			}
		}
		private bool init = false;

		/// <summary>
		/// Matches the group box text set in InitializeComponent, so an unchanged caption is not
		/// serialized.
		/// </summary>
		[DefaultValue("Document Tree")]
		public string Caption
		{
			get
			{
				return documentTreeGroupBox.Text;
			}
			set
			{
				documentTreeGroupBox.Text = value;
			}
		}
	}
}
