/*
 * Combines service lookup and measure-unit services with access to the designer's document,
 * current page, report control and replaceable data-source manager.
 */
using System;
using JalveVex.Reporting.DOM;
using JalveVex.Reporting.Data;
using JalveVex.Basics.Drawing.Design;


namespace JalveVex.Reporting.Designer
{
	public interface IReportDesignerService :IServiceProvider,IMeasureUnitService
	{
		Document Document{get;}
		IDataSourceManager DataSourceManager{ get;set;}
		ReportControl ReportControl{get;}
		Page CurrentPage{ get;}
		/// <summary>
		/// Binding changes carry string old and new values, unlike ObjectPropertyChanged's object
		/// values.
		/// </summary>
		void ObjectBindingChanged( object component, string name, string oldValue, string newValue );
		void ObjectPropertyChanged( object component, string name, object oldValue, object newValue );
	}
}
