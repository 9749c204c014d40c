namespace JalveVex.Reporting.Export.Html
{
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
}
