/*
 * Turns a markup string into a FormattedText in one pass over its characters. Plain text collects
 * in a StringBuilder. Before each b, i, u or font tag opens or closes, that text is flushed to the
 * document with the current style. An opening tag pushes the current style onto a stack and works
 * on a clone, and a closing tag pops it back. Two flags, lastSpace and lineStart, fold white space
 * and keep paragraph breaks from stacking up. SetFont reads the attributes of a font tag into the
 * cloned style.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace JalveVex.Basics.Text
{
	/// <summary>
	/// Reads the HTML-like markup of formatted text: b, i, u, br, p and font (face, size in
	/// points, color as #RRGGBB or a colour name), plus the entities nbsp, lt, gt, amp, quot and
	/// &amp;#N;. White space folds to one space as in HTML; other tags are skipped.
	/// </summary>
	public class HtmlTextReader : FormatTextReader
	{
		/// <summary>
		/// Group 1 is the attribute name; the value comes from group 2 (double-quoted), group 3
		/// (single-quoted) or group 4 (bare, up to white space or '&gt;').
		/// </summary>
		private static Regex attributeRegex = new Regex(
			"(\\w+)\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^\\s>]+))", RegexOptions.Compiled);

		public HtmlTextReader()
		{
		}

		public override FormattedText CreateDocument(string text)
		{
			FormattedText doc = new FormattedText();
			Stack styles = new Stack();
			TextStyle style = new TextStyle();
			StringBuilder run = new StringBuilder();
			// Both start true, so leading white space is dropped and a p at the very start adds no
			// newline.
			bool lastSpace = true;
			bool lineStart = true;
			int i = 0;
			while (text != null && i < text.Length)
			{
				char c = text[i];
				int end, code;
				// A '<' with no later '>' is not a tag and falls through to the plain-character
				// branch.
				if (c == '<' && (end = text.IndexOf('>', i)) > 0)
				{
					string tag = text.Substring(i + 1, end - i - 1).Trim();
					i = end + 1;
					bool closing = tag.StartsWith("/");
					if (closing)
						tag = tag.Substring(1);
					// The name is the first word before white space or '/', so "br/" gives "br".
					string name = tag.Split(' ', '\t', '\r', '\n', '/')[0].ToLower();
					if (name == "br" || name == "p")
					{
						// A paragraph starts and ends on a line of its own.
						if (name == "br" || !lineStart)
						{
							run.Append('\n');
							lastSpace = true;
							lineStart = true;
						}
						continue;
					}
					if (name != "b" && name != "i" && name != "u" && name != "font")
						continue;
					// Text read so far is flushed before the style changes, so it keeps the old
					// style; skipped tags never reach this point and so flush nothing.
					doc.AppendText(run.ToString(), style);
					run.Length = 0;
					if (closing)
					{
						// A closing tag pops the most recent style whatever its name; with an
						// empty stack it changes nothing.
						if (styles.Count > 0)
							style = (TextStyle)styles.Pop();
						continue;
					}
					styles.Push(style);
					style = (TextStyle)style.Clone();
					if (name == "b")
						style.Bold = true;
					else if (name == "i")
						style.Italic = true;
					else if (name == "u")
						style.Underline = true;
					else
						SetFont(style, tag);
				}
				else if (c == '&' && (end = text.IndexOf(';', i)) > 0 && end - i < 10)
				{
					string entity = text.Substring(i + 1, end - i - 1).ToLower();
					i = end + 1;
					if (entity == "nbsp")
						run.Append(' ');
					else if (entity == "lt")
						run.Append('<');
					else if (entity == "gt")
						run.Append('>');
					else if (entity == "amp")
						run.Append('&');
					else if (entity == "quot")
						run.Append('"');
					else if (entity.StartsWith("#") && int.TryParse(entity.Substring(1), out code))
						run.Append((char)code);
					else
						run.Append("&" + entity + ";");
					// An entity counts as visible text, so a following space is kept.
					lastSpace = false;
					lineStart = false;
				}
				else
				{
					i++;
					if (char.IsWhiteSpace(c))
					{
						// Runs of white space become one space: "a \n  b" gives "a b".
						if (!lastSpace)
							run.Append(' ');
						lastSpace = true;
					}
					else
					{
						run.Append(c);
						lastSpace = false;
						lineStart = false;
					}
				}
			}
			doc.AppendText(run.ToString(), style);
			return doc;
		}

		private static void SetFont(TextStyle style, string tag)
		{
			foreach (Match m in attributeRegex.Matches(tag))
			{
				string value = m.Groups[2].Success ? m.Groups[2].Value
					: m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value;
				switch (m.Groups[1].Value.ToLower())
				{
					case "face":
						style.FontName = value;
						break;
					case "size":
						float size;
						// Invariant culture, so "10.5" parses on any locale; text that does not
						// parse leaves the size unchanged.
						if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out size))
							style.FontSize = size;
						break;
					case "color":
						try
						{
							style.TextColor = ColorTranslator.FromHtml(value);
						}
						catch (Exception)
						{
							// An unknown colour leaves the colour unchanged.
						}
						break;
				}
			}
		}
	}
}
