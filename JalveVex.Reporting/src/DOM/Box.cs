/*
 * Paints a rectangular control in three layers: background fill, content supplied by subclasses,
 * and border. Border and Fill keep a local value that overrides the control's Style; when none is
 * set, the getters fall back to the style, and with no style either they return null and that
 * layer is not painted. The ShouldSerialize and Reset methods follow the System.ComponentModel
 * naming pattern and test only the local fields, so values inherited from the style are neither
 * reported as set nor copied. PopulateProperties copies clones of the locally set values into
 * another Box.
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
	[ToolboxBitmap(typeof(JalveVex.Reporting.DOM.Box))]	
	public class Box: VisualControl
	{
		/// <summary>
		/// Null means "take it from the style"; assigning null through the setter or calling
		/// ResetBorder restores that fallback.
		/// </summary>
		JalveVex.Basics.Drawing.Border border = null;
		JalveVex.Basics.Drawing.FillPattern fill = null;
		Margins margins = new Margins();
		
        public Box()
		{
        }


        [ReportBindable()]
        [Category("Appearance")]
        [Stored( StoredModes.Always )]
        public JalveVex.Basics.Drawing.Border Border
        {
            get
            {
                if (border != null)
                    return border;
                // GetStyle can return null, in which case the border is null and PaintBorder draws
                // nothing.
                Style style = GetStyle();
                if (style != null)
                    return style.Border;
                return null;
            }
            set
            {
                border = value;
            }
        }
        public bool ShouldSerializeBorder()
        {
            // Checks the field, not the property, so a border that comes only from the style
            // counts as not set.
            return border != null;
        }

        public void ResetBorder()
        {
            border = null;
        }


        [Stored( StoredModes.Always )]
        [ReportBindable()]
        [Category("Appearance")]
        public JalveVex.Basics.Drawing.FillPattern Fill
        {
            get
            {
                if (fill != null)
                    return fill;
                Style style = GetStyle();
                if (style != null)
                    return style.Fill;
                // With no local fill and no style, no background is painted.
                return null;
            }
            set
            {
                fill = value;
            }
        }
        public bool ShouldSerializeFill()
        {
            return fill != null;
        }

        public void ResetFill()
        {
            fill = null;
        }

        [Stored( StoredModes.Always )]
        [Category("Appearance")]
        [ReportBindable()]
        public Margins Margins
        {
            get
            {
                return margins;
            }
            set
            {
                margins = value;
            }
        }

        public bool ShouldSerializeMargins()
        {
            // Margins starts as an empty instance, so it is serialized only after some margin has
            // been given a value.
            return !margins.IsEmpty;
        }
        #region Helper properties
        /// <summary>
        /// Get the content area .
        /// </summary>
        [Browsable(false)]
        public JalveVex.Basics.Drawing.VectorRect ContentRectangle
        {
            get
            {
                Vector size = Size;
                // Margins inset every side: Left 10, Right 5, Top 2, Bottom 3 on a 100 by 50
                // control give a rectangle at (10, 2) sized 85 by 45. Nothing clamps a negative
                // width or height.
                return new JalveVex.Basics.Drawing.VectorRect(margins.Left, margins.Top, size.X - margins.Right - margins.Left, size.Y - margins.Bottom - margins.Top);
            }
        }
        #endregion //Helper properties
        #region Painting

        protected void PaintBackground(PaintArguments args)
        {
            Graphics g = args.Graphics;

            // Uses the whole DisplayRectangle, not ContentRectangle, so the fill ignores the
            // margins.
            RectangleF rect = DisplayRectangle;
            if (Fill != null)
            {
                // A new brush is built for the exact rectangle each time, so a pattern scales to
                // the control's current size, and it is disposed once the fill is drawn.
                Brush brush = Fill.CreateBrush(rect);
                g.FillRectangle(brush, rect);
                brush.Dispose();
            }
        }
        protected void PaintBorder(PaintArguments args)
        {
            Graphics g = args.Graphics;
            RectangleF rect = DisplayRectangle;
            if (Border != null)
            {
                // The border is also drawn on the full rectangle, unaffected by the margins.
                Border.DrawBorder(g, rect);
            }

        }



        /// <summary>
        /// An empty hook; subclasses draw their content here, between the background and the
        /// border.
        /// </summary>
        protected virtual void PaintContent(PaintArguments args)
        {
        }

        protected override void OnPaint(PaintArguments args)
        {
            try
            {
                // The border is painted last so it sits over the content. An exception from any of
                // the three steps is caught and discarded, so painting stops partway without
                // reaching the caller.
                PaintBackground(args);
                PaintContent(args);
                PaintBorder(args);
            }
            catch
            {
            }
        }

        #endregion	//Paniting

        protected override void PopulateProperties(ReportControl production)
        {
            // The base copies the general properties first; this method then adds only values set
            // locally on this Box.
            base.PopulateProperties (production);
            Box cc = production as Box;
            if (ShouldSerializeBorder())
            {
                cc.Border = (Border)border.Clone();
            }
            if (ShouldSerializeFill())
            {
                cc.Fill = (FillPattern)fill.Clone();
            }
            if (!margins.IsEmpty)
            {
                cc.Margins = (Margins)margins.Clone();
            }
        }
    }
}
