/*
 * Provides report controls that display text. TextControl keeps a single stored object behind both
 * Text and Value, takes Font and TextFill from its own settings or else from the style that
 * GetStyle returns, limits rotation to quarter turns and supports text search. TextBox adds
 * painting, CanGrow/CanShrink height calculation and rendering. Render builds a fresh TextBox,
 * fills it through the PopulateProperties chain (base class first) and adds it to the engine's
 * production page. Font and TextFill are copied only when set on the control itself, so unset ones
 * are left to the copy's own fallback.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using JalveVex.Basics.Text;
using JalveVex.Basics.Utils;
using JalveVex.Reporting.View;
using JalveVex.Reporting.DOM.Design;



namespace JalveVex.Reporting.DOM
{
    #region TextControl: Base class for controls that can be displayed on a report page and can hold a text string
	public class TextControl : Box
	{
        [Category("Appearance"), DefaultValue(""), Stored(StoredModes.Always)
        , Editor(typeof(TextEditor), typeof(UITypeEditor))]
		public string Text
		{
			get
			{
				// Text is a string view of the shared value field: null reads as empty, and
				// anything else reads as its ToString().
				if(value==null)
				{
					return string.Empty;
				}
				return value.ToString();
			}
			set
			{
                // An empty string is stored as null, so clearing Text makes Value null as well;
                // any non-empty string replaces whatever object Value held.
                if (value == string.Empty)
                {
                    this.value = null;
                }
                else
                {
                    this.value = value;
                }
			}
		}
		[Browsable(false), ReportBindable]
		[Category("Appearance"), DefaultValue(null)]
		public object Value
		{
			get
			{
				return this.value;
			}
			set
			{
				this.value=value;
			}
		}
		private object value=null;

		private TextFormat textFormat=null;

		[Stored(StoredModes.Data)]
		[Category("Appearance"), DefaultValue(null)]
		public TextFormat TextFormat
		{
			get
			{
				return textFormat;
			}
			set
			{
				textFormat=value;
			}
		}

		/// <summary>
		/// Static and shared by every instance; it is returned only when neither the control nor
		/// its style supplies a font.
		/// </summary>
		protected static readonly Font DefaultFont=new Font("Arial", 12);
		
		private Font font=null;

		[Stored(StoredModes.Always)]
		[Category("Appearance"), ReportBindable]
		public Font Font
		{
			get
			{
				// Resolution order is the control's own font, then the style's font, then
				// DefaultFont.
				if(this.font==null)
				{
					Style s=GetStyle();
					if(s==null)
					{
						return DefaultFont;
					}
					else
					{
						return s.Font;
					}
				}
				else
				{
					return this.font;
				}
			}
			set
			{
				font=value;
			}
		}
		/// <summary>
		/// These follow the designer's ShouldSerialize/Reset naming pattern: the font counts as set
		/// only when assigned directly, and resetting returns it to the style fallback.
		/// </summary>
		public bool ShouldSerializeFont()
		{
			return font!=null;
		}
		public void ResetFont()
		{
			font=null;
		}
		private ContentAlignment textAlign=ContentAlignment.MiddleCenter;
		
		[DefaultValue(ContentAlignment.MiddleCenter), Stored(StoredModes.Always), Category("Appearance"), ReportBindable]
		public ContentAlignment TextAlign
		{
			get
			{
				return textAlign;
			}
			set
			{
				textAlign=value;
			}
		}
				

		protected override void PopulateProperties(ReportControl production)
		{
			base.PopulateProperties(production);

			// Add the subclass -specific properties
            TextControl a=production as TextControl;
			// Text is copied before TextBox.PopulateProperties runs, which may overwrite it with a
			// formatted value.
			a.Text=this.Text;
			a.TextAlign=this.TextAlign;
			// Only an explicitly set font is copied; copying the getter's result would freeze a
			// style or default font into the production.
			if(this.ShouldSerializeFont())
			{
				a.Font=this.Font;
			}
		}
        #region TextFill: Color of the text
        private FillPattern textFill=null;

        [ReportBindable]
        [Stored(StoredModes.Data), Category("Appearance")]
        public FillPattern TextFill
        {
            get
            {
                // Same fallback as Font, except that with no own fill and no style the result is
                // null; PaintContent then uses black.
                if(this.textFill!=null)
                {
                    return this.textFill;
                }
                else
                {
                    Style s=GetStyle();
                    if(s!=null)
                    {
                        return s.TextFill;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            set
            {
                this.textFill = value;
            }
        }
		public bool ShouldSerializeTextFill()
		{
			return textFill!=null;
		}
		public void ResetTextFill()
		{
			textFill=null;
		}
		#endregion
        private int angle=0;
		
		[ReportBindable]
		[Stored(StoredModes.Always)]
		[Category("Appearance"), DefaultValue(0)]
        public int Angle
		{
			get
			{
				return angle;
			}
			set
			{
				// Only 0, 90, 180 and 270 are accepted. Any other value returns early and keeps
				// the previous angle, so setting 45 after 90 leaves 90.
				switch(value)
				{
					case 0:
						break;
					case 90:
						break;
					case 180:
						break;
					case 270:
						break;
					default:
						return;
				}
				angle=value;
			}
		}
		public override bool FindText(string pattern, FindTextOptions options)
		{
			// Concatenating with an empty string turns a null pattern into empty; an empty pattern
			// then matches any text because IndexOf returns 0.
			string txt=""+Text;
			string p=""+pattern;
			// For a case-insensitive search both sides are upper-cased, so pattern "abc" finds
			// "xABCx".
			if(!options.MatchCase)
			{
				txt=txt.ToUpper();
				p=p.ToUpper();
			}
			if(txt.IndexOf(p)==-1)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
	}
	#endregion
	#region TextBox: textbox control
	[ToolboxBitmap( typeof(TextBox))]
	public class TextBox: TextControl
	{
		#region CanGrow and CanShrink
		private bool canGrow=false;

		[ReportBindable]
		[Stored(StoredModes.Always)]
		[Category("Render"), DefaultValue(false)]
        public bool CanGrow
		{
			get
			{
				return canGrow;
			}
			set
			{
				canGrow=value;
			}
		}
        private bool canShrink=false;

		[ReportBindable]
		[Category("Render"), DefaultValue(false)]
		[Stored(StoredModes.Always)]
        public bool CanShrink
		{
			get
			{
				return canShrink;
			}
			set
			{
				canShrink=value;
			}
		}
		#endregion

        /// <summary>
        /// Maps ContentAlignment onto a StringFormat: Alignment carries the horizontal part (Near =
        /// left) and LineAlignment the vertical part (Near = top). A new object is returned on each
        /// call, so the caller owns it.
        /// </summary>
        private StringFormat GetStringFormat()
		{
			StringFormat result=new StringFormat();
			switch(TextAlign)
			{
				case ContentAlignment.MiddleCenter:
					result.Alignment=StringAlignment.Center;
					result.LineAlignment=StringAlignment.Center;
					break;
				case ContentAlignment.MiddleLeft:
					result.Alignment=StringAlignment.Near;
					result.LineAlignment=StringAlignment.Center;
					break;
				case ContentAlignment.MiddleRight:
					result.Alignment=StringAlignment.Far;
					result.LineAlignment=StringAlignment.Center;
					break;
				case ContentAlignment.TopCenter:
					result.Alignment=StringAlignment.Center;
					result.LineAlignment=StringAlignment.Near;
					break;
				case ContentAlignment.TopLeft:
					result.Alignment=StringAlignment.Near;
					result.LineAlignment=StringAlignment.Near;
					break;
				case ContentAlignment.TopRight:
					result.Alignment=StringAlignment.Far;
					result.LineAlignment=StringAlignment.Near;
					break;
				case ContentAlignment.BottomCenter:
					result.Alignment=StringAlignment.Center;
					result.LineAlignment=StringAlignment.Far;
					break;
				case ContentAlignment.BottomLeft:
					result.Alignment=StringAlignment.Near;
					result.LineAlignment=StringAlignment.Far;
					break;
				case ContentAlignment.BottomRight:
					result.Alignment=StringAlignment.Far;
					result.LineAlignment=StringAlignment.Far;
					break;
			}
			return result;
		}
		/// <summary>
		/// Swaps width and height for quarter turns, translates, then rotates by degrees. The
		/// switch reads Angle rather than degrees, so the two must agree; PaintContent passes
		/// Angle.
		/// </summary>
		private RectangleF RotateGraphics(float degrees, Graphics g, RectangleF r)
		{
			RectangleF r1=r;
			switch(Angle)
			{
				case 0:
					break;
				case 90:
					// For 90 and 270 the returned layout rectangle has width and height exchanged,
					// e.g. 100×20 becomes 20×100.
					r1=new RectangleF(r.Left, r.Top, r.Height, r.Width);
					g.TranslateTransform(r.Width, 0.0f);
					break;
				case 180:
					g.TranslateTransform(r.Width, r.Height);
					break;
				case 270:
					r1=new RectangleF(r.Left, r.Top, r.Height, r.Width);
					g.TranslateTransform(0.0f, r.Height);
					break;
			}
			g.RotateTransform(degrees);
			return r1;
		}

		protected override void PaintContent(PaintArguments args)
		{
			Graphics g=args.Graphics;
			VectorRect r=this.ContentRectangle;
			RectangleF r1;
			GraphicsContainer state1 = null;
			r1=r;
			// The container isolates the page-unit change and the transforms, and EndContainer
			// below undoes them so later painting is unaffected.
			if(Angle!=0)
			{
				state1 = g.BeginContainer();
				g.PageUnit=GraphicsUnit.Document;

				r1=this.RotateGraphics(Angle, g, r1);

			}
			StringFormat f= GetStringFormat();
			
			Brush b;
			if(TextFill!=null)
			{
				b=TextFill.CreateBrush(r1);
			}
			else
			{
				b=new SolidBrush(Color.Black);
			}
			g.TextRenderingHint=TextRenderingHint.ClearTypeGridFit;
			string txt=Text;
			// With no value but a binding on Value, the binding expression is shown in angle
			// brackets, e.g. <Amount>, so an unbound layout still shows what will appear there.
			if(this.Value==null)
			{
				if(this.DataBindings.FindBinding("Value")!=null)
				{
					txt="<"+this.DataBindings.FindBinding("Value").Expression+">";
				}
			}
			else
			{
				if(this.TextFormat!=null)
				{
					// This formats the string form of the value, not the raw Value object.
					txt=this.TextFormat.FormatValue(txt);
				}
			}
			GraphicsUtils.DrawString(g, txt, this.Font, b, r1, f);
			// The brush and the StringFormat are created on each paint, so they are disposed here.
			b.Dispose();
			f.Dispose();
			if(Angle!=0)
			{
				g.EndContainer(state1);
			}
		}
		/// <summary>
		/// RenderHeight starts at the designed height and changes only for CanGrow/CanShrink with
		/// an angle of 0 or 180; rotated text keeps the designed height.
		/// </summary>
		protected override void CalculateRenderHeight()
		{
			this.RenderHeight=this.Size.Height;
			// If the height of the rectangle is "CanGrow", enlarge it as needed
			if(this.CanGrow || this.CanShrink)
			{
                if (Angle == 0 || Angle == 180)
                {
                    SizeF curSize = (SizeF)this.ContentRectangle.Size;
                    // Setting the height to 50000 keeps the measurement from being limited
                    // vertically, while the content width still wraps the text.
                    curSize.Height = 50000f;


                    float txtHeight = GraphicsUtils.MeasureString(Engine.GetGraphics(), Text, Font, curSize, GetStringFormat()).Height;
                    // Example: designed height 30, measured text 40, margins 2 and 2 give 44;
                    // CanGrow raises RenderHeight to 44, while CanShrink alone leaves it at 30.
                    float calcHeight = txtHeight + this.Margins.Top + this.Margins.Bottom;
                    if (this.CanGrow)
                    {
                        if (calcHeight > this.Size.Height)
                        {
                            this.RenderHeight = calcHeight;
                        }
                    }
                    if (this.CanShrink)
                    {
                        if (calcHeight < this.Size.Height)
                        {
                            this.RenderHeight = calcHeight;
                        }
                    }
                }
			}
		}
		
		public override void InitNew()
		{
			base.InitNew ();
			// A newly placed box shows placeholder text instead of an empty box.
			this.Text="text";
		}
		protected override void PopulateProperties(ReportControl production)
		{
			base.PopulateProperties(production);

			// Add the subclass -specific properties
			TextBox a=production as TextBox;
			if(this.ShouldSerializeTextFill())
			{
				a.TextFill=this.TextFill;
			}
			// With a TextFormat, the production's Text becomes the formatted Value, replacing the
			// raw text that the base copied.
			if(this.TextFormat!=null)
			{
				a.Text=this.TextFormat.FormatValue(this.Value);
			}
			a.Angle=this.Angle;
		}
		/// <summary>
		/// Only the new copy goes onto the production page; this design-time control is left
		/// unchanged apart from its production.
		/// </summary>
		public override void Render()
		{
			TextBox production=new TextBox();

			this.PopulateProperties(production);
			
			this.RenderLocation(production);
			this.Engine.ProductionPage.Controls.Add(production);
		}
	}
	#endregion
}
