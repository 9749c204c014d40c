namespace JalveVex.Reporting.Designer {
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// IDesignerTool - interface for designer tools palette.
	/// ReportDesigner doesn't need a type of tool - this is
	/// feature for each manager. It also doesn't anything about 
	/// layout of tools, because this is a feature of the designer, so,
	/// these properties are to be set during creation.
	/// </summary>
	public interface IDesignerTool {
		/// <summary>
		/// Determines a string which appears when mouse hovers the label
		/// for a bit of time (1.5sec default).
		/// </summary>
		string Hint {
			// Tooltip text shown for the tool in the palette.
			get;
		}

		/// <summary>
		/// Label image with mask.
		/// </summary>
		System.Drawing.Image Image {
			get;
		}

		/// <summary>
		/// Paints current label state.
		/// </summary>
		/// <param name="g">Graphics to draw with</param>
		/// <param name="rect">Rectangle to draw in.</param>
		void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle rect);

		/// <summary>
		/// To be done when user drops control from a tool to any other 
		/// part of the designer area.
		/// </summary>
		/// <param name="controller">View controller</param>
		/// <param name="point">Point in screen where user releases the mouse</param>
		void OnDrop(Control hostForm, DesignerViewController controller, System.Drawing.Point point);

		/// <summary>
		/// Currect tool can respond to click on a control in 
		/// a designer, but the current selection doesn't change.
		/// This is a kind of additional feature 
		/// of specific manager. For example, we can paste text
		/// to a text with right mouse button, or select multiple
		/// controls with ctrl key. 
		/// If return false, it is to be forgotten.
		/// </summary>
		/// <param name="controller"></param>
		/// <param name="control"></param>
		/// <returns></returns>
		bool OnMouseClick(DesignerViewController controller, DOM.ReportControl control, System.Drawing.Point _point, System.Windows.Forms.MouseButtons button);
	}

	/// <summary>
	/// Collection of designer tools.
	/// </summary>
	public class IDesignerToolCollection : System.Collections.CollectionBase {
		
		/// <summary>
		/// Adds new tool to this collection.
		/// </summary>
		/// <param name="value"></param>
		public IDesignerTool Add(IDesignerTool value) {
			this.List.Add(value);
			// Returns the same instance so calls can be chained or assigned.
			return value;
		}

		/// <summary>
		/// Adds an array of tools.
		/// </summary>
		/// <param name="values">Array ot tools.</param>
		public void Add(IDesignerTool[] values) {
			// A null array throws here. Null elements are added as they are.
			foreach(IDesignerTool tool in values) {
				this.Add(tool);
			}
		}

		/// <summary>
		/// Removes a tool.
		/// </summary>
		/// <param name="value"></param>
		public void Remove(IDesignerTool value){
			this.List.Remove(value);
		}

		/// <summary>
		/// Inserts a tool at specified position.
		/// </summary>
		/// <param name="index">Position to insert to.</param>
		/// <param name="value">Tool to add.</param>
		public void Insert(int index, IDesignerTool value) {
			this.List.Insert(index, value);
		}

		/// <summary>
		/// Checks whether a collection contains specified tool.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool Contains(IDesignerTool value) {
			return this.List.Contains(value);
		}

		/// <summary>
		/// Finds index of a specified tool.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public int IndexOf(IDesignerTool value){
			return this.List.IndexOf(value);
		}

		/// <summary>
		/// Indexer
		/// </summary>
		public IDesignerTool this[int index] {
			// Read operation.
			get {
				// The as cast yields null if a non-tool object was stored.
				return this.List[index] as IDesignerTool;
			}
			// Write operation.
			set {
				this.List[index] = value;
			}
		}
	}
}
