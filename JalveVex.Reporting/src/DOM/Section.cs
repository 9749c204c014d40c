/*
 * Supplies the defaults that subclasses such as BandBase override: a caption of the bare type
 * name, an azure caption colour, a fixed sort priority and a condition check returning true.
 * Nested sections are left out of both the preparation and rendering loops.
 */
using System.Drawing;
using System.ComponentModel;
using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.DOM
{
    /// <summary>
    /// Report area that holds visual controls and supplies the caption, caption colour and sort
    /// priority used by bands.
    /// </summary>
    public class Section: ContainerControl
    {
        protected virtual string GetSectionCaption()
        {
            return GetType().Name;
        }

        protected virtual Color GetSectionCaptionColor()
        {
            return Color.Azure;
        }

        protected virtual void PrepareControls()
        {
            // Nested sections are skipped here and only plain controls are prepared.
            foreach (ReportControl control in Controls)
                if (!(control is Section))
                    control.Prepare();
                    
        }
        protected virtual void RenderControls()
        {
            // Rendering skips nested sections and invisible controls, while preparation also runs
            // for invisible ones.
            foreach (ReportControl control in Controls)
                if (!(control is Section) && control.Visible)
                    control.Render();
        }

        protected virtual void CalculateCaretPosition()
        {
            // Resets the shared engine caret to the origin.
            Engine.Caret = new Vector(0, 0);
        }

        protected virtual void UpdatePageArea()
        {
        }
        public override bool IsValidChild(ReportControl c)
        {
            // Narrows the container rule, which accepts any control, so only visual controls can
            // become children.
            return c is VisualControl;
        }
        protected virtual bool CheckConditions()
        {
            return true;
        }

        [Browsable(false)]
        public virtual int SortPriority
        {
            get
            {
                // Every section reports 500 unless a subclass overrides it.
                return 500;
            }
        }
    }
}
