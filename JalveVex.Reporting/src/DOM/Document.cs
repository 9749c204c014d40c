/*
 * Root of a report template: it holds the pages, the style sheet and the grid, unit and script
 * settings. RenderInstance builds a separate production Document through the RenderEngine in
 * Engine, which must be set first. It hands that document to the engine as productionDocument, and
 * each template page then adds its rendered pages to it. Binary serialization wraps the XML form
 * from XmlSerializationManager in one byte array under "Data". The deserialization constructor
 * reads that form back into a temporary Document and copies it in through Assign.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.IO;
using System.Windows.Forms.Design;
using System.Data;
using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using JalveVex.Basics.Serialization;
using JalveVex.Reporting.Rendering;  
using JalveVex.Reporting.DOM.Design;
using JalveVex.Basics.Drawing.Design;

namespace JalveVex.Reporting.DOM
{
	[Serializable]
		[TypeConverter(typeof(DocumentTypeConverter))]
	public class Document : ReportComponent,  ISerializable
	{
		#region Constructors
		public Document()
		{

			pages = new PageCollection(this);
		}

		/// <summary>
		/// Chains to this() so the page collection exists before Assign adds pages to it. A null
		/// "Data" entry leaves a default document.
		/// </summary>
		protected Document( SerializationInfo info,
			StreamingContext context ) : this()
		{
			byte[] docBytes = (byte[]) info.GetValue("Data", typeof(byte[]));
			if (docBytes!=null)
			{
				MemoryStream pipe = new MemoryStream(docBytes); 
				XmlSerializationManager xserializer = new XmlSerializationManager();
				Document d = (Document) xserializer.DeSerialize(pipe);
				Assign(d);
			}
		}

		/// <summary>
		/// The whole document travels as XML bytes in a single "Data" entry, which only the
		/// protected constructor reads back.
		/// </summary>
		public void GetObjectData( SerializationInfo info,
			StreamingContext context )
		{
			// serialize private data
			MemoryStream pipe = new MemoryStream();
			XmlSerializationManager xserializer = new XmlSerializationManager();
			xserializer.Serialize(this, pipe);
			info.AddValue("Data", pipe.ToArray(), typeof(byte[]));
		}

		/// <summary>
		/// The source must be a Document, or the cast throws. Pages are appended to the current
		/// collection, not copied, and Add re-parents each one to this document. StyleSheet is
		/// shared by reference.
		/// </summary>
		public virtual void Assign(object source)
		{
			Document doc = (Document)source;
			GridStep = doc.GridStep;
			MetricUnit = doc.MetricUnit;
			Name = doc.Name;
			SnapToGrid = doc.SnapToGrid;
			// CustomLanguageProvider goes before ScriptLanguage because its setter can force
			// ScriptLanguage.Custom. The next line then restores the source's own value.
			CustomLanguageProvider = doc.CustomLanguageProvider;
            ScriptLanguage = doc.ScriptLanguage;
			ShowGrid = doc.ShowGrid;
			DoublePass = doc.DoublePass;
			this.CommonScript = doc.CommonScript;
			this.GenerateScript = doc.GenerateScript;
			this.ImportsString = doc.ImportsString;
			this.isTemplate = doc.IsTemplate;
			this.metricUnit = doc.MetricUnit;
            foreach (Page p in doc.Pages)
            {
                Pages.Add(p);
            }
            StyleSheet = doc.StyleSheet;
            title = doc.Title;
            description = doc.Description;
		}
		#endregion

		#region Properties
		[Browsable(false),Stored(StoredModes.AlwaysStored)]
		public PageCollection Pages
		{
			get
			{
				return pages;
			}
		}

		[Stored(StoredModes.Stored),RefreshProperties(RefreshProperties.All)]
		public Unit MetricUnit
		{
			get
			{
				return metricUnit;
			}
			set
			{
				metricUnit = value;
			}
		}

		[Browsable(false),Stored(StoredModes.Stored)]
		public bool IsTemplate
		{
			get
			{
				return isTemplate;
			}
			set
			{
				isTemplate = value;
			}
		}

		[Stored(StoredModes.Stored),CategoryAttribute("Grid Settings"), DefaultValue(true)]
		public bool ShowGrid
		{
			get
			{
				return showGrid;
			}
			set
			{
				showGrid = value;
			}
		}


		[CategoryAttribute("Grid Settings"), DefaultValue(true), Stored(StoredModes.Stored)]
		public bool SnapToGrid
		{
			get
			{
				return snapToGrid;
			}
			set
			{
				snapToGrid = value;
			}
		}

		[TypeConverter(typeof(MeasuredFloatConverter)),  CategoryAttribute("Grid Settings"), DefaultValue(59.05512f), Stored(StoredModes.Stored)]
		public float GridStep
		{
			get
			{
				return gridStep;
			}
			set
			{
				gridStep = value;
			}
		}

		[DefaultValue(ScriptLanguage.VisualBasicNET), Stored(StoredModes.Stored),CategoryAttribute("Script")]
		public ScriptLanguage ScriptLanguage
		{
			get
			{
				return scriptLanguage;
			}
			set
			{
				scriptLanguage = value;
			}
		}

		[CategoryAttribute("Script"),Stored(StoredModes.Stored), DefaultValue("")]
		public string CustomLanguageProvider
		{
			get
			{
				return customLanguageProvider;
			}
			set
			{
                // Any value other than the empty string, null included, switches the language to
                // Custom. Clearing the provider does not switch it back.
                customLanguageProvider = value;
				if (value != string.Empty)
                    scriptLanguage = ScriptLanguage.Custom;

			}
		}

		[Editor(typeof(ScriptEditor), typeof(UITypeEditor)),CategoryAttribute("Script"), Stored(StoredModes.Stored), DefaultValue("")]
		public string CommonScript
		{
			get
			{
				return commonScript;
			}
			set
			{
				commonScript = value;
			}
		}


		[DefaultValue(false),CategoryAttribute(""), Stored(StoredModes.Stored)]
		public bool DoublePass
		{
			get
			{
				return doublePass;
			}
			set
			{
				doublePass = value;
			}
		}


		[Stored(StoredModes.Stored), DefaultValue(""),CategoryAttribute("Script")]
		[Editor(typeof(ScriptEditor), typeof(UITypeEditor))]
		public string GenerateScript
		{
			get
			{
				return generateScript;
			}
			set
			{
				generateScript = value;
			}
		}

		[Browsable(false), DefaultValue(""), Stored(StoredModes.Stored)]
		public string ImportsString
		{
			get
			{
				return importsString;
			}
			set
			{
				importsString = value;
			}
		}


		/// <summary>
		/// Not stored itself; it reads and writes ImportsString. The getter splits on both commas
		/// and semicolons, and an empty string yields one empty element. The setter always joins
		/// with commas, so "a;b" becomes "a,b".
		/// </summary>
		[CategoryAttribute("Script")]
		public string[] Imports
		{
			get
			{
				return importsString.Split(',', ';' );
			}
			set
			{
				importsString = string.Join(",", value);
			}
		}

        [Stored(StoredModes.AlwaysStored),CategoryAttribute("Render")]
        public StyleSheet StyleSheet
        {
            get
            {
                return styleSheet;
            }
            set
            {
                styleSheet = value;
            }
        }

		/// <summary>
		/// Not stored. It must be assigned before RenderInstance, which writes the production
		/// document into it.
		/// </summary>
		[Browsable(false)]
		public Rendering.RenderEngine Engine
		{
			get
			{
				return engine;
			}
			set
			{
				engine = value;
			}
		}

        [Stored(StoredModes.Stored), DefaultValue(""), Editor(typeof(TextEditor), typeof(UITypeEditor))]
        public  string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        [Stored(StoredModes.Stored), DefaultValue(""), Editor(typeof(TextEditor), typeof(UITypeEditor))]
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
            }
        }

		#endregion

		#region Methods
		/// <summary>
		/// Requires Engine to be set. Generate is raised first, then styles are cloned so changes
		/// made while rendering leave the template's styles untouched. Grid display is switched off
		/// for the output.
		/// </summary>
		public Document RenderInstance()
		{
			RaiseGenerate();
            // The production document is marked as a non-template, and it gets the template's
            // unit, name and texts.
            Document prodDocument = new Document();
            prodDocument.Name = Name;
            prodDocument.IsTemplate = false;
            prodDocument.MetricUnit = MetricUnit;
            prodDocument.Description = Description;
            prodDocument.Title = Title;
            prodDocument.SnapToGrid = false;
            prodDocument.ShowGrid = false;
            prodDocument.GridStep = GridStep;
            // Styles are cloned one by one into the new document's style sheet.
            foreach (Style style in styleSheet.Styles)
            {
                prodDocument.StyleSheet.Styles.Add((Style)style.Clone());
            }
			// Page.RenderInstance adds each production page to engine.productionDocument, so the
			// engine must point at the new document before any page renders.
			engine.productionDocument = prodDocument;
			foreach (Page p in Pages)
			{
				// Page.RenderInstance adds every production page it starts to crossPages. Clearing
				// the list here limits it to the pages produced from the current template page.
				engine.crossPages.Clear();
				p.Render();
			}
			return prodDocument;
		}

		#endregion

		#region [Event] Generate
		/// <summary>
		/// Backing delegate; the public event only forwards add and remove to it.
		/// </summary>
		event EventHandler generate;
		/// <summary>
		/// Event is raised when generate script for the document will be execute/
		/// Pattern follows :
		/// object sender, EventArgs e 
		/// </summary>
		public event EventHandler Generate
		{
			add
			{
				generate += value;
			}
			remove
			{
				generate -= value;
			}
		}
        
		/// <summary>
		/// A virtual raise method of Generate event
		/// You may raise event with calling RaiseGenerate
		/// and you may override when dealing this event in subclasses
		/// </summary>
		protected virtual void OnGenerate( EventArgs e )
		{
			// Invokes the delegates.
			if( generate != null )
				generate( this, e);
		}


		/// <summary>
		///  This method raises the Generate event.
		/// </summary>
		protected void RaiseGenerate()
		{
			OnGenerate( new EventArgs() );
		}


		#endregion

		#region GetScripts
		/// <summary>
		/// Adds a script entry only when GenerateScript is non-empty. The entry binds the script
		/// text to this document's Generate event with the EventHandler signature.
		/// </summary>
		public override void GetScripts(ScriptInfoCollection scripts)
		{
			base.GetScripts( scripts );
			if (generateScript!=string.Empty)
			{
				ScriptInfo info = new ScriptInfo();
				info.Control = this;
				info.EventArgType = typeof(EventArgs);
				info.EventDelegateType = typeof(EventHandler);
				info.EventName = "Generate";
				info.ScriptText = generateScript;
				scripts.Add(info);
			}
		}
		#endregion

		#region ControlByName
		/// <summary>
		/// Searches the pages in order and returns the first match, or null when no page has such a
		/// control.
		/// </summary>
		public ReportControl ControlByName(string controlName)
		{
			foreach(Page page in Pages)
			{
				ReportControl ctrl = page.ControlByName(controlName);
				if (ctrl!=null) return ctrl;
			}
			return null;
		}
		#endregion

		#region Fields
        private StyleSheet styleSheet = new StyleSheet();

        string description = string.Empty;

        string title = string.Empty;

		PageCollection pages;
		Unit metricUnit = Unit.Centimeter;
		/// <summary>
		/// Templates start as templates; RenderInstance output sets this to false.
		/// </summary>
		bool isTemplate = true;
		bool showGrid = true;
		bool snapToGrid = true;
		float gridStep = 59.05512f;
        ScriptLanguage scriptLanguage = ScriptLanguage.VisualBasicNET;
		string customLanguageProvider = string.Empty;
		string commonScript = string.Empty;
		bool doublePass = false;
		string generateScript = string.Empty;
		string importsString = string.Empty;
		RenderEngine engine;
		

		#endregion
	}
}
