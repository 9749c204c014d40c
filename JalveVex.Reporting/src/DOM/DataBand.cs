/*
 * A report band that renders its child bands once per data item, or a fixed number of times when
 * no data source is set. Render resolves the data source through the engine and steps a one-item
 * look-ahead with InitMove and MoveNext. Each step raises GetData, then renders the children in
 * sorted order if the band is visible and its conditions pass. The current, next and count fields
 * are shared by the stepping code and the public accessors that handlers read. Propagate mode
 * shifts DataItem, LineNumber and Count one item ahead. In the designer, OnPaint draws column
 * guides, a nesting bracket and an "end of" strip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using JalveVex.Reporting.Rendering;
using JalveVex.Reporting.DOM.Design;
using JalveVex.Basics;
using JalveVex.Basics.Drawing;

namespace JalveVex.Reporting.DOM
{
    [System.Drawing.ToolboxBitmap(typeof(DataBand))]
    public class DataBand : RegularBand, IDataBand
    {
        /// <summary>
        /// Height of the strip that OnPaint draws at the bottom of the band when ShowBottom is set.
        /// </summary>
        const float captionHeight = 45;

        // Data Layer

        object dataItem = null;
        object prevDataItem = null;
        /// <summary>
        /// The look-ahead item, fetched one step before it becomes current. Without a data source
        /// it holds the 1-based number of the next instance.
        /// </summary>
        object nextDataItem = null;
        /// <summary>
        /// True while the look-ahead holds an item beyond the current one. IsLastLine is its
        /// negation.
        /// </summary>
        bool hasMoreData = false;
        object source = null;
        /// <summary>
        /// lineNumber counts only instances that passed Visible and CheckConditions, while count
        /// counts every step, so the two differ once rows are skipped.
        /// </summary>
        int lineNumber = 0;
        int count = 0;

        /// <summary>
        /// Null means instance mode, where InstanceCount alone decides how many times the band
        /// renders.
        /// </summary>
        System.Collections.IEnumerator enumerator;
        /// <summary>
        /// Values above 1 turn on multi-column layout in both Render and OnPaint; 0 or 1 means a
        /// single column.
        /// </summary>
        int columnsCount = 0;
        float columnsGap = 0;
        int instanceCount = 0;
        bool showBottom = true;

        string dataSource = string.Empty;

        /// <summary>
        /// While set, the current-item accessors report the look-ahead item, and the accessors that
        /// have no shifted meaning throw.
        /// </summary>
        bool propogateMode = false;

        [Category("Layout")]
        [DefaultValue(0)]
        [Stored]
        public int ColumnsCount
        {
            get { return columnsCount; }
            set { columnsCount = value; }
        }

        [Category("Layout")]
        [Stored]
        [DefaultValue(0.0f)]
        [TypeConverter(typeof(JalveVex.Basics.Drawing.Design.MeasuredFloatConverter))]
        public float ColumnsGap
        {
            get { return columnsGap; }
            set { columnsGap = value; }
        }

        [Category("Design")]
        [Stored]
        [DefaultValue(true)]
        public bool ShowBottom
        {
            get { return showBottom; }
            set { showBottom = value; }
        }

        [Category("Data")]
        [Stored]
        [DefaultValue("")]
        [Editor(typeof(DataSourceEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public String DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        [Browsable(false)]
        public object DataItem
        {
            get
            {
                // Reports the look-ahead as current, consistent with LineNumber and Count adding
                // one in this mode.
                if (propogateMode)
                    return nextDataItem;
                else
                    return dataItem;
            }
        }

        [Browsable(false)]
        public object NextDataItem
        {
            get
            {
                if (propogateMode)
                    throw new Exception("Can't propogate NextDataItem");
                else
                    return nextDataItem;
            }
        }

        [Browsable(false)]
        public object Source
        {
            get { return source; }
        }

        [Browsable(false)]
        public int LineNumber
        {
            // For example, during the third visible line lineNumber is 3, and propagate mode
            // reports 4.
            get { return lineNumber + (propogateMode ? 1 : 0); }
        }

        [Browsable(false)]
        public int Count
        {
            get { return count + (propogateMode ? 1 : 0); }
        }

        [Browsable(false)]
        public bool IsFirstLine
        {
            get
            {
                if (propogateMode)
                    throw new Exception("Can't propogate FirstLine");
                else
                    return count == 1;
            }
        }

        [Browsable(false)]
        public bool IsLastLine
        {
            get
            {
                if (propogateMode)
                    throw new Exception("Can't propogate LastLine");
                else
                    return !hasMoreData;
            }
        }

        [DefaultValue(0)]
        [Category("Data")]
        [Stored]
        public int InstanceCount
        {
            get { return instanceCount; }
            set { instanceCount = value; }
        }

        [Editor(typeof(ScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Stored]
        [Category("Script")]
        [DefaultValue("")]
        public string GetDataScript
        {
            get { return getDataScript; }
            set { getDataScript = value; }
        }
        string getDataScript = string.Empty;

        /// <summary>
        /// Returns 1 for a band with no DataBand children, otherwise one more than its deepest
        /// DataBand child. Only direct children are examined, and the recursion reaches deeper
        /// levels.
        /// </summary>
        protected int GetLevel()
        {
            int r = 1;
            foreach (ReportControl c in Controls)
                if (c is DataBand)
                {
                    int t = (c as DataBand).GetLevel() + 1;
                    if (t > r)
                        r = t;
                }
            return r;
        }

        protected override string GetSectionCaption()
        {
            string s = " ";
            // Without a data source only a single space is appended.
            if (DataSource != string.Empty)
                s += "DataSource = " + DataSource + "  ";
            return base.GetSectionCaption() + s;
        }

        protected override Color GetSectionCaptionColor()
        {
            return Color.LightSteelBlue;
        }

        protected override void OnPaint(PaintArguments args)
        {
            Graphics g = args.Graphics;

            if (ColumnsCount > 1)
            {
                // Column width after the margins and the gaps between columns. For example, page
                // width 2100, margins 100 each, gap 50 and 3 columns give (2100-200-100)/3 = 600.
                // The separators then fall at x = 750 and 1400, each paired with a line one gap to
                // its left (700 and 1350), so both edges of each gap are marked.
                float w = (Page.Size.Width - Page.Margins.Left - Page.Margins.Right - ColumnsGap * (ColumnsCount - 1)) / ColumnsCount;
                for (int i = 1; i < ColumnsCount; i++)
                {
                    float x = Page.Margins.Left + i * (w + ColumnsGap);
                    g.DrawLine(Pens.Pink, x, 0, x, this.Size.Height);
                    g.DrawLine(Pens.Pink, x - ColumnsGap, 0, x - ColumnsGap, this.Size.Height);
                }
            }

            base.OnPaint(args);

            // The bracket left of the band grows by 20 per nesting level so an outer band's
            // bracket sits outside its inner bands' brackets: level 1 gives 25, level 2 gives 45.
            float dw = 5 + 20 * GetLevel();
            g.DrawLine(Pens.Black, -5, 0f, -dw, 0f);
            g.DrawLine(Pens.Black, -5, Size.Height, -dw, Size.Height);
            g.DrawLine(Pens.Black, -dw, 0f, -dw, Size.Height);

            using (Pen pen = new Pen(Color.Gray, 5 * 5f / 6f))
            {
                // The strip fills the band's bottom captionHeight, overlapping whatever the base
                // painted there.
                if (ShowBottom)
                {
                    using (SolidBrush brush = new SolidBrush(GetSectionCaptionColor()))
                        g.FillRectangle(brush, 0, Size.Height - captionHeight, Size.X, captionHeight);
                    g.DrawRectangle(pen, 0, Size.Height - captionHeight, Size.X, captionHeight);
                    using (Font font = new Font("Arial", 8))
                        GraphicsUtils.DrawString(g, "end of " + Name, font, Brushes.Black, new PointF(0.4f, Size.Height - captionHeight + 0.02f), StringFormat.GenericDefault);
                }
            }
        }

        /// <summary>
        /// Primes the look-ahead before the first MoveNext. With an enumerator it fetches the first
        /// item; an empty source leaves hasMoreData false, so the loop renders nothing. Without
        /// one, nextDataItem becomes 1.
        /// </summary>
        private void InitMove()
        {
            count = 0;
            if (enumerator == null)
                nextDataItem = count + 1;
            else
            {
                hasMoreData = enumerator.MoveNext();
                if (hasMoreData)
                    nextDataItem = enumerator.Current;
                else
                    nextDataItem = null;
            }
        }

        /// <summary>
        /// Promotes the look-ahead to current and fetches a new look-ahead, returning whether a
        /// current item exists. In instance mode with InstanceCount 2, it returns true at count 1
        /// and 2 and false at 3; with InstanceCount 0 nothing renders.
        /// </summary>
        private bool MoveNext()
        {
            count++;

            // The shift has to come before the fetch, or the item read by InitMove or the previous
            // step would be overwritten unseen.
            prevDataItem = dataItem;
            dataItem = nextDataItem;

            if (enumerator == null)
            {
                nextDataItem = count + 1;
                hasMoreData = count + 1 <= instanceCount;
                return count <= instanceCount;
            }
            else if (hasMoreData)
            {
                hasMoreData = enumerator.MoveNext();
                if (hasMoreData)
                    nextDataItem = enumerator.Current;
                else
                    nextDataItem = null;
                return true;
            }
            else
                return false;
        }

        public override void Render()
        {
            // Resets all per-pass state, so a band nested inside another DataBand starts afresh
            // each time its parent renders it.
            count = 0;
            lineNumber = 0;
            enumerator = null;
            source = null;

            if (DataSource != string.Empty)
            {
                source = Engine.Objects[this.DataSource];
                enumerator = Engine.GetEnumerator(this.DataSource);
            }

            // Prepare For MultiColumnPage
            if (ColumnsCount > 1)
            {
                // Column state in the engine starts at the current used height in column 1. The
                // block after the loop sets it back to no columns.
                Engine.ColumnDX = 0;
                Engine.ColumnsCount = ColumnsCount;
                Engine.ColumnsGap = ColumnsGap;
                Engine.ColumnStart = Engine.UsedHeight;
                Engine.ColumnNumber = 1;
                Engine.IsClearColumn = true;
            }

            // Enter and Leave bracket the whole iteration, even when no item is rendered.
            Enter();

            InitMove();
            while (MoveNext())
            {
                RenderInstance();
                // Checked after every instance, so a cancellation stops between rows.
                Engine.CheckCancel();
            }

            Leave();

            if (ColumnsCount > 1)
            {
                Engine.ColumnDX = 0;
                Engine.ColumnsCount = 0;
                Engine.ColumnsGap = 0;
                Engine.ColumnStart = 0;
                Engine.ColumnNumber = 1;
                Engine.IsClearColumn = true;
            }
        }

        /// <summary>
        /// GetData and Generate fire for every stepped item before Visible and CheckConditions are
        /// read, so a handler can affect the outcome of that check.
        /// </summary>
        private void RenderInstance()
        {
            RaiseGetData();
            RaiseGenerate();

            if ((this.Visible == true) && (CheckConditions() == true))
            {
                lineNumber++;
                // The engine's LineNumber is set to the count of visible lines, not to count.
                Engine.LineNumber = lineNumber;

                // Breaks that precede the children go column first, then page; breaks that follow
                // go page first, then column.
                if (NewColumnBefore)
                    Engine.NewColumn();
                if (NewPageBefore)
                    Engine.NewPage();

                RenderChilds();

                if (NewPageAfter)
                    Engine.NewPage();
                if (NewColumnAfter)
                    Engine.NewColumn();
            }
        }

        #region Sorting

        /// <summary>
        /// Returns the band children ordered by SortPriority, then by Location.Y. The exchange sort
        /// swaps any out-of-order pair, so children tied on both keys may not keep their Controls
        /// order.
        /// </summary>
        protected IRegularBand[] GetSortedBands()
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            foreach (ReportControl c in Controls)
            {
                if (c is IRegularBand)
                {
                    list.Add(c);
                }
            }
            IRegularBand[] t = (IRegularBand[])list.ToArray(typeof(IRegularBand));

            for (int i = 0; i < t.Length; i++)
                for (int j = i + 1; j < t.Length; j++)
                {
                    if ((t[i].SortPriority > t[j].SortPriority)
                        ||
                        (t[i].SortPriority == t[j].SortPriority
                        &&
                        ((ReportControl)t[i]).Location.Y > ((ReportControl)t[j]).Location.Y))
                    {
                        IRegularBand x = t[i];
                        t[i] = t[j];
                        t[j] = x;
                    }
                }


            return t;
        }

        #endregion Sorting

        private void RenderChilds()
        {
            foreach (IRegularBand c in GetSortedBands())
            {
                // IsValidChild admits only RegularBand children, which keeps this cast valid.
                RegularBand b = (RegularBand)c;
                b.Render();
            }
        }

        /// <summary>
        /// Must be paired with StopPropogate. In between, NextDataItem, IsFirstLine and IsLastLine
        /// throw.
        /// </summary>
        public void StartPropogate()
        {
            propogateMode = true;
        }

        public void StopPropogate()
        {
            propogateMode = false;
        }

        private void Enter()
        {
            Engine.BandEnter(this);
        }

        private void Leave()
        {
            Engine.BandLeave(this);
        }

        // renders Header in the new Page or Column
        internal void OnNewPage()
        {
            // The flag is true only while the Header children re-render, and is cleared
            // afterwards.
            NewPageRender = true;
            RegularBand b;
            foreach (IRegularBand c in GetSortedBands())
            {
                b = (RegularBand)c;
                if (b is Header)
                    b.Render();
            }
            NewPageRender = false;
        }

        internal void OnNewColumn()
        {
            // Same as OnNewPage, but it flags a column break instead.
            NewColumnRender = true;
            RegularBand b;
            foreach (IRegularBand c in GetSortedBands())
            {
                b = (RegularBand)c;
                if (b is Header)
                    b.Render();
            }
            NewColumnRender = false;
        }

        /// <summary>
        /// Data access
        /// </summary>
        public object this[string field]
        {
            get
            {
                // Looks the field up in DataItem, so in propagate mode it reads the look-ahead
                // item.
                return Engine.GetDataItem(DataItem, field);
            }
        }

        internal bool NewPageRender = false;
        internal bool NewColumnRender = false;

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
            // Registers the script as a GetData handler with the EventHandler signature, added
            // after the base's scripts and only when the script is non-empty.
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

        public override bool IsValidChild(ReportControl c)
        {
            // Only bands may be nested, which RenderChilds and GetSortedBands rely on when they
            // cast.
            return (c is RegularBand);
        }
    }
}
