/*
 * Holds child report controls and carries painting, hit testing, name lookup and parent search
 * down the tree. Each child's Location is relative to the container, so painting and hit testing
 * shift into the child's coordinates before recursing. Hit testing and parent search go from the
 * last child to the first, while name lookup checks the container first, then its children in
 * collection order.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;

namespace JalveVex.Reporting.DOM
{
    public class ContainerControl: ReportControl, IContainerControl
    {
        ReportControlCollection controls;
        public ContainerControl()
        {
            // The collection is handed this container, so it can link added children to their
            // parent.
            controls = new ReportControlCollection(this);
        }
        [Browsable(false)]
        [Stored(StoredModes.Always)]
        public ReportControlCollection Controls
        {
            get
            {
                return controls;
            }
        }
        protected override void OnPaint(PaintArguments args)
        {
            Graphics g = args.Graphics;
            foreach (ReportControl control in controls)
            {
                // Each child is painted inside its own graphics container, so its translation and
                // page unit are undone at EndContainer and the next child starts again from the
                // container's origin.
                GraphicsContainer graphicsContainer = g.BeginContainer();
                // Document units are 1/300 inch, which is the unit in which Location and Size are
                // laid out on the page.
                g.PageUnit = GraphicsUnit.Document;
                PointF point = control.Location;
                g.TranslateTransform(point.X, point.Y);
                // The clip rectangle is moved into the child's coordinates before being passed on.
                RectangleF rect = args.Clip;
                // The clip is shifted by the child's Location so it matches the translated
                // coordinates the child paints in.
                rect.X -= point.X;
                rect.Y -= point.Y;
                control.Paint(new PaintArguments(g, rect, args.ShowObjectBounds));
                if (args.ShowObjectBounds)
                {
                    // The outline is drawn in the child's local coordinates, matching its size at
                    // the origin.
                    using (Pen pen = new Pen(Color.Gray, 1f / g.DpiX))
                        g.DrawRectangle(pen, 0, 0, control.Size.Width, control.Size.Height);
                }
                g.EndContainer(graphicsContainer);
            }
        }

        public override ReportControl ControlAt(PointF point)
        {
            // The point is in the same coordinates as Bounds; it is shifted by Location before
            // being passed to the children.
            if (Bounds.Contains(point))
            {
                PointF clientPoint = new PointF(point.X - Location.X, point.Y - Location.Y);
                for (int k = Controls.Count - 1; k >= 0; --k)
                {
                    ReportControl control = Controls[k];
                    ReportControl rv = control.ControlAt(clientPoint);
                    if (rv != null)
                        return rv;
                }
                return this;
            }
            return null;
        }
        public override ReportControl ControlByName(string controlName)
        {
            // The container matches its own name before searching children, and the first match in
            // depth-first order wins when names repeat.
            if (Name == controlName)
                return this;
            foreach (ReportControl control in Controls)
            {
                ReportControl rv = control.ControlByName(controlName);
                if (rv != null)
                    return rv;
            }
            return null;
        }

        public virtual bool IsValidChild(ReportControl c)
        {
            // Accepts every child here; subclasses can override it to restrict what they hold.
            return true;
        }

        public override IContainerControl FindParent(ReportControl c)
        {
            // Only the candidate's PageLocation point is tested, in page coordinates, so no
            // translation is needed. The deepest container that holds that point wins, and if no
            // child claims it this container is the parent.
            if (PageBounds.Contains(c.PageLocation))
            {
                for (int k = Controls.Count - 1; k >= 0; --k)
                {
                    ReportControl control = Controls[k];
                    IContainerControl rv = control.FindParent(c);
                    if (rv != null)
                        return rv;
                }
                return this;
            }
            return null;
        }
    }
}
