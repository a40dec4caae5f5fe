/*
 * Loads, page by page, the round schedule task history of one vessel and job within a date range,
 * and wraps each returned record in a row view model. GetItems builds each request from the vessel
 * and job ids stored at construction plus FromDate and ToDate. When both ids are present, both
 * dates must already have values, since their Value is read directly. A change of selected row
 * re-queries the view command, which opens the rounds history dialog for that row's work order and
 * history ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// Paged history of round schedule task jobs for one vessel and job within a date range, with a
    /// command to open the selected entry.
    /// </summary>
    public class RoundWorkOrderHistoryCollectionViewModel : BaseScrollCollection<RoundScheduleTaskHistoryResponseViewModel>
    {
        #region private variable
        /// <summary>
        /// Set only in the constructor; _vesselId comes from selectedVessel's Identifier and is
        /// null when no vessel is passed, which makes every page come back empty.
        /// </summary>
        private string _vesselId;
        private string _jobId;
        private string _scheduleTaskId;
        private string _workOrderId;
        private UserMenuItem _selectedVessel;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private RelayCommand _viewWorkOrderCommand;
        #endregion

        #region properties
        /// <summary>
        /// Only the day part is sent: GetItems rebuilds it as midnight, so a FromDate with a time
        /// of 14:30 still starts the range at 00:00 of that day.
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        /// <summary>
        /// Only the day part is sent: GetItems rebuilds it as 23:59:59, so a ToDate at 10:00 still
        /// covers the rest of that day.
        /// </summary>
        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }
        public RelayCommand ViewWorkOrderCommand
        {
            get { return _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(NavigateViewWorkOrder, CanNavigateViewWorkOrder)); }
        }
        #endregion

        /// <summary>
        /// The constructor only stores values, so no request is made until the base collection asks
        /// for a page.
        /// </summary>
        public RoundWorkOrderHistoryCollectionViewModel(INavigationContext navigtionContext, UserMenuItem selectedVessel, string jobId, string scheduleTaskId, string workOrderId) : base(navigtionContext, false)
        {
            _selectedVessel = selectedVessel;
            _vesselId = selectedVessel?.Identifier;
            _jobId = jobId;
            _scheduleTaskId = scheduleTaskId;
            _workOrderId = workOrderId;
            // History loads page by page as the view scrolls.
            AutoPage = true;
        }

        public RoundWorkOrderHistoryCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                // Adds one sample row so the designer has something to draw; runtime instances use
                // the other constructor.
                Add(new RoundScheduleTaskHistoryResponseViewModel(new RoundScheduleTaskHistoryResponse()
                {
                    DoneDate = new DateTime(2019, 11, 2),
                    DueDate = new DateTime(2019, 11, 1),
                    ComponentName = "Main Engine",
                    DepartmentShortCode = "DECK",
                    ResponsibilityShortCode = "ChEng",
                }, NavigationContext.DesignContext()));
            }

        }

        #region Scroll Methods
        /// <summary>
        /// Returns rows for the page described by request, or an empty result when the ids are
        /// missing, the call is cancelled or the response has no Result.
        /// </summary>
        protected override async Task<ScrollResult<List<RoundScheduleTaskHistoryResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<RoundScheduleTaskHistoryResponse>> response = null;
            // Without a vessel and a job no request is sent and an empty result is returned.
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_jobId))
            {
                // An OperationCanceledException is swallowed, which leaves response null and falls
                // through to the empty result; other exceptions are not caught here.
                try
                {
                    RoundScheduleTaskHistoryRequest searchRequest = new RoundScheduleTaskHistoryRequest()
                    {
                        VesselId = _vesselId,
                        JobId = _jobId,
                        FromDate = new DateTime(FromDate.Value.Year, FromDate.Value.Month, FromDate.Value.Day),
                        ToDate = new DateTime(ToDate.Value.Year, ToDate.Value.Month, ToDate.Value.Day, 23, 59, 59),
                    };
                    // Combines the paging data from the base collection with the search filter
                    // into a single request.
                    var corePagedRequest = new CorePagedRequest<RoundScheduleTaskHistoryRequest>(request, searchRequest);
                    response = await VMService.DataService.VesselServiceCoreAPI.GetRoundScheduleTaskHistoryDetail(corePagedRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                if (response != null && response.Result != null)
                {
                    // Each row carries the vessel, schedule task and work order so it can open its
                    // own details.
                    var baseScrollItemList = response.Result.Select(x => new RoundScheduleTaskHistoryResponseViewModel(x, NavigationContext, _selectedVessel, _scheduleTaskId, _workOrderId)).ToList();
                    // Passes along the server's total pages, total records, page size and page
                    // number with the rows.
                    return new ScrollResult<List<RoundScheduleTaskHistoryResponseViewModel>>(baseScrollItemList, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
            }
            return ScrollResult<List<RoundScheduleTaskHistoryResponseViewModel>>.EmptyResult();
        }
       
        /// <summary>
        /// Keeps the enabled state of the view command in step with the selection.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // Only raised once the command exists; before that no button is bound to it.
            if (_viewWorkOrderCommand != null)
            {
                _viewWorkOrderCommand.RaiseCanExecuteChanged();
            }
            base.OnSelectedItemChanged();
        }

        #endregion
        #region Action
        /// <summary>
        /// Enabled only while a row is selected.
        /// </summary>
        private bool CanNavigateViewWorkOrder()
        {
            return SelectedItem != null;
        }

        private void NavigateViewWorkOrder()
        {
            // Opens the history dialog for the selected entry's work order and history ids; the
            // fourth argument is passed as null.
            if(SelectedItem != null)
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateRoundsHistoryDialog(NavigationContext, _selectedVessel, SelectedItem.PwoId, SelectedItem.PwhId, null, SelectedItem.ComponentId);
        }
        #endregion

        #region cleanup
        /// <summary>
        /// Clean resources
        /// </summary>
        public override void Cleanup()
        {
            // Only the vessel reference and command are dropped; the id strings and dates keep
            // their values.
            if(_selectedVessel != null) { _selectedVessel = null; }
            _viewWorkOrderCommand = null;
            base.Cleanup();
        }

        #endregion

    }
}
