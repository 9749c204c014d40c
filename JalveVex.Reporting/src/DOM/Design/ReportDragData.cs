namespace JalveVex.Reporting.DOM.Design
{
	/// <summary>
	/// Объект переноса текста
	/// </summary>
	internal class ReportDragData
	{
		/// <summary>
		/// Both strings start empty, but the constructors overwrite them with the arguments as
		/// given, so a null argument stays null.
		/// </summary>
		private string dataField = string.Empty;
		private string expression = string.Empty;
		/// <summary>
		/// Stays null after the two-argument constructor; it can be assigned later through
		/// DataNavigator.
		/// </summary>
		private Data.DataNavigator dataNavigator = null;

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="dataField">Наименование поля</param>
		/// <param name="expression">Выражение</param>
		public ReportDragData(string dataField, string expression)
		{
			this.dataField = dataField;
			this.expression = expression;
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="dataField">Наименование поля</param>
		/// <param name="expression">Выражение</param>
		/// <param name="dataNavigator">навигатор данных к которому относится объект</param>
		public ReportDragData(string dataField, string expression, Data.DataNavigator dataNavigator)
		{
			this.dataField = dataField;
			this.DataNavigator = dataNavigator;
			this.expression = expression;
		}

		/// <summary>
		/// Наименование поля
		/// </summary>
		public string DataField
		{
			get { return this.dataField; }
		}

		/// <summary>
		/// Выражение
		/// </summary>
		public string Expression
		{
			get { return this.expression; }
		}

		/// <summary>
		/// навигатор данных к которому относится объект
		/// </summary>
		public Data.DataNavigator DataNavigator
		{
			get { return dataNavigator; }
			set { dataNavigator = value; }
		}
	}
}
