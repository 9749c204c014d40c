using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using JalveVex.Reporting.DOM.Design;

namespace JalveVex.Reporting.DOM
{
	public class DetailBase : RegularBand
	{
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
			string s = base.GetSectionCaption();
			return s;
		}

		protected override Color GetSectionCaptionColor()
		{
			return Color.LightSteelBlue;
		}

		public override void Render()
		{
			RenderInstance();
			Engine.CheckCancel();
		}

		private void RenderInstance()
		{
			// Failing conditions skip Generate altogether, whereas an invisible band still raises
			// it.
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

					// Controls are prepared before measuring so the render height reflects their
					// content.
					PrepareControls();
					ok = true;
					CalculateRenderHeight();

					// In multi-column layout the next column is tried first; the page check after
					// it still breaks when that column is also full.
					if (Engine.ColumnsCount > 1
						&& (Engine.FreeHeight < this.RenderHeight + minSpaceAfter))
					{
						Engine.NewColumn();
						ok = false;
					}

					// MinSpaceAfter reserves room below the band, so a band that fits but leaves
					// less than that moves on.
					if (Engine.FreeHeight < this.RenderHeight + minSpaceAfter)
					{
						Engine.NewPage();
						ok = false;
					}

					// After a break the controls are prepared again, since their content may
					// depend on page or column state.
					if (!ok)
						PrepareControls();

					GrowControls();
					CalculateCaretPosition();
					RenderControls();
					// Cross bands render after the row's own controls and reset the horizontal
					// position once they are done.
					RenderCrossBands();

					// Marks the page and column as holding content once anything has been
					// rendered.
					Engine.IsClearColumn = false;
					Engine.IsClearPage = false;

					UpdatePageArea();

					if (NewPageAfter)
						Engine.NewPage();
					if (NewColumnAfter)
						Engine.NewColumn();
				}
			}
		}

		private void RenderCrossBands()
		{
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
			// X comes from the current column offset, so rows stack within the active column.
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
		protected override Color GetSectionCaptionColor()
		{
			return Color.Lavender;
		}
	}
}
