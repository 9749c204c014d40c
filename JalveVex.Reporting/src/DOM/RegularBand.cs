/*
 * Holds the page and column break flags that band rendering reads, resolves a directly enclosing
 * DataBand as master, and limits children to visual controls and cross bands.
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
    public class RegularBand : BandBase, IRegularBand
    {
        string masterBand = string.Empty;
        /// <summary>
        /// In DetailBase rendering, the column break runs before the page break when both "before"
        /// flags are set, and the page break runs first for the "after" flags. Both "after" breaks
        /// happen only once the band's used height has been added.
        /// </summary>
        bool newPageBefore = false;
        bool newPageAfter = false;
        bool newColumnBefore = false;
        bool newColumnAfter = false;

        [Browsable(false)]
        public DataBand MasterBand
        {
            // Only a directly enclosing DataBand counts as master; deeper ancestors are not
            // searched.
            get
            {
                if (Parent != null && Parent is DataBand)
                    return (DataBand)Parent;
                else
                    return null;
            }
        }

        [ReportBindable]
        [Category("Render")]
        [Stored]
        [DefaultValue(false)]
        public bool NewPageBefore
        {
            get { return newPageBefore; }
            set { newPageBefore = value; }
        }

        [ReportBindable]
        [Category("Render")]
        [Stored]
        [DefaultValue(false)]
        public bool NewPageAfter
        {
            get { return newPageAfter; }
            set { newPageAfter = value; }
        }

        [ReportBindable]
        [Category("Render")]
        [Stored]
        [DefaultValue(false)]
        public bool NewColumnBefore
        {
            get { return newColumnBefore; }
            set { newColumnBefore = value; }
        }

        [ReportBindable]
        [Category("Render")]
        [Stored]
        [DefaultValue(false)]
        public bool NewColumnAfter
        {
            get { return newColumnAfter; }
            set { newColumnAfter = value; }
        }

        public override bool IsValidChild(ReportControl c)
        {
            // This pairs with CrossBand.IsValidParent, which accepts only regular bands, so cross
            // bands can only be nested inside this band type.
            return (c is VisualControl) || (c is CrossBand);
        }
    }
}
