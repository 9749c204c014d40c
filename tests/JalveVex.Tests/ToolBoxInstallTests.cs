using System;
using System.IO;
using System.Linq;
using CreateToolBox;
using Xunit;

namespace JalveVex.Tests
{
	/// <summary>
	/// The toolbox installer (CreateToolBox) run against the Visual Studio stand-in, which writes its toolbox to a file on Quit.
	/// </summary>
	public class ToolBoxInstallTests
	{
		private static readonly string[] libraries = {
			"JalveVex.Reporting.dll", "JalveVex.Reporting.Export.CSV.dll", "JalveVex.Reporting.Export.Excel.dll",
			"JalveVex.Reporting.Export.ExcelXML.dll", "JalveVex.Reporting.Export.HTML.dll", "JalveVex.Reporting.Export.PDF.dll",
			"JalveVex.Reporting.Export.RTF.dll", "JalveVex.Reporting.Web.dll" };

		[Fact]
		public void InstallTwiceThenRemove()
		{
			string folder = Path.Combine(Path.GetTempPath(), "toolbox-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(folder + "bin");
			// The libraries built beside the tests go where the installer looks, named by its own path form.
			string[] found = libraries.Where(name => File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name))).ToArray();
			Assert.NotEmpty(found);
			foreach (string name in found)
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), folder + "bin\\" + name);
			VisualStudio.DTE.ToolboxFile = folder + "toolbox.txt";

			for (int run = 0; run < 2; run++)
			{
				Install.Start(new[] { "i", folder });
				string[] lines = File.ReadAllLines(VisualStudio.DTE.ToolboxFile);
				Assert.Equal(new[] { "Report Sharp-Shooter" }, lines.Where(line => !line.StartsWith("\t")));
				Assert.Equal(found.Select(name => "\tReport Sharp-Shooter\t" + folder + "bin\\" + name), lines.Where(line => line.Contains(".dll")));
			}

			Install.Start(new[] { "r" });
			Assert.Empty(File.ReadAllLines(VisualStudio.DTE.ToolboxFile));
			Directory.Delete(folder, true);
		}
	}
}
