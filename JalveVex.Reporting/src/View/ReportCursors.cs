/*
 * Loads the mouse cursors of the viewer and the designer once, when the class is first used, from
 * embedded resources beside ReportCursors. Each is exposed through a read-only property that
 * returns the same shared instance to every caller.
 */
using System;
using System.Windows.Forms;

namespace JalveVex.Reporting.View
{
	/// <summary>
	/// Mouse cursors of the viewer and the designer, loaded once from the resources embedded
	/// beside this class.
	/// </summary>
	public static class ReportCursors
	{
		private static Cursor pan = Load("Pan.cur");
		private static Cursor panPressed = Load("PanPressed.cur");
		private static Cursor pen = Load("Pen.cur");
		private static Cursor zoom = Load("Zoom.cur");
		private static Cursor zoomIn = Load("ZoomIn.cur");
		private static Cursor zoomOut = Load("ZoomOut.cur");
		private static Cursor windowZoom = Load("WindowZoom.cur");
		private static Cursor dynamicZoom = Load("DynamicZoom.cur");

		private static Cursor Load(string name)
		{
			// Cursor(Type, string) looks up the named resource in the type's assembly, scoped to
			// the type's namespace.
			return new Cursor(typeof(ReportCursors), name);
		}

		/// <summary>
		/// The instances are shared, so disposing one affects every user of that cursor.
		/// </summary>
		public static Cursor Pan { get { return pan; } }
		public static Cursor PanPressed { get { return panPressed; } }
		public static Cursor Pen { get { return pen; } }
		public static Cursor Zoom { get { return zoom; } }
		public static Cursor ZoomIn { get { return zoomIn; } }
		public static Cursor ZoomOut { get { return zoomOut; } }
		public static Cursor WindowZoom { get { return windowZoom; } }
		public static Cursor DynamicZoom { get { return dynamicZoom; } }
	}
}
