using System;
using JalveVex.Reporting.DOM;
using Color=System.Drawing.Color;
using ContentAlignment=System.Drawing.ContentAlignment;
using JalveVex.Basics.Text;
using JalveVex.Basics.Drawing;

namespace JalveVex.Reporting.Export.Excel.Adapters
{
	public class TextBoxExcelAdapter:ExcelAdapter
	{
		public TextBoxExcelAdapter(ReportControl control):base(control)
		{
		}

		/// <summary>
		/// Maps each of the nine ContentAlignment values onto one horizontal and one vertical
		/// spreadsheet alignment.
		/// </summary>
		void SetAlign(MSExcel.Range r, ContentAlignment align)
		{
			//Хоризонтальное выравнивание
			switch(align)
			{
				case ContentAlignment.BottomLeft:
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.TopLeft:
					r.HorizontalAlignment = MSExcel.XlHAlign.xlHAlignLeft;
					break;

				case ContentAlignment.BottomCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.TopCenter:
					// Centre spreads across the whole range, so the text centres over merged-width
					// cells without merging them.
					r.HorizontalAlignment = MSExcel.XlHAlign.xlHAlignCenterAcrossSelection;
					break;

				case ContentAlignment.BottomRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.TopRight:
					r.HorizontalAlignment = MSExcel.XlHAlign.xlHAlignRight;
					break;
			}
			//Вертикальное выравнивание
			switch(align)
			{
				case ContentAlignment.TopLeft:
				case ContentAlignment.TopCenter:
				case ContentAlignment.TopRight:
					r.VerticalAlignment = MSExcel.XlVAlign.xlVAlignTop;
					break;

				case ContentAlignment.MiddleLeft:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.MiddleRight:
					r.VerticalAlignment = MSExcel.XlVAlign.xlVAlignCenter;
					break;

				case ContentAlignment.BottomLeft:
				case ContentAlignment.BottomCenter:
				case ContentAlignment.BottomRight:
					r.VerticalAlignment = MSExcel.XlVAlign.xlVAlignBottom;
					break;
				 default: break;
			}
		}

		void SetFont(MSExcel.Range r, System.Drawing.Font font)
		{
			r.Font.Name = font.Name;

			r.Font.FontStyle = font.Style.ToString();
			r.Font.Size = font.Size;
			r.Font.Strikethrough = font.Strikeout;

			if (font.Underline)
				r.Font.Underline = MSExcel.XlUnderlineStyle.xlUnderlineStyleSingle;
			else
				r.Font.Underline = MSExcel.XlUnderlineStyle.xlUnderlineStyleNone;

			r.Font.Italic = font.Italic;
			r.Font.Bold = font.Bold;
		}

		int GetColor(Color color)
		{
			// Spreadsheet colours pack red in the low byte, so the order is reversed from ARGB:
			// pure red (255,0,0) gives 255, pure blue gives 16711680.
			int c=(color.B<<16)+(color.G<<8)+color.R;//Наоборот почему-то
			return c;
		}

		MSExcel.XlLineStyle GetLineStyle(LineStyle lineStyle)
		{
			MSExcel.XlLineStyle xlLineStyle = MSExcel.XlLineStyle.xlLineStyleNone;
			switch(lineStyle)
			{
				case LineStyle.None:
					xlLineStyle=MSExcel.XlLineStyle.xlLineStyleNone;
					break;

				case LineStyle.SolidLine:
					xlLineStyle=MSExcel.XlLineStyle.xlContinuous;
					break;

				case LineStyle.DotDashed:
					xlLineStyle=MSExcel.XlLineStyle.xlDashDot;
					break;

				case LineStyle.Dashed:
					xlLineStyle=MSExcel.XlLineStyle.xlDash;
					break;

				case LineStyle.Dotted:
					xlLineStyle=MSExcel.XlLineStyle.xlDot;
					break;

				case LineStyle.DashDotted:
					xlLineStyle=MSExcel.XlLineStyle.xlDashDotDot;
					break;
			}

			return xlLineStyle;
		}

