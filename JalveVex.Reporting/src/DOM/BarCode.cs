/*
 * Draws a bar code inside a report box. A single painter object, created with the control, stores
 * the code, type, colors, label and angle, and every appearance property reads and writes it
 * directly. Render builds a fresh BarCode, copies each setting into it through PopulateProperties,
 * places it with RenderLocation and adds it to the engine's production page. PaintContent resolves
 * the font, gives it to the painter and draws into the content rectangle. Font is the one setting
 * kept outside the painter, so it can fall back to the style's font.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM.Design;
using JalveVex.Reporting.Generator;
using JalveVex.Reporting.Rendering;

namespace JalveVex.Reporting.DOM
{
	[ToolboxBitmap(typeof(BarCode))]
	public class BarCode : Box
	{
		/// <summary>
		/// Backing store for every property except Font; each BarCode has its own painter, so
		/// output copies never share state with their template.
		/// </summary>
		BarCodePainter barCode = new BarCodePainter();

		#region Properties

		[DefaultValue(false)]
		[ReportBindable]
		[Stored]
		[Category("Appearance")]
		public bool ShowCheckDigit
		{
			get { return barCode.ShowCheckDigit; }
			set { barCode.ShowCheckDigit = value; }
		}

		[Category("Appearance")]
		[Stored]
		[ReportBindable]
		[DefaultValue(0)]
		public int Angle
		{
			get { return barCode.Angle; }
			set { barCode.Angle = value; }
		}

		[ReportBindable]
		[Category("Appearance")]
		[DefaultValue(true)]
		[Stored]
		public bool ShowLabel
		{
			get { return barCode.ShowLabel; }
			set { barCode.ShowLabel = value; }
		}

		[DefaultValue(false)]
		[ReportBindable]
		[Stored]
		[Category("Appearance")]
		public bool CalcCheckSumm
		{
			get { return barCode.CheckSumm; }
			set { barCode.CheckSumm = value; }
		}

		[Category("Appearance")]
		[ReportBindable]
		[Stored]
		[DefaultValue(BarCodeType.Code128)]
		public BarCodeType CodeType
		{
			get { return barCode.CodeType; }
			set { barCode.CodeType = value; }
		}

		[ReportBindable]
		[Stored]
		[Category("Appearance")]
		public Color BarColor
		{
			get { return barCode.BarColor; }
			set { barCode.BarColor = value; }
		}

		/// <summary>
		/// Color defaults cannot be written as attribute constants, so the ShouldSerialize/Reset
		/// pairs tell the designer that black is the default bar color.
		/// </summary>
		public bool ShouldSerializeBarColor()
		{
			return BarColor != Color.Black;
		}

		public void ResetBarColor()
		{
			BarColor = Color.Black;
		}

		[ReportBindable]
		[Stored]
		[Category("Appearance")]
		public Color BackColor
		{
			get { return barCode.BackColor; }
			set { barCode.BackColor = value; }
		}

		/// <summary>
		/// Transparent is the default background; any other color is stored.
		/// </summary>
		public bool ShouldSerializeBackColor()
		{
			return BackColor != Color.Transparent;
		}

		public void ResetBackColor()
		{
			BackColor = Color.Transparent;
		}

		[ReportBindable]
		[Stored]
		[Category("Appearance")]
		public BarCodeLabelPosition LabelPosition
		{
			get { return barCode.LabelPosition; }
			set { barCode.LabelPosition = value; }
		}

		/// <summary>
		/// BottomCenter is the default label position, declared through this pair rather than a
		/// DefaultValue attribute.
		/// </summary>
		public bool ShouldSerializeLabelPosition()
		{
			return this.LabelPosition != BarCodeLabelPosition.BottomCenter;
		}

		public void ResetLabelPosition()
		{
			this.LabelPosition = BarCodeLabelPosition.BottomCenter;
		}

		[ReportBindable]
		[Category("Appearance")]
		[Stored]
		public Color TextColor
		{
			get { return barCode.TextColor; }
			set { barCode.TextColor = value; }
		}

		public bool ShouldSerializeTextColor()
		{
			return TextColor != Color.Black;
		}

		public void ResetTextColor()
		{
			TextColor = Color.Black;
		}

		[DefaultValue(2f)]
		[ReportBindable]
		[Category("Appearance")]
		[Stored]
		public float BarRatio
		{
			get { return barCode.BarRatio; }
			set { barCode.BarRatio = value; }
		}

		[ReportBindable]
		[DefaultValue("")]
		[Stored]
		[Category("Appearance")]
		[Editor(typeof(TextEditor), typeof(UITypeEditor))]
		public String Code
		{
			get { return barCode.Code; }
			set { barCode.Code = value; }
		}

		protected readonly Font DefaultFont = new Font("Arial", 12);
		/// <summary>
		/// Null means no font was set here; the getter then resolves one instead.
		/// </summary>
		Font font = null;
		[Stored]
		[Category("Appearance")]
		[ReportBindable]
		public Font Font
		{
			get
			{
				// Resolution order is the explicit font, then the style's font, then Arial 12:
				// with no font and no style the bar code uses DefaultFont.
				if (font == null)
				{
					Style style = GetStyle();
					if (style == null)
						return DefaultFont;
					else
						return style.Font;
				}
				else
					return font;
			}
			set { font = value; }
		}

		/// <summary>
		/// Only an explicitly set font is stored, so a font inherited from the style is not written
		/// out as if it were this control's own.
		/// </summary>
		public bool ShouldSerializeFont()
		{
			return font != null;
		}

		public void ResetFont()
		{
			font = null;
		}

		#endregion

		protected override void PopulateProperties(ReportControl production)
		{
			base.PopulateProperties(production);

			// Render passes a new BarCode here; the copies below assume the cast succeeds.
			BarCode production1 = production as BarCode;
			// The font is copied only when set here, so otherwise the output resolves its font
			// through its own style lookup.
			if (this.ShouldSerializeFont())
				production1.Font = Font;
			production1.BackColor = this.BackColor;
			production1.BarColor = this.BarColor;
			production1.BarRatio = this.BarRatio;
			production1.Code = this.Code;
			production1.CodeType = this.CodeType;
			production1.ShowLabel = this.ShowLabel;
			production1.LabelPosition = this.LabelPosition;
			production1.TextColor = this.TextColor;
			production1.ShowCheckDigit = this.ShowCheckDigit;
			production1.Angle = this.Angle;
			production1.CalcCheckSumm = this.CalcCheckSumm;
		}

		public override void Render()
		{
			// The template is never placed on the page; a separate copy carrying the current
			// values is.
			BarCode production = new BarCode();
			this.PopulateProperties(production);
			base.RenderLocation(production);
			Engine.ProductionPage.Controls.Add(production);
		}

		public override void InitNew()
		{
			// Newly created controls start with a sample code, so the box shows bars as soon as it
			// is dropped.
			Code = "123456";
		}

		protected override void PaintContent(PaintArguments args)
		{
			base.PaintContent(args);
			Graphics g = args.Graphics;
			RectangleF bounds = ContentRectangle;

			// The font is handed over before every draw because the resolved value can change when
			// the style changes.
			barCode.Font = Font;
			barCode.DrawBarCode(g, bounds);
		}
	}
}
