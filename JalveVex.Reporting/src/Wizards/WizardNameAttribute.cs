/*
 * Attaches a display name to a wizard type and resolves it with a type-name fallback.
 */
using System;

namespace JalveVex.Reporting.Wizards
{
	public class WizardNameAttribute:Attribute
	{
		private string name = string.Empty;

		public WizardNameAttribute(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get{ return this.name; }
		}

		public static string GetWizardName(Type wizardType)
		{
			// This overload also searches inherited attributes, so a base class's name applies.
			WizardNameAttribute attr = Attribute.GetCustomAttribute(wizardType,typeof(WizardNameAttribute)) as WizardNameAttribute;
			// Without the attribute, the bare type name is returned, without its namespace.
			if(attr == null) return wizardType.Name;
			return attr.Name;
		}
	}
}
