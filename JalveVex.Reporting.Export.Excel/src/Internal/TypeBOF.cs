/*
 * Defines two named integer codes: Workbookglobals is 0x5, Worksheet is 0x10.
 */
namespace JalveVex.Reporting.Export.Excel.Internal
{
    internal enum TypeBOF
	{
		Workbookglobals		=0x5,		 
		Worksheet			=0x10,	
	}	
}
