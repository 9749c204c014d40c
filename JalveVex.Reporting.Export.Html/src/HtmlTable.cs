using System;
using System.Collections;
using System.Drawing;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Export.Html.Adapters;
using JalveVex.Reporting.Export.Tracing;

namespace JalveVex.Reporting.Export.Html
{
	/// <summary>
	/// Описывает html-таблицу
	/// </summary>
	public class HtmlTable
	{
		#region Поля
        
		private string title = string.Empty;
		private TableTracer tracer = new TableTracer();
		private JalveVex.Reporting.DOM.PageCollection pc ; // Страницы
		private Cell leftCell = null;
		private Cell topCell = null;

		#endregion

		#region Свойства
        /// <summary>
        /// Описывает карту расположению компонентов, выводимых на экран
        /// </summary>
		public TableTracer Tracer{get{return tracer;}}
		 #endregion


		#region Методы
		/// <summary>
		/// Сохраняет отчет в html-виде
		/// </summary>
		/// <param name="context"></param>
		public void Save(IHtmlContext context)
		{
			// Проверяем, надо ли сохранять?
			if (context.Filter.ExportMode != ExportMode.Span)
			{
				// In Span mode no table is written at all.
				InternalWrite(context);
			}
		}
		#endregion //Методы

        #region Группа конструкторов
        /// <summary>
        /// Создает таблицу HTML
        /// </summary>
        /// <param name="title">Заголовок таблицы</param>
        public HtmlTable(string title)
        {
            this.title = title;
        }
        #endregion
       
        /// <summary>
        /// Страницы отчета
        /// </summary>
        public PageCollection PageCollection{get{return pc;}}

	
        /// <summary>
        /// Отрисовывает страницы в таблице HTML
        /// </summary>
        /// <param name="pages">Страницы отчета</param>
        /// <param name="callback">Метод обратного вызова для поддержки экспорта</param>
		public void Render(PageCollection pages,TableTracer.SupportControlCallback callback)
		{
            // The background lists are cleared so that controls from an earlier render do not
            // reach the next background image.
            backgroundControls.Clear();
            backgroundControlNames.Clear();

            pc=pages;
			// Очищаем таблицу
			tracer.ClearTable();
			// Трассируем страницы
			tracer.Trace(pages,callback);
		}
        /// <summary>
        /// Отрисовывает страницы в таблице HTML
        /// </summary>
        /// <param name="pages">Страницы отчета</param>
        /// <param name="callback">Метод обратного вызова для поддержки экспорта</param>
        /// <param name="renderControl">Метод обратного вызова для обработки на фаза построения таблицы стилей HTML</param>

    		public void Render(PageCollection pages,TableTracer.SupportControlCallback callback, TableTracer.RenderControlCallback renderControl)
		{
            backgroundControls.Clear();
            backgroundControlNames.Clear();

            pc=pages;
			// Очищаем таблицу
			tracer.ClearTable();
			// Трассируем страницы
			tracer.Trace(pages,callback, renderControl);
		}

        /// <summary>
        /// Отрисовывает страницу в таблице HTML
        /// </summary>
        /// <param name="page">Страница отчета</param>
        /// <param name="callback">Метод обратного вызова для поддержки экспорта</param>
		public void Render(JalveVex.Reporting.DOM.Page page,TableTracer.SupportControlCallback callback)
		{
            backgroundControls.Clear();
            backgroundControlNames.Clear();

            pc=new PageCollection();
            pc.Add(page);

			// Очищаем таблицу
			tracer.ClearTable();
			// Трассируем страницы
			tracer.Trace(page,callback);
		}
        /// <summary>
        /// Отрисовывает страницу в таблице HTML
        /// </summary>
        /// <param name="page">Страница отчета</param>
        /// <param name="callback">Метод обратного вызова для поддержки экспорта</param>
        /// <param name="renderControl">Метод обратного вызова для обработки на фаза построения таблицы стилей HTML</param>

		public void Render(JalveVex.Reporting.DOM.Page page,TableTracer.SupportControlCallback callback, TableTracer.RenderControlCallback renderControl)
		{
            backgroundControls.Clear();
            backgroundControlNames.Clear();

            pc=new PageCollection();
            pc.Add(page);

			// Очищаем таблицу
			tracer.ClearTable();
			// Трассируем страницы
			tracer.Trace(page,callback, renderControl);
		}

		#region Методы работы с сохранением
		
		#region Общие методы сохранения

