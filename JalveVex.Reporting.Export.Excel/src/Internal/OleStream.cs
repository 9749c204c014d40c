/*
 * Represents one named stream in an OleDocument and writes its bytes straight into file sectors.
 * Whenever the last sector is full, it asks the document for a new sector chained to it. Its first
 * sector is allocated when the stream is created.
 */
using System;

namespace JalveVex.Reporting.Export.Excel.Internal
{
	internal class OleStream
	{
		#region Private members
		internal int FirstSector
		{
			get
			{
				return firstSector;
			}
		}

		private int firstSector = 0;
		private int lastSector = 0;
		private int countSector = 0;
		private string name = "";
		private int length = 0;

		private OleDocument document = null;

		internal OleStream(OleDocument document, string name)
		{
			this.name = name;
			this.document = document;
			this.firstSector = document.GetFreeSector(-1);
			this.lastSector = firstSector;
			this.countSector = 1;						
            this.length = 0;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// First fills the room left in the last sector, then chains new sectors. For example, with
		/// length 300, writing 1000 bytes puts 212 bytes in the current sector, then 512 and 276
		/// bytes in two new ones.
		/// </summary>
		public void Write(byte[] buff, int startIndex, int size)
		{           
			int index = startIndex;
			int curblock = Math.Min(countSector * OleDocument.BytePerSector - length, size);
			
			if (curblock > 0)
			{
                int i = document.WriteSector(lastSector, length % OleDocument.BytePerSector, buff, index, curblock);
                index += i;
				length += i;
			}

            int deficit = size - (index - startIndex);

			if (deficit > 0)
			{
				int sectorCount = (deficit + OleDocument.BytePerSector - 1) / OleDocument.BytePerSector;
				for (int j = 0; j < sectorCount; j++)
				{
					int block = ((deficit > OleDocument.BytePerSector)? OleDocument.BytePerSector : deficit);
					lastSector = document.GetFreeSector(lastSector);
					countSector++;
                    int i = document.WriteSector(lastSector, 0, buff, index, block);
                    deficit -= i;
                    index += i;
					length += i;
				}
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		public int Length
		{
			get
			{
				return length;
			}
		}

		public OleDocument Document
		{
			get
			{
				return document;
			}
		}

		/// <summary>
		/// Pads with zeros up to 4096 bytes, which is eight sectors. A stream already that long is
		/// unchanged, so a second call adds nothing.
		/// </summary>
		public void Close()
		{
			int offset = OleDocument.BytePerSector * 8 - Length;
			if (offset > 0)
			{
				byte[] buff = new byte[offset];
				Write(buff, 0, buff.Length);
			}
		}
		#endregion

	}
}
