/*
 * Holds the title, total count, selected date and selected month for a work-and-rest overview
 * item, and passes the content key, view key and filter index to BaseOverviewViewModel.
 */
using System;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview
{
    internal class OverviewWorkAndRestViewModel : BaseOverviewViewModel
    {
        public OverviewWorkAndRestViewModel(string contentKey, string viewKey, int filterIndex) : base(contentKey, viewKey, filterIndex)
        {
        }

        public string Title { get; set; }
        public int TotalCount { get; set; }
        public DateTime? SelectedDateTime { get; set; }
        public string SelectedMonth { get; set; }
    }
}
