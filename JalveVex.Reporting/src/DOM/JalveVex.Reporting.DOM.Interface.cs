#region Using directives


#endregion

namespace JalveVex.Reporting.DOM
{
	#region IContainerControl
	/// <summary>
	/// For report controls that hold child controls. IsValidChild decides which controls may be
	/// added to Controls.
	/// </summary>
	public interface IContainerControl
	{
		/// <summary>
		/// Get controls collection service
		/// </summary>
		ReportControlCollection Controls
		{
			get;
		}
		/// <summary>
		/// Is control child valid
		/// </summary>
		/// <param name="c"></param>
		/// <returns></returns>
		bool IsValidChild( ReportControl c );
	}
	#endregion
	#region RegularBand interfaces
	/// <summary>
	/// Interface for regular 
	/// </summary>
	public interface IRegularBand
	{
		/// <summary>
		/// Process band rendering
		/// </summary>
		void Render();
		/// <summary>
		/// Priority of sorting
		/// </summary>
		int SortPriority
		{
			get;
		}
	}
	/// <summary>
	/// Interface for nested banding
	/// </summary>
	public interface IDataBand
	{
		/// <summary>
		/// Current data item
		/// </summary>
		object DataItem
		{
			get;
		}
		/// <summary>
		/// DataSource contais DataItem
		/// </summary>
		object Source
		{
			get;
		}
	}
	#endregion
}
