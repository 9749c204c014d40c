/*
 * A band that repeats sideways inside a regular band, one instance per data row or per count.
 * Render picks rows from a named engine data source, or counts up to InstanceCount when there is
 * no source, and lays each visible instance to the right of the previous one. It starts a new
 * cross page when the remaining width is too small. Its height always follows the parent band. In
 * the designer a caption strip is drawn left of its bounds, and hit testing widens the bounds to
 * include that strip.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using JalveVex.Basics.Drawing;
using JalveVex.Reporting.Rendering;
using JalveVex.Reporting.DOM.Design;
using JalveVex.Basics;

namespace JalveVex.Reporting.DOM
{
	[ToolboxBitmap(typeof(CrossBand))]
	public class CrossBand : Section, IDataBand
	{
		/// <summary>
		/// Width of the caption strip, which is drawn at negative X, outside the band's own bounds.
		/// </summary>
		const float captionWidth = 35;

		protected override void OnPaint(PaintArguments args)
		{
			Graphics g = args.Graphics;
			Pen pen = new Pen(Color.Gray, 5 * 5f / 6f);

			g.FillRectangle(new SolidBrush(GetSectionCaptionColor()), -captionWidth, 0f, captionWidth, Size.Y);
			g.DrawRectangle(pen, -captionWidth, 0f, captionWidth, Size.Y);
			StringFormat sf = new StringFormat();
			// Vertical text makes the caption run down the narrow strip.
			sf.FormatFlags |= StringFormatFlags.DirectionVertical;
			GraphicsUtils.DrawString(g, GetSectionCaption(), new Font("Arial", 7), Brushes.Black, new PointF(-captionWidth + 0.02f, 0f), sf);
			g.DrawRectangle(pen, 0, 0, Size.X, Size.Y);

			base.OnPaint(args);
		}

		protected override string GetSectionCaption()
		{
			return "Cross";
		}

		protected override Color GetSectionCaptionColor()
		{
			return Color.Pink;
		}

		public override ReportControl ControlAt(System.Drawing.PointF point)
		{
			// The strip sits left of the bounds, so the test area is widened to the left: bounds
			// at X 100, width 50 become X 65, width 85, and a click on the caption still selects
			// this band.
			VectorRect rect = Bounds;
			rect.X -= captionWidth;
			rect.Width += captionWidth;
			if (rect.Contains(point))
			{
				// Child locations are relative to the band, so the point is shifted into band
				// coordinates before children are asked.
				PointF ptn = new PointF(point.X - Location.X, point.Y - Location.Y);

				// Children are tried from the last to the first, so a later child wins where two
				// overlap.
				for (int i = Controls.Count - 1; i >= 0; i--)
				{
					ReportControl c = Controls[i];
					ReportControl tmp = c.ControlAt(ptn);
					if (tmp != null)
						return tmp;
				}
				// A point on the band but on no child selects the band itself.
				return this;
			}
			else
				return null;
		}

		/// <summary>
		/// Y is forced to 0 and the height to the parent's height, so the band always spans the
		/// full height of its host band.
		/// </summary>
		protected override VectorRect ReCalculateBounds(VectorRect currentBounds)
		{
			if (Parent != null && Parent is ReportControl)
			{
				float h = (this.Parent as ReportControl).Size.Height;
				return new VectorRect(currentBounds.X, 0, currentBounds.Width, h);
			}
			else
				return currentBounds;
		}

		[Category("Data")]
		[Stored]
		[DefaultValue(""), Editor(typeof(DataSourceEditor), typeof(UITypeEditor))]
		public string DataSource
		{
			get { return dataSource; }
			set { dataSource = value; }
		}

		[Browsable(false)]
		public object DataItem
		{
			get { return dataItem; }
		}

		[Browsable(false)]
		public object Source
		{
			get { return source; }
		}

		[Browsable(false)]
		public int LineNumber
		{
			get { return lineNumber; }
		}

		[Browsable(false)]
		public int Count
		{
			get { return count; }
		}

		[Category("Data")]
		[Stored]
		[DefaultValue(0)]
		public int InstanceCount
		{
			get { return instanceCount; }
			set { instanceCount = value; }
		}

		[Category("Script"), Editor(typeof(ScriptEditor), typeof(UITypeEditor))]
		[Stored]
		[DefaultValue("")]
		public string GetDataScript
		{
			get { return getDataScript; }
			set { getDataScript = value; }
		}

		// Data Layer

		object dataItem;
		object source;
		int count = 0;
		IEnumerator enumerator;
		string dataSource = string.Empty;
		int lineNumber = 0;
		int instanceCount = 0;

		string getDataScript = string.Empty;

		/// <summary>
		/// The counter rises before the test: with no enumerator and InstanceCount 3, calls return
		/// true, true, true, false, giving three instances; with 0 there are none. In this mode
		/// DataItem is left as it was.
		/// </summary>
		private bool MoveNext()
		{
			count++;
			if (enumerator == null)
				return count <= instanceCount;
			else
			{
				bool r = enumerator.MoveNext();
				// DataItem becomes null once the rows run out.
				if (r)
					this.dataItem = enumerator.Current;
				else
					this.dataItem = null;
				return r;
			}
		}

		public override void Render()
		{
			// The same band renders again for each parent row, so the counters and the enumerator
			// start fresh every time.
			count = 0;
			lineNumber = 0;
			enumerator = null;

			if (this.DataSource == string.Empty)
				source = null;
			else
				source = Engine.Objects[this.DataSource];

			// An enumerator is taken only when the engine holds an object under the DataSource
			// name; otherwise InstanceCount decides the number of instances.
			if (source != null)
				enumerator = Engine.GetEnumerator(this.DataSource);

			while (MoveNext())
				RenderInstance();
		}

		private void RenderInstance()
		{
			// GetData and Generate run before Visible is read, so their handlers can hide an
			// instance. A hidden instance neither advances LineNumber nor uses width.
			RaiseGetData();
			RaiseGenerate();
			if (this.Visible)
			{
				lineNumber++;

				PrepareControls();

				// The break comes before the caret is computed, so the caret reflects the layout
				// after the new cross page.
				if (Engine.FreeWidth < Size.Width)
					Engine.NewCrossPage();
				
				CalculateCaretPosition();
				RenderControls();
				UpdatePageArea();
			}
		}

		protected override void CalculateCaretPosition()
		{
			// X grows with the width already used, so instances sit side by side: with area X 20
			// and band width 50 they start at 20, 70 and 120.
			Engine.Caret = new Vector(Engine.PageRenderArea.X + Engine.UsedWidth,
				Engine.PageRenderArea.Y + Engine.UsedHeight);
		}

		protected override void UpdatePageArea()
		{
			// Only the width advances; the host band moves UsedHeight once the whole row is done.
			Engine.UsedWidth += Size.Width;
		}

		#region Events & Event Handlers

		public event EventHandler GetData;

		protected virtual void OnGetData(EventArgs e)
		{
			if (GetData != null)
				GetData(this, e);
		}

		protected void RaiseGetData()
		{
			OnGetData(EventArgs.Empty);
		}

		#endregion

		public override void GetScripts(ScriptInfoCollection scripts)
		{
			base.GetScripts(scripts);

			// A GetData handler is registered only when script text exists, with the plain
			// EventHandler signature.
			if (this.getDataScript != string.Empty)
			{
				ScriptInfo si = new ScriptInfo();
				si.Control = this;
				si.EventArgType = typeof(System.EventArgs);
				si.EventDelegateType = typeof(System.EventHandler);
				si.EventName = "GetData";
				si.ScriptText = getDataScript;
				scripts.Add(si);
			}
		}

		/// <summary>
		/// Field lookup on the current row is left to the engine.
		/// </summary>
		public object this[string field]
		{
			get
			{
				return Engine.GetDataItem(this.DataItem, field);
			}
		}

		/// <summary>
		/// Only a RegularBand may host a cross band.
		/// </summary>
		public override bool IsValidParent(ReportControl c)
		{
			return (c is RegularBand);
		}
	}
}
