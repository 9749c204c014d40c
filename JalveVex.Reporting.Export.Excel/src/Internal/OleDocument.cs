/*
 * Writes a compound (OLE) file of 512-byte sectors straight into a seekable stream. The header
 * takes the first 512 bytes, and sector n starts at byte (n + 1) * 512. GetFreeSector hands out
 * sectors in order, so a sector's number is also its index in the FAT list, and each OleStream
 * chains its own sectors through that list. Flush must be the last call. It pads and closes the
 * streams, writes the header, writes the directory into newly allocated sectors, and only then
 * writes the FAT, which has to describe every sector, its own included.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using JalveVex.Basics.Localization;

namespace JalveVex.Reporting.Export.Excel.Internal
{
	internal class OleDocument
	{
		#region Private Members

        public const int BytePerSector = 512;

		private struct FatBlockMark
		{
			public const int EndOfChainSector = -2;
			public const int FreeSector		  = -1;
			public const int FatSector		  = -3;
			public const int DifSector		  = -4;
		}

        private string application = "";
            
		public string Application 
		{
			get
			{
				return application;
			}
			set
			{
				application = value;
			}
		}
        private DateTime creationDate = DateTime.Today;

		public DateTime CreationDate
		{
			get
			{
				return creationDate;
			}
			set
			{
				creationDate = value;
			}
		}

		private string title = "";

		public string Title
		{
			get
			{
				return title;
			}
			set
			{
				title = value;
			}
		}
        private Stream resultStream = null;
        
		private ArrayList streams = new ArrayList();

        /// <summary>
        /// Holds one int per allocated sector: the number of the next sector in the same chain, or
        /// a mark from FatBlockMark.
        /// </summary>
        private ArrayList FAT = new ArrayList();

        private int countNode = 0;
        private StorageRecord sR = null;
		#endregion

        public OleDocument(Stream stream)
        {
            resultStream = stream;   
        }

		#region Private methods

		/// <summary>
		/// Appends a sector marked as end of chain and returns its number; pass -1 to start a new
		/// chain. When endSector is 0 or more, that sector must currently end its chain and is
		/// linked to the new one; otherwise an exception is thrown.
		/// </summary>
		internal int GetFreeSector(int endSector)
		{
            int result = 0;		    
            FAT.Add(FatBlockMark.EndOfChainSector);
            result = FAT.Count-1;

            if (endSector >= 0) 
            {
                if ((int)FAT[endSector] == FatBlockMark.EndOfChainSector) 
                {
                    FAT[endSector] = result;	
                }
                else 
                {
                    throw new Exception("Bad chain in FAT");
                }			
            }
		    return result;
		}


		/// <summary>
		/// Copies up to size bytes from buff, starting at index, into the sector at offset bytes
		/// in; size is cut to what buff holds past index. The data is followed by zeros, as many as
		/// size falls short of a multiple of 512: 300 bytes are followed by 212 zeros. Returns the
		/// number of bytes written, which is 0 when nothing was written.
		/// </summary>
		internal int WriteSector(int sectorNumber, int offset, byte[] buff, int index, int size)
		{
			if (size > buff.Length - index)
			{
				size = buff.Length - index;
			}
            
            if (size != 0)
            {
                BinaryWriter wr = new BinaryWriter(resultStream);
                wr.Seek(((sectorNumber + 1) * BytePerSector) + offset, SeekOrigin.Begin);
                wr.Write(buff, index, size);
                int k = Utilites.Deficit(size, BytePerSector);
                if (k > 0)
                {
                    byte[] buf2 = new byte[k];
                    wr.Write(buf2, 0, buf2.Length);
                }
            }           
			return size;
		}

		/// <summary>
		/// Writes whole sectors first and the remainder last: 1300 bytes fill two sectors and 276
		/// bytes of a third, which is then padded. The sector numbers used must already be
		/// allocated one after another.
		/// </summary>
		internal void WriteSequanceSector(int startSector, byte[] buff)
		{
			for (int i = 0; i < buff.Length / BytePerSector; i++)
			{
				WriteSector(startSector++, 0, buff, i*BytePerSector, BytePerSector);
			}
            WriteSector(startSector++, 0, buff, (buff.Length/BytePerSector)*BytePerSector, buff.Length % BytePerSector);
		}

        /// <summary>
        /// Patches one int at an absolute offset, so header fields can be filled in once their
        /// values are known.
        /// </summary>
        private void WriteIntoHeader(int offset, int value)
        {
            BinaryWriter wr = new BinaryWriter(resultStream);
            wr.Seek(offset, SeekOrigin.Begin);
            wr.Write(value);            
        }

		/// <summary>
		/// Builds the 512-byte header in memory: fixed fields run up to 0x4C, and 109 slots for FAT
		/// sector numbers, all -1 at this point, fill the rest. The FAT count at 0x2C and the
		/// directory start at 0x30 stay -1, and the DIFAT fields stay -1 and 0, until WritePSS and
		/// WriteFAT patch them.
		/// </summary>
		private void WriteHeader()
		{
            MemoryStream stream = new MemoryStream();
            BinaryWriter wr = new BinaryWriter(stream);

            wr.Write(new byte[]{0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1}, 0, 8);
		    Utilites.Fill(wr, (byte)0, 16);
			wr.Write((short)0x003E);
			wr.Write((short)0x0003);
			wr.Write((short)-2);
			wr.Write((short)(Math.Log(BytePerSector, 2)));
			wr.Write((short)6);
			wr.Write((short)0);
			wr.Write((int)0);
			wr.Write((int)0);
            wr.Write((int)-1);
			wr.Write((int)-1);
			wr.Write((int)0);
			wr.Write((int)0);
			wr.Write(FatBlockMark.EndOfChainSector);
			wr.Write((int)0);
			wr.Write((int)-1);
			wr.Write((int)0);
			Utilites.Fill(wr, FatBlockMark.FreeSector, 109);

            WriteSector(-1, 0, stream.GetBuffer(), 0, BytePerSector);		
		}

        /// <summary>
        /// Arranges the sorted streams as a balanced binary tree by making the middle stream the
        /// node, and writes the entries in preorder. The left child is therefore always the next
        /// entry, and the right child comes after the whole left subtree. With three streams, the
        /// middle one is entry 1, its left child is entry 2 and its right child is entry 3.
        /// </summary>
        private void WriteTree(int firstIndex, int lastIndex, BinaryWriter bw)
        {
            if (lastIndex >= firstIndex)
            {
                int nodeIndex = (firstIndex + lastIndex) / 2;
                OleStream stream = streams[nodeIndex] as OleStream;
                
                sR.Name = stream.Name;
                sR.FirstSector = stream.FirstSector;
                sR.Length = stream.Length;
                sR.SidLeft = (nodeIndex - firstIndex == 0)? -1 : countNode + 1;
                sR.SidRight = (lastIndex - nodeIndex == 0)? -1 : countNode + (nodeIndex - firstIndex) + 1;
                countNode++;

                sR.Write(bw);

                WriteTree(firstIndex, nodeIndex - 1, bw);
                WriteTree(nodeIndex + 1, lastIndex, bw);
            }            
        }

		/// <summary>
		/// The root entry has id 0 and points to entry 1, the first entry WriteTree writes. Each
		/// entry takes 128 bytes, so four fit in a sector. The directory sectors are chained after
		/// all stream data, and the first one is recorded at header offset 0x30.
		/// </summary>
		private void WritePSS()
		{
            MemoryStream stream = new MemoryStream();
            BinaryWriter wr = new BinaryWriter(stream);

			sR = new StorageRecord();
            sR.Name ="Root Entry";						
			sR.TypeObject = Storage.Root;
			sR.SidLeft = -1;
			sR.SidRight = -1;
			sR.SidChild = (streams.Count == 0)? -1 : 1;
			sR.FirstSector = -1;			
            sR.Length = 0;
            sR.Write(wr);


            streams.Sort(new StreamNameComparer());
            
            sR.TypeObject = Storage.Stream;
            sR.SidChild = -1;
            countNode = 1;
            WriteTree(0, streams.Count - 1, wr);

			byte[] buffer = stream.GetBuffer();

            int startIndex = GetFreeSector(-1);
	        int currentIndex = startIndex;

			int count = buffer.Length / BytePerSector + ((buffer.Length % BytePerSector == 0)? 0 : 1);
			for (int i = 0; i < count; i++)
			{
                WriteSector(currentIndex, 0, buffer, i*BytePerSector, BytePerSector);
				if (i < count - 1)
				{
					currentIndex = GetFreeSector(currentIndex);
				}
			}
            WriteIntoHeader(0x30, startIndex);
		}


        /// <summary>
        /// Sizes the FAT so that it also covers its own sectors. Each FAT sector holds 128 entries,
        /// so 1000 entries give 1000 + 8 = 1008 sectors and 8 FAT sectors. The header holds up to
        /// 109 FAT sector numbers. Beyond that, one more FAT sector is added, and DIFAT sectors
        /// hold the rest, 127 numbers each plus a link to the next DIFAT sector.
        /// </summary>
        private void WriteFAT()
		{
            
		    int lastBlock = FAT.Count;
            int sectorCount = lastBlock + Utilites.Quotient(lastBlock, 128);
	        int blockCount = Utilites.Quotient(sectorCount, 128);
			int xBlockCount = 0;


			if (blockCount > 109)
			{
				xBlockCount = Utilites.Quotient(blockCount - 109, 127);
				blockCount += 1;
				xBlockCount = Utilites.Quotient(blockCount - 109, 127);
			}

		    // FAT and DIFAT sectors are appended after all other sectors, so the FAT sectors form
		    // one run starting at startBlockIndex.
		    int startBlockIndex = FAT.Count;
		    for (int i = 0; i < blockCount; i++)
		    {
		    	FAT.Add(FatBlockMark.FatSector);
		    }
		    int startXBlockIndex = FAT.Count;

			for (int i = 0; i < Math.Min(109, blockCount); i++)
			{
                WriteIntoHeader(0x4C + (i*4), startBlockIndex + i);
			}
            WriteIntoHeader(0x2C, blockCount);
		    if (xBlockCount > 0)
		    {
                for (int i = 0; i < xBlockCount; i++)
                {
                    FAT.Add(FatBlockMark.DifSector);
                }
                
                WriteIntoHeader(0x44, startXBlockIndex);
                WriteIntoHeader(0x48, xBlockCount);

                
		    }

		    MemoryStream stream = new MemoryStream();
            BinaryWriter wr = new BinaryWriter(stream);
			for (int i = 0; i < FAT.Count; i++)
			{
                wr.Write((int)FAT[i]);
			}
            WriteSequanceSector(startBlockIndex, stream.GetBuffer());

			if (xBlockCount > 0)
			{
				stream = new MemoryStream();
				wr = new BinaryWriter(stream);
					
                int index = startBlockIndex + 109;
                int difBlockCount = blockCount - 109;
                for (int i = 0; i < difBlockCount/127; i++)
				{
					for (int j = 0; j < 127; j++)
					{
                        wr.Write(index++);
					}
					wr.Write(startXBlockIndex + i + 1);
				}
                for (int i = 0; i < difBlockCount%127; i++)
                {
                    wr.Write(index++);
                }
                wr.Write(FatBlockMark.FreeSector);
                for (int i = 0; i < Utilites.Deficit(difBlockCount, 127); i++)
				{
					wr.Write(FatBlockMark.FreeSector);
				}
                WriteSequanceSector(startXBlockIndex, stream.GetBuffer());
			}
		}
		#endregion

		#region Public methods
        
		/// <summary>
		/// Asking twice for the same name returns the same stream, so later writes append to it; a
		/// new stream gets its first sector at once. A null or empty name throws ArgumentException.
		/// </summary>
		public OleStream CreateStream(string name)
		{
            if (name == null)
            {
                throw new ArgumentException(string.Format(LocalizationManager.GetString("CommonStrings", "InvalidArgumentException", "{0} argument value can not be \"{1}\""), "name", "null"));
            }

            if (name.Length == 0)
            {
                throw new ArgumentException(string.Format(LocalizationManager.GetString("CommonStrings", "InvalidArgumentException", "{0} argument value can not be \"{1}\""), "name", name));
            }

            OleStream stream = null;

            
			for (int i = 0; i < streams.Count ; i++)
			{
				if ((streams[i] as OleStream).Name == name)
				{
					stream = streams[i] as OleStream;
					break;
				}
			}

			if (stream == null)
			{
                stream = new OleStream(this, name);
				streams.Add(stream);
			}
            return stream;
		}
			
		public void Flush()
		{
			foreach (OleStream stream in streams)
			{
				stream.Close();
			}

            WriteHeader();
			WritePSS();
			WriteFAT();
		}

		#endregion
	}
}
