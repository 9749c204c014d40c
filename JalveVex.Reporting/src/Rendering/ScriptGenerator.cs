/*
 * Turns a report document's scripts into a CodeDOM compile unit, compiles it in memory and creates
 * instances of the result. GenerateScript gathers the named controls from every page, then the
 * script infos of those controls and of the document. From them it emits class Script in namespace
 * JalveVex.Reporting.ReportScript, deriving from ReportScriptBase, with one field per named
 * control. Its constructor fills those fields and attaches the event handlers, and the class also
 * holds the common script and one handler method per script info. GenerateScript must run before
 * CompileScript or WriteScript, and CompileScript must run before CreateScriptInstance. The
 * provider is picked from the document's ScriptLanguage, and a custom one is loaded by type name.
 */
using System;
using System.IO;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Collections;
using System.Collections.Specialized;
using JalveVex.Basics.Utils;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Rendering
{
    public class ScriptGenerator
	{


		private const string nameSeparator = "$";
		
		private Document document;

		/// <summary>
		/// Set by CompileScript; CreateScriptInstance reads its Script type, so compilation must
		/// come first.
		/// </summary>
		private Assembly scriptAssembly;

		/// <summary>
		/// Null until GenerateScript runs; CompileScript and WriteScript both read it.
		/// </summary>
		private CodeCompileUnit scriptDOM;
		public ScriptGenerator (Document document)
		{
			this.document = document;
		}
		public Assembly ScriptAssembly
		{
			get { return scriptAssembly; }
		}
		public CodeCompileUnit ScriptDOM
		{
			get { return scriptDOM; }
		}

		/// <summary>
		/// Collect recursively all controls from document
		/// </summary>
		/// <param name="c">current control</param>
		/// <param name="t">resulting table</param>
		private void CollectControlsIn (ReportControl c, Hashtable t)
		{
			// Unnamed controls are skipped because each name becomes a field identifier; on a
			// duplicate name the first control found keeps the entry. Recursion into containers
			// goes on even when the container itself was skipped.
			if (c.Name != string.Empty && ! t.Contains (c.Name))
			{
				t.Add (c.Name, c);
			}
			if (c is IContainerControl)
			{
				foreach (ReportControl child in ((IContainerControl)c).Controls)
				{
					CollectControlsIn (child, t);
				}
			}
		}
		/// <summary>
		/// Collect all controls with non-empty name
		/// </summary>
		/// <returns>Hashtable with all named controls</returns>
		private Hashtable CollectControls ()
		{
			Hashtable controls = new Hashtable ();
				
			// Pages go through CollectControlsIn too, so a named page also gets a field.
			foreach (Page page in this.document.Pages)
			{
				CollectControlsIn (page, controls);
			}
			return controls;
		}

		/// <summary>
		/// Scripts come only from controls in the table, so controls with empty or duplicate names
		/// add no handlers; the document's own scripts are appended last.
		/// </summary>
		private ScriptInfoCollection CollectScripts (Hashtable controls)
		{
			ScriptInfoCollection scripts = new ScriptInfoCollection ();
			foreach (ReportControl control in controls.Values)
			{
				control.GetScripts (scripts);
			}
			document.GetScripts (scripts);
			return scripts;
		}
		public void GenerateScript ()
		{
			Hashtable controls = CollectControls ();
			ScriptInfoCollection scripts = CollectScripts (controls);
			
			scriptDOM = new CodeCompileUnit ();
			CodeNamespace namespaceElement = new CodeNamespace ("JalveVex.Reporting.ReportScript");
			scriptDOM.Namespaces.Add (namespaceElement);
				
			StringCollection imports = new StringCollection ();
			imports.AddRange (document.Imports);
	
			//generate all imports
			for (int i = 0; i < imports.Count; i++)
			{
				// Trimming comes before the Contains checks so that " System " counts as present
				// and is not imported twice.
				imports[i] = imports[i].Trim ();
			}
			// These namespaces are always added so script text can use the DOM and drawing types
			// unqualified.
			if (! imports.Contains ("System")) imports.Add ("System");
			if (! imports.Contains ("JalveVex.Reporting.DOM")) imports.Add ("JalveVex.Reporting.DOM");
			if (! imports.Contains ("JalveVex.Basics.Drawing")) imports.Add ("JalveVex.Basics.Drawing");
			foreach (string import in imports)
			{
				// Entries that were blank or whitespace-only are empty after trimming and are
				// skipped.
				if (import != string.Empty)
				{
					namespaceElement.Imports.Add (new CodeNamespaceImport (import));
				}
			}

			// Class name and namespace must match the string CreateScriptInstance looks up.
			CodeTypeDeclaration scriptType = new CodeTypeDeclaration ("Script");
			scriptType.IsClass = true;
	
			scriptType.BaseTypes.Add (typeof (ReportScriptBase));	
			namespaceElement.Types.Add (scriptType);

			// generate control variables
			foreach (ReportControl c in controls.Values)
			{
				// Typed with the control's runtime type, so scripts can use its specific members
				// without casting.
				CodeMemberField field = new CodeMemberField (c.GetType (), c.Name);
				field.Attributes = MemberAttributes.Private;
				scriptType.Members.Add (field);
			}

			// generate script instance constructor
			{
				// The parameter list must match the Type array CreateScriptInstance searches for,
				// or GetConstructor finds nothing.
				CodeConstructor constructor = new CodeConstructor ();
				constructor.Attributes = MemberAttributes.Public;
				// constructor arguments
				{
					CodeParameterDeclarationExpression argument = new CodeParameterDeclarationExpression (typeof (Document), "document");
					constructor.Parameters.Add (argument);
					argument = new CodeParameterDeclarationExpression (typeof (Components.ObjectPointerCollection), "dataObjects");
					constructor.Parameters.Add (argument);
					argument = new CodeParameterDeclarationExpression (typeof (RenderEngine), "engine");
					constructor.Parameters.Add (argument);
					//constructor to base
					constructor.BaseConstructorArgs.AddRange (
						new CodeExpression[] 
						{ 
							new CodeArgumentReferenceExpression ("document"),
							new CodeArgumentReferenceExpression("dataObjects"),
							new CodeArgumentReferenceExpression("engine")
						}
						);

					//generate connection between report controls(variables) and generated control
					//from document
					foreach (ReportControl c in controls.Values)
					{
						// Builds this.Name = (T)document.ControlByName("Name") for each control;
						// these assignments come before the event attachments, which read the
						// fields.
						CodeAssignStatement statement = new CodeAssignStatement ();
						statement.Left = new CodeFieldReferenceExpression (
							new CodeThisReferenceExpression (), c.Name);
						statement.Right = new CodeCastExpression (c.GetType (),
							new CodeMethodInvokeExpression (
							new CodeArgumentReferenceExpression ("document"),
							"ControlByName",
							new CodePrimitiveExpression (c.Name)));
						constructor.Statements.Add (statement);
					}

					//generate event handler connection.					
					foreach (ScriptInfo si in scripts)
					{
						CodeAttachEventStatement eventStatement = new CodeAttachEventStatement ();
						// The document has no field of its own, so its events are reached through
						// the inherited Document property; the check compares references.
						if (si.Control == document)
						{
							eventStatement.Event = new CodeEventReferenceExpression (
								new CodePropertyReferenceExpression (
								new CodeThisReferenceExpression (), "Document"),
								si.EventName);
						}
						else
						{
							eventStatement.Event = new CodeEventReferenceExpression (
								new CodeFieldReferenceExpression (
								new CodeThisReferenceExpression (),
								si.Control.Name),
								si.EventName);
						}
						// The handler name is control name, underscore, event name, e.g. control
						// "Header" and event "Print" give "Header_Print"; it must equal the method
						// name built for the same ScriptInfo below.
						eventStatement.Listener = new CodeDelegateCreateExpression (
							new CodeTypeReference (si.EventDelegateType),
							new CodeThisReferenceExpression (),
							si.Control.Name + "_" + si.EventName);
						constructor.Statements.Add (eventStatement);
					}
				}

				scriptType.Members.Add (constructor);
				
				if (this.document.CommonScript != string.Empty)
				{
					CodeSnippetTypeMember common = new CodeSnippetTypeMember (this.document.CommonScript);
					common.LinePragma = new CodeLinePragma ("Document" + nameSeparator + "CommonScript", 1);
					scriptType.Members.Add (common);
				}

				//generate handler functions
				foreach (ScriptInfo si in scripts)
				{
					CodeMemberMethod method = new CodeMemberMethod ();
					method.Attributes = MemberAttributes.Private;
					method.Name = si.Control.Name + "_" + si.EventName;
					//method arguments
					CodeParameterDeclarationExpression argument = new CodeParameterDeclarationExpression (typeof (object), "sender");
					method.Parameters.Add (argument);
					argument = new CodeParameterDeclarationExpression (si.EventArgType, "e");
					method.Parameters.Add (argument);
					// Each binding becomes this.Control.Property = expression, placed ahead of the
					// script text.
					if (si.Bindings != null)
					{
						foreach (ReportDataBinding binding in si.Bindings)
						{
							CodeAssignStatement st = new CodeAssignStatement ();
							st.Left = new CodePropertyReferenceExpression (
								new CodeFieldReferenceExpression (
								new CodeThisReferenceExpression (), si.Control.Name), binding.PropertyName);
							// The property is found by reflection on the control's runtime type to
							// decide whether a cast is needed.
							PropertyInfo p = si.Control.GetType ().GetProperty (binding.PropertyName);
							// Typed properties get (T)TypeUtils.CastType(expression, typeof(T));
							// object-typed ones take the expression as written.
							if (p.PropertyType != typeof (object))
							{
								st.Right = new CodeCastExpression (p.PropertyType, 
									new CodeMethodInvokeExpression (
									new CodeTypeReferenceExpression (typeof (TypeUtils)), 
									"CastType", 
									new CodeSnippetExpression (binding.Expression), 
									new CodeTypeOfExpression (p.PropertyType)));
							}
							else
							{
								st.Right = new CodeSnippetExpression (binding.Expression);
							}
							method.Statements.Add (st);
							st.LinePragma = new CodeLinePragma (si.Control.Name + nameSeparator + binding.PropertyName, 1);
						}
					}
			
					CodeSnippetStatement ns = new CodeSnippetStatement (si.ScriptText);
					ns.LinePragma = new CodeLinePragma (si.Control.Name + nameSeparator + si.EventName, 1);
					method.Statements.Add (ns);
					scriptType.Members.Add (method);
				}
			}

		}

		/// <summary>
		/// Resolves the type through TypeUtils.FindType; returns null unless it subclasses
		/// CodeDomProvider, otherwise creates it with its parameterless constructor.
		/// </summary>
		private CodeDomProvider GetProvider (string name)
		{
			Type t = TypeUtils.FindType (name);
			if (t != null && t.IsSubclassOf (typeof (CodeDomProvider)))
			{
				return (CodeDomProvider)Activator.CreateInstance (t);
			}
			return null;
		}
		/// <summary>
		/// Returns null for any ScriptLanguage value not handled here.
		/// </summary>
		private CodeDomProvider GetProvider ()
		{
			switch (this.document.ScriptLanguage)
			{
				case ScriptLanguage.CSharp :
					return new Microsoft.CSharp.CSharpCodeProvider ();
				case ScriptLanguage.VisualBasicNET :
					return new Microsoft.VisualBasic.VBCodeProvider ();
				case ScriptLanguage.Custom :
					return GetProvider (document.CustomLanguageProvider);
				default :
					return null;
			}
		}
		/// <summary>
		/// Creates a fresh provider on every call; null when no provider resolves.
		/// </summary>
		private ICodeCompiler GetCompiler ()
		{
			CodeDomProvider provider = GetProvider();

			if (provider == null)
			{
				return null;
			}
			return provider.CreateCompiler ();
		}
		private ICodeGenerator GetGenerator ()
		{
			CodeDomProvider provider = GetProvider ();
			if (provider == null)
			{
				return null;
			}
			return provider.CreateGenerator ();
		}
		/// <summary>
		/// Cuts the directory after the last slash or backslash, e.g. "C:\tmp\Label1$Text" gives
		/// "Label1.Text"; a path with neither separator is kept whole.
		/// </summary>
		private string GetErrorMessage (CompilerError error)
		{
			string path = error.FileName;
			int cut = Math.Max (path.LastIndexOf ("\\"), path.LastIndexOf ("/"));
			string fileName = path.Substring (cut + 1).Replace(nameSeparator, ".");
		return  "Script error in " + fileName + 
				" line:" + error.Line + " col:" + error.Column + " " + error.ErrorText;
		}
		public void CompileScript ()
		{
			ICodeCompiler script = GetCompiler ();
			if (script != null)
			{
				CompilerParameters parameters = new CompilerParameters ();
				parameters.GenerateInMemory = true;

				// References every loaded assembly that has a file location so scripts see the
				// host's types; assemblies whose Location is empty or throws are skipped.
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					try
					{
						if (a.Location.Length != 0)
						{
							parameters.ReferencedAssemblies.Add (a.Location);
						}
					}
					catch
					{
					}
				}
				CompilerResults results = script.CompileAssemblyFromDom (parameters, scriptDOM);

				// Errors also holds warnings; only real errors throw.
				if (results != null && results.Errors.HasErrors)
				{
					// Errors also hold warnings, so the check relies on HasErrors rather than on
					// the count.
					throw new ScriptException (results);
				}
				scriptAssembly = results.CompiledAssembly;
			}
			else
			{
				// Reached when GetProvider resolved no provider.
				throw new Exception ("Can not find ScriptLanguage compiler for " + document.CustomLanguageProvider);
			}
		}
		/// <summary>
		/// Writes the generated source in the document's language; writes nothing when no generator
		/// is found.
		/// </summary>
		public void WriteScript (TextWriter writer)
		{
			ICodeGenerator script = GetGenerator ();
			if (script != null)
			{
				CodeGeneratorOptions options = new CodeGeneratorOptions ();
				script.GenerateCodeFromCompileUnit (scriptDOM, writer, options);
			}
		}
		/// <summary>
		/// Each call builds a new Script instance bound to this generator's document; the
		/// constructor types must match the generated parameter list.
		/// </summary>
		public ReportScriptBase CreateScriptInstance (Components.ObjectPointerCollection dataObjects, RenderEngine engine)
		{
			Type scriptType = scriptAssembly.GetType (
				"JalveVex.Reporting.ReportScript.Script");
			ConstructorInfo construct = scriptType.GetConstructor 
				(
				 new Type[] { typeof (Document), typeof(Components.ObjectPointerCollection), typeof(RenderEngine) }
				);
			return (ReportScriptBase)construct.Invoke (new object[] { document, dataObjects, engine });
		}

		/// <summary>
		/// Builds this.band["field"] in the document's language, e.g. this.Detail["Price"] in C#;
		/// it does not depend on GenerateScript.
		/// </summary>
		public string GenerateAccessFieldExpression (string bandName, string fieldName)
		{
			ICodeGenerator script = GetGenerator ();
			if (script != null)
			{
				CodeGeneratorOptions options = new CodeGeneratorOptions ();
				CodeIndexerExpression ex = new CodeIndexerExpression (
					new CodeFieldReferenceExpression (new CodeThisReferenceExpression (), bandName),
					new CodePrimitiveExpression (fieldName));
				System.IO.StringWriter sw = new StringWriter ();
				script.GenerateCodeFromExpression (ex, sw, options);
				return sw.ToString ();
			}
			else
			{
				// Returns this text instead of throwing when no generator is found.
				return "script language not found";
			}
		}
    }
}
