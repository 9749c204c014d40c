/*
 * Paints the vertical ruler: a grey page strip with a white area between the margins, an optional
 * lavender selection band, and numbered major ticks every Step units with Divisions minor ticks
 * between them. The top FreeSpace is then covered by a grey box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalveVex.Reporting.Windows.Forms
{
	internal class VRuler : RulerBase
	{
		protected override void Draw(PaintEventArgs e)
		{
			e.Graphics.FillRectangle(SystemBrushes.ScrollBar, 0, FreeSpace + StartPage, Width, PageLenght);
			e.Graphics.FillRectangle(Brushes.White, 0, FreeSpace + StartPage + NearMargin, Width, PageLenght - FarMargin - NearMargin);

			if(SelectionVisible)
			{
				e.Graphics.FillRectangle(
					Brushes.Lavender, 
					0, FreeSpace + SelectionStart,
					Width, SelectionEnd - SelectionStart);
			}

			// Starts one tick above the first visible one, so minor ticks reaching into view are
			// still drawn.
			for(int k = (int)((-StartPage)/(UnitSize * Step)) - 1;
				k <= (int)((Height - FreeSpace - StartPage)/(UnitSize * Step));
				k++)
			{
				float x = FreeSpace + StartPage + UnitSize * Step * k;

				String text = (k * Step).ToString(); 
				float textStart = x - Font.Height/2;
				// Labels that would start inside the top box are skipped.
				if(textStart > FreeSpace)
				{
					e.Graphics.DrawString(text, Font, Brushes.Black, 4, textStart, StringFormat.GenericDefault);
				}

				e.Graphics.DrawLine(Pens.Black, Width, x, Width - 10, x);

				for(int n = 1; n < Divisions; n++)
				{
					float tx = x + UnitSize * Step/Divisions * n;
					e.Graphics.DrawLine(Pens.Black, Width, tx, Width - 6, tx);
				}
			}

			if(FreeSpace > 0)
			{
				e.Graphics.FillRectangle(SystemBrushes.ScrollBar, 0, 0, Width - 1, FreeSpace);
				e.Graphics.DrawRectangle(Pens.Black, 0, 0, Width - 1, FreeSpace);
			}


		}
	}
}
