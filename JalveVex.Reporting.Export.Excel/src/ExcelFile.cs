/*
 * Builds a worksheet grid through a hidden, non-interactive Excel application. Callers pass each
 * page and control rectangle to AddRect, call EndPage after each page so later coordinates sit
 * below it, and then call EndMatrix, which turns the gaps between collected edges into column
 * widths and row heights. GetRange maps a rectangle onto the cells between its edges, Save writes
 * the workbook, and Dispose or Close quits Excel.
 */
using System;
using System.Collections;
using System.Drawing;

namespace JalveVex.Reporting.Export.Excel
{
	using Excel=MSExcel;

	public class ExcelFile:IDisposable
	{
		#region Property - XlsApp

		Excel.Application xlsApp;

		public Excel.Application XlsApp
		{
			get{return xlsApp;}
		}

		#endregion

		#region Property - Visible

		public bool Visible
		{
			get
			{
				return xlsApp.Visible;
			}

			set
			{
				if(xlsApp.Visible!=value)
				{
					xlsApp.Visible=value;
				}
			}
		}

		#endregion


		Excel.Workbook workbook=null;

		SortedList xx=new SortedList();
		SortedList yy=new SortedList();

		readonly float colScale=0.048f;
		readonly float rowScale=0.24f;

		float currentY=0;

		public ExcelFile()
		{
			xlsApp = new Excel.ApplicationClass();
			xlsApp.DisplayAlerts = false;
			xlsApp.Interactive = false;
			xlsApp.Visible = false;

			xlsApp.EnableAnimations=false;
			xlsApp.EnableEvents=false;
			xlsApp.EnableAutoComplete=false;
			
			workbook=NewWorkbook();

			// ActiveWindow needs the workbook opened just above.
			xlsApp.ActiveWindow.DisplayGridlines=false;
		}

		public Excel.Workbook NewWorkbook()
		{
			return xlsApp.Workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
		}

		public void Dispose()
		{
			if(xlsApp!=null)
			{
				xlsApp.Quit();
				xlsApp=null;
			}
		}

		/// <summary>
		/// Edge index k is the left edge of column k+1, so with edges 0, 100 and 250 a rectangle
		/// from 0 to 250 covers columns 1 and 2; null if any rounded edge was never added.
		/// </summary>
		public Excel.Range GetRange(RectangleF rect)
		{
			int x1=xx.IndexOfValue(Round(rect.Left));
			int y1=yy.IndexOfValue(Round(rect.Top+currentY));
			int x2=xx.IndexOfValue(Round(rect.Right));
			int y2=yy.IndexOfValue(Round(rect.Bottom+currentY));

			Excel.Worksheet worksheet = (Excel.Worksheet)workbook.ActiveSheet;

			if(x1!=-1 && y1!=-1 && x2!=-1 && y2!=-1)
				return worksheet.get_Range(worksheet.Cells[y1+1,x1+1],worksheet.Cells[y2,x2]);
			else
				return null;
		}
		
		public void Close()
		{
			Dispose();
		}

		public void Save(string fileName)
		{
			if(workbook!=null)
			{
				workbook.Close(true, fileName, false);
			}
		}

		void AddXY(float x, float y)
		{
			if(!xx.ContainsKey(x))
				xx.Add(x,x);

			if(!yy.ContainsKey(y))
				yy.Add(y,y);
		}

		float Round(float x)
		{
			return (float)Math.Round(x,0);
		}

		/// <summary>
		/// Edges are rounded to whole units and shifted down by the heights of the pages ended so
		/// far.
		/// </summary>
		public void AddRect(RectangleF rect)
		{
			float x1=Round(rect.Location.X);
			float y1=Round(rect.Location.Y+currentY);

			AddXY(x1,y1);

			x1=Round(rect.Location.X+rect.Width);
			y1=Round(rect.Location.Y+currentY+rect.Height);

			AddXY(x1,y1);
		}

		public void EndPage(float pageHeight)
		{
			currentY+=Round(pageHeight);
		}

		public void EndMatrix()
		{
			currentY=0;

			Excel.Worksheet worksheet = (Excel.Worksheet)workbook.ActiveSheet;

			for(int i=1; i<xx.Count; i++)
			{
				Excel.Range xlCell=(Excel.Range)worksheet.Cells[1,i];
				xlCell.ColumnWidth=Math.Round((((float)xx.GetByIndex(i)-(float)xx.GetByIndex(i-1))*colScale),0);
			}

			for(int i=1; i<yy.Count; i++)
			{
				Single h=(float)yy.GetByIndex(i)-(float)yy.GetByIndex(i-1);
				Single h2=(float)Math.Round(h*rowScale,0);

				// A gap over 300 units gets a new edge 300 units below its top and a 72-point row
				// (300 times 0.24); the rest is sized on the next pass, so a 500-unit gap gives
				// rows of 72 and 48.
				if(h>300)
				{
					Single y=(float)yy.GetByIndex(i-1)+300;
					AddXY(0,y);

					h2=72;
				}

				Excel.Range xlCell=(Excel.Range)worksheet.Cells[i,1];

				xlCell.RowHeight=h2;

			}
		}
	}
}
