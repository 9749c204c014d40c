using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;

using JalveVex.Reporting.Designer;
using JalveVex.Reporting.DOM;
using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using JalveVex.Basics.Localization;
using TextBox = JalveVex.Reporting.DOM.TextBox;

namespace JalveVex.Reporting.Wizards
{
	/// <summary>
	/// Базовый класс для всех мастеров шаблонов
	/// </summary>
	[NeedRegister]
	public abstract class WizardBase : Atom
	{
		/// <summary>
		/// This is the list of wizard types that can be created. Register adds the built-in types
		/// once, and RegisterWizardType adds the rest.
		/// </summary>
		public static readonly ArrayList WizardTypes = new ArrayList();
		
		static bool isRegistered = false;

		public abstract DialogResult  ShowDialog(Form owner, IReportDesignerService rds);

		/// <summary>
		/// Внутренняя функция для создания шаблона отчета
		/// </summary>
		/// <returns>шаблон</returns>
		protected abstract Document InternalBuildTemplate();

		/// <summary>
		/// These are the names handed out during the current build. BuildTemplate clears them, so
		/// every template starts numbering afresh.
		/// </summary>
		Hashtable names = new Hashtable();

		/// <summary>
		/// Создает шаблон оиета
		/// </summary>
		/// <returns>Документ отчета</returns>
		public Document BuildTemplate()
		{
			names.Clear();
			return InternalBuildTemplate();
		}

		/// <summary>
		/// Dots and spaces become underscores, and on a clash a number is appended. For example,
		/// "my band" gives "my_band", then "my_band1", then "my_band2". name must not be null.
		/// </summary>
		internal string CheckName(string name)
		{
			name = name.Replace(".", "_").Replace(" ", "_");
			int number = 1;
			string suffix = string.Empty;
			while(names.Contains(name + suffix))
			{
				suffix = number.ToString();
				number ++;
			}
			names.Add(name + suffix, name + suffix);

			return name + suffix;
		}

		/// <summary>
		/// Регистрирует тип мастера отчетов. Этот тип может создаваться, только если он зарегистрирован.
		/// </summary>
		/// <param name="wizardType">Тип, полученный от этого класса</param>
		public static void RegisterWizardType(Type wizardType)
		{
			// Types are kept in call order, and adding a type twice lists it twice.
			WizardTypes.Add(wizardType);
		}
		
		public static void Register()
		{
			// The lock stops concurrent callers from both adding the built-in types.
			lock(WizardTypes)
			{
				if(!isRegistered)
				{
					isRegistered = true;

					RegisterWizardType(typeof(BlankReportWizard));
					RegisterWizardType(typeof(StandardWizard));
				}
			}
		}

		/// <summary>
		/// WizardBase itself is rejected because IsSubclassOf is false for it. The type needs a
		/// public parameterless constructor.
		/// </summary>
		public static WizardBase CreateWizard(Type wizardType)
		{
			if(!wizardType.IsSubclassOf(typeof(WizardBase)))
				throw new ArgumentException("Wrong type");

			return (WizardBase)wizardType.GetConstructor(Type.EmptyTypes).Invoke(null);
		}
	}
}
