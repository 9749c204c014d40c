// Stands in for the report objects of CrystalDecisions.CrystalReports.Engine (ReportObject, FieldObject,
// TextObject, BoxObject, LineObject, PictureObject, SubreportObject) and their Border, ObjectFormat,
// FieldFormat and FieldDefinition, read from an <Object> element of a report description.
using System;
using System.Drawing;
using System.Xml;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	/// <summary>
	/// An object in a section: kind, name, bounds in twips, border and format.
	/// </summary>
	public class ReportObject
	{
		internal ReportObject(XmlElement e, ReportObjectKind kind)
		{
			Kind = kind;
			Name = Description.Text(e, "name", kind.ToString());
			Left = Description.Int(e, "left");
			Top = Description.Int(e, "top");
			Width = Description.Int(e, "width");
			Height = Description.Int(e, "height");
			XmlElement b = e.SelectSingleNode("Border") as XmlElement;
			Border = new Border(b == null ? e.OwnerDocument.CreateElement("Border") : b);
			ObjectFormat = new ObjectFormat(e);
		}

		/// <summary>
		/// Makes the object of the class its kind attribute names.
		/// </summary>
		internal static ReportObject Create(XmlElement e)
		{
			ReportObjectKind kind = (ReportObjectKind)Description.Enum(e, "kind", typeof(ReportObjectKind), ReportObjectKind.TextObject);
			switch (kind)
			{
				case ReportObjectKind.FieldObject:
					return new FieldObject(e);
				case ReportObjectKind.TextObject:
					return new TextObject(e);
				case ReportObjectKind.BoxObject:
					return new BoxObject(e);
				case ReportObjectKind.LineObject:
					return new LineObject(e);
				case ReportObjectKind.PictureObject:
					return new PictureObject(e);
				case ReportObjectKind.SubreportObject:
					return new SubreportObject(e);
				default:
					return new ReportObject(e, kind);
			}
		}

		public ReportObjectKind Kind { get; private set; }
		public string Name { get; private set; }
		public int Left { get; private set; }
		public int Top { get; private set; }
		public int Width { get; private set; }
		public int Height { get; private set; }
		public Border Border { get; private set; }
		public ObjectFormat ObjectFormat { get; private set; }
	}

	/// <summary>
	/// A database or special field: field, formula and format attributes, colour and font.
	/// </summary>
	public class FieldObject : ReportObject
	{
		internal FieldObject(XmlElement e) : base(e, ReportObjectKind.FieldObject)
		{
			DataSource = new FieldDefinition(Description.Text(e, "field", ""), Description.Text(e, "formula", ""));
			FieldFormat = new FieldFormat(Description.Text(e, "format", null));
			Color = Description.Color(e, "color", Color.Black);
			Font = Description.Font(e, "font");
		}

		public FieldDefinition DataSource { get; private set; }
		public FieldFormat FieldFormat { get; private set; }
		public Color Color { get; private set; }
		public Font Font { get; private set; }
	}

	/// <summary>
	/// The field a FieldObject shows: its name ("OrderNo", or a special field such as "PageNumber")
	/// and its formula name ("{Orders.OrderNo}").
	/// </summary>
	public class FieldDefinition
	{
		internal FieldDefinition(string name, string formulaName)
		{
			Name = name;
			FormulaName = formulaName;
		}

		public string Name { get; private set; }
		public string FormulaName { get; private set; }
	}

	/// <summary>
	/// A field's display format; FormatString is null when the description gives none.
	/// </summary>
	public class FieldFormat
	{
		internal FieldFormat(string formatString)
		{
			FormatString = formatString;
		}

		public string FormatString { get; private set; }
	}

	/// <summary>
	/// Fixed text: text, colour and font.
	/// </summary>
	public class TextObject : ReportObject
	{
		internal TextObject(XmlElement e) : base(e, ReportObjectKind.TextObject)
		{
			Text = Description.Text(e, "text", "");
			Color = Description.Color(e, "color", Color.Black);
			Font = Description.Font(e, "font");
		}

		public string Text { get; private set; }
		public Color Color { get; private set; }
		public Font Font { get; private set; }
	}

	/// <summary>
	/// A box with its fill colour.
	/// </summary>
	public class BoxObject : ReportObject
	{
		internal BoxObject(XmlElement e) : base(e, ReportObjectKind.BoxObject)
		{
			FillColor = Description.Color(e, "fillColor", Color.White);
		}

		public Color FillColor { get; private set; }
	}

	/// <summary>
	/// A line with its colour and thickness in twips.
	/// </summary>
	public class LineObject : ReportObject
	{
		internal LineObject(XmlElement e) : base(e, ReportObjectKind.LineObject)
		{
			LineColor = Description.Color(e, "lineColor", Color.Black);
			LineThickness = Description.Int(e, "lineThickness");
		}

		public Color LineColor { get; private set; }
		public int LineThickness { get; private set; }
	}

	/// <summary>
	/// A picture; only its bounds are described.
	/// </summary>
	public class PictureObject : ReportObject
	{
		internal PictureObject(XmlElement e) : base(e, ReportObjectKind.PictureObject)
		{
		}
	}

	/// <summary>
	/// A subreport; its subreport attribute names a &lt;Subreport&gt; element of the report description.
	/// </summary>
	public class SubreportObject : ReportObject
	{
		private XmlElement element;

		internal SubreportObject(XmlElement e) : base(e, ReportObjectKind.SubreportObject)
		{
			element = e;
			SubreportName = Description.Text(e, "subreport", "");
		}

		public string SubreportName { get; private set; }

		/// <summary>
		/// Reads the &lt;Subreport&gt; element of that name under the description's root.
		/// </summary>
		public ReportDocument OpenSubreport(string subreportName)
		{
			foreach (XmlElement s in element.OwnerDocument.DocumentElement.SelectNodes("Subreport"))
				if (s.GetAttribute("name") == subreportName)
				{
					ReportDocument r = new ReportDocument();
					r.Read(s, subreportName);
					return r;
				}
			throw new ArgumentException("No subreport named " + subreportName);
		}
	}

	/// <summary>
	/// An object's border: the style of each side, the border colour and the background colour.
	/// </summary>
	public class Border
	{
		/// <summary>
		/// Reads a &lt;Border&gt; element; a side that is not given has no line.
		/// </summary>
		internal Border(XmlElement e)
		{
			TopLineStyle = (LineStyle)Description.Enum(e, "top", typeof(LineStyle), LineStyle.NoLine);
			BottomLineStyle = (LineStyle)Description.Enum(e, "bottom", typeof(LineStyle), LineStyle.NoLine);
			LeftLineStyle = (LineStyle)Description.Enum(e, "left", typeof(LineStyle), LineStyle.NoLine);
			RightLineStyle = (LineStyle)Description.Enum(e, "right", typeof(LineStyle), LineStyle.NoLine);
			BorderColor = Description.Color(e, "color", Color.Black);
			BackgroundColor = Description.Color(e, "background", Color.White);
		}

		public LineStyle TopLineStyle { get; private set; }
		public LineStyle BottomLineStyle { get; private set; }
		public LineStyle LeftLineStyle { get; private set; }
		public LineStyle RightLineStyle { get; private set; }
		public Color BorderColor { get; private set; }
		public Color BackgroundColor { get; private set; }
	}

	/// <summary>
	/// An object's format: whether it can grow and its horizontal alignment.
	/// </summary>
	public class ObjectFormat
	{
		internal ObjectFormat(XmlElement e)
		{
			EnableCanGrow = Description.Bool(e, "canGrow");
			HorizontalAlignment = (Alignment)Description.Enum(e, "align", typeof(Alignment), Alignment.LeftAlign);
		}

		public bool EnableCanGrow { get; private set; }
		public Alignment HorizontalAlignment { get; private set; }
	}
}
