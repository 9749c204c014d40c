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

	/// <summary>
	/// Пустой шаблон, не заполняя которого сразу открывает для дизайна
	/// </summary>
	[WizardName("Blank Report")]
	public class BlankReportWizard : WizardBase
	{
		public override string ToString()
		{
			return LocalizationManager.GetString("Wizards", "BlankReport", "Blank Report");
		}

		/// <summary>
		/// This wizard shows no dialog and always returns OK.
		/// </summary>
		public override DialogResult ShowDialog(Form owner, IReportDesignerService rds)
		{
			return DialogResult.OK;
		}

		protected override Document InternalBuildTemplate()
		{
			Document doc = new Document();
			doc.Name = "doc1";
			Page page = new Page();
			page.Name = "page1";
			doc.Pages.Add(page);
			return doc;
		}

	}

	/// <summary>
	/// Обобщенный класс для мастеров шаблонов:
	/// Создает стандартный стилевой файл
	/// Задается размер страницы
	/// Задаются страницы
	/// </summary>
	public class CommonWizard : WizardBase
	{
		string reportTitle = "Report Title";
		/// <summary>
		/// Заголовок отчета
		/// </summary>
		[DefaultValue("Report Title"), Stored(StoredModes.Regular)]
		public string ReportTitle
		{
			get
			{
				return reportTitle;
			}
			set
			{
				reportTitle = value;
			}
		}

		PaperKind paperKind = PaperKind.A4;
		/// <summary>
		/// тип бумаги
		/// </summary>
		[DefaultValue(PaperKind.A4), Stored(StoredModes.Regular)]
		public PaperKind PaperKind
		{
			get
			{
				return paperKind;
			}
			set
			{
				paperKind = value;
			}
		}

		PageOrientation pageOrientation;
		/// <summary>
		/// Ориентация страницы
		/// </summary>
		[DefaultValue(PageOrientation.Portrait), Stored(StoredModes.Regular)]
		public PageOrientation PageOrientation
		{
			get
			{
				return pageOrientation;
			}
			set
			{
				pageOrientation = value;
			}
		}

		Vector customPageSize;
		/// <summary>
		/// Размер страницы
		/// </summary>
		[Stored(StoredModes.Regular)]
		public Vector CustomPageSize
		{
			get
			{
				return customPageSize;
			}
			set
			{
				customPageSize = value;
			}
		}

		/// <summary>
		/// Внутренние единицы
		/// </summary>
		Unit measureUnit = Unit.Centimeter;
		[DefaultValue(typeof(Unit),"Centimeter"), Stored(StoredModes.Regular)]
		public Unit MeasureUnit
		{
			get
			{
				return measureUnit;
			}
			set
			{
				measureUnit = value;
			}
		}
		

		PageNumberAlign pageNumberAlign = PageNumberAlign.Right;
		/// <summary>
		/// Куда выравнивать номер страницы, слева, посредине, или справа
		/// </summary>
		[DefaultValue(PageNumberAlign.Right), Stored(StoredModes.Regular)]
		public PageNumberAlign PageNumberAlign
		{
			get
			{
				return pageNumberAlign;
			}
			set
			{
				pageNumberAlign = value;
			}
		}

		PageNumberPosition pageNumberPosition = PageNumberPosition.Header;
		/// <summary>
		/// Куда ставить номер страницы, вверху или внизу
		/// </summary>
		[DefaultValue(PageNumberPosition.Header), Stored(StoredModes.Regular)]
		public PageNumberPosition PageNumberPosition
		{
			get
			{
				return pageNumberPosition;
			}
			set
			{
				pageNumberPosition = value;
			}
		}

		bool insertTitle = true;
		/// <summary>
		/// Нужно ли вставлять заголовок
		/// </summary>
		[DefaultValue(true), Stored(StoredModes.Regular)]
		public bool InsertTitle
		{
			get
			{
				return insertTitle;
			}
			set
			{
				insertTitle = value;
			}
		}

		
		StyleSheet styleSheet;
		/// <summary>
		/// Стилевой файл
		/// </summary>
		[DefaultValue(null), Stored(StoredModes.Reference)]
		public StyleSheet StyleSheet
		{
			get
			{
				return styleSheet;
			}
			set
			{
				styleSheet = value;
			}
		}

		ScriptLanguage scriptLanguage;
		[DefaultValue(ScriptLanguage.VisualBasicNET), Stored(StoredModes.Regular)]
		public ScriptLanguage ScriptLanguage
		{
			get
			{
				return scriptLanguage;
			}
			set
			{
				// Custom is rejected with an ArgumentException.
				if(value == ScriptLanguage.Custom)
				{
					throw new ArgumentException();
				}

				scriptLanguage = value;
			}
		}

		public override DialogResult ShowDialog(Form owner, IReportDesignerService rds)
		{
			using(CommonWizardForm form = new CommonWizardForm(this, rds))
			{
				return form.ShowDialog(owner);
			}
		}

		Page page;
		/// <summary>
		/// Текущая страница
		/// </summary>
		public Page Page
		{
			get
			{
				return page;
			}
		}

		float y;
		/// <summary>
		/// Текущая координата на холсте страницы, куда укладывать бланды
		/// </summary>
		protected float Y
		{
			get
			{
				return y;
			}
			set
			{
				y = value;
			}
		}

		float gap;
		/// <summary>
		/// Величина промежутка между бландами
		/// </summary>
		protected float Gap
		{
			get
			{
				return gap;
			}
		}

		float step;
		/// <summary>
		/// Размер шага, из которого состоят все размеры в шаблоне
		/// Измеряется во внутренних единицах
		/// </summary>
		protected float Step
		{
			get
			{
				return step;
			}
		}

		protected override Document InternalBuildTemplate()
		{
			// The step is 5 mm, or 0.2 inch (5.08 mm) when the measure unit is named "Inch". All
			// template sizes are multiples of it.
			step = Unit.Convert(5, Unit.Millimeter, Unit.InternalUnit);
			if(MeasureUnit.Name == "Inch")
			{
				step = Unit.Convert(0.2f, Unit.Inch, Unit.InternalUnit);
			}
			gap = step;

			Document doc = new Document();
			doc.Name = "doc1";
			doc.Description = "Template is generated by wizard";
			doc.IsTemplate = true;
			doc.Title = ReportTitle;

			doc.MetricUnit = MeasureUnit;
			doc.ScriptLanguage = ScriptLanguage;
			// The grid step is set to the template step, so the generated bands line up with the
			// designer grid.
			doc.GridStep = step;

			// When StyleSheet is null, the document keeps its own style sheet.
			if(StyleSheet != null)
			{
				doc.StyleSheet = StyleSheet;
			}

			page = new Page();
			page.Name = "page1";
			doc.Pages.Add(page);

			page.PaperKind = this.PaperKind;
			page.Orientation = this.PageOrientation;
			page.CustomSize = this.CustomPageSize;
			page.StyleName = "Normal";

			// Bands are stacked downward from the top margin.
			y = page.Margins.Top;

			// Bands are stacked in call order, so the page reads header, title, data bands, then
			// footer.
			CreatePageHeader();
			
			if(InsertTitle)
			{
				CreateReportTitle();
			}

			CreateDataBands();
			
			CreatePageFooter();
			return doc;
		}

		void AddPageNumber(string controlName, BandBase band)
		{
			TextBox pageNumber = new TextBox();
			band.Controls.Add(pageNumber);
			pageNumber.Name = controlName;
			pageNumber.Text = "";
			pageNumber.CanGrow = true;
			pageNumber.CanShrink = true;
			// The page number box is 3 steps wide and 1 step high, which is 15 mm by 5 mm with a 5
			// mm step.
			Vector size = new Vector(3 * step, step);
			// Any alignment value other than the three below keeps this left position.
			Vector location = new Vector(page.Margins.Left, 0);
			switch(this.PageNumberAlign)
			{
				case PageNumberAlign.Left:
					location = new Vector(page.Margins.Left, 0);
					break;
				case PageNumberAlign.Center:
					// The box is centred between the margins. With page width 210, margins 20 and
					// 20, and box width 15, x is 20 + (210 - 40 - 15) / 2 = 97.5.
					location = new Vector(page.Margins.Left + (page.Size.Width - page.Margins.Left - page.Margins.Right - size.Width)/2, 0);
					break;
				case PageNumberAlign.Right:
					location = new Vector(page.Size.Width - page.Margins.Right - size.Width, 0);
					break;
			}
			pageNumber.Bounds = new VectorRect(location, size);
			pageNumber.DataBindings.Add(new ReportDataBinding("Value", "PageNumber"));

			pageNumber.StyleName = "PageNumber";

		}

		/// <summary>
		/// Each band spans the full page width at the current y. y then advances by the band's
		/// resulting height plus the gap; for example, y 10, height 5 and gap 5 give a next y of
		/// 20.
		/// </summary>
		protected void AddBand(BandBase band, float height)
		{
			page.Controls.Add(band);
			band.Bounds = new VectorRect(0, y, page.Size.Width, height);
			y += band.Size.Y + gap;
		}

		protected virtual void CreatePageHeader()
		{
			PageHeader pageHeader = new PageHeader();

			AddBand(pageHeader, step);
			pageHeader.Name = "pageHeader";
			pageHeader.CanGrow = true;
			pageHeader.CanShrink = true;
			// PageNumberPosition is tested as flags, so both the header and the footer can get a
			// page number.
			if((this.PageNumberPosition & PageNumberPosition.Header) != 0)
			{
				AddPageNumber("HeaderPageNumber", pageHeader);
			}

		}

		protected virtual void CreateReportTitle()
		{
			Detail reportTitle = new Detail();
			AddBand(reportTitle, 4 * step);
			reportTitle.Name = "reportTitle";
			reportTitle.CanGrow = true;
			reportTitle.CanShrink = true;
			reportTitle.StyleName = "ReportTitle";

			TextBox title = new TextBox();
			reportTitle.Controls.Add(title);
			title.Name = "titleText";
			title.Text = "";
			title.Location = new Vector(page.Margins.Left, 0);
			// The title spans the space between the margins and is 4 steps high, the same as its
			// band.
			title.Size = new Vector(page.Size.Width - page.Margins.Left - page.Margins.Right, 4 * step);
			title.DataBindings.Add(new ReportDataBinding("Value", "Document.Title"));
			title.CanGrow = true;
			title.CanShrink = true;
		}

		/// <summary>
		/// This is an empty hook; subclasses add their data bands here, between the title and the
		/// footer.
		/// </summary>
		protected virtual void CreateDataBands()
		{
		}

		protected virtual void CreatePageFooter()
		{
			PageFooter pageFooter = new PageFooter();
			AddBand(pageFooter, step);
			pageFooter.Name = "pageFooter";
			pageFooter.CanGrow = true;
			pageFooter.CanShrink = true;
			if((PageNumberPosition & PageNumberPosition.Footer) != 0)
			{
				AddPageNumber("FooterPageNumber", pageFooter);
			}

		}

		/// <summary>
		/// Список встроенных стилевых файлов
		/// </summary>
		internal static string[] BuildInStyleSheet
		{
			get
			{
				// A new array is returned on every call, so callers cannot change the shared list.
				return new string[] {
										"List",
										"Modern",
										"Modern1",
										"Modern2",
										"Standard",
										"StandardGrayscale",
										"StandardMonochrome",
										"Table",
										"TableMonochrome"
									};
			}
		}


		internal static StyleSheet LoadBuiltInStyleSheet(string styleSheetName)
		{
			// styleSheetName should be one of BuildInStyleSheet, because GetManifestResourceStream
			// returns null for a resource that does not exist.
			using (System.IO.Stream stream = typeof(CommonWizard).Assembly.GetManifestResourceStream("JalveVex.Reporting.Wizards.StyleSheets."+styleSheetName+".rss"))
				return (StyleSheet)new JalveVex.Basics.Serialization.XmlSerializationManager().DeSerialize(stream);
		}

	}
}
