/*
 * Lists the compiler errors held by the report designer and lets the user jump from an error to
 * its source. UpdateTool rebuilds the list from the designer's compiler results. Double-clicking
 * an entry opens a script editor on the binding expression or script property that the entry's
 * file name points to. The edit is stored as an undoable designer command, and the edited object
 * is selected before the designer view is refreshed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Reflection;

using JalveVex.Basics;
using JalveVex.Reporting;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.DOM.Design;
using JalveVex.Reporting.CommandModel;
using JalveVex.Reporting.Designer;
using JalveVex.Basics.Localization;

namespace JalveVex.Reporting.Designer
{
	[ToolboxItem(true),ToolboxBitmap(typeof(DesignerErrorList))]
	public class DesignerErrorList : DesignerToolControl
	{
		/// <summary>
		/// Holds the parsed location and message of one compiler error.
		/// </summary>
		private struct ErrorInfo
		{
			public string ObjectName;
			public string PropertyName;
			public string ErrorText;
			public int Line;
			public int Column;
		};

		private GroupBox errorListGroupBox;
		private ListBox errorListBox;
		private JalveVex.Basics.Localization.ControlLocalizer cl;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// ErrorInfo values are added in the same order as the list box rows, so a row's
		/// SelectedIndex picks its ErrorInfo.
		/// </summary>
		private ArrayList errors=new ArrayList();
		private CompilerResults compilerResults;

		public DesignerErrorList()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
		this.errorListGroupBox = new System.Windows.Forms.GroupBox();
		this.errorListBox = new System.Windows.Forms.ListBox();
		this.cl = new JalveVex.Basics.Localization.ControlLocalizer(this.components);
		this.errorListGroupBox.SuspendLayout();
		this.SuspendLayout();
		// 
		// errorListGroupBox
		// 
		this.errorListGroupBox.Controls.Add(this.errorListBox);
		this.errorListGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
		this.errorListGroupBox.Location = new System.Drawing.Point(0, 0);
		this.errorListGroupBox.Name = "errorListGroupBox";
		this.errorListGroupBox.Size = new System.Drawing.Size(296, 80);
		this.errorListGroupBox.TabIndex = 0;
		this.errorListGroupBox.TabStop = false;
		this.errorListGroupBox.Text = "Error List";
		// 
		// errorListBox
		// 
		this.errorListBox.Dock = System.Windows.Forms.DockStyle.Fill;
		this.errorListBox.IntegralHeight = false;
		this.errorListBox.Location = new System.Drawing.Point(3, 16);
		this.errorListBox.Name = "errorListBox";
		this.errorListBox.Size = new System.Drawing.Size(290, 61);
		this.errorListBox.TabIndex = 0;
		this.errorListBox.DoubleClick += new System.EventHandler(this.errorListBox_DoubleClick);
		// 
		// cl
		// 
		this.cl.Control = this;
		this.cl.Section = "DesignerErrorList";
		// 
		// DesignerErrorList
		// 
		this.Controls.Add(this.errorListGroupBox);
		this.Name = "DesignerErrorList";
		this.Size = new System.Drawing.Size(296, 80);
		this.errorListGroupBox.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion

		public override void UpdateTool(DesignerToolArgs e)
		{
			// An init request clears only the visible rows; the errors list is emptied on the next
			// UpdateErrorList.
			if(e.Init)
			{
				errorListBox.Items.Clear();
			}

			if(e.UpdateErrorList)
			{
				UpdateErrorList();
			}	
		}

		private void UpdateErrorList()
		{
		
			compilerResults=Designer.CompilerResults;

			// BeginUpdate and EndUpdate stop the list box from redrawing once per added row.
			errorListBox.BeginUpdate();
			errorListBox.Items.Clear();
			errors.Clear();
			if(Designer.CompilerResults!=null)
			{
				ErrorInfo ei;
			
				foreach(CompilerError  e in compilerResults.Errors)
				{
					// An entry whose file name has no dot, such as a general compiler error, is listed
					// with no object name.
					try
					{
						ei =new ErrorInfo();
						string s=e.FileName==null?string.Empty:e.FileName;
						int lastsl=Math.Max(s.LastIndexOf("\\"), s.LastIndexOf("/"));
						// The file name after the last backslash (or slash) has "$" turned into "."; the part
						// before the first dot is the object name and the rest is the property
						// name, so "C:\t\Text1$Value" gives "Text1" and "Value".
						string fn=s.Substring(lastsl+1).Replace("$",".");
						ei.ObjectName=fn.Substring(0,Math.Max(fn.IndexOf("."),0));
						ei.PropertyName=fn.Substring(fn.IndexOf(".")+1);
					
						ei.Line=e.Line;
						ei.Column=e.Column;
						ei.ErrorText = e.ErrorText;

						errors.Add(ei);

						errorListBox.Items.Add(
							string.Format(
								cl.GetString("ErrorPattern","{0} line: {1} column: {2} {3}"),
								fn,e.Line,e.Column,e.ErrorText));
					}
					catch
					{
					}	
				}
			}
			errorListBox.EndUpdate();
		}

		private void errorListBox_DoubleClick(object sender, System.EventArgs e)
		{
			if(errorListBox.SelectedIndex!=-1)
			{
				ReportDesigner d = Designer;
				
				// The object name selects the control; when no control has that name, the property
				// lookup further down falls back to the document itself.
				ErrorInfo ei=(ErrorInfo)errors[errorListBox.SelectedIndex];
				JalveVex.Reporting.DOM.ReportControl control=d.Document.ControlByName(ei.ObjectName);
                bool updateSelection=false;
				if(control!=null)
				{
					PropertyInfo pi=control.GetType().GetProperty(ei.PropertyName,BindingFlags.Public|BindingFlags.Instance);
					ReportDataBinding rdb=control.DataBindings.FindBinding(ei.PropertyName);
					// The first case needs both a public property with that name and a data
					// binding for it on the control; then the binding's expression is edited.
					if(pi!=null && rdb!=null)
					{
						using(ScriptEditorForm frm=new ScriptEditorForm(d))
						{
							string oldText=rdb.Expression;
							
							frm.Title = control.Name + "." + pi.Name;
							frm.textBox.Text = rdb.Expression;
							// The caret is put at the compiler's column, used as an offset into
							// the text, with nothing selected.
							frm.textBox.SelectionStart = ei.Column;
							frm.textBox.SelectionLength = 0;
							if(frm.ShowDialog(ParentForm)==DialogResult.OK)
							{
								// A change is detected against the trimmed text, but the untrimmed
								// text is what gets stored.
								if(oldText!=frm.textBox.Text.Trim())
								{
									if(frm.textBox.Text.Trim()==string.Empty)
									{
										// The binding's index is read before removal so the delete
										// command knows where the binding sat.
										int index =control.DataBindings.IndexOf(rdb);
										control.DataBindings.Remove(rdb);
										d.AddCommand(new DeleteCommand(rdb,control.DataBindings,index));
									}
									else
									{
										rdb.Expression=frm.textBox.Text;
										d.AddCommand(new ChangePropertyCommand(
											rdb,"Expression",frm.textBox.Text,oldText));
									}
								}
							}

							updateSelection=true;					
							d.Selection.SelectedObject=control;
						}
					}
				}
   
				// The second case looks for a property named after the error's property plus
				// "Script"; for example, "Value" looks up "ValueScript" on the control or the
				// document.
				if(!updateSelection)
				{
					object obj = control==null?(object)d.Document:control;
					PropertyInfo pi=obj.GetType().GetProperty(ei.PropertyName+"Script",BindingFlags.Public|BindingFlags.Instance);
					if(pi!=null)
					{
						using(ScriptEditorForm frm=new ScriptEditorForm(d))
						{
							string oldText=(string)pi.GetValue(obj,new object[0]);
							
							frm.Title = ((ReportComponent)obj).Name + "." + pi.Name;
							frm.textBox.Text = oldText;
							frm.textBox.SelectionStart = ei.Column;
							frm.textBox.SelectionLength = 0;
							if(frm.ShowDialog(ParentForm)==DialogResult.OK)
							{
								if(oldText!=frm.textBox.Text)
								{
									pi.SetValue(obj,frm.textBox.Text,new object[0]);
									d.AddCommand(new ChangePropertyCommand(
										obj,pi.Name,frm.textBox.Text,oldText));
								}
							}

							updateSelection=true;					
							d.Selection.SelectedObject=obj;
						}
					}
					else
					{
						// The third case is an AdvancedText whose error property name starts with
						// "Expression", such as "Expression2"; its Text property is edited
						// instead.
						if(control is AdvancedText && ei.PropertyName.IndexOf("Expression")==0)
						{
							pi=control.GetType().GetProperty("Text",BindingFlags.Public|BindingFlags.Instance);
							using(ScriptEditorForm frm=new ScriptEditorForm(d))
							{
								string oldText=(string)pi.GetValue(control,new object[0]);
							
								frm.Title = control.Name + "." + pi.Name;
								frm.textBox.Text = oldText;
								frm.textBox.SelectionStart = ei.Column;
								frm.textBox.SelectionLength = 0;
								if(frm.ShowDialog(ParentForm)==DialogResult.OK)
								{
								   if(oldText!=frm.textBox.Text)
									{
										pi.SetValue(control,frm.textBox.Text,new object[0]);
										d.AddCommand(new ChangePropertyCommand(
											control,pi.Name,frm.textBox.Text,oldText));
									}
								}

								updateSelection=true;					
								d.Selection.SelectedObject=control;
							}
						}
					}
				}

				// The view is only told about a selection change when one of the editors was
				// opened.
				if(updateSelection)
				{
					DesignerToolArgs e1 =new DesignerToolArgs();
					e1.SelectionChange=true;
					d.UpdateView(e1);
				}
			}
		}

		/// <summary>
		/// The default matches the initial group box text set in InitializeComponent.
		/// </summary>
		[DefaultValue("Error List")]
		public string Caption
		{
			get
			{
				return errorListGroupBox.Text;
			}
			set
			{
				errorListGroupBox.Text= value;
			}
		}


	}
}
