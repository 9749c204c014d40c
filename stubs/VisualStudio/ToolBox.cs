// Stands in for Visual Studio's toolbox (EnvDTE.ToolBox, ToolBoxTabs, ToolBoxTab, ToolBoxItems, ToolBoxItem):
// tabs and items kept in lists, both collections indexed from 1.
using System;
using System.Collections;
using System.Collections.Generic;

namespace VisualStudio
{
	/// <summary>
	/// The toolbox: its tabs.
	/// </summary>
	public class ToolBox : EnvDTE.ToolBox
	{
		internal ToolBoxTabs Tabs = new ToolBoxTabs();

		public EnvDTE.ToolBoxTabs ToolBoxTabs => Tabs;

		public EnvDTE.DTE DTE => throw new NotImplementedException();
		public EnvDTE.Window Parent => throw new NotImplementedException();
		public EnvDTE.ToolBoxTab ActiveTab => throw new NotImplementedException();
	}

	/// <summary>
	/// The tabs of the toolbox, indexed from 1.
	/// </summary>
	public class ToolBoxTabs : EnvDTE.ToolBoxTabs
	{
		internal List<ToolBoxTab> List = new List<ToolBoxTab>();

		public int Count => List.Count;

		public EnvDTE.ToolBoxTab Item(object index) => List[(int)index - 1];

		/// <summary>
		/// Adds a tab holding the pointer item, as every tab has.
		/// </summary>
		public EnvDTE.ToolBoxTab Add(string Name)
		{
			ToolBoxTab tab = new ToolBoxTab(this, Name);
			tab.Items.Add("Pointer", "", EnvDTE.vsToolBoxItemFormat.vsToolBoxItemFormatText);
			List.Add(tab);
			return tab;
		}

		public IEnumerator GetEnumerator() => throw new NotImplementedException();
		public EnvDTE.DTE DTE => throw new NotImplementedException();
		public EnvDTE.ToolBox Parent => throw new NotImplementedException();
	}

	/// <summary>
	/// A named tab with its items.
	/// </summary>
	public class ToolBoxTab : EnvDTE.ToolBoxTab
	{
		private ToolBoxTabs tabs;
		internal ToolBoxItems Items;

		public ToolBoxTab(ToolBoxTabs tabs, string name)
		{
			this.tabs = tabs;
			Name = name;
			Items = new ToolBoxItems();
		}

		public string Name { get; set; }
		public EnvDTE.ToolBoxItems ToolBoxItems => Items;

		public void Activate() { }

		public void Delete()
		{
			tabs.List.Remove(this);
		}

		public EnvDTE.ToolBoxTabs Collection => throw new NotImplementedException();
		public EnvDTE.DTE DTE => throw new NotImplementedException();
		public bool ListView { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
	}

	/// <summary>
	/// The items of a tab, indexed from 1.
	/// </summary>
	public class ToolBoxItems : EnvDTE.ToolBoxItems
	{
		internal List<ToolBoxItem> List = new List<ToolBoxItem>();

		public int Count => List.Count;

		public EnvDTE.ToolBoxItem Item(object index) => List[(int)index - 1];

		public EnvDTE.ToolBoxItem Add(string Name, object Data, EnvDTE.vsToolBoxItemFormat Format)
		{
			ToolBoxItem item = new ToolBoxItem(this, Name, Data);
			List.Add(item);
			return item;
		}

		public IEnumerator GetEnumerator() => throw new NotImplementedException();
		public EnvDTE.ToolBoxTab Parent => throw new NotImplementedException();
		public EnvDTE.DTE DTE => throw new NotImplementedException();
		public EnvDTE.ToolBoxItem SelectedItem => throw new NotImplementedException();
	}

	/// <summary>
	/// An item: its name and the data it was added with (for a component, the library's path).
	/// </summary>
	public class ToolBoxItem : EnvDTE.ToolBoxItem
	{
		private ToolBoxItems items;

		public ToolBoxItem(ToolBoxItems items, string name, object data)
		{
			this.items = items;
			Name = name;
			Data = data;
		}

		public string Name { get; set; }
		public object Data { get; }

		public void Select() { }

		public void Delete()
		{
			items.List.Remove(this);
		}

		public EnvDTE.ToolBoxItems Collection => throw new NotImplementedException();
		public EnvDTE.DTE DTE => throw new NotImplementedException();
	}
}