        /// <summary>
        /// Сохраняем информацию о страницах отчета в виде таблицы html
        /// </summary>
        /// <param name="context"></param>
		private void InternalWrite(IHtmlContext context)
		{
			// Сохранить таблицу
			// Целиком
			WriteTable(context);
		}
		#endregion

        /// <summary>
        /// Левая верхняя координата всех элементов, разложенных в таблицу для экспорта. Позиция процесса экспорта
        /// </summary>
		internal Cell LeftCell{get{return leftCell;}}
        /// <summary>
        /// Координата верхней строки таблицы для экспорта. Позиция процесса экспорта
        /// </summary>
		internal Cell TopCell{get{return topCell;}}
		#endregion

		#region Таблица html
        internal void SetBackground(DOM.ReportControl c)
        {
            // Controls are kept unique by name. A second control with an already known name is
            // ignored, even if it is a different object.
            if (!backgroundControlNames.Contains(c.Name))
            {
                backgroundControls.Add(c);
                backgroundControlNames.Add(c.Name);
            }
        }
        /// <summary>
        /// Формируем задний фон таблицы - самый глубоко в стопке наложения графических объектов
        /// </summary>
        /// <returns>Задний фон таблицы в виде точечного рисунка</returns>
        private Bitmap GetBackgroundImage()
        {
            float maxy = 0.0f;
            float miny = float.PositiveInfinity;
            float minx = float.PositiveInfinity;
            float maxx = 0.0f;
            // The loop takes the bounding box of all background controls. The caller only comes
            // here when the list is non-empty, otherwise the minimums would stay infinite.
            foreach (ReportControl c in backgroundControls)
            {
                minx = Math.Min(minx, c.Bounds.Left);
                maxx = Math.Max(maxx, c.Bounds.Right);
                miny = Math.Min(miny, c.Bounds.Top);
                maxy = Math.Max(maxy, c.Bounds.Bottom);
            }

            const float scaleFactor = 0.32f; //коэффициент уменьшения размеров
            int fullWidth = Math.Max(1, (int) ((maxx - minx) * scaleFactor)); //сужаем рисунок
            int fullHeight = Math.Max(1, (int) ((maxy - miny) * scaleFactor)); //укорачиваем рисунок
            // The bitmap is the background extent scaled by 0.32 and truncated, so an extent of
            // 250 by 100 gives an 80 by 32 pixel image. An extent under about 3.2 in either
            // direction still gets 1 pixel, since the Bitmap constructor rejects a zero size.
            Bitmap bmp = new Bitmap(fullWidth, fullHeight);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // After this line, drawing is in millimetres. The white fill therefore uses the
                // unscaled extent, not the pixel size.
                g.PageUnit = GraphicsUnit.Millimeter;
                g.FillRectangle(Brushes.White, 0, 0, (int) (maxx-minx), (int) (maxy-miny));
                // Controls are painted from the last added to the first, so the control passed
                // first to SetBackground ends up on top.
                for (int ind = backgroundControls.Count - 1; ind >= 0; ind--)
                {
                    ReportControl c = (ReportControl) backgroundControls[ind];
                    g.ResetTransform();
                    g.TranslateTransform(c.Bounds.Left - minx, c.Bounds.Top - miny);
                    c.Paint(new PaintArguments(g, new VectorRect(0f, 0f, 0f, 0f)));
                }
            }
            return bmp;
        }
        private  ArrayList backgroundControls=new ArrayList();
        private  ArrayList backgroundControlNames=new ArrayList();

		/// <summary>
		/// Сохраняет таблицу html
		/// </summary>
		private void WriteTable(IHtmlContext context)
		{
			context.Writer.WriteBeginTag("table");
			context.Writer.WriteAttribute("border","0");
			context.Writer.WriteAttribute("cellspacing","0");
			context.Writer.WriteAttribute("cellpadding","0");
			// X holds column boundaries, so its last entry is the right edge of the grid. There
			// are X.Count - 1 columns, and X must not be empty.
			context.Writer.WriteAttribute("width",context.FormatUnits(tracer.X[tracer.X.Count-1]));
            if (context.SupportImages && backgroundControls.Count > 0)
            {
                // The bitmap is disposed as soon as AddImage returns, so the image must be fully
                // consumed inside that call.
                using (Bitmap fon = GetBackgroundImage())
                    context.Writer.WriteAttribute("background", context.AddImage(fon));
            }
			context.Writer.Write('>');
			context.WriteLine();

			context.IncIndent();
			WriteHeadTable(context);
			WriteBodyTable(context);
			context.DecIndent();

			context.Writer.WriteEndTag("table");
			context.WriteLine();
		}

