using CrystalDecisions.CrystalReports.Engine;

namespace JalveVex.Reporting.Import.CrystalReports
{
	/// <summary>
	/// Class describe link between two tables.
	/// </summary>
	public struct Link
	{
		/// <summary>
		/// Field represent name of the source table.
		/// </summary>
		public readonly string ParentTableName;
		/// <summary>
		/// Field represent name of the destination table.
		/// </summary>
		public readonly string ChildTableName;
		/// <summary>
		/// Initializes a new instance of the <see cref="Link"/> class.
		/// </summary>
		/// <param name="sourceTableName">The source table name.</param>
		/// <param name="destinationTableName">The destination table name.</param>
		internal Link( string sourceTableName, string destinationTableName )
		{
			// Parent is the link's source table and child is its destination table, as passed by
			// AddLink from the report's database links.
			ParentTableName = sourceTableName;
			ChildTableName = destinationTableName;
		}
		/// <summary>
		/// Return string representation of link.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return ParentTableName + "->" + ChildTableName;
		}
		/// <summary>
		/// Compare two link for equals.
		/// </summary>
		/// <param name="obj">The <see cref="Link"/> to compare.</param>
		/// <returns>True if equals.</returns>
		public override bool Equals( object obj )
		{
			// Anything but a Link, null included, is not equal.
			if ( !( obj is Link ) )
				return false;
			Link link = (Link)obj;
			return ( ParentTableName == link.ParentTableName && ChildTableName == link.ChildTableName );
		}
		/// <summary>
		/// Calculate hashcode for link based on its string representation.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Hashing the "Parent->Child" string keeps links that compare equal on both names
			// under the same hash code.
			return ToString().GetHashCode();
		}
	}
}
