using System;
using System.IO;
using System.Collections;
using System.Drawing;

namespace JalveVex.Reporting.Export.CSV
{
	/// <summary>
	/// Описывает класс для хранения данных в CSV-формате.
	/// </summary>
	public class CSVFile
	{
		private string separator = ";";
		
		private ArrayList texts = new ArrayList();
		private ArrayList points = new ArrayList();
		private ArrayList xx = new ArrayList();
		private ArrayList yy = new ArrayList();
		private float currentY = 0;
		
		/// <summary>
		/// Инициализирует новый объект CSVFile.
		/// </summary>
		public CSVFile()
		{
		}
		
		/// <summary>
		/// Получает или задает разделитель между столбцами.
		/// </summary>
		public string Separator
		{
			get	{return separator;}
			set	{separator = value;}
		}
		
		void AddXX(float x)
		{
			// Keeps each distinct coordinate once; these lists define the grid's columns and rows.
			if(xx.IndexOf(x) == -1)
				xx.Add(x);
		}
		
		void AddYY(float y)
		{
			if(yy.IndexOf(y) == -1)
				yy.Add(y);
		}
		
		string ConvertString(string s)
		{
			// Quotes the text and doubles inner quotes, so separators and quotes inside text
			// survive.
			return "\"" + s.Replace("\"", "\"\"") + "\"";
		}
		
		/// <summary>
		/// Добавляет текст в указанную позицию CSV-файла.
		/// </summary>
		/// <param name="rect">Позиция</param>
		/// <param name="text">Текст.</param>
		public void AddText(RectangleF rect, string text)
		{
			// Coordinates are scaled by 25.4/300 and rounded to whole units, so nearby items snap
			// to the same column; e.g. X 600 becomes 51.
			float x = (float)Math.Round(rect.Location.X / 300 * 25.4f, 0);
			// Adds the accumulated height of earlier pages so rows from different pages never
			// share a Y.
			float y = (float)Math.Round((rect.Location.Y + currentY) / 300 * 25.4f, 0);
			texts.Add(ConvertString(text));
			points.Add(new PointF(x, y));
			AddXX(x);
			AddYY(y);
		}
		
		/// <summary>
		/// Сохраняет CSV-файл в файловой системе.
		/// </summary>
		/// <param name="fileName">Имя файла.</param>
		public void Save(string fileName)
		{
			FileStream stream = new FileStream(fileName, FileMode.Create);
			Save(stream);
			stream.Close();
		}
		
		/// <summary>
		/// Сохраняет CSV-файл в потоке.
		/// </summary>
		/// <param name="stream">Поток.</param>
		public void Save(Stream stream)
		{
			// Nothing is written, not even an empty line, when no text was added.
			if(xx.Count == 0 || yy.Count == 0)
				return;
			
			StreamWriter writer = new StreamWriter(stream);
			
			xx.Sort();
			yy.Sort();
			
			bool[] hasAnyText = new bool[yy.Count];
			string[,] cells = new string[yy.Count, xx.Count];
			for(int i = 0; i < texts.Count; i++)
			{
				string s = (string)texts[i];
				// Never true after quoting, since every stored text has at least its two quotes.
				if(s.Length == 0)
					continue;
				
				float x = ((PointF)points[i]).X;
				float y = ((PointF)points[i]).Y;
								
				// Two texts at the same snapped position share a cell; the later one overwrites
				// the earlier.
				cells[yy.IndexOf(y), xx.IndexOf(x)] = s;
				hasAnyText[yy.IndexOf(y)] = true;
			}
			
			for(int k = 0; k < yy.Count; k++)
			{
				// Rows holding no text are dropped from the output.
				if(!hasAnyText[k])
					continue;
				
				for(int j = 0; j < xx.Count; j++)
				{
					// Every cell, including the last, is followed by a separator, so each line
					// ends with one.
					if(cells[k, j] != null)
						writer.Write(cells[k, j] + Separator);
					else
						writer.Write(Separator);
				}
				writer.WriteLine();
			}
			// The writer is flushed but not closed, so the caller's stream stays open.
			writer.Flush();
		}
		
		/// <summary>
		/// Заканчивает страницу и смещает позицию для следующей.
		/// </summary>
		public void EndPage(SizeF size)
		{
			currentY += size.Height;
		}
	}
}
