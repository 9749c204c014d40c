namespace JalveVex.Reporting.Export.Html
{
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
