/*
 * Installs or removes the web side of a reporting product: IIS virtual directories for six example
 * projects on site 1 of localhost, and entries for the preview DLLs in the .NET runtime's config
 * file. Main reads four positional arguments, calls CreateVDir or DeleteVDir for each project,
 * then loads each DLL to get its full assembly name and hands it to AddAssembly, which edits the
 * system.web/compilation/assemblies element. The XML is saved once after all DLLs are handled.
 * Failures are caught per project and per DLL and passed to WriteLog, so one failure does not stop
 * the remaining items.
 */
using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Security.Permissions;
using System.DirectoryServices;
using System.Collections;

namespace RegComponents 
{
	public class Install
	{
		[STAThread]
		static void  Main(string[] arg)
		{
			try
			{
				foreach (string s in arg)
					WriteLog(s);
				// At least four arguments are required; with fewer, the index throws, the outer
				// catch takes it, and nothing is installed. Remove mode is chosen only when the
				// first argument is exactly "r".
				bool Remove = arg[0] == "r";
				bool Netl = arg[1] != "";
				string NetStartPath = arg[2];
				string Path = arg[3];

				// Keys become virtual directory names; values are folders relative to the install
				// path given in the fourth argument.
				Hashtable HashTable= new Hashtable();
				HashTable.Add("ReportSharpShooter","Examples\\C#\\WebDemo");
				HashTable.Add("ReportSharpShooterVB","Examples\\VB\\WebDemoVB");					
				HashTable.Add("WebDemoDelphi","Examples\\Delphi\\WebDemoDelphi");
				HashTable.Add("WebPublish","Examples\\C#\\WebPublish");
				HashTable.Add("WebPublishVB","Examples\\VB\\WebPublishVB");				
				HashTable.Add("WebPublishDelphi","Examples\\Delphi\\WebPublishDelphi");
				string[] PreviewDlls = new string[] 
				{
					@"Bin\JalveVex.Basics.dll",
					@"Bin\JalveVex.Reporting.dll",
					@"Bin\JalveVex.Reporting.Export.PDF.dll",
					@"Bin\JalveVex.Reporting.Export.RTF.dll",
					@"Bin\JalveVex.Reporting.Export.HTML.dll",
					@"Bin\JalveVex.Reporting.Export.Excel.dll",
					@"Bin\JalveVex.Reporting.Export.ExcelXML.dll",
					@"Bin\JalveVex.Reporting.Export.CSV.dll",
					@"Bin\JalveVex.Reporting.Web.dll"
				};

				try
				{
					foreach (string Key in HashTable.Keys)
						try
						{
						//Projects
							if (Remove)
								DeleteVDir(Key, 1, "localhost");
							else
								CreateVDir("localhost", Key, System.IO.Path.Combine(Path, (string)HashTable[Key]), false, true, false, false, true, false, 1, "localhost");
						}
						catch(Exception E)
						{WriteLog(E);}
				}
				catch(Exception E)
				{WriteLog(E);}

				//register preview
				{
					// For runtime 2.0.50727 this gives "v2.0.50727" and web.config; any other
					// major version edits machine.config in that version's Framework CONFIG folder
					// under NetStartPath.
					string V = string.Format("v{0}.{1}.{2}", Environment.Version.Major, Environment.Version.Minor, Environment.Version.Build);
					string file = "machine.config";
					if (Environment.Version.Major == 2)
						file = "web.config";
					string cfgpath = @"Microsoft.NET\Framework\" + V + @"\CONFIG\" + file;
					WriteLog(cfgpath);
					string FilePath = System.IO.Path.Combine(NetStartPath, cfgpath);
					WriteLog(FilePath);
					XmlDocument XmlDoc = new XmlDocument();
					XmlDoc.Load(FilePath);
					XmlElement nd = GetNode(XmlDoc.DocumentElement, "system.web");
					if (nd != null)
					{
						nd = GetNode(nd, "compilation");
						if (nd != null)
						{
							nd = GetNode(nd, "assemblies");
							// An empty second argument turns the assembly step into removal even
							// during install, although the virtual directories have already been
							// created.
							Remove |= !Netl;
							if (nd != null)
							{
								for(int i=0; i< PreviewDlls.Length; i++)
								{
									try
									{
										string FullFileName = System.IO.Path.Combine(Path, PreviewDlls[i]);
										WriteLog(FullFileName);
										// The assembly is loaded only to read its full name (name,
										// version, culture, key token), which is written as the
										// assembly attribute.
										Assembly ass = Assembly.LoadFrom(FullFileName);
										AddAssembly(nd, ass.FullName, Remove);
									}
									catch(Exception E)
									{WriteLog(E);}
								}
								// Reached only when the assemblies element exists; otherwise the
								// config file is left unchanged.
								XmlDoc.Save(FilePath);
							}
						}
					}
				}
			}
			catch(Exception E)
			{WriteLog(E);			}
		}

