using System;


namespace JalveVex.Reporting.Export.Html
{
	/// <summary>
	/// Виды экспорта в Html
	/// </summary>
	public enum ResultType 
	{
		/// <summary>
		/// Полноценный html файл
		/// </summary>
		HtmlFile,
		/// <summary>
		/// Фрагмент без шапки/хвоста
		/// </summary>
		HtmlFragment
	}

	/// <summary>
	/// Формат рисунков
	/// </summary>
	public enum ImagesFormat 
	{
		/// <summary>
		///	Jpeg
		///	</summary>
		Jpeg,
		/// <summary>
		///	Gif
		///	</summary>
		Gif,
		/// <summary>
		///	Png
		///	</summary>
		Png
	}

	/// <summary>
	/// Формат сохранения
	/// </summary>
	public enum Formatting 
	{
		/// <summary>
		/// Ячейки сохраняются с символами перевода каретки, делая
		/// результирующий html-файл легко читаемым. Отнимает больше времени и
		/// занимаем больше памяти
		/// </summary>
		Readable,
		/// <summary>
		/// Html-файл компактен, но не читаем для человека. Сохраняется быстрее
		/// и требует меньше памяти.
		/// </summary>
		Compact
	}

	/// <summary>
	/// Режим экспорта
	/// </summary>
	public enum ExportMode
	{
		/// <summary>
		/// Весь документ будет в одной незаполненной ячейке, таблица не строится.
		/// </summary>
		Span,
		/// <summary>
		/// Постройка и сохранение таблицы.
		/// </summary>
		Table,
		/// <summary>
		/// Постройка и сохранение таблицы для каждой страницы.
		/// </summary>
		TablePerPage
	}
}
