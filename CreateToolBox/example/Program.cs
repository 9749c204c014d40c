using System;
using System.IO;

namespace CreateToolBox.Example
{
    /// <summary>
    /// Runs the toolbox installer against the Visual Studio stand-in and prints the toolbox it leaves.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// args as for Install.Start: "r" to remove the tab, or any first word and the install folder
        /// (ending with a path separator) whose bin folder holds the libraries.
        /// </summary>
        public static void Main(string[] args)
        {
            // Naming the stand-in loads its assembly, where CreateObject finds the class of the ProgID.
            string toolboxFile = VisualStudio.DTE.ToolboxFile;
            Install.Start(args);
            if (File.Exists(toolboxFile))
                Console.Write(File.ReadAllText(toolboxFile));
        }
    }
}