        /// <summary>
        /// Формируем заголовочную часть таблицы отчета
        /// </summary>
		private void WriteHeadTable(IHtmlContext context)
		{
			// Сохраняем заголовочную часть таблицы
			if (context.Filter.PreserveOriginalSizes)
			{
				context.Writer.WriteFullBeginTag("thead");
				context.WriteLine();

				context.IncIndent();
				// This header row holds only empty th cells and serves to fix the column widths.
				context.Writer.WriteFullBeginTag("tr");
				context.WriteLine();

				context.IncIndent();
				for (int i=0; i<tracer.X.Count-1; i++)
				{
					context.Writer.WriteBeginTag("th");
					if (context.Filter.PreserveOriginalSizes)
					{
						// Column widths are truncated to whole units: boundaries of 10.0 and 25.7
						// give 15. Row heights are not truncated.
						context.Writer.WriteAttribute("width",context.FormatUnits((int)(tracer.X[i+1]-tracer.X[i])));
					}
					context.Writer.Write('>');
					context.Writer.WriteEndTag("th");
					context.WriteLine();
				}
				context.DecIndent();

				context.Writer.WriteEndTag("tr");
				context.DecIndent();
				context.WriteLine();

				context.Writer.WriteEndTag("thead");
				context.WriteLine();
			}
		}

        /// <summary>
        /// Формируем тело таблицы
        /// </summary>
		private void WriteBodyTable(IHtmlContext context)
		{
			// Сохраняем тело таблицы
			context.Writer.WriteFullBeginTag("tbody");
			context.WriteLine();

			context.IncIndent();
			for (int i=0;i<tracer.Y.Count-1;i++)
			{
				// Unless blank cells are kept, a row made of a single cell is skipped entirely.
				if (context.Filter.PreserveBlankCells || tracer.CountXCells(i)!=1)
				{
					// Сохраняем сроку
					context.Writer.WriteBeginTag("tr");
					if (context.Filter.PreserveOriginalSizes)
					{
						context.Writer.WriteAttribute("height",context.FormatUnits(tracer.Y[i+1]-tracer.Y[i]));
					}
					context.Writer.Write('>');
					context.WriteLine();

					context.IncIndent();
					WriteRowTable(context,i);
					context.DecIndent();

					context.Writer.WriteEndTag("tr");
					context.WriteLine();
				}
			}
			context.DecIndent();

			context.Writer.WriteEndTag("tbody");
			context.WriteLine();
		}

        /// <summary>
        /// Сохраняем отдельную строку
        /// </summary>
		private void WriteRowTable(IHtmlContext context,int rowNumber)
		{
			// Сохраняем ячейку
			for (int i=0;i<tracer.CountXCells(rowNumber);i++)
			{
				Cell cell=tracer.GetCell(i,rowNumber);
				Vector span=tracer.GetCellSpan(i,rowNumber);
				ReportControl theControl = cell.Control;
				// Обрабатываем только те ячейки, в которых есть управляющий элемент 
				if (context.Filter.PreserveBlankCells || theControl!=null)
				{
					// A control spanning several grid positions is met once per position. The
					// Render flag makes sure it is written only at the first one. This class never
					// clears the flag.
					if (!cell.Render)
					{
						HtmlAdapter adapter=null;
						if (theControl!=null)  adapter=context.Filter.FindAdapter(theControl.GetType());

						context.Writer.WriteBeginTag("td");
						// The span is truncated to int, so a span of 1.9 counts as 1 and gets no
						// attribute.
						if ((int)span.X>1) // Область ячейки по X
						{
							context.Writer.WriteAttribute("colspan",((int)span.X).ToString());
						}

						if (theControl!=null)
						{
							// Only cells holding a control get a rowspan. Blank cells span columns
							// only.
							if ((int)span.Y>1) // Область ячейки по Y
							{
								context.Writer.WriteAttribute("rowspan",((int)span.Y).ToString());
							}
						}

						// The style attribute has to be written before the tag is closed with '>'.
						// An empty or null style is left out.
						if (adapter!=null)
						{
							adapter.RenderStyle(theControl,context);
							string cellstyle=adapter.RenderStyleCell(theControl,context);
							if (cellstyle!=null && cellstyle!=string.Empty)
							{
								context.Writer.WriteAttribute("style", cellstyle);
							}
						}

						context.Writer.Write('>');
						if (adapter!=null)
						{
							adapter.RenderBody(theControl,context);
						}

						context.Writer.WriteEndTag("td");
						context.WriteLine();
						cell.Render=true;
					}
				}
			}
		}
		#endregion
	}
}
