using System.Drawing;
using JalveVex.Basics.Drawing;
using JalveVex.Basics.Text;

namespace JalveVex.Reporting.DOM
{
	/// <summary>
	/// Text control whose Text is HTML-like markup (b, i, u, br, font and entities), read by
	/// HtmlTextReader.
	/// </summary>
	[ToolboxBitmap(typeof(AdvancedText))]
	public class AdvancedText : TextControl
	{
		public AdvancedText()
		{
		}

		/// <summary>
		/// The text as a FormattedText, read from the markup.
		/// </summary>
		public FormattedText GetFormattedText()
		{
			return new HtmlTextReader().CreateDocument(Text);
		}

		protected override void PaintContent(PaintArguments args)
		{
			RectangleF rect = ContentRectangle;
			Brush brush = TextFill != null ? TextFill.CreateBrush(rect) : new SolidBrush(Color.Black);
			GraphicsUtils.DrawString(args.Graphics, GetFormattedText().ToString(), Font, brush, rect, StringFormat.GenericDefault);
			brush.Dispose();
		}

		public override void InitNew()
		{
			base.InitNew();
			Text = "<b>text</b>";
		}

		protected override void PopulateProperties(ReportControl production)
		{
			base.PopulateProperties(production);
			AdvancedText a = (AdvancedText)production;
			if (ShouldSerializeTextFill())
				a.TextFill = TextFill;
			a.Angle = Angle;
		}
	}
}
