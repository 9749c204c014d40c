// Stands in for Visual Studio's automation object (EnvDTE.DTE, ProgID "VisualStudio.DTE.7.1"): only the
// toolbox window, ExecuteCommand and Quit work; the toolbox is read from ToolboxFile and written back on Quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace VisualStudio
{
	/// <summary>
	/// The automation object; its toolbox tabs and items live in memory between the loading of
	/// <see cref="ToolboxFile"/> and <see cref="Quit"/>.
	/// </summary>
	[ProgId("VisualStudio.DTE.7.1")]
	public class DTE : EnvDTE.DTE
	{
		/// <summary>
		/// The text file holding the toolbox: a line per tab, then a line per item starting with a tab
		/// character, its name and its data separated by another tab character.
		/// </summary>
		public static string ToolboxFile = "VisualStudio.Toolbox.txt";

		private Windows windows;

		/// <summary>
		/// Visual Studio's DTE has no such file; this stub fills its toolbox from ToolboxFile when
		/// the file exists. Each item line is added to the tab read most recently before it.
		/// </summary>
		public DTE()
		{
			windows = new Windows(this);
			ToolBoxTabs tabs = windows.ToolBox.Tabs;
			if (File.Exists(ToolboxFile))
				foreach (string line in File.ReadAllLines(ToolboxFile))
				{
					string[] parts = line.Split('\t');
					if (parts[0].Length > 0)
						tabs.List.Add(new ToolBoxTab(tabs, parts[0]));
					else
						tabs.List[tabs.List.Count - 1].Items.Add(parts[1], parts[2], EnvDTE.vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
				}
		}

		public EnvDTE.Windows Windows => windows;

		/// <summary>
		/// This stub does nothing here, whereas Visual Studio runs the named command.
		/// </summary>
		public void ExecuteCommand(string CommandName, string CommandArgs = "") { }

		/// <summary>
		/// Visual Studio's Quit closes the IDE; this stub only writes the in-memory toolbox back to
		/// ToolboxFile, in the format the constructor reads.
		/// </summary>
		public void Quit()
		{
			List<string> lines = new List<string>();
			foreach (ToolBoxTab tab in windows.ToolBox.Tabs.List)
			{
				lines.Add(tab.Name);
				foreach (ToolBoxItem item in tab.Items.List)
					lines.Add("\t" + item.Name + "\t" + item.Data);
			}
			File.WriteAllLines(ToolboxFile, lines.ToArray());
		}

		/// <summary>
		/// This member and those below throw NotImplementedException in this stub, whereas Visual
		/// Studio's DTE implements them.
		/// </summary>
		public object GetObject(string Name) => throw new NotImplementedException();
		public EnvDTE.Window OpenFile(string ViewKind, string FileName) => throw new NotImplementedException();
		public EnvDTE.wizardResult LaunchWizard(string VSZFile, ref object[] ContextParams) => throw new NotImplementedException();
		public string SatelliteDllPath(string Path, string Name) => throw new NotImplementedException();
		public EnvDTE.Properties get_Properties(string Category, string Page) => throw new NotImplementedException();
		public bool get_IsOpenFile(string ViewKind, string FileName) => throw new NotImplementedException();
		public string Name => throw new NotImplementedException();
		public string FileName => throw new NotImplementedException();
		public string Version => throw new NotImplementedException();
		public object CommandBars => throw new NotImplementedException();
		public EnvDTE.Events Events => throw new NotImplementedException();
		public EnvDTE.AddIns AddIns => throw new NotImplementedException();
		public EnvDTE.Window MainWindow => throw new NotImplementedException();
		public EnvDTE.Window ActiveWindow => throw new NotImplementedException();
		public EnvDTE.vsDisplay DisplayMode { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public EnvDTE.Solution Solution => throw new NotImplementedException();
		public EnvDTE.Commands Commands => throw new NotImplementedException();
		public EnvDTE.SelectedItems SelectedItems => throw new NotImplementedException();
		public string CommandLineArguments => throw new NotImplementedException();
		EnvDTE.DTE EnvDTE.DTE.DTE => throw new NotImplementedException();
		public int LocaleID => throw new NotImplementedException();
		public EnvDTE.WindowConfigurations WindowConfigurations => throw new NotImplementedException();
		public EnvDTE.Documents Documents => throw new NotImplementedException();
		public EnvDTE.Document ActiveDocument => throw new NotImplementedException();
		public EnvDTE.Globals Globals => throw new NotImplementedException();
		public EnvDTE.StatusBar StatusBar => throw new NotImplementedException();
		public string FullName => throw new NotImplementedException();
		public bool UserControl { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public EnvDTE.ObjectExtenders ObjectExtenders => throw new NotImplementedException();
		public EnvDTE.Find Find => throw new NotImplementedException();
		public EnvDTE.vsIDEMode Mode => throw new NotImplementedException();
		public EnvDTE.ItemOperations ItemOperations => throw new NotImplementedException();
		public EnvDTE.UndoContext UndoContext => throw new NotImplementedException();
		public EnvDTE.Macros Macros => throw new NotImplementedException();
		public object ActiveSolutionProjects => throw new NotImplementedException();
		public EnvDTE.DTE MacrosIDE => throw new NotImplementedException();
		public string RegistryRoot => throw new NotImplementedException();
		public EnvDTE.DTE Application => throw new NotImplementedException();
		public EnvDTE.ContextAttributes ContextAttributes => throw new NotImplementedException();
		public EnvDTE.SourceControl SourceControl => throw new NotImplementedException();
		public bool SuppressUI { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public EnvDTE.Debugger Debugger => throw new NotImplementedException();
		public string Edition => throw new NotImplementedException();
	}
}