		void SetBorderLine(MSExcel.Border xlBorder, BorderLine borderLine)
		{
			xlBorder.Color=GetColor(borderLine.Color);
			xlBorder.LineStyle=GetLineStyle(borderLine.Style);

			// Weight is set only for visible lines; widths 0, 1, up to 1.5 and above map to
			// hairline, thin, medium and thick.
			if(borderLine.Style!=LineStyle.None)
			{
				if(borderLine.Width==0)
					xlBorder.Weight=MSExcel.XlBorderWeight.xlHairline;
				else if(borderLine.Width==1)
					xlBorder.Weight=MSExcel.XlBorderWeight.xlThin;
				else if(borderLine.Width<=1.5)
					xlBorder.Weight=MSExcel.XlBorderWeight.xlMedium;
				else
					xlBorder.Weight=MSExcel.XlBorderWeight.xlThick;
			}
		}

		void SetBorder(MSExcel.Range r, Border border)
		{
			if(border!=null)
			{
				SetBorderLine(r.Borders[MSExcel.XlBordersIndex.xlEdgeLeft],border.LeftLine);
				SetBorderLine(r.Borders[MSExcel.XlBordersIndex.xlEdgeRight],border.RightLine);
				SetBorderLine(r.Borders[MSExcel.XlBordersIndex.xlEdgeTop],border.TopLine);
				SetBorderLine(r.Borders[MSExcel.XlBordersIndex.xlEdgeBottom],border.BottomLine);  
			}
		}

		void SetText(MSExcel.Range r, TextFormat format, string text)
		{
			// Carriage returns are dropped so CRLF line breaks become single line feeds inside the
			// cell.
			string e = text.Replace("\r","");

			if(format!=null)
			{
				switch(format.FormatStyle)
				{
					case TextFormatStyle.Auto:
						// The leading apostrophe stores the text literally, so it is not parsed as
						// a number, date or formula.
						r.FormulaR1C1 = "'"+e;
						break;

					case TextFormatStyle.DateTime:
						// Other styles let the spreadsheet parse the value, then apply the
						// report's mask as the number format.
						r.FormulaR1C1 = e;
						r.NumberFormat = format.FormatMask;
						break;

					case TextFormatStyle.Number:
						r.FormulaR1C1 = e;
						r.NumberFormat = format.FormatMask;
						break;

					case TextFormatStyle.Currency:
						r.FormulaR1C1 = e;
						r.NumberFormat = format.FormatMask;
						break;

					case TextFormatStyle.Other:
						r.FormulaR1C1 = e;
						r.NumberFormat = format.FormatMask;
						break;

					case TextFormatStyle.Text:
						r.FormulaR1C1 = e;
						r.NumberFormat = format.FormatMask;
						break;

					case TextFormatStyle.Percent:
						r.FormulaR1C1 = e;
						r.NumberFormat = format.FormatMask;
						break;
				}
			}
			else
			{
				// Without a format the text is likewise kept literal.
				r.FormulaR1C1 = "'"+e;
			}
		}
		
		/// <summary>
		/// Controls whose edges are not in the grid get no range and are skipped.
		/// </summary>
		public override void Render(ExcelFile file)
		{
			MSExcel.Range xlRange=file.GetRange(Control.PageBounds);
			if(xlRange!=null)
			{
				TextBox t=(TextBox)Control;
				// Text and font go into the top-left cell only; alignment, fill, text colour and
				// borders apply to the whole covered range.
				MSExcel.Range xlCell=(MSExcel.Range)xlRange.Cells[1,1];

				SetText(xlCell,t.TextFormat,t.Text);
					
				if(t.Angle!=0)
					xlRange.Orientation=t.Angle;

				SetAlign(xlRange,t.TextAlign);
				SetFont(xlCell,t.Font);

				// White fill is treated as no fill, so the sheet shows through instead of painting
				// cells white.
				if(t.Fill!=null && t.Fill.GetReplaceColor()!=Color.White)
					xlRange.Interior.Color=GetColor(t.Fill.GetReplaceColor());
				else
					xlRange.Interior.ColorIndex=MSExcel.XlColorIndex.xlColorIndexNone;

				if(t.TextFill!=null)
					xlRange.Font.Color=GetColor(t.TextFill.GetReplaceColor());

				SetBorder(xlRange,t.Border);
			}
		}
	}
}
