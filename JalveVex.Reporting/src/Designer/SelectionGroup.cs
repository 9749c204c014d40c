using System;
using System.ComponentModel;
using System.Collections.Generic;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM;

namespace JalveVex.Reporting.Designer
{
	/// <summary>
	/// Represent group of selected controls
	/// </summary>
	public class SelectionGroup
	{
		#region == properties ==

		/// <summary>selected containers</summary>
		public ReportControlCollection Selection
		{
			get
			{
				return selectedObjects;
			}
		}

		/// <summary>true if no selected</summary>
		public bool IsEmpty
		{
			get
			{
				return 0 == selectedObjects.Count;
			}
		}

		/// <summary>returns true if selected only one container</summary>
		public bool IsSingle
		{
			get
			{
				return 1 == selectedObjects.Count;
			}
		}

		/// <summary>selected singe container (if IsSingle==false returns null)</summary>
		public ReportControl Single
		{
			get
			{
				if (1 == selectedObjects.Count)
				{
					return selectedObjects[0];
				}
				return null;
			}
		}

		/// <summary> container alone </summary>
		public ReportControl Main
		{
			get
			{
				if (0 == selectedObjects.Count)
				{
					return null;
				}
				// Selection order matters: the last element is always Main, so reordering the
				// collection changes Main.
				return (selectedObjects[selectedObjects.Count - 1]); // return last selected container
			}
			set
			{  // be carefull - may not work an all settings!
				// An already selected control is moved to the end to become Main; a new one is
				// appended by Add, which also raises Changed unless a range add is running.
				if (selectedObjects.Contains(value))
				{
					selectedObjects.Remove(value);
					selectedObjects.Add(value);
				}
				else
				{
					Add(value);
				}
				RaiseSelectedChanged();
			}
		}

		/// <summary> selectedContainers with Main's parent </summary>
		public ReportControlCollection MainSelection
		{
			get
			{
				ReportControlCollection cc = new ReportControlCollection();
				ReportControl main = Main;
				if (null != main)
				{
					foreach (ReportControl c in selectedObjects)
					{
						// Keeps only Main's siblings (same Parent). Main itself passes, and
						// selection order is kept, so Main stays last.
						if (main.Parent == c.Parent)
							cc.Add(c);
					}
				}
				return cc;
			}
		}
		public VectorRect SelectionBounds
		{
			get
			{
				if (Selection.Count > 0)
				{
					// The union starts from Main's bounds rather than an empty rect. An empty
					// selection yields a zero rect at the origin.
					VectorRect b = Main.PageBounds;
					foreach (ReportControl m in Selection)
					{
						b |= m.PageBounds;
					}
					return b;
				}
				return new VectorRect(0f, 0f, 0f, 0f);
			}
		}

		/// <summary>Main sleted or array of Items</summary>
		public object SelectedObject
		{
			set
			{
				if (value is ReportControl)
				{
					Select(value as ReportControl);
				}
				else
				{
					// A non-control object replaces any control selection and is kept apart from
					// it.
					Clear();
					selectedObject = value;
					RaiseSelectedChanged();
				}
			}
			get
			{
				// Any selected control takes precedence over a stored non-control object.
				if (null != Main)
				{
					return Main;
				}
				return selectedObject;
			}
		}

		/// <summary>All selected object with Main sleted last in array of Items</summary>
		public object[] SelectedObjects
		{
			get
			{
				// Controls under a parent other than Main's are left out.
				if (MainSelection.Count > 0)
				{
					object[] objs = new object[MainSelection.Count];
					int i = 0;
					foreach (ReportControl rc in MainSelection)
					{
						objs[i++] = rc;
					}
					return objs;
				}
				if (null != SelectedObject)
				{
					return new object[] { SelectedObject };
				}
				// Never null; callers get an empty array when nothing is selected.
				return new object[0];
			}
		}

		#endregion

		#region == events ==

		/// <summary>сработает когда меняется выделенный компонент</summary>
		public event EventHandler Changed;
		protected void RaiseSelectedChanged()
		{
			if (null != Changed)
			{
				Changed(this, new EventArgs());
			}
		}

		#endregion

		private ReportControlCollection selectedObjects = new ReportControlCollection();
		private object selectedObject = null;

		#region == methods ==
		/// <summary>
		/// Set while AddRange runs so Add skips its per-item Changed and one event fires at the
		/// end.
		/// </summary>
		private bool addRange = false; //  - избегание лишних событий
		#region == methods for add, remove, clear ==

		/// <summary добавляет объект в группу выделенного</summary>
		public void Add(ReportControl control)
		{
			if (!selectedObjects.Contains(control))
			{
				selectedObjects.Add(control);
				// Selecting a control drops any stored non-control object.
				selectedObject = null;
				if (!addRange)
					RaiseSelectedChanged();
			}
		}

		/// <summary> добавляет массив объектов в группу выделенного</summary>
		public void AddRange(ReportControl[] controls)
		{
			addRange = true;
			foreach (ReportControl c in controls)
			{
				Add(c);
			}
			addRange = false;
			// Raised even when every control was already selected.
			RaiseSelectedChanged();
		}

		/// <summary убарет из выделенного указанный объект</summary>
		public void Remove(ReportControl control)
		{
			if (selectedObjects.Contains(control))
			{
				selectedObjects.Remove(control);
				RaiseSelectedChanged();
			}
		}

