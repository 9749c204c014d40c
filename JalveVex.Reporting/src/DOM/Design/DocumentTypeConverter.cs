using System;
using System.ComponentModel;
using System.Globalization;

namespace JalveVex.Reporting.DOM.Design
{
	/// <summary>
	/// Shows a document in the property grid by its title, or its name when it has none, and
	/// lets its properties expand below it.
	/// </summary>
	public class DocumentTypeConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			Document document = value as Document;
			if (destinationType == typeof(string) && document != null)
			{
				if (document.Title != string.Empty)
					return document.Title;
				return document.Name;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
