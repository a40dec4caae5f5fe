/*
 * Supplies a side list with one entry per calendar day from FromDate to ToDate for the vessel
 * taken from the navigation parameter. Refresh(object) copies the dates and vessel identifier from
 * a PlannedMaintenanceStartParameter before the base refresh. GetItems builds the day entries from
 * those fields, and OnCollectionRangeChanged picks the first entry when nothing is selected.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    public class WorkPlanningSideListViewModel : Common.Module.Patterns.ListDetailView.SideListViewModel<WorkPlanningListScrollItem>
    {
        #region Public Properties

        /// <summary>
        /// When null or whitespace, GetItems yields no days.
        /// </summary>
        private string _vesselId;
        private DateTime _fromDate;
        public DateTime FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                // Refresh runs only when Set reports that the value changed.
                if (Set(() => FromDate, ref _fromDate, value))
                    Refresh();
            }
        }


        private DateTime _toDate;
        public DateTime ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                if (Set(() => ToDate, ref _toDate, value))
                    Refresh();
            }
        }

        #endregion

        #region Public Methods

        public WorkPlanningSideListViewModel(INavigationContext navigationContext)
            : base(navigationContext, "")
        {

        }

        public WorkPlanningSideListViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "")
        { }

        public override void Refresh(object parameter)
        {
            var navigationParameter = parameter as PlannedMaintenanceStartParameter;
            // Any other parameter type leaves the current dates and vessel as they were.
            if (navigationParameter != null)
            {
                // Fields are written directly so the setters don't each call Refresh midway; a
                // missing date falls back to today at midnight with unspecified kind.
                _fromDate = navigationParameter.StartDate != null ? navigationParameter.StartDate.Value :
                    DateTime.SpecifyKind(DateTime.Now.Date, DateTimeKind.Unspecified);
                _toDate = navigationParameter.EndDate != null ? navigationParameter.EndDate.Value :
                     DateTime.SpecifyKind(DateTime.Now.Date, DateTimeKind.Unspecified);
                _vesselId = navigationParameter.MenuItem?.Identifier;
            }
            // Notices are raised by hand because the setters were bypassed.
            RaisePropertyChanged(() => FromDate);
            RaisePropertyChanged(() => ToDate);

            base.Refresh(parameter);
        }

        #endregion

        #region Protected Methods

        protected override async Task<ScrollResult<List<WorkPlanningListScrollItem>>> GetItems(PagedRequest request,
            object parameter, CancellationToken token)
        {
            await Task.FromResult(0);

            var datesList = new List<WorkPlanningListScrollItem>();
            var tempEndDate = ToDate;
            // The bound compares FromDate with a shrinking tempEndDate, so the loop runs once per
            // day: FromDate the 1st and ToDate the 3rd give ends 3rd, 2nd, 1st and days 1st, 2nd,
            // 3rd. FromDate after ToDate, or either date at MinValue, gives an empty list.
            for (var tempFromDate = FromDate; !string.IsNullOrWhiteSpace(_vesselId)
                    && FromDate.Date <= tempEndDate.Date && FromDate.Date != DateTime.MinValue && ToDate.Date != DateTime.MinValue;
                tempFromDate = tempFromDate.AddDays(1),
                tempEndDate = tempEndDate.AddDays(-1))
            {
                datesList.Add(new WorkPlanningListScrollItem(
                    new WorkPlanningListItemEntity(NavigationContext)
                    {
                        TaskDate = tempFromDate,
                        VesId = _vesselId
                    }, NavigationContext));
            }

            return new ScrollResult<List<WorkPlanningListScrollItem>>(datesList, 1, datesList.Count,
                datesList.Count, 1);
        }

        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<WorkPlanningListScrollItem> items)
        {
            // With no items FirstOrDefault returns null, so nothing becomes selected.
            if (this.SelectedItem == null)
                this.SelectedItem = this.Items.FirstOrDefault();

            base.OnCollectionRangeChanged(action, items);
        }

        #endregion
    }
}
