/*
 * Defines the report's band kinds and when each one prints. The data-driven bands (footer, group
 * header, group footer and header) decide in CheckConditions from the state of their MasterBand,
 * and they always print when no master band is set. Page header and page footer place the engine
 * caret and shrink Engine.PageRenderArea so that content rendered after them stays clear.
 * SortPriority values are 0 for the page header, 100 for the header, 200 for the group header, 900
 * for the group footer, 1000 for the footer and 1100 for the page footer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using JalveVex.Basics;
using JalveVex.Basics.Drawing;
using JalveVex.Basics.Serialization;

namespace JalveVex.Reporting.DOM
{
	[ToolboxBitmap(typeof(Footer))]
	public class Footer : DetailBase
	{
		protected override Color GetSectionCaptionColor()
		{
			return Color.Lavender;
		}

		public override int SortPriority
		{
			get
			{
				return 1000;
			}
		}

        /// <summary>
        /// Prints only once the master band reports its last line.
        /// </summary>
        protected override bool CheckConditions()
        {
            if (MasterBand == null)
            {
                return true;
            }
            return MasterBand.IsLastLine;
        }
		/// <summary>
		/// Allowed only as a child of a DataBand.
		/// </summary>
		public override bool IsValidParent(ReportControl c)
		{
			return c is DataBand;
		}
	}

	
	[ToolboxBitmap(typeof(GroupBand))]
	public class GroupBand : DetailBase
	{
		/// <summary>
		/// Group value seen at the last check. Comparing it with Group is how the header and footer
		/// subclasses detect that a new group has started.
		/// </summary>
		internal object lastGroup = null;
		private object group = null;

		/// <summary>
		/// Not stored. The subclasses call RaiseGenerate right before reading it, so it is expected
		/// to be assigned by Generate handlers.
		/// </summary>
		[ReportBindable,Browsable(false), Category("Render")]
		public object Group
		{
			get
			{
				return group;
			}
			set
			{
				group = value;
			}
		}
		protected override Color GetSectionCaptionColor()
		{
			return Color.Lavender;
		}

        public override bool IsValidParent(ReportControl c)
        {
            return c is DataBand;
        }
		}

	[ToolboxBitmap(typeof(GroupFooter))]
	public class GroupFooter : GroupBand
	{
		protected override Color GetSectionCaptionColor()
		{
			return Color.Lavender;
		}

		/// <summary>
		/// Gets a value indicating the sort priority
		/// </summary>
		public override int SortPriority 
		{
			get
			{
				return 900;
			}
		}

        /// <summary>
        /// On the master's first line, Generate runs once to seed lastGroup. On every line after
        /// the last-line test, Generate runs again between MasterBand.StartPropogate and
        /// StopPropogate, and then the new Group is compared with lastGroup. A difference prints
        /// the footer and records the new value. For example, if Group changes from A to B, the
        /// footer prints once and lastGroup becomes B.
        /// </summary>
        protected override bool CheckConditions()
        {
            if (MasterBand == null)
            {
                return true;
            }
            if (MasterBand.IsLastLine) return true;

            if ( MasterBand.IsFirstLine ) {
                //init the lastGroup
                RaiseGenerate();
                this.lastGroup = Group;
            }
            MasterBand.StartPropogate();
            RaiseGenerate();
            MasterBand.StopPropogate();

            if (! object.Equals(this.lastGroup, Group))
            {
                this.lastGroup = Group;
                return true;
            }
            return false;
        }
	}

	[ToolboxBitmap(typeof(GroupHeader))]
	public class GroupHeader : GroupBand
	{
		protected override Color GetSectionCaptionColor()
		{
			return Color.Lavender;
		}

		/// <summary>
		/// Gets a value indicating the sort priority
		/// </summary>
		public override int SortPriority 
		{
			get
			{
				return 200;
			}
		}
        protected override bool CheckConditions()
        {
            if (MasterBand == null)
            {
                return true;
            }
            RaiseGenerate();
            if (MasterBand.IsFirstLine || ! object.Equals(this.lastGroup, Group))
            {
                this.lastGroup = Group;
                return true;
            }
            return false;

        }

    }

	[ToolboxBitmap(typeof(Header))]
	public class Header : DetailBase 
	{

		bool repeatEveryPage = false;

		bool repeatEveryColumn = false;

		[DefaultValue(false),Stored(StoredModes.Stored),CategoryAttribute("Render")]
		public bool RepeatEveryPage
		{
			get
			{
				return repeatEveryPage;
			}
			set
			{
				repeatEveryPage = value;
			}	
		}

		[Stored(StoredModes.Stored),DefaultValue(false), CategoryAttribute("Render")]
		public bool RepeatEveryColumn
		{
			get
			{
				return repeatEveryColumn;
			}
			set
			{
				repeatEveryColumn = value;
			}
		}
		protected override Color GetSectionCaptionColor()
		{
			return Color.Lavender;
		}

		/// <summary>
		/// Gets a value indicating the sort priority
		/// </summary>
		public override int SortPriority 
		{
			get
			{
				return 100;
			}
		}
        /// <summary>
        /// After the first line, a new page prints the header if either repeat flag is set. A new
        /// column prints it only with RepeatEveryColumn, so that flag also covers new pages.
        /// Otherwise the header stays silent.
        /// </summary>
        protected override bool CheckConditions()
        {
            if (MasterBand == null)
            {
                return true;
            }

            if (!MasterBand.IsFirstLine)
            {
                if (!(MasterBand.NewPageRender && (repeatEveryPage || repeatEveryColumn)))
                    return MasterBand.NewColumnRender && repeatEveryColumn;
            }

            return true;

        }

        public override bool IsValidParent(ReportControl c)
        {
            return c is DataBand;
        }

	}

    [ToolboxBitmap(typeof(PageFooter))]
    public class PageFooter : PageBand
    {
        /// <summary>
        /// Puts the footer at the bottom of the remaining area. For example, with area Y 100,
        /// Height 1000 and RenderHeight 50, the caret Y is 1050.
        /// </summary>
        protected override void CalculateCaretPosition()
        {
            Engine.Caret = new Vector(0, Engine.PageRenderArea.Y + Engine.PageRenderArea.Height - this.RenderHeight);

        }

        /// <summary>
        /// Only Height shrinks, so later content cannot run into the footer's strip while the top
        /// edge stays put.
        /// </summary>
        protected override void UpdatePageArea()
        {
            VectorRect pageArea = Engine.PageRenderArea;
            pageArea.Height -= RenderHeight;
            Engine.PageRenderArea = pageArea;
        }


        public override int SortPriority
        {
            get
            {
                return 1100;
            }
        }


    }

    [ToolboxBitmap(typeof(PageHeader))]
    public class PageHeader : PageBand
    {

        protected override void CalculateCaretPosition()
        {
            Engine.Caret = new Vector(0, Engine.PageRenderArea.Y);
        }

        /// <summary>
        /// Moves the top down and shrinks the height by the same amount. For example, Y 100 and
        /// Height 1000 with RenderHeight 50 become Y 150 and Height 950.
        /// </summary>
        protected override void UpdatePageArea()
        {
            VectorRect pageArea = Engine.PageRenderArea;
            pageArea.Y += RenderHeight;
            pageArea.Height -= RenderHeight;
            Engine.PageRenderArea = pageArea;
        }

        public override int SortPriority
        {
            get
            {
                return 0;
            }
        }

    }
}
