// Stands in for Visual Studio's window collection and windows (EnvDTE.Windows, EnvDTE.Window): only the
// toolbox window exists.
using System;
using System.Collections;

namespace VisualStudio
{
	/// <summary>
	/// The windows of the stand-in: the toolbox window only.
	/// </summary>
	public class Windows : EnvDTE.Windows
	{
		private Window toolBoxWindow;

		public Windows(DTE dte)
		{
			ToolBox = new ToolBox();
			toolBoxWindow = new Window(dte, ToolBox);
		}

		internal ToolBox ToolBox { get; }

		public EnvDTE.Window Item(object index)
		{
			// Only the toolbox kind is found in this stub. Visual Studio's Item also takes other
			// window kinds and numeric indexes.
			if (!EnvDTE.Constants.vsWindowKindToolbox.Equals(index))
				throw new ArgumentException("No such window: " + index);
			return toolBoxWindow;
		}

		public IEnumerator GetEnumerator() => throw new NotImplementedException();
		public EnvDTE.Window CreateToolWindow(EnvDTE.AddIn AddInInst, string ProgID, string Caption, string GuidPosition, ref object DocObj) => throw new NotImplementedException();
		public EnvDTE.Window CreateLinkedWindowFrame(EnvDTE.Window Window1, EnvDTE.Window Window2, EnvDTE.vsLinkedWindowType Link) => throw new NotImplementedException();
		public int Count => throw new NotImplementedException();
		public EnvDTE.DTE DTE => throw new NotImplementedException();
		public EnvDTE.DTE Parent => throw new NotImplementedException();
	}

	/// <summary>
	/// A window holding an object (the toolbox) that can be shown.
	/// </summary>
	public class Window : EnvDTE.Window
	{
		public Window(EnvDTE.DTE dte, object content)
		{
			DTE = dte;
			Object = content;
		}

		public EnvDTE.DTE DTE { get; }
		public object Object { get; }
		/// <summary>
		/// Only stored in this stub. Setting it shows or hides nothing, unlike a Visual Studio
		/// window.
		/// </summary>
		public bool Visible { get; set; }

		public void SetFocus() => throw new NotImplementedException();
		public void SetKind(EnvDTE.vsWindowType eKind) => throw new NotImplementedException();
		public void Detach() => throw new NotImplementedException();
		public void Attach(IntPtr lWindowHandle) => throw new NotImplementedException();
		public void Activate() => throw new NotImplementedException();
		public void Close(EnvDTE.vsSaveChanges SaveChanges) => throw new NotImplementedException();
		public void SetSelectionContainer(ref object[] Objects) => throw new NotImplementedException();
		public void SetTabPicture(object Picture) => throw new NotImplementedException();
		public object get_DocumentData(string bstrWhichData) => throw new NotImplementedException();
		public EnvDTE.Windows Collection => throw new NotImplementedException();
		public int Left { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public int Top { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public int Width { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public int Height { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public EnvDTE.vsWindowState WindowState { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public EnvDTE.vsWindowType Type => throw new NotImplementedException();
		public EnvDTE.LinkedWindows LinkedWindows => throw new NotImplementedException();
		public EnvDTE.Window LinkedWindowFrame => throw new NotImplementedException();
		public IntPtr HWnd => throw new NotImplementedException();
		public string Kind => throw new NotImplementedException();
		public string ObjectKind => throw new NotImplementedException();
		public EnvDTE.ProjectItem ProjectItem => throw new NotImplementedException();
		public EnvDTE.Project Project => throw new NotImplementedException();
		public EnvDTE.Document Document => throw new NotImplementedException();
		public object Selection => throw new NotImplementedException();
		public bool Linkable { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public string Caption { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public bool IsFloating { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public bool AutoHides { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public EnvDTE.ContextAttributes ContextAttributes => throw new NotImplementedException();
	}
}
