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
}
