/*
 * Marks a property for storage with a mode and a set of stored types; anything not passed to a
 * constructor stays at StoredModes.Value and StoredTypes.All.
 */
using System;


namespace JalveVex.Basics
{
	[AttributeUsage(AttributeTargets.Property )]
	public class StoredAttribute : Attribute
	{
		/// <summary>
		/// Stays All when only a mode is given.
		/// </summary>
		private StoredTypes storedType = StoredTypes.All ;
		private StoredModes storedMode = StoredModes.Value;

		public StoredAttribute ()
		{}

		public StoredAttribute ( StoredModes storedMode )
		{
			this.storedMode = storedMode ;
		}

		public StoredAttribute ( StoredModes storedMode, StoredTypes storedType )
		{
			this.storedType = storedType ;
			this.storedMode = storedMode ;
		}

		public StoredTypes StoredType { get { return storedType ; } }

		public StoredModes StoredMode { get { return storedMode ; } }

	}
}
