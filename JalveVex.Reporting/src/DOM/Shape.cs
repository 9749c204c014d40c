using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using JalveVex.Basics;
using JalveVex.Basics.Drawing;

namespace JalveVex.Reporting.DOM
{
	/// <summary>
	/// Draws a shape from JalveVex.Basics.Drawing over the control's area: the inside filled with
	/// Fill and the outline drawn with Line.
	/// </summary>
	[ToolboxBitmap(typeof(Shape))]
	public class Shape : VisualControl
	{
		ShapeBase shapeStyle = new RectangleShape();
		BorderLine line = new BorderLine(LineStyle.Solid, Color.Black, 3f);
		FillPattern fill = null;

		public Shape()
		{
		}

		[Stored(StoredModes.Always), Category("Appearance")]
		public ShapeBase ShapeStyle
		{
			get { return shapeStyle; }
			set { shapeStyle = value; }
		}

		/// <summary>
		/// The outline; LineStyle.None draws none.
		/// </summary>
		[Stored(StoredModes.Always), ReportBindable, Category("Appearance")]
		public BorderLine Line
		{
			get { return line; }
			set { line = value; }
		}

		/// <summary>
		/// The inside; null leaves it empty.
		/// </summary>
		[Stored(StoredModes.Always), ReportBindable, Category("Appearance"), DefaultValue(null)]
		public FillPattern Fill
		{
			get { return fill; }
			set { fill = value; }
		}

		protected override void OnPaint(PaintArguments args)
		{
			if (shapeStyle == null)
				return;
			Graphics g = args.Graphics;
			RectangleF rect = DisplayRectangle;
			using (GraphicsPath path = shapeStyle.CreatePath(rect))
			{
				if (fill != null)
				{
					Brush brush = fill.CreateBrush(rect);
					g.FillPath(brush, path);
					brush.Dispose();
				}
				Pen pen = line == null ? null : line.CreatePen();
				if (pen != null)
				{
					g.DrawPath(pen, path);
					pen.Dispose();
				}
			}
		}

		/// <summary>
		/// The shape and fill are cloned, so the production shares no objects with the template.
		/// </summary>
		protected override void PopulateProperties(ReportControl production)
		{
			base.PopulateProperties(production);
			Shape shape = (Shape)production;
			shape.ShapeStyle = shapeStyle == null ? null : (ShapeBase)shapeStyle.Clone();
			shape.Line = line;
			shape.Fill = fill == null ? null : (FillPattern)fill.Clone();
		}
	}
}
