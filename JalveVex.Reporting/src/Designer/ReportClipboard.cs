namespace JalveVex.Reporting.Designer {
	using System.ComponentModel;
	using System.Windows.Forms;
	using JalveVex.Reporting.View;
	using JalveVex.Basics;
	using JalveVex.Reporting.DOM;

	/// <summary>
	/// Clipboard for report controls.
	/// </summary>
	public class ReportClipboard: Atom {
		/// <summary>
		/// Internal releasable storage for report controls.
		/// </summary>
		private JalveVex.Reporting.DOM.ReportControlCollection controls = new JalveVex.Reporting.DOM.ReportControlCollection();

		/// <summary>
		/// Constructor.
		/// </summary>
		public ReportClipboard(): base() {}

		/// <summary>
		/// Report controls, stored in clipboard.
		/// </summary>
		[Stored(StoredModes.ByReference)]
		public JalveVex.Reporting.DOM.ReportControlCollection Controls{
			get {
				return this.controls;
			}
		}
	} // class ReportClipboard
} // namespace JalveVex.Reporting.Designer
