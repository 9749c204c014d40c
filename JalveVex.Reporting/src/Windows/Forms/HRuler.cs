/*
 * Paints a horizontal ruler: a grey page band with a white area inside the margins, an optional
 * selection highlight, numbered marks every Step units with minor ticks between them, and a framed
 * grey box over the FreeSpace strip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalveVex.Reporting.Windows.Forms
{
	internal class HRuler : RulerBase
	{
		protected override void Draw(PaintEventArgs e)
		{
			e.Graphics.FillRectangle(SystemBrushes.ScrollBar, FreeSpace + StartPage, 0, PageLenght, Height);
			e.Graphics.FillRectangle(Brushes.White, FreeSpace + StartPage + NearMargin, 0, PageLenght - FarMargin - NearMargin, Height);

			if(SelectionVisible)
			{
				e.Graphics.FillRectangle(
					Brushes.Lavender, 
					FreeSpace + SelectionStart, 0,
					SelectionEnd - SelectionStart, Height);
			}

			// Starts one mark before the first visible one, so the minor ticks between that mark
			// and the next are still drawn.
			for(int k = (int)((-StartPage)/(UnitSize * Step)) - 1;
				k <= (int)((Width - FreeSpace - StartPage)/(UnitSize * Step));
				k++)
			{
				float x = FreeSpace + StartPage + UnitSize * Step * k;

				String text = (k * Step).ToString();
				float textStart = x - e.Graphics.MeasureString(text, Font).Width/2;
				// Labels are centred on their mark, and any label that would start inside the
				// FreeSpace box is skipped.
				if(textStart > FreeSpace) 
				{
					e.Graphics.DrawString(text, Font, Brushes.Black, textStart, 4, StringFormat.GenericDefault);
				}

				e.Graphics.DrawLine(Pens.Black, x, 5 + Font.Height, x, Height);

				for(int n = 1; n < Divisions; n++)
				{
					float tx = x + UnitSize * Step/Divisions * n;
					e.Graphics.DrawLine(Pens.Black, tx, 8 + Font.Height, tx, Height);
				}
			}

			// Drawn last so the box covers the ticks that fall into FreeSpace.
			if(FreeSpace > 0)
			{
				e.Graphics.FillRectangle(SystemBrushes.ScrollBar, 0, 0, FreeSpace, Height - 1);
				e.Graphics.DrawRectangle(Pens.Black, 0, 0, FreeSpace, Height - 1);
			}


		}

	}
}
