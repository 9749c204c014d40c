/*
 * Template page that sets the paper size, orientation and margins, and drives rendering of one
 * page's content. Render records itself as Engine.TemplatePage, and RenderInstance starts a
 * production page. RenderInstance resets the engine's per-page state (caret, used size, render
 * area), renders non-section controls, and then renders page bands, which narrow PageRenderArea.
 * After that, either the regular bands render in sorted order, or ManualBuild handlers take over
 * when any are attached.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using JalveVex.Basics.Serialization;
using JalveVex.Reporting.Rendering;

namespace JalveVex.Reporting.DOM
{
	/// <summary>
	/// Configuration of all pages under Report
	/// Include general paper, margins, and renders all Bands
	/// </summary>
	public class Page : ContainerControl
	{
		#region [Forced]Paper size
		/// <summary>
		/// Sizes of the standard paper kinds, in internal units, indexed by PaperKind
		/// </summary>
		static Vector[] pageSizes;
		/// <summary>
		/// Static constructor for creating pageSizes
		/// </summary>
		static Page()
		{
			// PageSize indexes this table with (int)PaperKind, so only kinds 0 to 9 have an entry
			// here.
			pageSizes = new Vector[]
				{
					new Vector(420, 594).ConvertUnits(Unit.Millimeter,Unit.InternalUnit), //0
					new Vector(297, 420).ConvertUnits(Unit.Millimeter,Unit.InternalUnit), //1
					new Vector(210, 297).ConvertUnits(Unit.Millimeter,Unit.InternalUnit), //2
					new Vector(148, 210).ConvertUnits(Unit.Millimeter,Unit.InternalUnit), //3
					new Vector(105, 148).ConvertUnits(Unit.Millimeter,Unit.InternalUnit), //4
					// B - JIS
					new Vector(250, 353).ConvertUnits(Unit.Millimeter,Unit.InternalUnit), //5
					new Vector(176, 250).ConvertUnits(Unit.Millimeter,Unit.InternalUnit), //6
					//Letters
					new Vector(215.9f, 355.6f).ConvertUnits(Unit.Millimeter,Unit.InternalUnit), //7 Legal
					new Vector(215.9f, 279.4f).ConvertUnits(Unit.Millimeter,Unit.InternalUnit), //8 Letter
					new Vector(215.9f, 330.2f).ConvertUnits(Unit.Millimeter,Unit.InternalUnit), }; //9 Letter variant
		}
		#endregion

		#region Local Fields

        [DefaultValue(PageOrientation.Portrait), Stored(StoredModes.Stored), CategoryAttribute("Page Settings")]
		public PageOrientation Orientation
		{
			get
			{
				return orientation;
			}
			set
			{
				orientation = value;
			}
		}

        [DefaultValue(PaperKind.A4), Stored(StoredModes.Stored), CategoryAttribute("Page Settings")]
        public PaperKind PaperKind
        {
            get
            {
                return paperKind;
            }
            set
            {
                paperKind = value;
            }
        }
		/// <summary>
		/// Margins of the page 
		/// </summary>
		[Stored(StoredModes.AlwaysStored),  CategoryAttribute("Page Settings")]
		public Margins Margins
		{
			get
			{
				// A null field is replaced with zero margins on first read.
				if ( margins == null )
                    margins = new Margins(0, 0, 0, 0);
				return margins;
			}
			set{margins = value;}
		}
		#endregion

		#region Fields
		PageOrientation orientation = PageOrientation.Portrait;
        PaperKind paperKind = PaperKind.A4;
		Margins margins = new Margins(118.11024f, 141.73228f, 177.16536f, 118.11024f);

		/// <summary>
		/// Custom takes customSize and every other kind comes from the table. Landscape swaps the
		/// axes, so a (2, 3) size becomes (3, 2).
		/// </summary>
		private Vector PageSize
		{
			get
			{
				Vector result = new Vector(1, 1);
				if (paperKind==PaperKind.Custom)
				{
					result = customSize;
				}
				else
				{
					result = pageSizes[(int)paperKind];
				}
				if (orientation==PageOrientation.Portrait){
					return  result;
				} 
				return new Vector(result.Y, result.X);
			}
		}

		/// <summary>
		/// Always anchored at the origin with the paper size; assignments are ignored.
		/// </summary>
		public override VectorRect Bounds
		{
			get
			{
				return new VectorRect(new PointF(0,0),PageSize);
			}
			set
			{
			}
		}

		/// <summary>
		/// Area the designer shows: the page, grown to hold controls that reach past it.
		/// </summary>
		[Browsable(false)]
		public Vector TemplateSize
		{
			// Grows the page rectangle by each control's bounds. For example, a 100x100 page with
			// a control at Y 90, 50 high, gives 100x140.
			get
			{
				VectorRect r = Bounds;
				foreach (ReportControl c in Controls)
					r |= c.Bounds;
				return r.Size;
			}
		}

		#endregion
		#region Custom Page Size
		private Vector customSize = new Vector();

		[Stored(StoredModes.Stored), CategoryAttribute("Page Settings")]
		public Vector CustomSize
		{
			get
			{
				return customSize;
			}
			set
			{
				customSize = value;
			}
		}

		/// <summary>
		/// CustomSize is serialized only when it is non-empty.
		/// </summary>
		public bool ShouldSerializeCustomSize()
		{
			return ! customSize.IsEmpty;
		}

		string manualBuildScript = string.Empty;

		#endregion

		#region Manual Build

		[Stored(StoredModes.Stored), DefaultValue(""),CategoryAttribute("Script")]
		[System.ComponentModel.Editor(typeof(Design.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string ManualBuildScript
		{
			get
			{
				return manualBuildScript;
			}
			set
			{
				manualBuildScript = value;
			}
		}
		#region [Event] ManualBuild
		/// <summary>
		/// event definition
		/// Arguments: object sender, EventArgs e
		/// </summary>
		public event EventHandler ManualBuild;

		/// <summary>
		/// A virtual raise method of ManualBuild event
		/// You may raise event with calling RaiseManualBuild
		/// and you may override when dealing this event in subclasses
		/// </summary>
		protected virtual void OnManualBuild( EventArgs e )
		{
			// Invokes the delegates.
			if( ManualBuild != null )
				ManualBuild(this, e);
		}

		/// <summary>
		///  This method raises the ManualBuild event.
		/// </summary>
		protected void RaiseManualBuild()
		{
			OnManualBuild( EventArgs.Empty );
		}
		#endregion
		#region GetScripts
		public override void GetScripts(ScriptInfoCollection scripts)
		{
			base.GetScripts( scripts );
			// Same pattern as Document.GetScripts: a script entry is added only when text exists,
			// and it is bound to the ManualBuild event.
			if (manualBuildScript!=string.Empty)
			{
				ScriptInfo info = new ScriptInfo();
				info.Control = this;
				info.EventArgType = typeof(EventArgs);
				info.EventDelegateType = typeof(EventHandler);
				info.EventName = "ManualBuild";
				info.ScriptText = manualBuildScript;
				scripts.Add(info);
			}
		}

		#endregion

		#endregion
		#region GetInternalRectangle
		/// <summary>
		/// Gets rectange of this page without margins
		/// </summary>
		/// <returns></returns>
		public VectorRect GetInternalRectangle()
		{
			// For example, a 1000x1500 page with Left 100, Top 150, Right 120 and Bottom 110 gives
			// the rectangle (100, 150, 780, 1240).
			Vector rSize = this.PageSize;
			return new VectorRect(
				this.margins.Left,
				this.margins.Top,
				rSize.X
					- this.margins.Right
					- this.margins.Left,
				rSize.Y
					- this.margins.Bottom
					- this.margins.Top
				);
		}
		#endregion
	
		#region Populating Properties

        protected override void PopulateProperties(ReportControl production)
        {
            base.PopulateProperties(production);
            // The production control must be a Page, or the cast yields null and the next line
            // throws. Margins are handled separately by RenderInstance.
            Page p = production as Page;
            p.Orientation = this.Orientation;
			p.PaperKind = this.PaperKind;
            p.CustomSize = this.CustomSize;
		}

		#endregion

		#region Render, RenderInstance
		public override void Render()
		{
			// Set before RenderInstance so that everything rendered for this page can reach its
			// template through the engine.
			Engine.TemplatePage = this;
			RenderInstance();

			// Attached ManualBuild handlers fully replace the automatic band pass.
			if (ManualBuild==null)
			{
				IRegularBand[] bandsToRender = GetSortedBands();
				foreach (IRegularBand band in bandsToRender)
				{
					band.Render();
				}
			}
			else 
			{
				this.RaiseManualBuild();
			}
		}

		public Page RenderInstance()
		{
			Engine.CheckCancel();
			Page prodPage = new Page();
			// Advanced before any page band renders, so PageBand.CheckConditions tests this page's
			// number.
			Engine.PageNumber++;
			
			Engine.productionDocument.Pages.Add(prodPage);
			Engine.ProductionPage = prodPage;
			Engine.crossPages.Add(prodPage);

            // Generate runs before PopulateProperties, so handler changes to orientation, paper
            // kind or size reach the production page.
            RaiseGenerate();
            PopulateProperties(prodPage);
            // Cloned so that the production page's margins are a separate object from the
            // template's.
            prodPage.Margins = (Margins)Margins.Clone();
            Engine.UsedHeight = 0;
            Engine.UsedWidth = 0;
            // Each page starts with the margin-free rectangle as its render area, nothing used,
            // and the caret at the origin.
            Engine.PageRenderArea = GetInternalRectangle();
            Engine.IsClearPage = true;
            Engine.Caret = new Vector(0, 0);
            // First pass: every control that is not a Section is prepared and rendered.
            foreach(ReportControl r in this.Controls)
            {
                if (r is Section)continue;
                r.Prepare();
                r.Render();
            }
            // Second pass in Controls order. Each page band's UpdatePageArea narrows
            // PageRenderArea before Render moves on to the regular bands.
            foreach (ReportControl r in this.Controls)
            {
                if (r is PageBand)
                {
                    r.Render();
                }
            }
			return prodPage;
		}

		/// <summary>
		/// Exchange sort into ascending SortPriority, with ties put in order by Location.Y, top
		/// first. For example, two headers at Y 50 and Y 10 come out as Y 10, then Y 50.
		/// </summary>
		protected IRegularBand[] GetSortedBands()
		{
			ArrayList al = new ArrayList();
			foreach( ReportControl c in Controls )
			{
				if ( c is IRegularBand ) al.Add(c);
			}
			IRegularBand[] bands = (IRegularBand[]) al.ToArray(typeof(IRegularBand));
			for(int p = 0; p < bands.Length; p++)
			{
				for(int n = p+1; n < bands.Length; n++)
				{
					if(
						( bands[p].SortPriority > bands[n].SortPriority )
						||
						( bands[p].SortPriority == bands[n].SortPriority &&
						((ReportControl)bands[p]).Location.Y > ((ReportControl)bands[n]).Location.Y )
						)
					{
						IRegularBand temp = bands[p];
						bands[p] = bands[n];
						bands[n] = temp;
					}
				}
			}
			return bands;
		}
		#endregion

		#region OnPaint
		/// <summary>
		/// The mark every page of the trial edition carries.
		/// </summary>
		public const string TrialMark = "Report Sharp-Shooter - Unregistered";

		protected override void OnPaint( PaintArguments args )
		{
			base.OnPaint (args);
			Graphics g = args.Graphics;
			// Draws the TrialMark text in red at (100, 100) on top of the base painting when the
			// registered version is Trial.
			if (Register.Version == ProductVersion.Trial)
			{
				GraphicsUtils.DrawString(g, TrialMark, new Font("Arial", 12), Brushes.Red, new PointF(100, 100), StringFormat.GenericDefault);
			}
		}
		#endregion

        #region ControlAt

        public override ReportControl ControlAt(PointF point)
		{
			// Converts the point into page coordinates. Children are searched from last to first,
			// so the last-added control wins an overlap. The page itself is returned when no child
			// is hit.
			PointF p = new PointF(point.X - Location.X, point.Y - Location.Y);
			for (int i = Controls.Count - 1; i >= 0; i--)
			{
				ReportControl c = Controls[i];
				ReportControl found = c.ControlAt(p);
				if (found != null) 
					return found;
			}
			return this;
		}
        #endregion

    }
}
