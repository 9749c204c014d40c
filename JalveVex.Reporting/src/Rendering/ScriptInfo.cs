/*
 * Describes one event handler to generate: the component raising the event, the event's name,
 * argument and delegate types, the script body, and optional bindings that ScriptGenerator emits
 * as assignments.
 */
using System;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Rendering
{
	public class ScriptInfo
	{
		private ReportComponent reportControl = null;
		private string scriptText = string.Empty;
		private string eventName = string.Empty;
		private Type eventArgType = null;
		private Type eventDelegateType = null;

		/// <summary>
		/// Null means no binding assignments; ScriptGenerator checks for null before iterating.
		/// </summary>
		private ReportDataBindingCollection bindings = null;

		public ReportComponent Control
		{
			get { return reportControl; }
			set { reportControl = value; }
		}
		public string ScriptText
		{
			get { return scriptText; }
			set { scriptText = value; }
		}
		public string EventName
		{
			get { return eventName; }
			set { eventName = value; }
		}
		public Type EventArgType
		{
			get { return eventArgType; }
			set { eventArgType = value; }
		}
		public Type EventDelegateType
		{
			get { return eventDelegateType; }
			set { eventDelegateType = value; }
		}
		public ReportDataBindingCollection Bindings
		{
			get
			{
				return bindings;
			}
			set
			{
				bindings = value;
			}
		}

	}
}
