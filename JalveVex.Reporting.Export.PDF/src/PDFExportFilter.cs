namespace JalveVex.Reporting.Export.PDF
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.IO;

	using JalveVex.Basics.Drawing;
	using JalveVex.Reporting.DOM;
	using PdfSharp.Drawing;
	using PdfSharp.Fonts;
	using PdfSharp.Pdf;

	/// <summary>
	/// Writes the selected pages of a rendered document as PDF, one PDF page per page. Text boxes,
	/// boxes, shapes and stretched pictures are drawn as PDF text and vector graphics; any other
	/// control paints itself into a bitmap that is placed at its bounds.
	/// </summary>
	[ToolboxBitmap(typeof(PDFExportFilter))]
	public class PDFExportFilter : ExportFilter
	{
		/// <summary>
		/// PDF points per document unit (1/300 inch).
		/// </summary>
		private const double PointsPerUnit = 0.24;
		/// <summary>
		/// Resolution of the bitmaps painted for controls without a PDF drawing of their own.
		/// </summary>
		private const float RasterDpi = 150f;

		static PDFExportFilter()
		{
			ExportFilter.ExportFilters.Add(PDFExportFilterFactory.Factory);

			// PDFsharp finds no fonts by itself outside Windows; a resolver set by the host wins.
			if (GlobalFontSettings.FontResolver == null)
				GlobalFontSettings.FontResolver = new SystemFontResolver();
		}

		public PDFExportFilter(IContainer container) : this()
		{
			container.Add(this);
		}

		public PDFExportFilter()
		{
		}

		public override ExportFilterFactory GetFactory()
		{
			return PDFExportFilterFactory.Factory;
		}

		public void Export(JalveVex.Reporting.DOM.Document document, Stream stream)
		{
			ExportDocument(document, stream);
		}

		/// <summary>
		/// The page is drawn in document units, scaled to points. The stream is left open.
		/// </summary>
		protected override void ExportDocument(JalveVex.Reporting.DOM.Document document, Stream stream)
		{
			PdfDocument pdf = new PdfDocument();
			if (document.Title != null)
				pdf.Info.Title = document.Title;

			foreach (Page page in SelectPages(document.Pages))
			{
				PdfPage pdfPage = pdf.AddPage();
				pdfPage.Width = XUnit.FromPoint(page.Bounds.Width * PointsPerUnit);
				pdfPage.Height = XUnit.FromPoint(page.Bounds.Height * PointsPerUnit);
				using (XGraphics gfx = XGraphics.FromPdfPage(pdfPage))
				{
					gfx.ScaleTransform(PointsPerUnit);
					DrawControls(gfx, page);
					// The same mark the page paints on screen.
					if (Register.Version == ProductVersion.Trial)
					{
						gfx.DrawString(Page.TrialMark, CreateFont(new Font("Arial", 12)), XBrushes.Red, 100, 100, XStringFormats.TopLeft);
					}
				}
			}
			pdf.Save(stream, false);
		}

		#region Controls

		/// <summary>
		/// Draws the children in order, each translated to its location in the container.
		/// </summary>
		private void DrawControls(XGraphics gfx, JalveVex.Reporting.DOM.ContainerControl container)
		{
			foreach (ReportControl control in container.Controls)
			{
				XGraphicsState state = gfx.Save();
				gfx.TranslateTransform(control.Location.X, control.Location.Y);
				DrawControl(gfx, control);
				gfx.Restore(state);
			}
		}

		/// <summary>
		/// Only the exact types are drawn here, since a subclass may paint differently. Like
		/// Box.OnPaint: fill, then content, then border.
		/// </summary>
		private void DrawControl(XGraphics gfx, ReportControl control)
		{
			Type type = control.GetType();
			Picture picture = control as Picture;
			if (type == typeof(Shape))
			{
				DrawShape(gfx, (Shape)control);
			}
			else if (type == typeof(Box) || type == typeof(JalveVex.Reporting.DOM.TextBox) || (type == typeof(Picture) && picture.SizeMode == PictureSizeMode.Stretch))
			{
				Box box = (Box)control;
				RectangleF rect = box.DisplayRectangle;
				if (box.Fill != null)
					gfx.DrawRectangle(new XSolidBrush(ToXColor(box.Fill.GetReplaceColor())), ToXRect(rect));
				if (picture != null && picture.Image != null)
					DrawImage(gfx, picture.Image, box.ContentRectangle);
				else if (picture == null && type != typeof(Box))
					DrawText(gfx, (JalveVex.Reporting.DOM.TextBox)control);
				if (box.Border != null)
					DrawBorder(gfx, box.Border, rect);
			}
			else if (control is JalveVex.Reporting.DOM.ContainerControl)
			{
				DrawControls(gfx, (JalveVex.Reporting.DOM.ContainerControl)control);
			}
			else
			{
				DrawPainted(gfx, control);
			}
		}

		/// <summary>
		/// Paints the control through its own Paint into a transparent bitmap and places it at the
		/// control's bounds.
		/// </summary>
		private static void DrawPainted(XGraphics gfx, ReportControl control)
		{
			int width = (int)Math.Ceiling(control.Size.Width * RasterDpi / 300f);
			int height = (int)Math.Ceiling(control.Size.Height * RasterDpi / 300f);
			if (width <= 0 || height <= 0)
				return;
			using (Bitmap bitmap = new Bitmap(width, height))
			{
				bitmap.SetResolution(RasterDpi, RasterDpi);
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.PageUnit = GraphicsUnit.Document;
					control.Paint(new PaintArguments(g, new RectangleF(0, 0, control.Size.Width, control.Size.Height)));
				}
				DrawImage(gfx, bitmap, new RectangleF(0, 0, width * 300f / RasterDpi, height * 300f / RasterDpi));
			}
		}

		private static void DrawImage(XGraphics gfx, Image image, RectangleF rect)
		{
			MemoryStream stream = new MemoryStream();
			image.Save(stream, ImageFormat.Png);
			stream.Position = 0;
			gfx.DrawImage(XImage.FromStream(stream), ToXRect(rect));
		}

		#endregion

		#region Text

		/// <summary>
		/// Lays the text out like the screen does: rotated by Angle, wrapped at spaces to the
		/// content width, aligned by TextAlign and clipped to the content rectangle.
		/// </summary>
		private static void DrawText(XGraphics gfx, JalveVex.Reporting.DOM.TextBox textBox)
		{
			string text = textBox.Text;
			if (textBox.Value != null && textBox.TextFormat != null)
				text = textBox.TextFormat.FormatValue(text);
			XFont font = CreateFont(textBox.Font);
			XBrush brush = new XSolidBrush(textBox.TextFill == null ? XColors.Black : ToXColor(textBox.TextFill.GetReplaceColor()));

			XGraphicsState state = gfx.Save();
			RectangleF content = textBox.ContentRectangle;
			RectangleF r = content;
			int angle = textBox.Angle;
			if (angle == 90 || angle == 270)
				r = new RectangleF(content.Left, content.Top, content.Height, content.Width);
			if (angle == 90)
				gfx.TranslateTransform(content.Width, 0);
			else if (angle == 180)
				gfx.TranslateTransform(content.Width, content.Height);
			else if (angle == 270)
				gfx.TranslateTransform(0, content.Height);
			gfx.RotateTransform(angle);
			gfx.IntersectClip(ToXRect(r));

			// ContentAlignment holds one bit per cell of a 3 x 3 grid.
			int align = (int)textBox.TextAlign;
			double alignX = (align & 0x222) != 0 ? 0.5 : (align & 0x444) != 0 ? 1 : 0;
			double alignY = (align & 0x070) != 0 ? 0.5 : (align & 0x700) != 0 ? 1 : 0;

			ArrayList lines = WrapText(gfx, text, font, r.Width);
			double lineHeight = font.GetHeight();
			double y = r.Top + (r.Height - lines.Count * lineHeight) * alignY;
			foreach (string line in lines)
			{
				if (line.Length > 0)
				{
					double x = r.Left + (r.Width - gfx.MeasureString(line, font).Width) * alignX;
					gfx.DrawString(line, font, brush, x, y, XStringFormats.TopLeft);
				}
				y += lineHeight;
			}
			gfx.Restore(state);
		}

		/// <summary>
		/// Splits at line breaks, then fills each line with as many words as fit the width; a word
		/// wider than the width stands alone on its line.
		/// </summary>
		private static ArrayList WrapText(XGraphics gfx, string text, XFont font, double width)
		{
			ArrayList lines = new ArrayList();
			foreach (string paragraph in text.Replace("\r", "").Split('\n'))
			{
				string line = null;
				foreach (string word in paragraph.Split(' '))
				{
					string candidate = line == null ? word : line + " " + word;
					if (line != null && gfx.MeasureString(candidate, font).Width > width)
					{
						lines.Add(line);
						line = word;
					}
					else
					{
						line = candidate;
					}
				}
				lines.Add(line);
			}
			return lines;
		}

		/// <summary>
		/// The size is given in document units, so it scales with the page like everything else.
		/// </summary>
		private static XFont CreateFont(Font font)
		{
			return new XFont(font.Name, font.SizeInPoints / PointsPerUnit, (XFontStyleEx)font.Style);
		}

		#endregion

		#region Shapes and lines

		/// <summary>
		/// Converts the shape's outline path, lines and Bézier segments, to a PDF path, filled with
		/// Fill and stroked with Line.
		/// </summary>
		private static void DrawShape(XGraphics gfx, Shape shape)
		{
			XPen pen = CreatePen(shape.Line);
			XBrush brush = shape.Fill == null ? null : new XSolidBrush(ToXColor(shape.Fill.GetReplaceColor()));
			if (shape.ShapeStyle == null || (pen == null && brush == null))
				return;

			XGraphicsPath path = new XGraphicsPath();
			using (GraphicsPath source = shape.ShapeStyle.CreatePath(shape.DisplayRectangle))
			{
				PointF[] points = source.PathPoints;
				byte[] types = source.PathTypes;
				for (int i = 0; i < points.Length; i++)
				{
					PathPointType type = (PathPointType)types[i] & PathPointType.PathTypeMask;
					if (type == PathPointType.Start)
					{
						path.StartFigure();
					}
					else if (type == PathPointType.Line)
					{
						path.AddLine(ToXPoint(points[i - 1]), ToXPoint(points[i]));
					}
					else
					{
						path.AddBezier(ToXPoint(points[i - 1]), ToXPoint(points[i]), ToXPoint(points[i + 1]), ToXPoint(points[i + 2]));
						i += 2;
					}
					if (((PathPointType)types[i] & PathPointType.CloseSubpath) != 0)
						path.CloseFigure();
				}
			}
			gfx.DrawPath(pen, brush, path);
		}

		private static void DrawBorder(XGraphics gfx, Border border, RectangleF r)
		{
			DrawLine(gfx, border.TopLine, r.Left, r.Top, r.Right, r.Top);
			DrawLine(gfx, border.BottomLine, r.Left, r.Bottom, r.Right, r.Bottom);
			DrawLine(gfx, border.LeftLine, r.Left, r.Top, r.Left, r.Bottom);
			DrawLine(gfx, border.RightLine, r.Right, r.Top, r.Right, r.Bottom);
		}

		private static void DrawLine(XGraphics gfx, BorderLine line, float x1, float y1, float x2, float y2)
		{
			XPen pen = CreatePen(line);
			if (pen != null)
				gfx.DrawLine(pen, x1, y1, x2, y2);
		}

		/// <summary>
		/// Null for no line or LineStyle.None; the dash styles share their names with PDFsharp's.
		/// </summary>
		private static XPen CreatePen(BorderLine line)
		{
			if (line == null || line.Style == LineStyle.None)
				return null;
			XPen pen = new XPen(ToXColor(line.Color), line.Width);
			pen.DashStyle = (XDashStyle)Enum.Parse(typeof(XDashStyle), line.Style.ToString());
			return pen;
		}

		#endregion

		#region Conversions

		private static XColor ToXColor(Color color)
		{
			return XColor.FromArgb(color.A, color.R, color.G, color.B);
		}

		private static XRect ToXRect(RectangleF rect)
		{
			return new XRect(rect.X, rect.Y, rect.Width, rect.Height);
		}

		private static XPoint ToXPoint(PointF point)
		{
			return new XPoint(point.X, point.Y);
		}

		#endregion
	}
}
