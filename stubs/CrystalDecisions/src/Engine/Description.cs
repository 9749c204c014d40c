// Stands in for the Crystal Reports runtime's reading of a .rpt file: reads the attributes of the plain
// XML report description that ReportDocument.Load takes in its place.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;

namespace CrystalDecisions.CrystalReports.Engine
{
	/// <summary>
	/// Reads typed attribute values from an element of a report description; a missing attribute
	/// gives the default that is passed in.
	/// </summary>
	internal static class Description
	{
		internal static string Text(XmlElement e, string name, string def)
		{
			return e.HasAttribute(name) ? e.GetAttribute(name) : def;
		}

		internal static int Int(XmlElement e, string name)
		{
			return e.HasAttribute(name) ? XmlConvert.ToInt32(e.GetAttribute(name)) : 0;
		}

		internal static bool Bool(XmlElement e, string name)
		{
			return e.HasAttribute(name) && XmlConvert.ToBoolean(e.GetAttribute(name));
		}

		/// <summary>
		/// A colour by name ("Navy") or in HTML form ("#336699").
		/// </summary>
		internal static Color Color(XmlElement e, string name, Color def)
		{
			return e.HasAttribute(name) ? ColorTranslator.FromHtml(e.GetAttribute(name)) : def;
		}

		/// <summary>
		/// A font in the invariant form of FontConverter: "Arial, 10pt, style=Bold".
		/// </summary>
		internal static Font Font(XmlElement e, string name)
		{
			return (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(Text(e, name, "Arial, 10pt"));
		}

		/// <summary>
		/// An enum member by its name.
		/// </summary>
		internal static object Enum(XmlElement e, string name, Type type, object def)
		{
			return e.HasAttribute(name) ? System.Enum.Parse(type, e.GetAttribute(name)) : def;
		}
	}
}
