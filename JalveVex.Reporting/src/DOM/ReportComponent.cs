using System;
using System.ComponentModel;
using JalveVex.Basics;
using JalveVex.Reporting.Rendering;

namespace JalveVex.Reporting.DOM
{
	/// <summary>
	/// Base of every named report object, the document included. It is an Atom, so it is saved and
	/// cloned through its Stored properties.
	/// </summary>
	public class ReportComponent : Atom
	{
		string name = string.Empty;

		/// <summary>
		/// The name becomes a field and a handler prefix in the generated script, so it must be a
		/// valid identifier there. Unnamed components get no field.
		/// </summary>
		[Stored(StoredModes.Stored), DefaultValue(""), Category("Design")]
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
				OnPropertyChanged("Name");
			}
		}

		/// <summary>
		/// Raised after a property of the component changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Adds the component's event scripts to the collection; the base has none.
		/// </summary>
		public virtual void GetScripts(ScriptInfoCollection scripts)
		{
		}
	}
}
