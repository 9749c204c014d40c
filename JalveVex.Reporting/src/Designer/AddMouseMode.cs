/*
 * Places a new control on the current page by press, drag and release. A press inserts it into the
 * container found under the point, names it, snaps it to the grid and opens a command group with
 * an add command. It then hands the drag to the inherited bottom-right resize. Moving without the
 * button lets the unplaced control follow the pointer and shows a No cursor where it cannot be
 * dropped. Release switches back to Select, gives a zero-sized control a default size, records any
 * size change and closes the command group.
 */
using JalveVex.Basics.Drawing;

namespace JalveVex.Reporting.Designer {
using System;
using System.Drawing;
using System.Windows.Forms;
using JalveVex.Reporting.View;
using JalveVex.Reporting.DOM;

/// <summary>
/// Summary description for AddMouseMode.
/// </summary>
internal class AddMouseMode: SelectMouseMode {
	private Type controlType;
	protected ReportControl newObject;
	private Vector oldSize;

	public AddMouseMode(Type controlType) {
		this.cursor=ReportCursors.Pen;
		this.controlType=controlType;
		// controlType must have a public parameterless constructor; InitNew then prepares the
		// fresh control.
		newObject=(ReportControl)controlType.GetConstructor(new Type[0]).Invoke(null);
		newObject.InitNew();
	}

	/// <summary>
	/// Reuses the given instance as it is, without calling InitNew; Clone takes this path whenever
	/// newObject is set.
	/// </summary>
	public AddMouseMode(ReportControl newObject) {
		this.cursor=ReportCursors.Pen;
		this.newObject=newObject;
		this.controlType=newObject.GetType();
	}

	public override void MouseDown(MouseModeArgs e) {
        if (e.Button == MouseButtons.Left) {
            Vector location = ViewController.ScreenToPage(new Point(e.X, e.Y));
            newObject.PageLocation = location;
            JalveVex.Reporting.DOM.IContainerControl container = Designer.Document.Pages[Designer.PageNumber].FindParent(newObject);
            if (container != null && container.IsValidChild(newObject) && newObject.IsValidParent(container as ReportControl)) {
                container.Controls.Add(newObject);
                // The name base is the type name with its first letter lowered, so a type named
                // Shape gives "shape".
                newObject.Name = this.Designer.GetNewName(this.controlType.Name.Substring(0, 1).ToLower() + this.controlType.Name.Substring(1));
                if (Designer.GridEnabled) {
                    newObject.PageLocation = location.Quant(Designer.GridStep, Designer.GridStep);
                }
                else {
                    newObject.PageLocation = location;
                }
                // The size at placement; MouseUp compares against it to decide whether to record a
                // Size change.
                oldSize = newObject.Size;
                // Opens the group that MouseUp closes with EndCommand. The add command records the
                // control at index Count - 1, where Controls.Add has just put it.
                Designer.BeginCommand();
                Designer.AddCommand(new JalveVex.Reporting.CommandModel.AddCommand(newObject, container.Controls, container.Controls.Count - 1));
                // These fields feed the base mode's resize: bottom-right corner, starting from the
                // bounds and the screen point at the press.
                this.drag = true;
                this.dragMode = DragMode.ReSizeBR;
                this.Selection.Select(newObject);
                this.resizeRect = newObject.Bounds;
                this.dragStartX = e.X;
                this.dragStartY = e.Y;
            }
            else {
                if (container != null) {
                    MessageBox.Show(
                        string.Format(JalveVex.Basics.Localization.LocalizationManager.GetString("CommonStrings",
                        "InvalidContainer", "{0} is not valid container for {1}"), container.GetType().Name, newObject.GetType().Name),
                        "Report Sharp-Shooter", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        } 
    }

	public override void MouseMove(MouseModeArgs e) {
		if(e.Button==MouseButtons.Left) {
			base.MouseMove(e);
		} else {
			// With no button held, the unplaced control follows the pointer so FindParent can test
			// the drop target under it.
			newObject.Location=ViewController.ScreenToPage(new Point(e.X, e.Y));
			JalveVex.Reporting.DOM.IContainerControl container=Designer.Document.Pages[Designer.PageNumber].FindParent(newObject);
			if(container!=null && container.IsValidChild(newObject) && newObject.IsValidParent(container as ReportControl)) {
				this.cursor= ReportCursors.Pen;
			} else {
				this.cursor=Cursors.No;
			}
		}
	}

	public override void MouseUp(MouseModeArgs e) {
		base.MouseUp(e);
		this.Designer.MouseMode=Select;
		// A press that placed nothing opened no command group.
		if(newObject.Parent==null) {
			return;
		}
		// A click with no drag leaves zero width or height; the control then gets 2 by 1
		// centimetres, converted to internal units.
		if(newObject.Size.Width==0 || newObject.Size.Height==0) {
			newObject.Size=new Vector(2, 1).ConvertUnits(JalveVex.Basics.Drawing.Unit.Centimeter, JalveVex.Basics.Drawing.Unit.InternalUnit);
		}

		if(Designer.GridEnabled) {
			newObject.Size=newObject.Size.Quant(Designer.GridStep, Designer.GridStep);
		}

        if (oldSize != newObject.Size) {

            // Recorded only when the final size differs from the size at placement; both sizes are
            // passed to the command.
            Designer.AddCommand(new JalveVex.Reporting.CommandModel.ChangePropertyCommand(newObject, "Size", newObject.Size, this.oldSize));
        }
            

		this.Designer.LayoutBands();

		this.Designer.EndCommand();
		this.Designer.UpdateView();
	}

	public override DesignerMouseMode Clone() {
		AddMouseMode addMouseMode;
		// A clone shares this same newObject instance; only without one is a fresh control built
		// from controlType.
		if(newObject!=null) {
			addMouseMode=new AddMouseMode(newObject);
		} else {
			addMouseMode=new AddMouseMode(controlType);
		}
		addMouseMode.Designer=Designer;
		return addMouseMode;
	}
}
}
