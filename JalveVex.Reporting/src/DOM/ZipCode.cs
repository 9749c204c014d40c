/*
 * A report box that holds a code string and a color and paints the code with a ZipCodePainter
 * sized from the box's content height. During rendering, PopulateProperties copies both values
 * onto the production copy. InitNew gives a new instance a sample code.
 */
using System.ComponentModel;
using System.Drawing;

using JalveVex.Basics;
using JalveVex.Basics.Drawing;

namespace JalveVex.Reporting.DOM {
[ToolboxBitmap(typeof(ZipCode))]
public class ZipCode : Box {
	public ZipCode() {}

	//------------------------------Public Props
	[Category("Appearance"), DefaultValue(""), ReportBindable]
	[Stored(StoredModes.Default)]
	public string Code {
		get { return code; }
		set { code = value; }
	}

	[ReportBindable]
	[Stored(StoredModes.Default)]
	[Category("Appearance")]
	public Color Color {
    get { return color; }
    set { color = value; }
	}

	//------------------------------Design & Init

	public override void InitNew() {
		code = "1234567890";
	}

	//------------------------------Render

	ZipCodePainter painter = new ZipCodePainter(); 
	/// <summary>
	/// Starts empty, which matches the DefaultValue("") declared on Code.
	/// </summary>
	string code = string.Empty;
  Color color = Color.Black;

  protected override void PaintContent(JalveVex.Reporting.DOM.PaintArguments args) {
    Graphics graphics = args.Graphics;

    VectorRect er = ContentRectangle;

    // Lit segments draw in Color, unlit ones in light gray.
    painter.ActiveColor = color;
    painter.InactiveColor = Color.LightGray;
    // All digit metrics follow the content height. For a height of 60, the digits are 30 wide and
    // 6 apart, with segments 1 thick.
    painter.DigitHeight = er.Height;
    painter.DigitWidth = er.Height / 2;
    painter.DigitSpace = er.Height / 10;
    painter.SegmentThickness = er.Height / 60;
    painter.PaintString(graphics, ContentRectangle.Location, code);
	}

  protected override void PopulateProperties(ReportControl production) {
    base.PopulateProperties(production);
    ZipCode zipCode = (ZipCode)production;
    zipCode.Code = code;
    zipCode.Color = color;
  }
}
}
