/*
 * Orders OleStream objects by name length first, then compares names of equal length with
 * string.Compare; "Ab" therefore sorts before "Book".
 */
using System.Collections;

namespace JalveVex.Reporting.Export.Excel.Internal
{
    internal class StreamNameComparer : IComparer
    {
        #region IComparer Members

        public int Compare(object x, object y)
        {
            int result = 0;

            string nameX = (x as OleStream).Name;
            string nameY = (y as OleStream).Name;

            result = nameX.Length - nameY.Length;

            if (result == 0)
            {
                result = string.Compare(nameX, nameY);
            }
            return result;
        }

        #endregion
    }
}
