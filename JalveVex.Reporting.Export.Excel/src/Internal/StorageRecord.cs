/*
 * Represents one directory entry of the compound file. OleDocument reuses a single instance,
 * setting its fields and calling Write for each entry in turn; Write emits exactly 128 bytes.
 */
using System.IO;


namespace JalveVex.Reporting.Export.Excel.Internal
{
	internal class StorageRecord
	{
		#region Private members
        private string name;
        public string Name
	    {
	    	get
	    	{
	    		return name;
	    	}

	    	set
	    	{
	    		name = value;
	    	}
	    }

		private Storage typeObject = Storage.Stream;
        public Storage TypeObject
	    {
	    	get
	    	{
	    		return typeObject;
	    	}

	    	set
	    	{
	    		typeObject = value;
	    	}
	    }

		private int sidLeft = -1;

        public int SidLeft
	    {
	    	get
	    	{
	    		return sidLeft;
	    	}

	    	set
	    	{
	    		sidLeft = value;
	    	}
	    }

		private int sidRight = -1;

        public int SidRight
	    {
	    	get
	    	{
	    		return sidRight;
	    	}

	    	set
	    	{
	    		sidRight = value;
	    	}
	    }

		private int sidChild = -1;

        public int SidChild
	    {
	    	get
	    	{
	    		return sidChild;
	    	}

	    	set
	    	{
	    		sidChild = value;
	    	}
	    }

		private int firstSector = -2;

        public int FirstSector
	    {
	    	get
	    	{
	    		return firstSector;
	    	}

	    	set
	    	{
	    		firstSector = value;
	    	}
	    }

		private int length = 0;

        public int Length
	    {
	    	get
	    	{
	    		return length;
	    	}

	    	set
	    	{
	    		length = value;
	    	}
	    }

		public StorageRecord()
		{
		}
		#endregion

		#region Public methods
		/// <summary>
		/// The name is written as UTF-16 code units, zero-filled to 64 bytes, and its length field
		/// counts a terminating zero, so "Root Entry" gives 22. After the three ids come 16 zero
		/// bytes, a zero int, 16 more zero bytes, the first sector, the length and a final zero
		/// int.
		/// </summary>
		public void Write(BinaryWriter bw)
		{
			//запись имени	
			foreach (char c in Name.ToCharArray())
			{
				bw.Write((ushort)c);
			}
            Utilites.Fill(bw, (byte)0, 64 - (Name.Length * 2));
			//количество байт записанных для имени + 2 байта
			
			bw.Write((short)((Name.Length + 1)* 2));

			//тип объекта
			bw.Write((byte)this.TypeObject);

			//цвет объекта
			bw.Write((byte)1);
            bw.Write(SidLeft);
            bw.Write(SidRight);
            bw.Write(SidChild);

            Utilites.Fill(bw, (byte)0, 16);

			bw.Write(0);
            Utilites.Fill(bw, (byte)0, 16);

            bw.Write(FirstSector);

			bw.Write(Length);

			bw.Write(0);
		}
		#endregion
	}
}
