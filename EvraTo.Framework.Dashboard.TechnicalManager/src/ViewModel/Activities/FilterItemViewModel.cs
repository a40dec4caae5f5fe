/*
 * Extends the tab entry view model for filter entries. It holds an activity type, a count and an
 * enabled flag. It also stores delegates, supplied by the owner, that load overdue, rescheduled,
 * for-approval and due activities and that navigate to overdue, rescheduled and approval views.
 * The item only stores these delegates with change notification; whoever reads them invokes them.
 */
using Sdcontracts.Custom.Activities;
using Sdcontracts.Enums.Activities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Dashboard.TechnicalManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel.Activities
{
    public class FilterItemViewModel : TabItemViewModel
    {
        private int _count;
        private bool _isEnabled;
        /// <summary>
        /// Each of these three refresh delegates takes a string and returns its items
        /// asynchronously as untyped objects.
        /// </summary>
        private Func<string, Task<IEnumerable<object>>> _refreshOverdue;
        private Func<string, Task<IEnumerable<object>>> _refreshRescheduled;
        private Func<string, Task<IEnumerable<object>>> _refreshForApproval;
        /// <summary>
        /// Unlike the other refresh delegates, this one also takes two DateTime values and returns
        /// a typed list of ActivitySummary.
        /// </summary>
        private Func<string, DateTime, DateTime, Task<List<ActivitySummary>>> _refreshDue;
        private Action _navigateOverdue;
        private Action _navigateRescheduled;
        private Action _navigateApproval;

        /// <summary>
        /// Plain auto-property, so changing it raises no change notification, unlike the other
        /// properties.
        /// </summary>
        public ActivityType FilterItemType { get; set; }

        public int Count
        {
            get { return _count; }
            set { Set(ref _count, value, "Count"); }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(ref _isEnabled, value, "IsEnabled"); }
        }

        public Func<string, Task<IEnumerable<object>>> RefreshOverdue
        {
            get { return _refreshOverdue; }
            set { Set(ref _refreshOverdue, value, "RefreshOverdue"); }
        }

        public Func<string, Task<IEnumerable<object>>> RefreshRescheduled
        {
            get { return _refreshRescheduled; }
            set { Set(ref _refreshRescheduled, value, "RefreshRescheduled"); }
        }

        public Func<string, Task<IEnumerable<object>>> RefreshForApproval
        {
            get { return _refreshForApproval; }
            set { Set(ref _refreshForApproval, value, "RefreshForApproval"); }
        }

        public Func<string, DateTime, DateTime, Task<List<ActivitySummary>>> RefreshDue
        {
            get { return _refreshDue; }
            set { Set(ref _refreshDue, value, "RefreshDue"); }
        }

        public Action NavigateOverdue
        {
            get { return _navigateOverdue; }
            // The navigation delegates use the expression-based Set overload and the refresh
            // delegates use string names. Both notify under the property's own name.
            set { Set(() => NavigateOverdue, ref _navigateOverdue, value); }
        }

        public Action NavigateRescheduled
        {
            get { return _navigateRescheduled; }
            set { Set(() => NavigateRescheduled, ref _navigateRescheduled, value); }
        }

        public Action NavigateApproval
        {
            get { return _navigateApproval; }
            set { Set(() => NavigateApproval, ref _navigateApproval, value); }
        }
    }
}
