/*
 * Lists a vessel's pending job requests in a tab by merging two service lists: added job requests
 * and work-order update requests. Three mutually exclusive mode flags control the list; turning
 * one on clears the others, empties the existing collection in place, and starts a reload. Each
 * reload takes a number from a shared counter, and each fetch appends rows only if that number is
 * still current. The update list is read in pages until the page count from the first response is
 * reached. The view command picks a destination screen from the row's source type, status and
 * request id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOPendingRequest {
    public class PendingRequestJobTabViewModel:TabItemViewModel {
        #region fields

        private string _vesselId;
        private bool _isRequested;
        private bool _isHistory;
        private bool _isAll;
        private SpecialisedObservableCollection<PendingJobResponseViewModel> _requests;
        private PendingJobResponseViewModel _selectedRequest;
        private int _refreshVersion;

        #endregion // fields

        #region relay commands

        private RelayCommand _viewCommand;

        #endregion // relay commands

        #region properties

        /// <summary>
        /// Only a change to true reloads, and setting the other flags to false does nothing in
        /// their setters. ClearRequests runs before InitialiseRequests, so after the first load the
        /// same collection instance is emptied and reused, not replaced. The load runs unawaited.
        /// </summary>
        public bool IsRequested {
            get => _isRequested;
            set {
                if(Set(() => IsRequested, ref _isRequested, value)) {
                    if(IsRequested) {
                        IsAll = IsHistory = false;
                        ClearRequests();
                        InitialiseRequests();
                         GetPendingRequests();

                    }
                }
            }
        }

        public bool IsHistory {
            get => _isHistory;
            set {
                if(Set(() => IsHistory, ref _isHistory, value)) {
                    if(IsHistory) {
                        IsRequested = IsAll = false;
                        ClearRequests();
                        InitialiseRequests();
                         GetPendingRequests();

                    }
                }
            }
        }

        public bool IsAll {
            get => _isAll;
            set {
                if(Set(() => IsAll, ref _isAll, value)) {
                    if(IsAll) {
                        IsRequested = IsHistory = false;
                        ClearRequests();
                        InitialiseRequests();
                         GetPendingRequests();

                    }

                }
            }
        }

        public SpecialisedObservableCollection<PendingJobResponseViewModel> Requests {
            get => _requests;

            set => Set(() => Requests, ref _requests, value);
        }

        public PendingJobResponseViewModel SelectedRequest {
            get => _selectedRequest;
            set {
                if(Set(() => SelectedRequest, ref _selectedRequest, value)) {
                    OnSelectedRequestChanged();
                }
            }
        }

        public RelayCommand ViewCommand => _viewCommand ?? (_viewCommand = new RelayCommand(View, CanView));

        #endregion // properties

        #region constructor

        public PendingRequestJobTabViewModel(INavigationContext context, string vesselId)
            :base(context, "JOB", false) {
            _vesselId = vesselId;
        }

        public PendingRequestJobTabViewModel()
            :base(NavigationContext.DesignContext(), "JOB", false) {

            if(IsInDesignMode) {
            }
        }

        #endregion // constructor

        #region methods

        #region virtual

        /// <summary>
        /// First selection loads the "all" list. If IsAll is already true, the setter sees no
        /// change, so reselecting keeps the rows.
        /// </summary>
        protected override void OnSelected() {
            IsAll = true;
            base.OnSelected();
        }

        #endregion // virtual

        /// <summary>
        /// Added jobs load first, then edited work orders, so added jobs appear at the top. Each
        /// fetch releases the token before creating its own, which cancels nothing, so a load from
        /// an earlier filter selection keeps running; once a newer load has started it adds no rows
        /// and skips its edited fetch.
        /// </summary>
        private async Task GetPendingRequests() {
            // Example: load A takes version 1 and the user switches mode, so load B takes version
            // 2. When A's added fetch returns, 1 != 2, so A stops before its update fetch and B
            // alone fills the list.
            int version = ++_refreshVersion;
            await GetAddedJobs();
            if(version != _refreshVersion) return;
            await GetEditedJobs();
        }

        private async Task GetEditedJobs() {
            AddIsBusy();
            // Reads the counter without incrementing it, so this fetch carries the version of the
            // reload that called it.
            int version = _refreshVersion;

            List<PendingJobResponse> response = new List<PendingJobResponse>();
            PendingJobRequest request = GetRequestParameter();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Null until the first response arrives. In C#, pageNumber > null is false, so the
            // loop always requests page 1.
            int? totalPages = null;

            int pageNumber = 1;


            try {

                if (request is not null)
                {
                    // Example: first result reports TotalPages 3, so pages 1, 2 and 3 are fetched,
                    // then 4 > 3 ends the loop. A cancelled token also stops it between pages.
                    while (!(pageNumber > totalPages) && !token.IsCancellationRequested)
                    {
                        request.PageNumber = pageNumber;
                        // Rows from every page are gathered in response, 2000 per page, and
                        // appended in one AddRange after the loop, not page by page.
                        request.PageSize = 2000;

                        var result = await VMService.DataService.SSMarinePMSJobAPI.GetWorkOrderUpdatePendingList(request, token);

                        if (result is not null && result.Result is not null)
                        {
                            response.AddRange(result.Result);

                            if (!totalPages.HasValue)
                            {
                                // Only the first response's page count is kept; later pages do not
                                // change the loop bound.
                                totalPages = result.TotalPages;
                            }
                        }
                        else
                        {
                            // A null result or a null page ends paging: 0 makes the next check,
                            // for example 2 > 0, true.
                            totalPages = 0;
                        }

                        pageNumber++;
                    }
                }

            } catch(OperationCanceledException) {
            } finally {
                RemoveIsBusy();
            }

            if(version == _refreshVersion && response is not null && response.Any()) {
                // Rows already collected before a cancellation are still appended, because the
                // cancel is caught inside the try; a fetch superseded by a newer load adds none.
                Requests.AddRange(   response.Select(req => new PendingJobResponseViewModel(req, NavigationContext)));
            }


        }

        /// <summary>
        /// Makes one unpaged call for added job requests and appends them to Requests. It relies on
        /// the setter having already created the collection. Because GetPendingRequests runs it
        /// first, these rows sit above the update rows.
        /// </summary>
        private async Task GetAddedJobs() {
            AddIsBusy();
            int version = _refreshVersion;

            List<PendingJobResponse> requests = null;
            PendingJobRequest requestParameter = GetRequestParameter();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try {

                if(requestParameter is not null) {
                    requests = await VMService.DataService.SSMarinePMSJobAPI.GetPendingJobRequestList(requestParameter, token);
                }

            } catch(OperationCanceledException) {
            } finally {
                RemoveIsBusy();
            }

            if(version == _refreshVersion && requests is not null && requests.Any()) {
                Requests.AddRange(requests.Select(req => new PendingJobResponseViewModel(req, NavigationContext)));
            }

        }

        /// <summary>
        /// Creates the collection only when none exists, so every later reload appends to the same
        /// instance.
        /// </summary>
        private void InitialiseRequests() {
            Requests ??= new SpecialisedObservableCollection<PendingJobResponseViewModel>(NavigationContext);
        }

        /// <summary>
        /// Item cleanup runs before Clear so each removed row view model is released. The
        /// null-conditional calls cover the first load, when no collection exists yet.
        /// </summary>
        private void ClearRequests() {
            _requests?.CleanupItems();
            _requests?.Clear();
        }

        #region property-changed-handlers

        private void OnSelectedRequestChanged() {
            RaiseCommandChanges();
        }

        #endregion // property-changed-handlers

        private void RaiseCommandChanges() {
            _viewCommand?.RaiseCanExecuteChanged();
        }

        #region helper-methods

        /// <summary>
        /// In "all" mode both flags are false, which is how that mode reaches the service. Paging
        /// fields are set later by GetEditedJobs.
        /// </summary>
        private PendingJobRequest GetRequestParameter() {
            return new PendingJobRequest() { 
                IsPendingRequest = IsRequested,
                IsHistoryRequest = IsHistory,
                VesselId = _vesselId
            };

        }

        /// <summary>
        /// Builds the named parameters for the process-request screen. IsInViewMode is the inverse
        /// of the permission on a PlannedMaintenance security key, so users without it only view.
        /// IsInHistoryMode is always true. The method reads _selectedRequest directly and is called
        /// only from the View branch, where a row is selected.
        /// </summary>
        private Dictionary<string, object> GetParameters() {
            var param = new Dictionary<string, object>() {
                        { "VesselId", _selectedRequest.VesselId },
                        { "ParentId", ID },
                        { "IsInViewMode", !VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "D9885A05-70CD-411E-BD2D-5FBAF977A0D5").Permission },
                        { "SelectedRequest", _selectedRequest},
                        { "IsInHistoryMode", true },
                        { "JobId", _selectedRequest.JobId}

                    };
            return param;
        }

        #region view

        private bool CanView() {
            return _selectedRequest is not null;
        }

        private void View() {
            if(_selectedRequest is not null) {
                // Work-order request rows go to a delete-work-order screen:
                // NavigateToDeleteWorkOrder while the status is Pending, otherwise
                // NavigateToProcessDeleteWorkOrder. Other rows open the process-request screen
                // when they have a RequestId, otherwise the add/edit job screen.
                if(!string.IsNullOrWhiteSpace(_selectedRequest.SourceTypeId) && _selectedRequest.SourceTypeId == EnumsHelper.GetKeyValue(PMSRequestType.WorkOrderRequest)) {
                    var parameter = new PMSNavigationParameter();

                    // This branch passes the tab's vessel id, while the other branches pass the
                    // row's vessel id. The row's SourceId is passed as the work order id.
                    parameter.VesselId = _vesselId;
                    parameter.ParentId = ID;
                    parameter.IsInViewMode = true;

                    if(_selectedRequest is not null) {
                        parameter.WorkOrderId = _selectedRequest.SourceId;
                        parameter.ComponentId = _selectedRequest.ComponentId;
                        parameter.RequestId = _selectedRequest.RequestId;
                    }

                    if(!string.IsNullOrWhiteSpace(_selectedRequest.StatusId) && _selectedRequest.StatusId == EnumsHelper.GetKeyValue(PMSRequestStatus.Pending)) {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToDeleteWorkOrder(NavigationContext, parameter);
                    } else {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToProcessDeleteWorkOrder(NavigationContext, parameter);
                    }

                } else {

                    // A non-blank RequestId means the row is a job request to process, using the
                    // parameter dictionary from GetParameters. A blank one opens the job itself by
                    // vessel and job id.
                    if(!string.IsNullOrWhiteSpace(_selectedRequest.RequestId)) {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateProcessRequest(NavigationContext, GetParameters());
                    } else {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddEditJob(_selectedRequest.VesselName, _selectedRequest.VesselId, _selectedRequest.JobId, null, ID, false, true, NavigationContext, false, true, false, false);
                    }
                }

            }
        }

        #endregion // view

        #endregion // helper-methods

        #region Cleanup

        /// <summary>
        /// Cleans up and nulls the collection and the selected row, then drops the cached command
        /// so ViewCommand would rebuild it. Base cleanup runs last.
        /// </summary>
        public override void Cleanup() {
            if(_requests is not null) {
                _requests.Cleanup();
                _requests = null;
            }

            if(_selectedRequest is not null) {
                _selectedRequest.Cleanup();
                _selectedRequest = null;
            }

            _viewCommand = null;
            base.Cleanup();
        }



        #endregion // Cleanup
        #endregion // methods
    }
}
