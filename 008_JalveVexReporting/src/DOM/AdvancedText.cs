using System.Drawing;
using System.Text;
using JalveVex.Basics.Text;

namespace JalveVex.Reporting.DOM
{
	/// <summary>
	/// Text control whose Text is marked up: &lt;b&gt;, &lt;i&gt;, &lt;u&gt; and their closing
	/// tags, &lt;br&gt; for a line break and &amp;nbsp; for a space; other tags are ignored.
	/// </summary>
	[ToolboxBitmap(typeof(AdvancedText))]
	public class AdvancedText : TextControl
	{
		public AdvancedText()
		{
		}

		/// <summary>
		/// The text as a FormattedText, built from the markup through RTF.
		/// </summary>
		public FormattedText GetFormattedText()
		{
			FormattedText result = new FormattedText();
			new RtfReader().AppendText(result, GetRtf());
			return result;
		}

		/// <summary>
		/// Translates the markup into RTF control words; line ends in the markup itself are
		/// ignored, as in HTML.
		/// </summary>
		private string GetRtf()
		{
			string text = Text;
			StringBuilder rtf = new StringBuilder("{\\rtf1 ");
			int i = 0;
			while (i < text.Length)
			{
				char c = text[i];
				if (c == '<' && text.IndexOf('>', i) > i)
				{
					int end = text.IndexOf('>', i);
					switch (text.Substring(i + 1, end - i - 1).Trim().ToLower())
					{
						case "b": rtf.Append("\\b "); break;
						case "/b": rtf.Append("\\b0 "); break;
						case "i": rtf.Append("\\i "); break;
						case "/i": rtf.Append("\\i0 "); break;
						case "u": rtf.Append("\\ul "); break;
						case "/u": rtf.Append("\\ulnone "); break;
						case "br": rtf.Append("\\par "); break;
					}
					i = end + 1;
					continue;
				}
				if (c == '&')
				{
					string[] entities = { "&nbsp;", " ", "&lt;", "<", "&gt;", ">", "&amp;", "&" };
					int k = 0;
					while (k < entities.Length && string.Compare(text, i, entities[k], 0, entities[k].Length, true) != 0)
						k += 2;
					if (k < entities.Length)
					{
						rtf.Append(entities[k + 1]);
						i += entities[k].Length;
						continue;
					}
				}
				if (c == '\\' || c == '{' || c == '}')
					rtf.Append('\\').Append(c);
				else if (c > (char)127)
					rtf.Append("\\u").Append((short)c).Append('?');
				else if (c != '\r' && c != '\n')
					rtf.Append(c);
				i++;
			}
			return rtf.Append('}').ToString();
		}

		protected override void PaintContent(PaintArguments args)
		{
			RectangleF rect = ContentRectangle;
			Brush brush = TextFill != null ? TextFill.CreateBrush(rect) : new SolidBrush(Color.Black);
			args.Graphics.DrawString(GetFormattedText().ToString(), Font, brush, rect);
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
