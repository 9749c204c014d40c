/*
 * Keeps designer actions in a hashtable keyed by name. Add creates an action with the handler
 * attached and replaces any earlier action of the same name.
 */
using System;
using System.Collections;

namespace JalveVex.Reporting.Designer
{
	/// <summary>
	/// The designer's actions, looked up by name.
	/// </summary>
	public class DesignerActionCollection
	{
		private Hashtable actions = new Hashtable();

		public DesignerAction Add(string name, EventHandler handler)
		{
			DesignerAction action = new DesignerAction(name);
			action.Execute += handler;
			actions[name] = action;
			return action;
		}

		public DesignerAction this[string name]
		{
			// An unknown name gives null.
			get { return (DesignerAction)actions[name]; }
		}
	}
}
