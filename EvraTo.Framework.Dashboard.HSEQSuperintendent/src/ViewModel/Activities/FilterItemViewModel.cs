/*
 * Tab item view model for one inspection activity filter, holding a count, an enabled flag and a
 * filter type. It also stores callbacks assigned from outside, so the item can later reload data
 * or move to another view without knowing where either lives. There are six refresh delegates that
 * return tasks and four navigation actions that take no arguments. None of them is invoked in this
 * class, so any reader of these properties must check for null. Cleanup nulls the callback backing
 * fields it names and then runs the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using Sdcontracts.Enums.Inspections;
using Sdcontracts.Custom;
using System.Linq.Expressions;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities
{
    class FilterItemViewModel : TabItemViewModel
    {
        private int _count;
        private bool _isEnabled;
        /// <summary>
        /// Five of the refresh delegates share this shape: an int, three nullable flags and a
        /// string go in, and a task of untyped objects comes out, so callers must cast the results
        /// themselves.
        /// </summary>
        private Func<int, bool?, bool?, bool?, string, Task<IEnumerable<object>>> _refreshOverdueInspections;
        private Func<int, bool?, bool?, bool?, string, Task<IEnumerable<object>>> _refreshOpenFindings;
        private Func<int, bool?, bool?, bool?, string, Task<IEnumerable<object>>> _refreshOverdueFindings;
        /// <summary>
        /// The due refresh has a different shape: it takes a string and two dates and resolves to a
        /// typed list of InspectionActivitySummary.
        /// </summary>
        private Func<string, DateTime, DateTime, Task<List<InspectionActivitySummary>>> _refreshDue;
        private Func<int, bool?, bool?, bool?, string, Task<IEnumerable<object>>> _refreshNeverDone;
        private Func<int, bool?, bool?, bool?, string, Task<IEnumerable<object>>> _refreshDueInspection;
        private Action _navigateOverdueInspections;
        private Action _navigateOpenFindings;
        private Action _navigateOverdueFindings;
        private Action _navigateDueInspections;
        /// <summary>
        /// Unlike the other properties this is a plain auto-property, so assigning it does not go
        /// through Set and raises nothing from this class.
        /// </summary>
        public InspectionActivityType FilterItemType { get; set; }

        public int Count
        {
            get { return _count; }
            set { Set(ref _count, value); }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(ref _isEnabled, value); }
        }

        public Func<int, bool?, bool?, bool?, string, Task<IEnumerable<object>>> RefreshOverdueInspections
        {
            get { return _refreshOverdueInspections; }
            set { Set(ref _refreshOverdueInspections, value); }
        }

        public Func<int, bool?, bool?, bool?, string, Task<IEnumerable<object>>> RefreshOpenFindings
        {
            get { return _refreshOpenFindings; }
            set { Set(ref _refreshOpenFindings, value); }
        }

        public Func<int, bool?, bool?, bool?, string, Task<IEnumerable<object>>> RefreshOverdueFindings
        {
            get { return _refreshOverdueFindings; }
            set { Set(ref _refreshOverdueFindings, value); }
        }

        public Func<string, DateTime, DateTime, Task<List<InspectionActivitySummary>>> RefreshDue
        {
            get { return _refreshDue; }
            set { Set(ref _refreshDue, value); }
        }

        public Func<int, bool?, bool?, bool?, string, Task<IEnumerable<object>>> RefreshNeverDone
        {
            get { return _refreshNeverDone; }
            set { Set(ref _refreshNeverDone, value); }
        }

        public Func<int, bool?, bool?, bool?, string, Task<IEnumerable<object>>> RefreshDueInspection
        {
            get { return _refreshDueInspection; }
            set { Set(ref _refreshDueInspection, value); }
        }

        public Action NavigateOverdueInspections
        {
            get => _navigateOverdueInspections;
            // The navigation setters use the Set overload that also takes an expression naming the
            // property, not the ref-and-value form used by the properties above.
            set => this.Set(() => this.NavigateOverdueInspections, ref _navigateOverdueInspections, value);
        }

        public Action NavigateOpenFindings
        {
            get => _navigateOpenFindings;
            set => this.Set(() => this.NavigateOpenFindings, ref _navigateOpenFindings, value);
        }

        public Action NavigateOverdueFindings
        {
            get => _navigateOverdueFindings;
            set => this.Set(() => this.NavigateOverdueFindings, ref _navigateOverdueFindings, value);
        }

        public Action NavigateDueInspections
        {
            get => _navigateDueInspections;
            set => this.Set(() => this.NavigateDueInspections, ref _navigateDueInspections, value);
        }

        /// <summary>
        /// Writes null straight into the backing fields, skipping the setters so no Set call runs
        /// during teardown, and so drops this item's references to the owner's callbacks;
        /// base.Cleanup runs last, after these fields are cleared.
        /// </summary>
        public override void Cleanup()
        {
            _navigateDueInspections = null;
            _navigateOverdueFindings = null;
            _navigateOpenFindings = null;
            _navigateOverdueInspections = null;
            _refreshOverdueInspections = null;
            _refreshOpenFindings = null;
            _refreshDue = null;
            _refreshNeverDone = null;
            _refreshDueInspection = null;

            base.Cleanup();
        }
    }
}
