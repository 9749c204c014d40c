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
		private ReportObjectKind kind;
		private string name;
		private int left;
		private int top;
		private int width;
		private int height;
		private Border border;
		private ObjectFormat objectFormat;

		internal ReportObject(XmlElement e, ReportObjectKind kind)
		{
			this.kind = kind;
			name = Description.Text(e, "name", kind.ToString());
			left = Description.Int(e, "left");
			top = Description.Int(e, "top");
			width = Description.Int(e, "width");
			height = Description.Int(e, "height");
			XmlElement b = e.SelectSingleNode("Border") as XmlElement;
			border = new Border(b == null ? e.OwnerDocument.CreateElement("Border") : b);
			objectFormat = new ObjectFormat(e);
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

		public ReportObjectKind Kind
		{
			get { return kind; }
		}

		public string Name
		{
			get { return name; }
		}

		public int Left
		{
			get { return left; }
		}

		public int Top
		{
			get { return top; }
		}

		public int Width
		{
			get { return width; }
		}

		public int Height
		{
			get { return height; }
		}

		public Border Border
		{
			get { return border; }
		}

		public ObjectFormat ObjectFormat
		{
			get { return objectFormat; }
		}
	}

	/// <summary>
	/// A database or special field: field, formula and format attributes, colour and font.
	/// </summary>
	public class FieldObject : ReportObject
	{
		private FieldDefinition dataSource;
		private FieldFormat fieldFormat;
		private Color color;
		private Font font;

		internal FieldObject(XmlElement e) : base(e, ReportObjectKind.FieldObject)
		{
			dataSource = new FieldDefinition(Description.Text(e, "field", ""), Description.Text(e, "formula", ""));
			fieldFormat = new FieldFormat(Description.Text(e, "format", null));
			color = Description.Color(e, "color", Color.Black);
			font = Description.Font(e, "font");
		}

		public FieldDefinition DataSource
		{
			get { return dataSource; }
		}

		public FieldFormat FieldFormat
		{
			get { return fieldFormat; }
		}

		public Color Color
		{
			get { return color; }
		}

		public Font Font
		{
			get { return font; }
		}
	}

	/// <summary>
	/// The field a FieldObject shows: its name ("OrderNo", or a special field such as "PageNumber")
	/// and its formula name ("{Orders.OrderNo}").
	/// </summary>
	public class FieldDefinition
	{
		private string name;
		private string formulaName;

		internal FieldDefinition(string name, string formulaName)
		{
			this.name = name;
			this.formulaName = formulaName;
		}

		public string Name
		{
			get { return name; }
		}

		public string FormulaName
		{
			get { return formulaName; }
		}
	}

	/// <summary>
	/// A field's display format; FormatString is null when the description gives none.
	/// </summary>
	public class FieldFormat
	{
		private string formatString;

		internal FieldFormat(string formatString)
		{
			this.formatString = formatString;
		}

		public string FormatString
		{
			get { return formatString; }
		}
	}

	/// <summary>
	/// Fixed text: text, colour and font.
	/// </summary>
	public class TextObject : ReportObject
	{
		private string text;
		private Color color;
		private Font font;

		internal TextObject(XmlElement e) : base(e, ReportObjectKind.TextObject)
		{
			text = Description.Text(e, "text", "");
			color = Description.Color(e, "color", Color.Black);
			font = Description.Font(e, "font");
		}

		public string Text
		{
			get { return text; }
		}

		public Color Color
		{
			get { return color; }
		}

		public Font Font
		{
			get { return font; }
		}
	}

	/// <summary>
	/// A box with its fill colour.
	/// </summary>
	public class BoxObject : ReportObject
	{
		private Color fillColor;

		internal BoxObject(XmlElement e) : base(e, ReportObjectKind.BoxObject)
		{
			fillColor = Description.Color(e, "fillColor", Color.White);
		}

		public Color FillColor
		{
			get { return fillColor; }
		}
	}

	/// <summary>
	/// A line with its colour and thickness in twips.
	/// </summary>
	public class LineObject : ReportObject
	{
		private Color lineColor;
		private int lineThickness;

		internal LineObject(XmlElement e) : base(e, ReportObjectKind.LineObject)
		{
			lineColor = Description.Color(e, "lineColor", Color.Black);
			lineThickness = Description.Int(e, "lineThickness");
		}

		public Color LineColor
		{
			get { return lineColor; }
		}

		public int LineThickness
		{
			get { return lineThickness; }
		}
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
		}

		public string SubreportName
		{
			get { return Description.Text(element, "subreport", ""); }
		}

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
		private LineStyle topLineStyle;
		private LineStyle bottomLineStyle;
		private LineStyle leftLineStyle;
		private LineStyle rightLineStyle;
		private Color borderColor;
		private Color backgroundColor;

		/// <summary>
		/// Reads a &lt;Border&gt; element; a side that is not given has no line.
		/// </summary>
		internal Border(XmlElement e)
		{
			topLineStyle = (LineStyle)Description.Enum(e, "top", typeof(LineStyle), LineStyle.NoLine);
			bottomLineStyle = (LineStyle)Description.Enum(e, "bottom", typeof(LineStyle), LineStyle.NoLine);
			leftLineStyle = (LineStyle)Description.Enum(e, "left", typeof(LineStyle), LineStyle.NoLine);
			rightLineStyle = (LineStyle)Description.Enum(e, "right", typeof(LineStyle), LineStyle.NoLine);
			borderColor = Description.Color(e, "color", Color.Black);
			backgroundColor = Description.Color(e, "background", Color.White);
		}

		public LineStyle TopLineStyle
		{
			get { return topLineStyle; }
		}

		public LineStyle BottomLineStyle
		{
			get { return bottomLineStyle; }
		}

		public LineStyle LeftLineStyle
		{
			get { return leftLineStyle; }
		}

		public LineStyle RightLineStyle
		{
			get { return rightLineStyle; }
		}

		public Color BorderColor
		{
			get { return borderColor; }
		}

		public Color BackgroundColor
		{
			get { return backgroundColor; }
		}
	}

	/// <summary>
	/// An object's format: whether it can grow and its horizontal alignment.
	/// </summary>
	public class ObjectFormat
	{
		private bool enableCanGrow;
		private Alignment horizontalAlignment;

		internal ObjectFormat(XmlElement e)
		{
			enableCanGrow = Description.Bool(e, "canGrow");
			horizontalAlignment = (Alignment)Description.Enum(e, "align", typeof(Alignment), Alignment.LeftAlign);
		}

		public bool EnableCanGrow
		{
			get { return enableCanGrow; }
		}

		public Alignment HorizontalAlignment
		{
			get { return horizontalAlignment; }
		}
	}
}
