/*
 * A report control with a display rectangle at its own origin and an option to stretch its render
 * height down to the parent's render bottom.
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
	public class VisualControl: ReportControl
	{
		bool growToBottom = false;
        public VisualControl()
		{
		}

        [Browsable(false)]
        public RectangleF DisplayRectangle
        {
            get
            {
                return new RectangleF(new PointF(0, 0), (SizeF)Size);
            }
        }
        [Stored(StoredModes.Stored)]
        [ReportBindable()]
        [Category("Render")]
        [DefaultValue(false)]
        public bool GrowToBottom
        {
            get
            {
                return growToBottom;
            }
            set
            {
                growToBottom = value;
            }
        }

        /// <summary>
        /// Only stretches, never shrinks: with Location.Y 20, RenderHeight 30 and a parent render
        /// height of 100, the bottom at 50 lies above 100, so RenderHeight becomes 80.
        /// </summary>
        public override void GrowRenderHeight(float parentRenderHeight)
        {
            if (growToBottom)
            {
                float bottom = Location.Y + RenderHeight;
                if (bottom < parentRenderHeight)
                    RenderHeight = parentRenderHeight - Location.Y;
            }
        }

	}
}
