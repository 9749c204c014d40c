using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Reflection;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Export;
using JalveVex.Reporting.Export.CSV.Adapters;
using JalveVex.Reporting.Export.CSV;

namespace JalveVex.Reporting.Export.CSV
{
	/// <summary>
	/// Класс фильтра для экспортирования отчтов в CVS-формат.
	/// </summary>
	[ToolboxBitmap(typeof(CSVExportFilter))]
	public class CSVExportFilter : ExportFilter
	{
		/// <summary>
		/// Доступные адаптеры.
		/// </summary>
		public static readonly Hashtable Adapters = new Hashtable();
		
		private string separator = ",";
		
		/// <summary>
		/// Инициализирует новый объект CSVExportFilter.
		/// </summary>
		public CSVExportFilter()
		{
		}
		
		/// <summary>
		/// Инициализирует новый объект CSVExportFilter.
		/// </summary>
		/// <param name="container">Контейнер ассоциируемый с текущим фильтром.</param>
		public CSVExportFilter(IContainer container)
		{
			container.Add(this);
		}
		
		/// <summary>
		/// Static CTOR.
		/// </summary>
		static CSVExportFilter()
		{
			// Registration runs once per type load, making both the CSV and TXT filters available
			// through ExportFilters.
			ExportFilter.ExportFilters.Add(CSVExportFilterFactory.Factory);
			ExportFilter.ExportFilters.Add(TXTExportFilterFactory.Factory);
			
			// Registering the same control type twice throws, because Hashtable.Add rejects
			// duplicate keys.
			RegisterAdapter(typeof(ReportControl), typeof(ReportControlCSVAdapter));
			RegisterAdapter(typeof(TextBox), typeof(TextBoxCSVAdapter));
		}
		
		public override ExportFilterFactory GetFactory()
		{
			return CSVExportFilterFactory.Factory;
		}
		
		/// <summary>
		/// Получает или задает разделитель между столбцами.
		/// </summary>
		public string Separator
		{
			get	{return separator;}
			set	{separator = value;}
		}
		
		CSVFile ExportDocument(Document document)
		{
			CSVFile csv = new CSVFile();
			// CSVFile defaults to a semicolon, so the filter's separator must be copied over
			// explicitly.
			csv.Separator = Separator;
			foreach(Page page in document.Pages)
			{			
				foreach(ReportControl control in page.Controls)
				{
					CSVAdapter adapter = CreateAdapter(control);
					// Controls whose adapter is null are skipped.
					if(adapter != null)
						adapter.Render(csv);
				}
				
				// Shifts the vertical offset so the next page's text lands below this one in the
				// same grid.
				csv.EndPage(page.Size);
			}
			
			return csv;
		}
		
		void ExportDocument(Document document, Stream stream)
		{
			ExportDocument(document).Save(stream);
		}
		
		void ExportDocument(Document document, string fileName)
		{
			ExportDocument(document).Save(fileName);
		}
		
		/// <summary>
		/// Экспортирует отчет в формат CSV-файла.
		/// </summary>
		/// <param name="document">Отчет.</param>
		/// <param name="fileName">Имя файла.</param>
		/// <param name="showDialog">Определяет, должен ли отображаться диалог перед сохранением.</param>
		public override void Export(Document document, string fileName, bool showDialog)
		{
			// The showDialog flag is ignored.
			ExportDocument(document, fileName);
		}
		
		/// <summary>
		/// Экспортирует отчет в формат CSV-файла.
		/// </summary>
		/// <param name="document">Отчет.</param>
		/// <param name="stream">Поток.</param>
		public void Export(Document document, Stream stream)
		{
			ExportDocument(document, stream);
		}
		
		/// <summary>
		/// Отобразить диалоговое окно свойств фильтра.
		/// </summary>
		public override void ShowDialog()
		{
		}
		
		/// <summary>
		/// Регистрирует адаптер для экспортирования контрола в CSV-формат.
		/// </summary>
		/// <param name="controlType">Тип контрола.</param>
		/// <param name="adapterType">Тип адаптера.</param>
		public static void RegisterAdapter(Type controlType, Type adapterType)
		{
			Adapters.Add(controlType, adapterType);
		}
		
		/// <summary>
		/// Находит тип адаптера для экспортирования контрола.
		/// </summary>
		/// <param name="type">Тип контрола.</param>
		/// <returns>Тип адаптера.</returns>
		public static Type FindAdapterType(Type type)
		{
			// Walks up the inheritance chain so the nearest registered base type wins; returns
			// null if none matches before Object.
			for(; type != typeof(Object); type = type.BaseType)
			{
				if(Adapters.ContainsKey(type))
					return (Type)Adapters[type];
			}
			return null;
		}
		
		public static CSVAdapter CreateAdapter(ReportControl control)
		{
			Type adapterType = FindAdapterType(control.GetType());
			// Adapters must expose a public constructor taking a single ReportControl; a null
			// adapter type here throws rather than returning null.
			return (CSVAdapter)adapterType.GetConstructor(new Type[]{typeof(ReportControl)}).Invoke(new object[]{control});
		}
	}
}