		/// <summary> Вставляет первый выделившийся объект последним</summary>
		internal void Next()
		{
			// Moves the first element to the end, making it Main and rotating the order forward.
			if (Selection.Count > 0)
				Main = Selection[0];
		}
		/// <summary>семулирует нажатие клавиши Tab, добавляя последий объект в начало</summary>
		internal void Prev()
		{
			if (Selection.Count > 0)
			{
				ReportControl last = Main;
				selectedObjects.RemoveAt(Selection.Count - 1);
				// Main moves to the front, so the element before it becomes Main.
				selectedObjects.Insert(0, last);
				RaiseSelectedChanged();
			}
		}

		/// <summary> убирает все из выделенного</summary>
		public void Clear()
		{
			if (!IsEmpty || selectedObject != null)
			{
				selectedObjects.Clear();
				selectedObject = null;
				RaiseSelectedChanged();
			}
		}
		#endregion

		#region == method for select ==

		/// <summary>Выделяет только указанный контейнер</summary>
		public void Select(ReportControl control)
		{
			// Reselecting the sole selected control is a no-op and raises no event.
			if (Single != control)
			{
				selectedObjects.Clear();
				if (null != control)
					selectedObjects.Add(control);
				RaiseSelectedChanged();
			}
		}

		/// <summary>Выделяет только указанный контейнер с учетом XOR mode</summary>
		public void Select(ReportControl control, bool xormode)
		{
			if (!xormode)
			{
				Select(control);
				return;
			}
			if (null == control)
				return;
			// Toggles membership; a null control is ignored in this mode.
			if (selectedObjects.Contains(control))
			{
				selectedObjects.Remove(control);
			}
			else
			{
				selectedObjects.Add(control);
			}
			RaiseSelectedChanged();
		}

		/// <summary>Выделяет только указанные контейнеры</summary>
		public void Select(ReportControl[] controls)
		{
			selectedObjects.Clear();
			// Unlike Add, duplicates in the array are not filtered out.
			selectedObjects.AddRange(controls);
			RaiseSelectedChanged();
		}
		#endregion

		#region == other methods ==

		/// <summary>Передвигает все выделенные контейнеры</summary>
		public void Move(Vector mainPosition)
		{
			// The offset comes from Main and is applied to Main's siblings so they keep their
			// layout. Main must not be null. Example: Main at (10,20) moved to (15,18) gives ofs
			// (5,-2).
			Vector ofs = mainPosition - Main.Location; //offset
			foreach (ReportControl c in MainSelection)
			{
				c.Location += ofs;
			}
		}
		private bool TestControllerPoint(Vector v1, Vector v2, float rad)
		{
			// Square hit zone with strict bounds. Example: rad 3 hits at 2.9 off on both axes,
			// misses at exactly 3.
			return Math.Abs(v1.X - v2.X) < rad && Math.Abs(v1.Y - v2.Y) < rad;
		}

		/// <summary>проверяет принадлежность точки активной зоне стрелок и определяет режим работы этих стрелок</summary>
		/// <param name="dest">точка для проверки</param>
		/// <param name="cont">если надо перемещать, то даст контейнер, а если изменять размер, то выясняет, какой изменять</param>
		/// <param name="mode">порядок стрелок по часовой стрелке (начиная с верхней левой) + передвижение (0)</param>
		/// <param name="rad">границы допустимой ошибки</param>
		internal bool IsControllerPoint(Vector dest, out ReportControl cont, out DragMode mode, float rad)
		{   //return cont+mode
			VectorRect r;
			Vector v;
			foreach (ReportControl c in selectedObjects)
			{
				// Pages get no resize handles.
				if (c is Page) continue ; //skip page
				r = c.PageBounds;

				// First match wins: controls in selection order, then bottom, side, top handles,
				// so on a tiny control the bottom handles take priority.
				v = r.BottomRight;
				if (TestControllerPoint(v, dest, rad))
				{
					cont = c;
					mode = DragMode.ReSizeBR;
					return true;
				}
				v = r.BottomCenter;
				if (TestControllerPoint(v, dest, rad))
				{
					cont = c;
					mode = DragMode.ReSizeB;
					return true;
				}
				v = r.BottomLeft;
				if (TestControllerPoint(v, dest, rad))
				{
					cont = c;
					mode = DragMode.ReSizeBL;
					return true;
				}
				v = r.RightCenter;
				if (TestControllerPoint(v, dest, rad))
				{
					cont = c;
					mode = DragMode.ReSizeR;
					return true;
				}
				v = r.LeftCenter;
				if (TestControllerPoint(v, dest, rad))
				{
					cont = c;
					mode = DragMode.ReSizeL;
					return true;
				}
				v = r.TopRight;
				if (TestControllerPoint(v, dest, rad))
				{
					cont = c;
					mode = DragMode.ReSizeTR;
					return true;
				}
				v = r.TopCenter;
				if (TestControllerPoint(v, dest, rad))
				{
					cont = c;
					mode = DragMode.ReSizeT;
					return true;
				}
				v = r.TopLeft;
				if (TestControllerPoint(v, dest, rad))
				{
					cont = c;
					mode = DragMode.ReSizeTL;
					return true;
				}

			}
			// Out parameters must be assigned even when nothing is hit.
			mode = DragMode.None;
			cont = null;
			return false;
		}
		#endregion
		#endregion
	}
}
