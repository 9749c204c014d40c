using System;
using System.Collections;
using System.Drawing;
using System.Text;

namespace JalveVex.Basics.Text
{
	/// <summary>
	/// Reads the text runs of RTF: \par and \line give line breaks, \tab a tab, escapes, \'hh
	/// (in the \ansicpg code page) and \u give characters, \b, \i, \ul, \fs and \cf (through the
	/// colour table) set the style. Groups keep their style changes to themselves, and
	/// destinations such as the font table, pictures and \* groups are skipped.
	/// </summary>
	public class RtfReader : FormatTextReader
	{
		/// <summary>
		/// Destination states; once a group enters Skip or ColorTable, it leaves that state only
		/// when its '}' restores the saved state.
		/// </summary>
		private const int Normal = 0;
		private const int Skip = 1;
		private const int ColorTable = 2;

		/// <summary>
		/// Control words that start a destination whose whole group is skipped.
		/// </summary>
		private static readonly string[] skippedDestinations = {
			"fonttbl", "stylesheet", "info", "pict", "object", "header", "headerl", "headerr",
			"headerf", "footer", "footerl", "footerr", "footerf", "footnote", "listtable",
			"listoverridetable", "rsidtbl", "generator", "themedata", "colorschememapping",
			"latentstyles", "datastore", "xmlnstbl", "filetbl", "revtbl", "fldinst"
		};

		public RtfReader()
		{
		}

		public override FormattedText CreateDocument(string text)
		{
			FormattedText doc = new FormattedText();
			AppendText(doc, text);
			return doc;
		}

		/// <summary>
		/// Appends the text of the RTF string to target.
		/// </summary>
		public void AppendText(FormattedText target, string rtf)
		{
			Stack groups = new Stack();
			TextStyle style = new TextStyle();
			int state = Normal;
			ArrayList colors = new ArrayList();
			// Parts of the colour-table entry being read; each ';' adds the entry and resets them,
			// so "\red255\green0\blue0;" adds pure red.
			int red = 0, green = 0, blue = 0;
			Encoding encoding = Encoding.GetEncoding(1252);
			int uc = 1;
			int toSkip = 0;
			StringBuilder run = new StringBuilder();
			byte[] bytes = new byte[1];
			int i = 0;
			while (rtf != null && i < rtf.Length)
			{
				char c = rtf[i++];
				if (c == '{' || c == '}')
				{
					target.AppendText(run.ToString(), style);
					run.Length = 0;
					toSkip = 0;
					if (c == '{')
					{
						// A '}' with no matching '{' leaves the style and state unchanged.
						groups.Push(new object[] { style, state, uc });
						style = (TextStyle)style.Clone();
					}
					else if (groups.Count > 0)
					{
						object[] g = (object[])groups.Pop();
						style = (TextStyle)g[0];
						state = (int)g[1];
						uc = (int)g[2];
					}
					continue;
				}
				// Raw line breaks in RTF source are not text.
				if (c == '\r' || c == '\n')
					continue;
				if (c != '\\')
				{
					if (state == ColorTable && c == ';')
					{
						colors.Add(Color.FromArgb(red, green, blue));
						red = green = blue = 0;
					}
					else if (toSkip > 0)
						toSkip--;
					else if (state == Normal)
						run.Append(c);
					continue;
				}
				if (i >= rtf.Length)
					break;
				c = rtf[i++];
				if (c == '\\' || c == '{' || c == '}' || c == '~' || c == '_' || c == '\'')
				{
					char ch = c == '~' ? ' ' : c == '_' ? '-' : c;
					// \'hh turns two hex digits into one byte and decodes it in the current code
					// page.
					if (c == '\'' && i + 2 <= rtf.Length)
					{
						bytes[0] = Convert.ToByte(rtf.Substring(i, 2), 16);
						ch = encoding.GetString(bytes)[0];
						i += 2;
					}
					if (toSkip > 0)
						toSkip--;
					else if (state == Normal)
						run.Append(ch);
					continue;
				}
				// \* marks an ignorable destination, so the rest of the group is skipped.
				if (c == '*')
				{
					state = Skip;
					continue;
				}
				if (!char.IsLetter(c))
				{
					// Other control symbols (optional hyphen, formula character) add no text.
					continue;
				}
				// Starts at the letter just read, so the word includes it.
				int start = i - 1;
				while (i < rtf.Length && char.IsLetter(rtf[i]))
					i++;
				string word = rtf.Substring(start, i - start);
				int paramStart = i;
				if (i < rtf.Length && rtf[i] == '-')
					i++;
				while (i < rtf.Length && char.IsDigit(rtf[i]))
					i++;
				// A lone '-' is no parameter; without one the parameter is 1, so \b turns bold on
				// and \b0 turns it off.
				bool hasParam = i > paramStart && rtf[i - 1] != '-';
				int param = hasParam ? int.Parse(rtf.Substring(paramStart, i - paramStart)) : 1;
				// One space after a control word only delimits it and is consumed.
				if (i < rtf.Length && rtf[i] == ' ')
					i++;
				if (state == ColorTable)
				{
					if (word == "red")
						red = param;
					else if (word == "green")
						green = param;
					else if (word == "blue")
						blue = param;
					continue;
				}
				if (Array.IndexOf(skippedDestinations, word) >= 0)
				{
					state = Skip;
					continue;
				}
				if (word == "colortbl")
				{
					state = ColorTable;
					continue;
				}
				if (word == "ansicpg")
				{
					try
					{
						encoding = Encoding.GetEncoding(param);
					}
					catch (Exception)
					{
						// An unknown code page keeps the current one.
					}
					continue;
				}
				if (word == "uc")
				{
					uc = param;
					continue;
				}
				// In Skip state, every other control word is ignored.
				if (state != Normal)
					continue;
				switch (word)
				{
					case "par":
					case "line":
						run.Append('\n');
						continue;
					case "tab":
						run.Append('\t');
						continue;
					case "u":
						run.Append((char)(param < 0 ? param + 65536 : param));
						toSkip = uc;
						continue;
					case "emdash":
						run.Append('\u2014');
						continue;
					case "endash":
						run.Append('\u2013');
						continue;
					case "bullet":
						run.Append('\u2022');
						continue;
				}
				// Only style words reach the flush below; any other word continues without
				// flushing.
				TextStyle next = (TextStyle)style.Clone();
				switch (word)
				{
					case "b":
						next.Bold = param != 0;
						break;
					case "i":
						next.Italic = param != 0;
						break;
					case "ul":
						next.Underline = param != 0;
						break;
					case "ulnone":
						next.Underline = false;
						break;
					case "fs":
						// \fs counts half-points: \fs24 gives 12 points.
						next.FontSize = param / 2f;
						break;
					case "cf":
						// A colour index beyond the table gives black.
						next.TextColor = param < colors.Count ? (Color)colors[param] : Color.Black;
						break;
					case "plain":
						next = new TextStyle();
						break;
					default:
						continue;
				}
				target.AppendText(run.ToString(), style);
				run.Length = 0;
				style = next;
			}
			target.AppendText(run.ToString(), style);
		}
	}
}
