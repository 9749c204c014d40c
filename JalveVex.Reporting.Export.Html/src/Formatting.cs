namespace JalveVex.Reporting.Export.Html
{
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
}
