using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// The paging state of one scrolling list, or of one group of a grouped list: the request sent
    /// for its pages, the pages already asked for and the totals the server reported.
    /// </summary>
    public class ScrollPageInfo
    {
        /// <summary>
        /// Creates the paging state of an ungrouped list.
        /// </summary>
        public ScrollPageInfo()
        {
            Request = new PagedRequest();
            RequestedPages = new List<int>();
        }

        /// <summary>
        /// Creates the paging state of a group; its requests are filtered to the group's value.
        /// </summary>
        public ScrollPageInfo(ScrollGroup scrollGroup, GroupInfo groupInfo)
            : this()
        {
            ScrollGroup = scrollGroup;
            Request.FieldValueFilter = new FieldValueFilter
            {
                GroupInfo = groupInfo,
                FieldValue = scrollGroup?.ItemSummary?.FieldValue?.ToString()
            };
        }

        /// <summary>
        /// Gets the group these pages belong to (null for an ungrouped list).
        /// </summary>
        public ScrollGroup ScrollGroup { get; }

        /// <summary>
        /// Gets the request sent for a page.
        /// </summary>
        public PagedRequest Request { get; }

        /// <summary>
        /// Gets the page numbers already asked for.
        /// </summary>
        public List<int> RequestedPages { get; }

        /// <summary>
        /// Gets or sets the number of pages the server reported.
        /// </summary>
        public int TotalPages { get; set; }

        /// <summary>
        /// Gets or sets the number of records the server reported.
        /// </summary>
        public int? TotalRecords
        {
            get { return Request.TotalRecords; }
            set { Request.TotalRecords = value; }
        }

        /// <summary>
        /// Gets the page (from 1) an item index falls in; with no page size yet that is page 1.
        /// </summary>
        public int GetPageFromItemIndex(int index)
        {
            if (Request.PageSize <= 0)
            {
                return 1;
            }

            return (index / Request.PageSize) + 1;
        }
    }
}