		/// <summary>
		/// Searches direct children only and returns the first whose name matches exactly, or null.
		/// </summary>
		static XmlElement GetNode(XmlElement node, string nodeName)
		{
			for (int i=0; i<node.ChildNodes.Count; i++)
				if (node.ChildNodes[i].Name == nodeName)
					return (XmlElement)node.ChildNodes[i];
			return null;
		}
		
		/// <summary>
		/// Every entry whose assembly simple name matches is removed, so entries for other versions
		/// go too. In install mode, one entry with the full name is then appended. Example:
		/// "JalveVex.Basics, Version=..." is compared as "JalveVex.Basics"; elements lacking the
		/// attribute yield an empty string and never match.
		/// </summary>
		static void AddAssembly(XmlElement node, string assemblyName, bool remove)
		{
			// Children are walked from the last one, so removing an entry skips none.
			for (int i = node.ChildNodes.Count - 1; i >= 0; i--)
			{
				try
				{
					XmlNode n = node.ChildNodes[i];
					XmlElement el = n as XmlElement;
					if (el != null)
					{
						string att = el.GetAttribute("assembly");
						if (att.Split(',')[0] == assemblyName.Split(',')[0])
							node.RemoveChild(el);
					}
				}
				catch(Exception E)
				{WriteLog(E); }
			}
			if (!remove)
			{
				//add dll to values
				XmlDocument ownerDoc = node.OwnerDocument;
				XmlElement newNode = ownerDoc.CreateElement("add");
				XmlAttribute newAttr = ownerDoc.CreateAttribute("assembly");
				newAttr.Value = assemblyName;
				newNode.Attributes.Append(newAttr);
				node.AppendChild(newNode);
			}
		}

		static void CreateVDir(string webSite, string vDirName, string path, bool rootDir, bool read, bool write, bool run, bool startScripts, bool browse, int webSiteNum, string serverName) 
		{
			WriteLog(vDirName);
			WriteLog(path);
			using (DirectoryEntry config = new DirectoryEntry("IIS://" + serverName + "/Schema/AppIsolated"))
			{
				// The AppIsolated schema syntax selects the AppCreate argument type: a Boolean
				// syntax takes false, otherwise the integer 1 is passed and parent paths are
				// enabled.
				bool V2 = config.Properties["Syntax"].Value.ToString().ToUpper() == "BOOLEAN";
				DirectoryEntry folderRoot = new DirectoryEntry("IIS://" + serverName + "/W3SVC/" + webSiteNum + "/Root");
				// A same-named directory is deleted first, so the Children.Add call below creates
				// a fresh entry with these settings.
				if (!rootDir)
				{
					// check name been used for folder
					foreach(DirectoryEntry de in folderRoot.Children) 
					{
						if (de.Name == vDirName)
						{
							try 
							{
								folderRoot.Invoke("Delete", new object[] {de.SchemaClassName, vDirName});
								folderRoot.CommitChanges();
							}
							catch(Exception E) {WriteLog(E);}
						}
					}
				}

				DirectoryEntry newDirectory;
				// With rootDir set, the site root itself is reconfigured instead of adding a
				// child.
				if (!rootDir)			
					//create new folder
					newDirectory = folderRoot.Children.Add(vDirName, VirDirSchemaName);
				else
					newDirectory = folderRoot;

				//set y properties
				newDirectory.Properties["AccessRead"][0] = read;
				newDirectory.Properties["AccessExecute"][0]= run;
				newDirectory.Properties["AccessWrite"][0] = write;
				newDirectory.Properties["AccessScript"][0] = startScripts;

				newDirectory.Properties["AuthNTLM"][0] = false;
				newDirectory.Properties["EnableDefaultDoc"][0] = true;
				newDirectory.Properties["EnableDirBrowsing"][0] = browse;
				// IIS's own list of default documents, Default.aspx among them.
				newDirectory.Properties["DefaultDoc"][0] = "Default.htm,Default.asp,index.htm,Default.aspx";

				newDirectory.Properties["Path"][0] = path;
				if (!V2)
					newDirectory.Properties["AspEnableParentPaths"][0] = true;
				// Properties are committed before AppCreate, so the application is created on the
				// saved directory.
				newDirectory.CommitChanges();
				if (V2)
					newDirectory.Invoke("AppCreate", new object[] {false});
				else
					newDirectory.Invoke("AppCreate", new object[] {1});
			}
		}

		static void DeleteVDir(string vDirName, int webSiteNum, string serverName)
		{
			// Deletes the first child with the given name and stops; if the delete throws, the
			// error goes to WriteLog and later children are still checked.
			DirectoryEntry folderRoot = new DirectoryEntry("IIS://" + serverName + "/W3SVC/" + webSiteNum + "/Root");
			foreach(DirectoryEntry de in folderRoot.Children) 
			{
				if (de.Name == vDirName)
				{
					try 
					{
						folderRoot.Invoke("Delete", new object[] {de.SchemaClassName, vDirName});
						folderRoot.CommitChanges();
						break;
					}
					catch(Exception E) {WriteLog(E); }
				}
			}
		}

		static void WriteLog(Exception e)
		{
		}

		static void WriteLog(string s)
		{
		}

		static string VirDirSchemaName = "IIsWebVirtualDir";
	}
}
