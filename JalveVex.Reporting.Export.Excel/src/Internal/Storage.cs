namespace JalveVex.Reporting.Export.Excel.Internal
{
	/// <summary>
	/// Members carry explicit numbers; casting any other number gives an unnamed Storage.
	/// </summary>
	internal enum Storage
	{		
		Stream			=2, // only thos types are important for us
		Root			=5,
	}
}
