/*
 * Holds a tab item's count and enabled flag, plus a set of delegates. There are three async
 * refresh callbacks that take a string and yield objects, one that takes a string and two DateTime
 * values and yields inspection activity summaries, and three navigation actions. Callers assign
 * and invoke these delegates; the class itself only stores them and never calls them. Cleanup
 * releases every delegate before the base cleanup runs.
 */
using Sdcontracts.Custom;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.KPI
{
    internal class FilterItemViewModel : TabItemViewModel
    {
        public FilterItemViewModel()
        {

        }
        #region Members
        private int _count;
        private bool _isEnabled;
        private Func<string, Task<IEnumerable<object>>> _refreshSafety;
        private Func<string, Task<IEnumerable<object>>> _refreshCultureAndCompliance;
        private Func<string, Task<IEnumerable<object>>> _refreshInspections;
        /// <summary>
        /// Unlike the other refresh delegates, this one takes two DateTime arguments after the
        /// string and returns a concrete List of InspectionActivitySummary rather than
        /// IEnumerable&lt;object&gt;.
        /// </summary>
        private Func<string, DateTime, DateTime, Task<List<InspectionActivitySummary>>> _refreshDue;
        private Action _navigateOverdueInspections;
        private Action _navigateOpenFindings;
        private Action _navigateOverdueFindings;
        #endregion

        #region Properties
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
        public Func<string, Task<IEnumerable<object>>> RefreshSafety
        {
            get { return _refreshSafety; }
            set { Set(ref _refreshSafety, value, "RefreshSafety"); }
        }
        public Func<string, Task<IEnumerable<object>>> RefreshCultureAndCompliance
        {
            get { return _refreshCultureAndCompliance; }

            set { Set(ref _refreshCultureAndCompliance, value, "RefreshCultureAndCompliance"); }
        }

        public Func<string, Task<IEnumerable<object>>> RefreshInspections
        {
            get { return _refreshInspections; }
            set { Set(ref _refreshInspections, value, "RefreshInspections"); }
        }
        public Func<string, DateTime, DateTime, Task<List<InspectionActivitySummary>>> RefreshDue
        {
            get { return _refreshDue; }
            set { Set(ref _refreshDue, value, "RefreshDue"); }
        }
        public Action NavigateOverdueInspections
        {
            get { return _navigateOverdueInspections; }
            // The navigation actions use the expression-based Set overload instead of a string
            // property name.
            set { Set(() => _navigateOverdueInspections, ref _navigateOverdueInspections, value); }
        }

        public Action NavigateOpenFindings
        {
            get { return _navigateOpenFindings; }
            set { Set(() => _navigateOpenFindings, ref _navigateOpenFindings, value); }
        }

        public Action NavigateOverdueFindings
        {
            get { return _navigateOverdueFindings; }
            set { Set(() => _navigateOverdueFindings, ref _navigateOverdueFindings, value); }
        }

        #endregion

        /// <summary>
        /// Nulls each delegate through its property setter, so the Set logic runs for every one and
        /// the references to whatever methods the caller attached are dropped.
        /// </summary>
        public override void Cleanup()
        {
            RefreshSafety = null;
            RefreshCultureAndCompliance = null;
            RefreshInspections = null;
            RefreshDue = null;
            NavigateOverdueInspections = null;
            NavigateOpenFindings = null;
            NavigateOverdueFindings = null;

            // Base cleanup runs only after all delegates are cleared.
            base.Cleanup();
        }
    }

}
