/*
 * Carries a mouse event's button, click count, position and wheel delta together with the modifier
 * keys that were held; the designer fills these from Control.ModifierKeys.
 */
namespace JalveVex.Reporting.Designer {
using System;
using System.Windows.Forms;

/// <summary>
/// Summary description for MouseModeArgs.
/// </summary>
internal class MouseModeArgs: MouseEventArgs {
	private Keys keys;
	public MouseModeArgs(MouseEventArgs e, Keys keys):base(e.Button, e.Clicks, e.X, e.Y, e.Delta) {
		this.keys=keys;
	}
	public Keys Keys {
		get {return keys;}
		set {keys=value;}
	}
}
}
