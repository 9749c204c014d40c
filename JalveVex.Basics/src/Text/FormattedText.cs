using System.Collections;
using System.Drawing;
using System.Text;

namespace JalveVex.Basics.Text
{
	/// <summary>
	/// Rich-text document: one run of characters split into fragments, each with its own
	/// TextStyle. Line breaks are "\n" characters inside the text.
	/// </summary>
	public class FormattedText
	{
		private class Run
		{
			public int Start;
			public int Length;
			public TextStyle Style;
		}

		private StringBuilder text = new StringBuilder();
		private ArrayList runs = new ArrayList();

		public FormattedText()
		{
		}

		/// <summary>
		/// The characters of all fragments, line breaks as "\n".
		/// </summary>
		public string Text
		{
			get { return text.ToString(); }
		}

		/// <summary>
		/// Appends text in the given style. Text in the same style as the last fragment extends
		/// that fragment.
		/// </summary>
		public void AppendText(string s, TextStyle style)
		{
			if (s == null || s.Length == 0)
				return;
			if (style == null)
				style = new TextStyle();
			Run last = runs.Count > 0 ? (Run)runs[runs.Count - 1] : null;
			if (last != null && last.Style.SameAs(style))
				last.Length += s.Length;
			else
			{
				Run r = new Run();
				r.Start = text.Length;
				r.Length = s.Length;
				r.Style = (TextStyle)style.Clone();
				runs.Add(r);
			}
			text.Append(s);
		}

		/// <summary>
		/// The markup HtmlTextReader reads: font, b, i and u tags around each fragment, "&lt;br&gt;"
		/// plus "\n" for a line break, entities for the characters markup would change.
		/// </summary>
		public string GetHtmlText()
		{
			StringBuilder sb = new StringBuilder();
			string s = text.ToString();
			foreach (Run r in runs)
			{
				TextStyle st = r.Style;
				bool font = st.FontName != null || st.FontSize > 0 || st.TextColor.ToArgb() != Color.Black.ToArgb();
				if (font)
				{
					sb.Append("<font");
					if (st.FontName != null)
						sb.Append(" face=\"" + st.FontName + "\"");
					if (st.FontSize > 0)
						sb.Append(" size=" + (int)st.FontSize);
					if (st.TextColor.ToArgb() != Color.Black.ToArgb())
						sb.Append(" color=#" + (st.TextColor.ToArgb() & 0xFFFFFF).ToString("X6"));
					sb.Append(">");
				}
				if (st.Bold)
					sb.Append("<b>");
				if (st.Italic)
					sb.Append("<i>");
				if (st.Underline)
					sb.Append("<u>");
				for (int i = r.Start; i < r.Start + r.Length; i++)
				{
					char c = s[i];
					switch (c)
					{
						case '\n': sb.Append("<br>\n"); break;
						case '\r': break;
						case '\t': sb.Append("&#9;"); break;
						case '&': sb.Append("&amp;"); break;
						case '<': sb.Append("&lt;"); break;
						case '>': sb.Append("&gt;"); break;
						case ' ':
							// Markup folds runs of white space, so a space at a line start or after
							// another space is kept as &nbsp;.
							if (i == 0 || s[i - 1] == ' ' || s[i - 1] == '\n')
								sb.Append("&nbsp;");
							else
								sb.Append(' ');
							break;
						default: sb.Append(c); break;
					}
				}
				if (st.Underline)
					sb.Append("</u>");
				if (st.Italic)
					sb.Append("</i>");
				if (st.Bold)
					sb.Append("</b>");
				if (font)
					sb.Append("</font>");
			}
			return sb.ToString();
		}

		/// <summary>
		/// The plain text, line breaks as "\r\n".
		/// </summary>
		public override string ToString()
		{
			return text.ToString().Replace("\r", "").Replace("\n", "\r\n");
		}
	}
}
