namespace JalveVex.Basics.Localization
{
	/// <summary>
	/// Looks up the user-interface strings by section and key. No string tables are installed,
	/// so every lookup gives back the text the caller supplies.
	/// </summary>
	public sealed class LocalizationManager
	{
		private LocalizationManager()
		{
		}

		/// <summary>
		/// The string for key in section; defaultValue when there is none.
		/// </summary>
		public static string GetString(string section, string key, string defaultValue)
		{
			return defaultValue;
		}

		/// <summary>
		/// The display name of a property in the property grid.
		/// </summary>
		public static string GetPropertyName(string name)
		{
			return GetString("Properties", name, name);
		}

		/// <summary>
		/// The display name of a property-grid category.
		/// </summary>
		public static string GetCategoryName(string name)
		{
			return GetString("Categories", name, name);
		}
	}
}
