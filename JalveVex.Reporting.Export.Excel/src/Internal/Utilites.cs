/*
 * Small helpers for binary output. Fill repeats a byte or a four-byte int. Deficit gives the
 * distance up to the next multiple: 300 and 512 give 212. Quotient rounds division up: 1000 and
 * 128 give 8.
 */
using System.IO;

namespace JalveVex.Reporting.Export.Excel.Internal
{
	/// <summary>
	/// Доп. методы
	/// </summary>
	internal class Utilites
	{
		private Utilites()
		{
		}

		public static void Fill(BinaryWriter writer, byte fill, int count)
		{
			for (int i = 0; i < count; i++)
			{
				writer.Write(fill);
			}
		}

        public static void Fill(BinaryWriter writer, int fill, int count)
        {
            for (int i = 0; i < count; i++)
            {
                writer.Write(fill);
            }
        }

		public static int Deficit(int value, int mod)
		{
			return (mod - (value % mod)) % mod;
		}

		public static int Quotient(int value, int mod)
		{
			return ((value / mod) + ((value % mod == 0)? 0 : 1));
		}
	}
}
