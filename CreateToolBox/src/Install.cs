/*
 * Registers or unregisters a fixed set of reporting assemblies as items on a named Visual Studio
 * Toolbox tab, through the EnvDTE automation model. Start launches an automation instance via
 * InitDTE and deletes any existing tab of that name along with its items. Unless removal alone was
 * requested, it then recreates the tab and adds each assembly found on disk. The instance is quit
 * in every outcome, and every error is swallowed, so the caller gets no report.
 */
using System;

namespace CreateToolBox
{
    public class Install
    {
        public static void Start(string[] arg)
        {
            try
            {
                EnvDTE.ToolBoxTab toolTab;
                // An arg[0] of "r" removes only. An empty array throws here, and the outer catch
                // turns the call into a no-op.
                bool isRemove = arg[0] == "r";
                EnvDTE.DTE dteObj = InitDTE();
                try
                {
                    toolTab = GetToolBoxTab("Report Sharp-Shooter", dteObj);
                    if (toolTab != null)
                    {
                        RemoveToolBox(toolTab);
                        toolTab = null;
                    }
                    if (!isRemove)
                    {
                        // arg[1] must end with a separator: "C:\\App\\" gives "C:\\App\\bin\\",
                        // and each library name is then appended directly.
                        string folder = arg[1] + "bin\\";
                        string[] libNames = new string[8] {
                        "JalveVex.Reporting.dll", 
                        "JalveVex.Reporting.Export.CSV.dll", 
                        "JalveVex.Reporting.Export.Excel.dll", 
                        "JalveVex.Reporting.Export.ExcelXML.dll", 
                        "JalveVex.Reporting.Export.HTML.dll", 
                        "JalveVex.Reporting.Export.PDF.dll", 
                        "JalveVex.Reporting.Export.RTF.dll", 
                        "JalveVex.Reporting.Web.dll"};
                        toolTab = CreateToolBoxTab("Report Sharp-Shooter", dteObj);
                        foreach (string libName in libNames)
                            AddLibToToolBox(folder + libName, toolTab);
                    }
                }
                finally
                {
                    dteObj.Quit();
                    dteObj = null;
                }
            }
            catch { }
        }

        private static EnvDTE.ToolBoxTab CreateToolBoxTab(string name, EnvDTE.DTE dteObject)
        {
            EnvDTE.Window win = dteObject.Windows.Item(EnvDTE.Constants.vsWindowKindToolbox);
            EnvDTE.ToolBoxTabs tabs = ((EnvDTE.ToolBox)win.Object).ToolBoxTabs;
            EnvDTE.ToolBoxTab newTab = tabs.Add(name);
            win.Visible = true;
            win.DTE.ExecuteCommand("View.PropertiesWindow", "");
            return newTab;
        }

        private static EnvDTE.ToolBoxTab GetToolBoxTab(string name, EnvDTE.DTE dteObject)
        {
            try
            {
                EnvDTE.Window win = dteObject.Windows.Item(EnvDTE.Constants.vsWindowKindToolbox);
                EnvDTE.ToolBoxTabs tabs = ((EnvDTE.ToolBox)win.Object).ToolBoxTabs;
                EnvDTE.ToolBoxTab toolTab = null;
                // The tabs collection is 1-based. Names match exactly and case-sensitively, and
                // any automation failure returns null just like a miss.
                for (int i = 1; i <= tabs.Count; i++)
                {
                    toolTab = tabs.Item(i);
                    if (toolTab.Name.Equals(name))
                        return toolTab;
                }
            }
            catch { }
            return null;
        }

        private static void AddLibToToolBox(string pathToLib, EnvDTE.ToolBoxTab toolBoxTab)
        {
            try
            {
                if (System.IO.File.Exists(pathToLib) && toolBoxTab != null)
                {
                    toolBoxTab.Activate();
                    // Select and Add share one try, so if selecting the first item throws, the
                    // assembly is not added.
                    toolBoxTab.ToolBoxItems.Item(1).Select();
                    // Passes the tab's own name as the item name. Missing files were already
                    // skipped above without notice.
                    toolBoxTab.ToolBoxItems.Add(toolBoxTab.Name, pathToLib, EnvDTE.vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
                }
            }
            catch { }
        }

        private static void RemoveToolBox(EnvDTE.ToolBoxTab toolBoxTab)
        {
            try
            {
                // Items are deleted from the end so that removals do not shift the indexes still
                // to be visited; the items collection is indexed from 1.
                for (int i = toolBoxTab.ToolBoxItems.Count; i >= 1; i--)
                    try { toolBoxTab.ToolBoxItems.Item(i).Delete(); }
                    catch { }
                // The tab itself is deleted only after its items, even when individual item
                // deletions failed.
                toolBoxTab.Delete();
            }
            catch { }
        }

        private static EnvDTE.DTE InitDTE()
        {
            string progID = "VisualStudio.DTE.7.1";
            // Uses the 8.0 ProgID when the running runtime's major version is 2, else 7.1. If the
            // created object is not a DTE, the null result makes Start fail into its outer catch.
            if (Environment.Version.Major == 2)
                progID = "VisualStudio.DTE.8.0";
            return Microsoft.VisualBasic.Interaction.CreateObject(progID) as EnvDTE.DTE;
        }
    }
}
