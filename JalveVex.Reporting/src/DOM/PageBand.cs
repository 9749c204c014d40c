/*
 * Base for bands tied to the page rather than to data rows. Mode selects all, even or odd pages by
 * Engine.PageNumber. RenderInstance runs a fixed sequence in which subclasses place the caret and
 * adjust the remaining page area. PageOverlay draws from the top of the area without reserving any
 * space.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using JalveVex.Basics.Serialization;

namespace JalveVex.Reporting.DOM
{
	public class PageBand : BandBase
	{
		PageBandMode mode = PageBandMode.AllPages;

		[Stored(StoredModes.Stored),DefaultValue(PageBandMode.AllPages), CategoryAttribute("Render")]
		public PageBandMode Mode
		{
			get
			{
				return mode;
			}
			set
			{
				mode = value;
			}		
		}

		protected override Color GetSectionCaptionColor()
		{
			return Color.PeachPuff;
		}

		public override void Render()
		{
			RenderInstance();
		}

		private void RenderInstance()
		{
			// Generate runs even when the band ends up hidden, so a handler can set Visible. The
			// later steps must stay in this order: sizing needs prepared controls, the caret
			// position uses RenderHeight, and the area shrinks only after rendering.
			if ( ! CheckConditions() ) return;
            RaiseGenerate();
            if ( Visible ) 
            {
                PrepareControls();
                CalculateRenderHeight();
                GrowControls();
                CalculateCaretPosition();
                RenderControls();
                UpdatePageArea();
            }
		}

        protected override bool CheckConditions()
        {
            // For example, page 3 passes OddPages and fails EvenPages, while AllPages and any
            // other mode pass.
            switch (mode)
            {
                case PageBandMode.AllPages:
                    return true;
                case PageBandMode.EvenPages:
                    return Engine.PageNumber % 2 == 0;
                case PageBandMode.OddPages:
                    return !(Engine.PageNumber % 2 == 0);
            }
            return true;
        }
        
        public override bool IsValidParent(ReportControl c)
        {
            return c is Page;
        }
    }

    [ToolboxBitmap(typeof(PageOverlay))]
    public class PageOverlay : PageBand
    {

        protected override Color GetSectionCaptionColor()
        {
            return Color.Lavender;
        }
        protected override void CalculateCaretPosition()
        {
            Engine.Caret = new Vector(0, Engine.PageRenderArea.Y);
        }

        /// <summary>
        /// The area stays unchanged, so later content can render over the overlay.
        /// </summary>
        protected override void UpdatePageArea()
        {
            //nothing to do
        }
    }
}
