/*
 * Draws a band section as a frame with an optional caption strip above its top edge, and sizes its
 * output height from its children. The caption lies at negative Y, outside the band's own bounds,
 * so ControlAt widens the hit area upward by the caption height to match. CalculateRenderHeight
 * takes the lowest child bottom and lets the design height grow or shrink toward it, depending on
 * CanGrow and CanShrink. GrowControls then hands that RenderHeight to non-Section children, so it
 * must run after CalculateRenderHeight.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.DOM
{
    public class BandBase: Section
    {
        #region fields
        bool canGrow = false;
        bool canShrink = false;
        bool showCaption = true;
        /// <summary>
        /// Measured in the same units as Size; the caption is drawn from -captionHeight to 0, so it
        /// takes space above the band rather than inside it.
        /// </summary>
        private const float captionHeight = 45;
        #endregion //fields
        #region constructor
        public BandBase()
        {
        }
        #endregion //constructor


        protected override void OnPaint(PaintArguments args)
        {
            Graphics g = args.Graphics;
            // One pen draws both the caption frame and the band frame, so they share colour and
            // width.
            using (Pen framePen = new Pen(Color.Gray, 4.16666666666667F))
            {
                if (ShowCaption)
                {
                    // The fill goes first, then the frame, then the text, so the caption text
                    // stays visible on top.
                    using (SolidBrush brush = new SolidBrush(GetSectionCaptionColor()))
                        g.FillRectangle(brush, 0, -captionHeight, Size.X, captionHeight);
                    g.DrawRectangle(framePen, 0, -captionHeight, Size.X, captionHeight);
                    using (Font font = new Font("Arial", 8))
                        GraphicsUtils.DrawString(g, GetSectionCaption(), font, Brushes.Black, new PointF(0.4F, -captionHeight + 0.02F), StringFormat.GenericDefault);
                }
                // The band frame is drawn whether or not the caption is shown, and base painting
                // runs afterwards so anything it draws lands over the frames.
                g.DrawRectangle(framePen, 0, 0, Size.X, Size.Y);
            }
            base.OnPaint(args);
        }

        /// <summary>
        /// A band named Top whose type is BandBase gives "Top:BandBase"; with an empty name only
        /// the type name is shown.
        /// </summary>
        protected override string GetSectionCaption()
        {
            string nm = Name;
            if (nm == string.Empty)
                return GetType().Name;
            else
                return nm + ":" + GetType().Name;
        }

        public override ReportControl ControlAt(PointF point)
        {
            //cation includes
            VectorRect actualBounds = Bounds;
            // Y moves up and Height grows by the same amount, so the bottom edge stays put: Y=100,
            // Height=200 becomes Y=55, Height=245, still ending at 300. This happens even when
            // ShowCaption is false.
            actualBounds.Y -= captionHeight;
            actualBounds.Height += captionHeight;
            if (actualBounds.Contains(point))
            {
                // Children are hit-tested in band-local coordinates because their Location is
                // relative to the band.
                PointF clientPoint = new PointF(point.X - Location.X, point.Y - Location.Y);
                // Going from the last child to the first lets later children take precedence over
                // earlier ones where they overlap.
                for (int k = Controls.Count - 1; k >= 0; --k)
                {
                    ReportControl control = Controls[k];
                    ReportControl rv = control.ControlAt(clientPoint);
                    if (rv != null)
                        return rv;
                }
                // A point on the band or its caption that no child claims selects the band itself.
                return this;
            }
            return null;
        }

        protected override VectorRect ReCalculateBounds(VectorRect currentBounds)
        {
            // X is forced to 0 and the width to the page width, while Y and Height are kept; with
            // no page the bounds stay unchanged.
            if (Page != null)
                return new VectorRect(0, currentBounds.Y, Page.Size.Width, currentBounds.Height);
            return currentBounds;
        }
        #region properties
        /// <summary>
        /// Gets area RenderHeight attributes.
        /// </summary>
        [ReportBindable(), Stored(StoredModes.Never), DefaultValue(false)]
        [Category("Render")]
        public bool CanGrow
        {
            get
            {
                return canGrow;
            }
            set
            {
                canGrow = value;
            }
        }

        [ReportBindable]
        [Category("Render"),
        Stored(StoredModes.Never), DefaultValue(false)]
        public bool CanShrink
        {
            get
            {
                return canShrink;
            }
            set
            {
                canShrink = value;
            }
        }
        [Category("Design"),
        Stored(StoredModes.Never), DefaultValue(true)]
        public bool ShowCaption
        {
            get
            {
                return showCaption;
            }
            set
            {
                showCaption = value;
            }
        }
        #endregion //properties

        protected override void CalculateRenderHeight()
        {
            RenderHeight = Size.Height;
            float h = 0;
            // h is the lowest child bottom relative to the band, using each child's RenderHeight
            // so children that already grew count in full. With a design height of 50 and child
            // bottoms at 30 and 80, CanGrow gives 80; with a design height of 100, CanShrink gives
            // 80. With no children h stays 0, so CanShrink collapses the band to 0.
            foreach (ReportControl control in Controls)
                h = Math.Max(control.Bounds.Top + control.RenderHeight, h);
            if (CanGrow)
            {
                if (h > Size.Height)
                    RenderHeight = h;
            }
            if (CanShrink)
            {
                if (h < Size.Height)
                    RenderHeight = h;
            }
        }

        protected override void CalculateCaretPosition()
        {
            // The caret starts again at the band's own origin.
            Engine.Caret = new Vector(0, 0);
        }

        protected virtual void GrowControls()
        {
            // Nested sections are skipped; every other child receives the band's final
            // RenderHeight to stretch against.
            foreach (ReportControl control in Controls)
                if (!(control is Section))
                    control.GrowRenderHeight(RenderHeight);
                    
        }
    }
}
