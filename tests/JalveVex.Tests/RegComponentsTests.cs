/*
 * Runs the RegComponents program under mono against a temporary folder tree that holds a bare
 * machine.config and a product Bin folder with the built libraries. Installing must add one
 * assemblies entry per library, and installing again must add no duplicates. Removing must leave
 * no entries, and the tree is deleted even when an assertion fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Xunit;

namespace JalveVex.Tests
{
	public class RegComponentsTests
	{
		/// <summary>
		/// Assembly names without extension; only those found beside the tests are copied and
		/// expected.
		/// </summary>
		static readonly string[] libraries =
		{
			"JalveVex.Basics", "JalveVex.Reporting", "JalveVex.Reporting.Export.PDF", "JalveVex.Reporting.Export.RTF",
			"JalveVex.Reporting.Export.HTML", "JalveVex.Reporting.Export.Excel", "JalveVex.Reporting.Export.ExcelXML",
			"JalveVex.Reporting.Export.CSV", "JalveVex.Reporting.Web"
		};

		[Fact]
		public void InstallRegistersEachLibraryOnceAndRemoveDropsThem()
		{
			string built = AppDomain.CurrentDomain.BaseDirectory;
			string root = Path.Combine(Path.GetTempPath(), "regcomp-" + Guid.NewGuid().ToString("N"));
			// Mono reports runtime 4.0.30319, so the program reads that framework folder.
			string configDir = Path.Combine(root, "Microsoft.NET", "Framework", "v4.0.30319", "CONFIG");
			string config = Path.Combine(configDir, "machine.config");
			string product = Path.Combine(root, "Product");
			Directory.CreateDirectory(configDir);
			Directory.CreateDirectory(Path.Combine(product, "Bin"));
			File.WriteAllText(config, "<configuration><system.web><compilation><assemblies></assemblies></compilation></system.web></configuration>");
			// The libraries built so far go to Bin; the program skips the ones that are missing.
			string[] expected = libraries.Select(l => Path.Combine(built, l + ".dll")).Where(File.Exists)
				.Select(f => { File.Copy(f, Path.Combine(product, "Bin", Path.GetFileName(f))); return AssemblyName.GetAssemblyName(f).FullName; })
				.OrderBy(n => n).ToArray();
			// The basics library must be present, so the check can never pass on an empty list.
			Assert.Contains(expected, n => n.StartsWith("JalveVex.Basics,"));
			try
			{
				Run("i", root, product);
				Assert.Equal(expected, Entries(config));
				Run("i", root, product);
				Assert.Equal(expected, Entries(config));
				Run("r", root, product);
				Assert.Empty(Entries(config));
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}

		static void Run(string mode, string root, string product)
		{
			// Passes the program path, the mode i or r, 1, and the quoted root and product
			// folders.
			ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("\"{0}\" {1} 1 \"{2}\" \"{3}\"",
				Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RegComponents.exe"), mode, root, product));
			info.UseShellExecute = false;
			// MONO_IOMAP=all makes mono ignore case and backslash differences in the paths the
			// program opens.
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process p = Process.Start(info))
				Assert.True(p.WaitForExit(60000));
		}

		static string[] Entries(string config)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(config);
			// Sorted, so the comparison ignores the order of the entries.
			return doc.SelectNodes("//assemblies/add").Cast<XmlElement>().Select(e => e.GetAttribute("assembly")).OrderBy(n => n).ToArray();
		}
	}
}
