/*
 * Renders detail bands with page and column flow and keeps running aggregates for the rows.
 * DetailBase renders one row per Render call. It checks conditions and raises Generate, honours
 * break flags before and after, and moves to a new column or page when free height is below its
 * render height plus MinSpaceAfter. It then renders its controls and cross bands and advances
 * UsedHeight. Detail raises Accumulate after Generate, and a generated handler feeds named
 * aggregates through three write-only properties. Sum, Avg, Min, Max and Count then query those
 * totals by group.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM.Design;
using JalveVex.Reporting.Rendering;

namespace JalveVex.Reporting.DOM
{
	public class DetailBase : RegularBand
	{
		/// <summary>
		/// Free height that must remain below the band; it is added to the height in both fit
		/// tests.
		/// </summary>
		float minSpaceAfter = 0;

		[ReportBindable]
		[Category("Render")]
		[Stored]
		[DefaultValue(0.0f)]
		[TypeConverter(typeof(JalveVex.Basics.Drawing.Design.MeasuredFloatConverter))]
		public float MinSpaceAfter
		{
			get { return minSpaceAfter; }
			set { minSpaceAfter = value; }
		}

		protected override string GetSectionCaption()
		{
			return base.GetSectionCaption();
		}

		protected override Color GetSectionCaptionColor()
		{
			return Color.LightSteelBlue;
		}

		public override void Render()
		{
			RenderInstance();
			// Cancellation is checked after every row, including rows that fail their conditions.
			Engine.CheckCancel();
		}

		private void RenderInstance()
		{
			// Generate runs only for rows that pass the conditions, and Visible is read after it,
			// so Generate handlers can hide the row.
			if (CheckConditions() == true)
			{
				RaiseGenerate();
				bool ok = true;
				if (this.Visible == true)
				{
					if (NewColumnBefore)
						Engine.NewColumn();
					if (NewPageBefore)
						Engine.NewPage();

					PrepareControls();
					// A column or page break changes the layout state, so the controls are
					// prepared again afterwards; without a break the first preparation stands.
					ok = true;
					CalculateRenderHeight();

					// With several columns a new column is tried first; the page test below runs
					// again because the band may still not fit. Example: free 30, height 25, space
					// after 10 gives 35 > 30, so the band moves.
					if (Engine.ColumnsCount > 1
						&& (Engine.FreeHeight < this.RenderHeight + minSpaceAfter))
					{
						Engine.NewColumn();
						ok = false;
					}

					if (Engine.FreeHeight < this.RenderHeight + minSpaceAfter)
					{
						Engine.NewPage();
						ok = false;
					}

					if (!ok)
						PrepareControls();

					GrowControls();
					CalculateCaretPosition();
					RenderControls();
					// Cross bands render after the band's own controls but before UsedHeight
					// grows, so they share this row's top edge.
					RenderCrossBands();

					Engine.IsClearColumn = false;
					Engine.IsClearPage = false;

					UpdatePageArea();

					// After-breaks come after UsedHeight is updated; a page break runs before a
					// column break.
					if (NewPageAfter)
						Engine.NewPage();
					if (NewColumnAfter)
						Engine.NewColumn();
				}
			}
		}

		private void RenderCrossBands()
		{
			// ResetCross runs once, after all cross bands, and only when at least one exists.
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			foreach (ReportControl c in Controls)
			{
				if (c is CrossBand)
					list.Add(c);
			}
			if (list.Count != 0)
			{
				foreach (CrossBand c in list)
					c.Render();
				Engine.ResetCross();
			}
		}

		protected override void CalculateCaretPosition()
		{
			// X comes from the current column offset, not the page edge, so rows follow the active
			// column.
			Engine.Caret = new Vector(Engine.ColumnDX,
				Engine.PageRenderArea.Y + Engine.UsedHeight);
		}

		protected override void UpdatePageArea()
		{
			Engine.UsedHeight += RenderHeight;
		}
	}

	[ToolboxBitmap(typeof(Detail))]
	public class Detail : DetailBase
	{
		/// <summary>
		/// Aggregate that incoming values go to; set by AggregateName.
		/// </summary>
		AggregateCollection aggregates = new AggregateCollection();
		Aggregate currentAggregate = null;
		/// <summary>
		/// Group values of the row being fed, in the order they were given.
		/// </summary>
		System.Collections.ArrayList currentGroups = new System.Collections.ArrayList();
		/// <summary>
		/// Production document whose rows the aggregates hold.
		/// </summary>
		Document aggregatedDocument = null;

		protected override Color GetSectionCaptionColor()
		{
			return Color.Lavender;
		}

		/// <summary>
		/// Running totals over the rows this band renders.
		/// </summary>
		[Stored(StoredModes.Stored), Browsable(false)]
		public AggregateCollection Aggregates
		{
			get { return aggregates; }
		}

		#region Aggregate input
		/// <summary>
		/// Raised after Generate on every row; its handler feeds the aggregates through
		/// AggregateName, AggregateGroupValue and AggregateValue.
		/// </summary>
		public event System.EventHandler Accumulate;

		protected override void OnGenerate(System.EventArgs e)
		{
			base.OnGenerate(e);
			if (Accumulate != null)
				Accumulate(this, e);
		}

		/// <summary>
		/// Selects the aggregate the next values go to. Rows of an earlier render pass are
		/// dropped first.
		/// </summary>
		[Browsable(false)]
		public string AggregateName
		{
			set
			{
				// The first name set during a new production document clears every aggregate, so a
				// second run does not add onto the totals from the first.
				if (Engine != null && aggregatedDocument != Engine.ProductionDocument)
				{
					aggregatedDocument = Engine.ProductionDocument;
					foreach (Aggregate a in aggregates)
						a.Clear();
				}
				currentAggregate = aggregates[value];
				// Group values are cleared on each name, so every aggregate must receive its
				// groups after its name and before its value.
				currentGroups.Clear();
			}
		}

		/// <summary>
		/// Adds a group value of the row being fed.
		/// </summary>
		[Browsable(false)]
		public object AggregateGroupValue
		{
			set { currentGroups.Add(value); }
		}

		/// <summary>
		/// Records the row's value with the group values given before it.
		/// </summary>
		[Browsable(false)]
		public object AggregateValue
		{
			set
			{
				// A value is dropped when no aggregate is selected.
				if (currentAggregate != null)
					currentAggregate.AddValue(value, currentGroups.ToArray());
			}
		}

		/// <summary>
		/// One Accumulate handler whose bindings set, per aggregate, its name, each group value
		/// and then the value.
		/// </summary>
		public override void GetScripts(ScriptInfoCollection scripts)
		{
			base.GetScripts(scripts);
			if (aggregates.Count == 0)
				return;
			ReportDataBindingCollection bindings = new ReportDataBindingCollection();
			foreach (Aggregate a in aggregates)
			{
				// The name is quoted so the binding yields it as a string. For each aggregate the
				// order is name, each group expression, then value, which matches how the three
				// properties reset and collect.
				bindings.Add(new ReportDataBinding("AggregateName", "\"" + a.Name + "\""));
				foreach (AggregateGroup g in a.Groups)
					bindings.Add(new ReportDataBinding("AggregateGroupValue", g.Expression));
				bindings.Add(new ReportDataBinding("AggregateValue", a.Expression));
			}
			ScriptInfo info = new ScriptInfo();
			info.Control = this;
			info.EventArgType = typeof(System.EventArgs);
			info.EventDelegateType = typeof(System.EventHandler);
			info.EventName = "Accumulate";
			info.Bindings = bindings;
			scripts.Add(info);
		}
		#endregion

		#region Aggregate functions
		/// <summary>
		/// Total of the named aggregate over the rows whose leading group values equal groups.
		/// </summary>
		public object Sum(string name, params object[] groups)
		{
			// Each query passes a function name and the group values to Compute on the named
			// aggregate.
			return aggregates[name].Compute("Sum", groups);
		}

		public object Avg(string name, params object[] groups)
		{
			return aggregates[name].Compute("Avg", groups);
		}

		public object Min(string name, params object[] groups)
		{
			return aggregates[name].Compute("Min", groups);
		}

		public object Max(string name, params object[] groups)
		{
			return aggregates[name].Compute("Max", groups);
		}

		public object Count(string name, params object[] groups)
		{
			return aggregates[name].Compute("Count", groups);
		}
		#endregion
	}
}
