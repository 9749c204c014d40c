using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using JalveVex.Basics.Text.Design;

namespace JalveVex.Basics.Text
{
	/// <summary>
	/// Number, currency, percent or date formatting of a text control's value. The mask is an
	/// IFormattable mask such as "#,##0.00", "C2" or "dd.MM.yyyy"; without a mask each style uses
	/// its standard one.
	/// </summary>
	[Editor(typeof(FormatEditor), typeof(UITypeEditor))]
	public class TextFormat : Atom
	{
		private FormatStyle formatStyle = FormatStyle.PlainText;
		private string formatMask = null;

		public TextFormat()
		{
		}

		[Stored(StoredModes.Value)]
		[DefaultValue(FormatStyle.PlainText)]
		public FormatStyle FormatStyle
		{
			get { return formatStyle; }
			set { formatStyle = value; }
		}

		[Stored(StoredModes.Value)]
		[DefaultValue(null)]
		public string FormatMask
		{
			get { return formatMask; }
			set { formatMask = value; }
		}

		/// <summary>
		/// Formats the value by the style. A string is first parsed as a number or a date, as the
		/// style asks; text that does not parse, a value that is not IFormattable and the
		/// PlainText style all give the value's own text. Null gives an empty string.
		/// </summary>
		public string FormatValue(object value)
		{
			if (value == null)
				return string.Empty;
			if (formatStyle == FormatStyle.PlainText)
				return value.ToString();
			string s = value as string;
			if (s != null)
			{
				if (formatStyle == FormatStyle.DateTime)
				{
					DateTime d;
					if (!DateTime.TryParse(s, out d))
						return s;
					value = d;
				}
				else
				{
					decimal n;
					if (!decimal.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out n)
						&& !decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out n))
						return s;
					value = n;
				}
			}
			IFormattable f = value as IFormattable;
			if (f == null)
				return value.ToString();
			string mask = formatMask;
			if (mask == null || mask.Length == 0)
			{
				switch (formatStyle)
				{
					case FormatStyle.Number: mask = "N"; break;
					case FormatStyle.Currency: mask = "C"; break;
					case FormatStyle.Percent: mask = "P"; break;
					default: mask = "G"; break;
				}
			}
			try
			{
				return f.ToString(mask, CultureInfo.CurrentCulture);
			}
			catch (FormatException)
			{
				// A mask that does not fit the value's type leaves the value unformatted.
				return value.ToString();
			}
		}

		public override string ToString()
		{
			if (formatMask == null || formatMask.Length == 0)
				return formatStyle.ToString();
			return formatStyle + " (" + formatMask + ")";
		}
	}
}
