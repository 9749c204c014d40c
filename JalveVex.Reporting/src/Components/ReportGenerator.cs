/*
 * Renders a report template against its data sources with a RenderEngine, acting itself as the
 * engine's render site. Prepare creates a progress form, records the calling thread and its
 * synchronization context, and starts the engine. Engine callbacks arriving on other threads are
 * posted back to that thread, and they are forwarded to an external site when one was passed in.
 * DocumentComplited stores the engine's production document, clears the engine and raises
 * completion. RenderDocument returns the rendered document directly, with no progress form and no
 * posting. Templates can be loaded from XML or edited in the designer dialog.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Rendering;
using JalveVex.Reporting.Components.Internal;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using JalveVex.Reporting.Design;
using System.CodeDom;

using JalveVex.Basics.Serialization;
using System.IO;
using System.Threading;

using System.Windows.Forms.Design; 
using System.Drawing.Design;
using JalveVex.Reporting.Components.Design;

#endregion

namespace JalveVex.Reporting.Components
{
	[ToolboxBitmap(typeof(ReportGenerator))]
	[Designer (typeof(ReportGeneratorDesigner))]
	public class ReportGenerator: ReportBase, IRenderSite
	{
		/// <summary>
		/// Non-null while a render is in progress; Prepare and RenderDocument refuse to start while
		/// it is set, and DocumentComplited clears it.
		/// </summary>
		private RenderEngine engine= null;
		private System.ComponentModel.Container components = null;
		
		private DOM.Document template = new DOM.Document();
		private bool modalProgressForm = false;
		private IRenderSite externalRenderSite = null;
		/// <summary>
		/// Captured by Prepare and used by PostToRenderThread to send callbacks back to the thread
		/// that started the render.
		/// </summary>
		private SynchronizationContext renderContext = null;
		private Thread renderThread = null;

		public ReportGenerator(IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		public ReportGenerator()
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			InitializeComponent();
		}
		
		#region Component Designer generated code
		/// 
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// 
		private void InitializeComponent()
		{
			// 
			// ReportGenerator
			// 
			components = new System.ComponentModel.Container();
		}
		#endregion

		[Browsable(false)]
		public DOM.Document Template
		{
			get
			{
				return template;
			}
			set
			{
				template = value;
			}
		}

		[Browsable(false)]
		public override bool IsPrepared
		{
			get 
			{
				// Prepared means that a produced Document exists; both render entry points reset
				// it to null first, so it stays false until a render completes.
				return ((Document == null) ?  false : true);
			}
		}

		[DefaultValue (false)]
		public bool ModalProgressForm 
		{
			get 
			{
				return modalProgressForm;
			}
			set
			{
				modalProgressForm = value;
			}
		}

		public override void Prepare (Rendering.IRenderSite renderSite)
		{
			Document = null;

			if (engine != null)
			{
				throw (new Exception("Render already started"));
			}

			externalRenderSite = renderSite;
			engine = new RenderEngine(this);

			engine.Objects =  DataSources;
			
			try 
			{
				CreateProgressForm();
				renderThread = Thread.CurrentThread;
				// When the caller has no current context, a Windows Forms context is created, so
				// posted callbacks still have a target.
				renderContext = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
				engine.StartRender(template);
			}
			catch
			{
				// Dropping the form makes the progress and error handlers, which all check it for
				// null, skip it.
				progressForm = null;
				throw;
			}
		}

		public override DOM.Document RenderDocument(Rendering.IRenderSite renderSite)
		{
			Document = null;

			if (engine != null)
			{
				throw (new Exception("Render already started"));
			}

			externalRenderSite = renderSite;
			// With no context, PostToRenderThread returns false, so every site callback runs
			// directly on whichever thread the engine calls from.
			renderContext = null;
			engine = new RenderEngine(this);

			engine.Objects =  DataSources;
			  
			return engine.RenderDocument (template);
		}

		public override void Prepare()
		{
			this.Prepare (null);
		}
	
		public void LoadTemplate (Stream stream)
		{
			Template = (DOM.Document)new XmlSerializationManager().DeSerialize (stream);
		}

		
		public void LoadTemplate (string filename)
		{
			Template = (DOM.Document)new XmlSerializationManager().DeSerialize (filename);
		}

		/// <summary>
		/// Wired to the progress form's cancel button by CreateProgressForm; passes the request on
		/// to the running engine.
		/// </summary>
		void CancelPrepare (Object sender, EventArgs e)
		{
			engine.CancelRender();
		}

		// Data sources
		[Category("Data"),Editor(typeof(ObjectPointerCollectionEditor),typeof(UITypeEditor)) ]
		public ObjectPointerCollection DataSources
		{ 
			get 
			{
				return dataSources;
			}
			set
			{
				dataSources = value;
			}
		}

		ObjectPointerCollection dataSources = new ObjectPointerCollection();

		RenderProgressForm progressForm = null;

		public void DesignTemplate ()
		{
			DesignTemplate (string.Empty);
		}

		public void DesignTemplate (string fileName)
		{

			// The trial edition shows the about dialog and then continues; the Lite edition shows
			// an error and returns without opening the designer; other editions go straight on.
			switch (Register.Version)
			{
				case ProductVersion.Trial: 
				using (AboutForm af = new AboutForm (  ))
				{
					af.ShowDialog();
				}
				break;
	
				case ProductVersion.Lite : 
					MessageBox.Show("Cant run End-User Designer in Lite Edition.","Report Sharp-Shooter",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;	
			}

			using (DesignerForm df = new DesignerForm())
			{
				df.DataObjects = DataSources;
				df.AttachDocument (template,fileName,0);

				df.ShowDialog();
				
				// The designer's document replaces the template whatever result the dialog closed
				// with.
				template =df.Document;
			}
		}

		private void CreateProgressForm () 
		{
			// Each render gets a new form, whose cancel button is wired to CancelPrepare.
			progressForm = new RenderProgressForm ();
			progressForm.cancelButton.Click += new EventHandler(this.CancelPrepare);
		}

		/// <summary>
		/// While Prepare runs a render, the engine calls the site from its worker thread. Such a
		/// call is posted, in order, to the thread that called Prepare, which owns the progress
		/// form and the RenderComplited listeners, and true is returned.
		/// </summary>
		bool PostToRenderThread(SendOrPostCallback call)
		{
			// Returning false lets the caller run the work inline; this happens when no context
			// was captured or the call already comes from the captured thread, and it also keeps a
			// reposted call from posting itself again.
			if (renderContext == null || Thread.CurrentThread == renderThread)
			{
				return false;
			}
			renderContext.Post(call, null);
			return true;
		}

		void IRenderSite.ProgressStart()
		{
			if (externalRenderSite == null)
			{
				DoProgressStart();
			}
			else
			{
				externalRenderSite.ProgressStart();
			}
		}

		void DoProgressStart()
		{
			if ((progressForm != null)
				&& (!progressForm.Visible))
			{
				// ShowDialog blocks this call until the form closes; posted callbacks still run
				// through its message loop, and DoProgressEnd is the one that closes it.
				if (ModalProgressForm)
				{
					progressForm.ShowDialog();
				}
				else 
				{
					progressForm.Show();
				}
			}
		}
		
		void IRenderSite.ProgressEnd()
		{
			// Reposts itself to the Prepare thread when needed, then either closes its own
			// progress form or forwards to the external site.
			if (PostToRenderThread(delegate { ((IRenderSite)this).ProgressEnd(); }))
			{
				return;
			}
			if (externalRenderSite == null)
			{
				DoProgressEnd();
			}
			else
			{
				externalRenderSite.ProgressEnd();
			}
		} 

		void DoProgressEnd()
		{
			if (progressForm != null)
			{
				progressForm.Close();
				// Clearing the field makes later progress and error callbacks do nothing for this
				// render.
				progressForm = null;
			}
		}


		void IRenderSite.ShowProgress(string state, string subState)
		{
			if (PostToRenderThread(delegate { ((IRenderSite)this).ShowProgress(state, subState); }))
			{
				return;
			}
			if (externalRenderSite == null)
			{
				DoShowProgress(state,subState);
			}
			else
			{
				externalRenderSite.ShowProgress(state,subState);
			}
		}

		void DoShowProgress(string state, string subState)
		{
			if (progressForm != null)
			{
				progressForm.progressLabel.Text = state;
				progressForm.subProgressLabel.Text = subState;
				// Update repaints the labels at once rather than waiting for the next paint
				// message.
				progressForm.progressLabel.Update();
				progressForm.subProgressLabel.Update();
			}
		}

		void IRenderSite.ShowError(Exception e)
		{
			if (PostToRenderThread(delegate { ((IRenderSite)this).ShowError(e); }))
			{
				return;
			}
			if (externalRenderSite == null)
			{
				
				// Errors are shown only while a progress form exists, that is, during a Prepare
				// run. Script exceptions list each compiler error; other exceptions show their
				// message in a box.
				if (progressForm != null )
				{
					if (e is ScriptException)
					{
						using (ScriptErrorsList el = new ScriptErrorsList ())
						{
							el.errorListBox.BeginUpdate();
							el.errorListBox.Items.Clear();

							foreach (CompilerError ce in (e as ScriptException).CompilerResults.Errors)
							{
								string filename = ce.FileName;
								// Keeps the text after the last backslash (or slash) and turns "$" into ".".
								// For example, "C:\tmp\Report$cs" becomes "Report.cs".
								int pos = Math.Max(filename.LastIndexOf("\\"), filename.LastIndexOf("/"));
								string file =  filename.Substring(pos + 1).Replace("$",".");
								// Each entry reads, for example, "Report.cs  line: 12 column: 5 "
								// followed by the error text.
								el.errorListBox.Items.Add (file + 
									                        "  line: " + ce.Line.ToString () + 
									                        " column: " + ce.Column.ToString() + " "  +
									                          ce.ErrorText);
							}
							el.errorListBox.EndUpdate();
							el.ShowDialog();
						}
					}

					else
					{
						MessageBox.Show(e.Message,"Report Sharp-Shooter",
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			else
			{
				externalRenderSite.ShowError(e);
			}
		}

		void IRenderSite.DocumentCreated(DOM.Document document)
		{
			if (externalRenderSite != null)
			{
				externalRenderSite.DocumentCreated(document);
			}
		}

		event EventHandler cancelRender;
		/// <summary>
		/// Handlers are kept locally and, when an external site was given, are also subscribed to
		/// that site's CancelRender.
		/// </summary>
		event EventHandler  IRenderSite.CancelRender
		{
			add
			{
				cancelRender += value;
				if (externalRenderSite != null)
				{
					externalRenderSite.CancelRender += value;
				}
			}
			remove
			{
				cancelRender -= value;
				if (externalRenderSite != null)
				{
					externalRenderSite.CancelRender -= value;
				}
			}
		}

		void IRenderSite.DocumentComplited(DOM.Document document)
		{
			if (PostToRenderThread(delegate { ((IRenderSite)this).DocumentComplited(document); }))
			{
				return;
			}
			// Takes the engine's production document rather than the argument. It then clears the
			// engine so that another render may start, and only after that raises completion, so
			// listeners see IsPrepared as true.
			this.Document = engine.ProductionDocument;
			engine = null;
			OnRenderComplited();

			if (externalRenderSite != null)
			{
				externalRenderSite.DocumentComplited(document);
			}
		}
	}
}
