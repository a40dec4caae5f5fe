/*
 * Drives a tab that lists one vessel's job requests awaiting approval, filtered three ways: all,
 * requested only, or history within a closed-date range. Turning any filter on switches the other
 * two off, empties the shared bound collection and starts a load. The load fetches added jobs and
 * then pages through edited jobs, appending both to the same collection, while a shared version
 * counter keeps a superseded load from adding rows. Selecting a row enables the view command,
 * which picks a navigation target from the row's source type, request id and status. Other screens
 * can trigger a reload through a message keyed by this tab's ID, and Cleanup removes that
 * registration.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


using EvraTo.DataServices.Shared;
using EvraTo.Framework.Resource;



using Newtonsoft.Json;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOAwaitingApproval
{
    public class AwaitingApprovalJobTabViewModel : TabItemViewModel
    {
        #region Global Declaration
        private string _vesselId;
        private bool _isRequested;
        private SpecialisedObservableCollection<PendingJobResponseViewModel> _requests;
        private PendingJobResponseViewModel _selectedRequest;
        private bool _isHistory;
        private bool _isAll;
        private DateTime? _closedDateFrom;
        private DateTime? _closedDateTo;
        /// <summary>
        /// Incremented only by GetPendingRequests, and each fetch keeps its rows only if the value
        /// is unchanged. Example: load A takes version 1, the user picks history, and load B takes
        /// 2; when A's call returns, 1 != 2, so its rows are dropped.
        /// </summary>
        private int _refreshVersion;
        #endregion

        #region Properties
        public bool IsRequested {
            get { return _isRequested; }
            set {
                // Only a change to true starts a load. Sibling setters assign false here, which
                // just stores the value, so switching filters never starts a second load.
                if (Set(() => IsRequested, ref _isRequested, value)) {
                    if (IsRequested) {
                        IsAll = IsHistory = false;
                        ClearRequests();
                        InitialiseRequests();
                        // The task is not awaited, so the setter returns while the load is still
                        // running.
                        var task = GetPendingRequests();
                    }
                }
            }
        }

        public SpecialisedObservableCollection<PendingJobResponseViewModel> Requests {
            get { return _requests; }
            set { Set(() => Requests, ref _requests, value); }
        }

        public PendingJobResponseViewModel SelectedRequest {
            get { return _selectedRequest; }
            set {
                if (Set(() => SelectedRequest, ref _selectedRequest, value)) {
                    OnSelectedRequestChanged();
                }
            }
        }

        public bool IsHistory {
            get { return _isHistory; }
            set {
                if (Set(() => IsHistory, ref _isHistory, value)) {
                    if (IsHistory) {
                        // The backing fields are assigned directly so the date setters do not each
                        // call IsHistorySelected. That leaves the single call below to start one
                        // load, covering six months back to now.
                        _closedDateFrom = DateTime.Now.AddMonths(-6);
                        _closedDateTo = DateTime.Now;
                        RaisePropertyChanged(() => ClosedDateFrom);
                        RaisePropertyChanged(() => ClosedDateTo);
                        IsHistorySelected();
                    }
                }
            }
        }

        public bool IsAll {
            get { return _isAll; }
            set {
                if (Set(() => IsAll, ref _isAll, value)) {
                    if (IsAll) {
                        IsRequested = IsHistory = false;
                        ClearRequests();
                        InitialiseRequests();
                        var task = GetPendingRequests();
                    }
                }
            }
        }

        public DateTime? ClosedDateFrom {
            get { return _closedDateFrom; }
            set {
                // Editing either date reloads the list only while history is selected, because
                // IsHistorySelected does nothing otherwise.
                if (Set(() => ClosedDateFrom, ref _closedDateFrom, value)) {
                    IsHistorySelected();
                }
            }
        }

        public DateTime? ClosedDateTo {
            get { return _closedDateTo; }
            set {
                if (Set(() => ClosedDateTo, ref _closedDateTo, value)) {
                    IsHistorySelected();
                }
            }
        }
        #endregion

        #region Commands
        private RelayCommand _viewCommand;
        public RelayCommand ViewCommand {
            // Created on first use. CanView is re-evaluated only when RaiseCommandChanges fires
            // after a selection change.
            get { return _viewCommand ?? (_viewCommand = new RelayCommand(View, CanView)); }
        }
        #endregion

        #region Constructor

        public AwaitingApprovalJobTabViewModel(INavigationContext context, string vesselId) : base(context, "JOB REQUEST", false) {
            // Listens for bool messages under this tab's ID. True clears the list and reloads it,
            // and false only empties it.
            Messenger.Default.Register<bool>(this, ID, RefreshList);
            _vesselId = vesselId;
        }

        /// <summary>
        /// Design-time constructor with no messenger registration and no vessel id, so any request
        /// built here carries a null VesselId.
        /// </summary>
        public AwaitingApprovalJobTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "JOB REQUEST", false) {
            if (IsInDesignMode) { 

            }
        }
        #endregion

        #region Methods

        protected override void OnSelected() {
            // If IsAll is already true, Set returns false and nothing reloads, so reselecting the
            // tab keeps the rows already shown.
            IsAll = true;
            base.OnSelected();
        }

        private void RefreshList(bool refreshRequested) {
            ClearRequests();
            InitialiseRequests();
            // The collection is emptied in both cases, so a false message leaves an empty list
            // until a filter changes.
            if (refreshRequested) {
                var task = GetPendingRequests();
            }
        }

        /// <summary>
        /// Added jobs are fetched first and edited jobs after. Both append to the same collection,
        /// so added jobs come first in the list. A load superseded by a newer one adds no rows.
        /// </summary>
        private async Task GetPendingRequests() {
            // Taking the version before the first await marks every earlier load as stale. The
            // same check runs between the two fetches, so a stale load skips the edited-jobs call.
            int version = ++_refreshVersion;
            await GetAddedJobs();
            if (version != _refreshVersion) return;
            await GetEditedJobs();
        }
        private async Task GetEditedJobs() {
            AddIsBusy();
            int version = _refreshVersion;
            List<PendingJobResponse> response = new List<PendingJobResponse>();
            PendingJobRequest request = GetRequestParameter();
            // Releasing the current token before creating a new one cancels nothing, so a fetch
            // still in flight runs on; the version check below keeps its rows out of a newer load.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            int? totalPages = null;
            int pageNumber = 1;
            try {
                if (request != null) {
                    // The first page sets totalPages, and pages are fetched until pageNumber
                    // passes it. Example: TotalPages 3 fetches pages 1, 2 and 3, and pageNumber 4
                    // ends the loop. A null result sets totalPages to 0, which also ends it.
                    while ((totalPages == null || pageNumber <= totalPages) && !token.IsCancellationRequested) {
                        request.PageNumber = pageNumber;
                        request.PageSize = 2000;
                        PagedResponse<List<PendingJobResponse>> result = await VMService.DataService.SSMarinePMSJobAPI.GetWorkOrderUpdatePendingList(request, token);
                        if (result != null && result.Result != null) {
                            response.AddRange(result.Result);
                            // Only the first page's TotalPages counts, so later pages cannot
                            // lengthen or shorten the loop.
                            if (totalPages == null) {
                                totalPages = result.TotalPages;
                            }
                        }
                        else {
                            totalPages = 0;
                        }
                        pageNumber++;
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally {
                // Paired with AddIsBusy, so the busy count drops on cancellation and on failure
                // alike.
                RemoveIsBusy();
            }

            // All pages go into the collection in one AddRange, after the loop finishes.
            if (version == _refreshVersion && response != null && response.Any()) {
                Requests.AddRange(response.Select((req) => new PendingJobResponseViewModel(req, NavigationContext)));
            }
        }
        private async Task GetAddedJobs() {
            AddIsBusy();
            int version = _refreshVersion;
            List<PendingJobResponse> requests = null;
            PendingJobRequest requestParameter = GetRequestParameter();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try {
                if (requestParameter != null) {
                    // Added jobs come back in a single call, with no paging.
                    requests = await VMService.DataService.SSMarinePMSJobAPI.GetPendingJobRequestList(requestParameter, token);
                }
            }
            catch (OperationCanceledException) { }
            finally {
                RemoveIsBusy();
            }

            // The same version rule as the edited-jobs fetch. In a current load, rows added here
            // come before the edited-job rows.
            if (version == _refreshVersion && requests != null && requests.Any()) {
                Requests.AddRange(requests.Select((req) => new PendingJobResponseViewModel(req, NavigationContext)));
            }
        }
        /// <summary>
        /// Assigns the property and raises a change, and the collection is created only once.
        /// Later loads reuse the same instance that the view is already bound to.
        /// </summary>
        private void InitialiseRequests() {
            if (_requests == null) {
                Requests = new SpecialisedObservableCollection<PendingJobResponseViewModel>(NavigationContext);
            }
        }

        private void ClearRequests() {
            if (_requests != null) {
                // Items are cleaned up and then removed, but the instance is kept so the view's
                // binding stays attached.
                _requests.CleanupItems();
                _requests.Clear();
            }
        }

        private void OnSelectedRequestChanged() {
            // Selection is the only input to CanView, so refreshing the command state is all that
            // a selection change needs.
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges() {
            if (_viewCommand != null) { _viewCommand.RaiseCanExecuteChanged(); }
        }

        private PendingJobRequest GetRequestParameter() {
            // With the All filter, both flags are false. Dates are sent only for history and are
            // null otherwise.
            PendingJobRequest request = new PendingJobRequest {
                IsPendingRequest = IsRequested,
                IsHistoryRequest = IsHistory,
                VesselId = _vesselId,
                CloseFromDate = IsHistory ? ClosedDateFrom : default(DateTime?),
                CloseToDate = IsHistory ? ClosedDateTo : default(DateTime?),
            };
            return request;
        }

        /// <summary>
        /// Reads _selectedRequest without a null check, so it relies on View having checked the
        /// selection first.
        /// </summary>
        private Dictionary<string, object> GetParameters() {
            var parameters = new Dictionary<string, object>
            {
                { "VesselId" , _selectedRequest.VesselId },
                { "ParentId" , ID },
                { "IsInViewMode" , !VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "D9885A05-70CD-411E-BD2D-5FBAF977A0D5").Permission},
                { "SelectedRequest" , _selectedRequest},
                { "IsInHistoryMode", _selectedRequest.StatusId != EnumsHelper.GetKeyValue(PMSRequestStatus.Pending)},
                { "JobId" ,_selectedRequest.JobId},
            };
            return parameters;
        }


        private bool CanView() {
            return _selectedRequest != null;
        }
        /// <summary>
        /// Chooses one of three targets. A manual work order goes to the delete-work-order process,
        /// and is editable only while Pending. A row with a request id goes to the process-request
        /// screen. Any other row goes to the add/edit job screen, with a pending flag.
        /// </summary>
        private void View() {
            if (_selectedRequest != null) {

                if (!string.IsNullOrWhiteSpace(_selectedRequest.SourceTypeId) && _selectedRequest.SourceTypeId == EnumsHelper.GetKeyValue(PMSRequestType.ManualWorkOrder)) {
                    PMSNavigationParameter parameter = new PMSNavigationParameter {
                        VesselId = _vesselId,
                        ParentId = ID,
                    };
                    if (_selectedRequest != null) {
                        parameter.WorkOrderId = _selectedRequest.SourceId;
                        parameter.ComponentId = _selectedRequest.ComponentId;
                        parameter.RequestId = _selectedRequest.RequestId;
                    }
                    // A null or blank status counts as not Pending, so the screen opens in view
                    // mode.
                    if (!string.IsNullOrWhiteSpace(_selectedRequest.StatusId) && _selectedRequest.StatusId == EnumsHelper.GetKeyValue(PMSRequestStatus.Pending)) {
                        parameter.IsInViewMode = false;
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToProcessDeleteWorkOrder(NavigationContext, parameter);
                    }
                    else {
                        parameter.IsInViewMode = true;
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToProcessDeleteWorkOrder(NavigationContext, parameter);
                    }
                }
                else {
                    if (!string.IsNullOrWhiteSpace(_selectedRequest.RequestId)) {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateProcessRequest(NavigationContext, GetParameters());
                    }
                    else {
                        // Unlike the check above, this compares the status directly, and a null
                        // status gives false.
                        bool isPending = _selectedRequest.StatusId == EnumsHelper.GetKeyValue(PMSRequestStatus.Pending);
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddEditJob(_selectedRequest.VesselName, _selectedRequest.VesselId, _selectedRequest.JobId, null, ID, false, true, NavigationContext, false, true, isPending, false);
                    }
                }
            }
        }
        /// <summary>
        /// Shared by the IsHistory setter and both date setters. It clears the other two filters
        /// and reloads using the current dates.
        /// </summary>
        private void IsHistorySelected() {
            if (IsHistory) {
                IsRequested = IsAll = false;
                ClearRequests();
                InitialiseRequests();
                var task = GetPendingRequests();
            }
        }
        #endregion

        public override void Cleanup() {
            // Unregistering first stops a late message from refreshing a list that is being torn
            // down.
            Messenger.Default.Unregister<bool>(this, ID, RefreshList);
            if (_requests != null) {
                _requests.Cleanup();
                // Assigning the field bypasses Requests' change notification. A later
                // InitialiseRequests would create a new collection.
                _requests = null;
            }
            if (_selectedRequest != null) {
                _selectedRequest.Cleanup();
                _selectedRequest = null;
            }
            _viewCommand = null;
            base.Cleanup();
        }
    }
}
