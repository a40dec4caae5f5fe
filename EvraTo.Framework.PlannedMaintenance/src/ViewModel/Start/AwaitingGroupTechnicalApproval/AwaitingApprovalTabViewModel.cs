/*
 * Shows the jobs awaiting approval for a selected vessel or menu item and lets the user open the
 * selected one for editing. A load clears and recreates the status tracker and the Requests list.
 * It then, without being awaited, fetches one list of added jobs and every page of edited jobs,
 * appends both as PendingJobResponseViewModel items, starts each item's rights lookup and selects
 * the first. Loads start from Refresh, from a true bool message sent with this tab's ID, or from
 * the RefreshRequest callback given to items and to the edit dialog. Selecting an item feeds the
 * status tracker and re-evaluates EditJobCommand.
 */
using Unity;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Diagrams.Core;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval
{
    public class AwaitingApprovalTabViewModel : TabItemViewModel
    {
        #region Private Fields

        private Action _refreshStat;
        private PMSNavigationParameter _param;
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Guards against overlapping loads: Refresh sets it before loading, and GetPendingRequests
        /// clears it only after a load finishes.
        /// </summary>
        private bool _initililazed = false;

        private SpecialisedObservableCollection<PendingJobResponseViewModel> _requests;
        private PendingJobResponseViewModel _selectedRequests;
        private AwaitingGroupStatusTrackerDetailsViewModel _statusTrackerDetails;

        private RelayCommand _editJobCommand;

        #endregion

        #region Properties

        public SpecialisedObservableCollection<PendingJobResponseViewModel> Requests { get => _requests; set => Set(() => Requests, ref _requests, value); }
        public PendingJobResponseViewModel SelectedRequest
        {
            get { return _selectedRequests; }
            set
            {
                // Set returns true only when the value changed. Choosing null stores the field but
                // neither updates the tracker nor re-evaluates EditJobCommand.
                if (Set(() => SelectedRequest, ref _selectedRequests, value))
                {
                    if (_selectedRequests != null)
                    {
                        StatusTrackerDetails?.SetStatusTrackerValue(SelectedRequest);
                        RaiseCommandChange();
                    }
                }
            }
        }

        public AwaitingGroupStatusTrackerDetailsViewModel StatusTrackerDetails { get => _statusTrackerDetails; set => Set(() => StatusTrackerDetails, ref _statusTrackerDetails, value); }

        #endregion

        #region Commands

        public RelayCommand EditJobCommand { get { return _editJobCommand ?? (_editJobCommand = new RelayCommand(Editjob, CanEditJob)); } }

        #endregion

        #region Constructor

        public AwaitingApprovalTabViewModel(INavigationContext navigationContext, Action refreshStat) : base(navigationContext, "AWAITING APPROVAL", true, true)
        {
            this._refreshStat = refreshStat;
            // Listens only for bool messages sent with this tab's ID as token. Cleanup unregisters
            // with the same token and handler.
            Messenger.Default.Register<bool>(this, ID, MessengerRefreshRequest);
        }

        #endregion

        #region Public Methods

        public override void Refresh(object parameter)
        {
            if (!_initililazed)
            {
                _initililazed = true;
                // A parameter that is not a UserMenuItem keeps the previous vessel. With no vessel
                // at all, both fetches build no request and the list stays empty.
                if (parameter != null && parameter is UserMenuItem)
                {
                    _selectedVessel = (UserMenuItem)parameter;
                }

                RefreshRequest();
            }
        }

        #endregion

        #region Private Methods

        private void RaiseCommandChange()
        {
            if (_editJobCommand != null)
            {
                _editJobCommand.RaiseCanExecuteChanged();
            }
        }

        private void GetStausTrackerDetails()
        {
            if (_statusTrackerDetails == null)
            {
                this.StatusTrackerDetails = new AwaitingGroupStatusTrackerDetailsViewModel(NavigationContext, false);
            }
        }

        private void ClearStausTrackerDetails()
        {
            if (_statusTrackerDetails != null)
            {
                _statusTrackerDetails.Cleanup();
                _statusTrackerDetails = null;
            }
        }

        private void MessengerRefreshRequest(bool refreshRequested)
        {
            if (refreshRequested)
            {
                RefreshRequest();
            }
        }

        private void RefreshRequest()
        {
            // The old tracker is cleaned up and a new one is assigned through the property, so
            // bindings pick up the fresh instance.
            ClearStausTrackerDetails();
            GetStausTrackerDetails();

            // ClearRequests runs before InitialiseRequests, so on the first load there is nothing
            // to clear and the refreshStat callback is not invoked.
            ClearRequests();
            InitialiseRequests();

            // The load is not awaited, so RefreshRequest returns before any data is added.
            var refreshTask = GetPendingRequests();
        }

        private void RefreshStat()
        {
            if (_refreshStat != null)
            {
                _refreshStat();
            }
        }

        private void InitialiseRequests()
        {
            if (_requests == null)
            {
                Requests = new SpecialisedObservableCollection<PendingJobResponseViewModel>(NavigationContext);
            }
        }

        private void ClearRequests()
        {
            if (_requests != null)
            {
                RefreshStat();
                _requests.CleanupItems();
                _requests.Clear();
            }
        }

        private async Task GetPendingRequests()
        {
            var addedJobs = GetAddedJobs();
            var token = GetCurrentCancellationToken();
            // GetAddedJobs runs synchronously up to its first await, so
            // CreateCurrentCancelationToken inside it has already been called when the token above
            // is read.
            await addedJobs;

            if (token.IsCancellationRequested)
            {
                // A cancelled load returns here, before _initililazed is reset at the end of this
                // method.
                return;
            }

            // Edited jobs are appended after the added jobs, so the list keeps that order.
            await GetEditedJobs();

            if (Requests != null && Requests.Any())
            {
                Requests.ForEach(req =>
                {
                    if (req != null)
                    {
                        // Items without a RequestId get technical approval rights, and the others
                        // get request control rights. Both lookups are started without being
                        // awaited.
                        if (string.IsNullOrWhiteSpace(req.RequestId))
                        {
                            var task = req.GetJobTechnicalApprovalControlRightsAsync(PMSRequestStatus.PendingApproval);
                        }
                        else
                        {
                            var task = req.GetJobRequestControlRightsAsync(PMSRequestStatus.PendingApproval);
                        }
                    }
                });

                // Assigning through the property updates the status tracker and EditJobCommand for
                // the first item.
                SelectedRequest = Requests.FirstOrDefault();
            }

            // Clearing the flag lets the next Refresh start a new load.
            _initililazed = false;

        }

        private async Task GetAddedJobs()
        {
            AddIsBusy();
            List<PendingJobResponse> requests = null;

            var request = _selectedVessel != null ? GetRequestParameter() : null;

            var token = CreateCurrentCancelationToken();
            try
            {
                // Without a selected vessel no parameter is built, so nothing is loaded here,
                // as GetEditedJobs also checks for null first.
                if (request != null)
                {
                    requests = await VMService.DataService.SSMarinePMSJobAPI.GetPendingJobRequestList(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Results are dropped if the token was cancelled while the call was in flight. Each
            // item gets RefreshRequest so that saving it reloads the whole tab, and
            // RaiseCommandChange so that it can re-evaluate EditJobCommand.
            if (requests != null && requests.Any() && !token.IsCancellationRequested)
            {
                Requests.AddRange(requests.Select(req => new PendingJobResponseViewModel(req, NavigationContext)
                {
                    RefreshAfterSave = RefreshRequest,
                    ExternalRaiseCommandChangeAction = RaiseCommandChange
                }));
            }
        }

        private async Task GetEditedJobs()
        {
            if (_selectedVessel != null)
            {
                AddIsBusy();
                List<PendingJobResponse> response = new List<PendingJobResponse>();

                var request = GetRequestParameter();

                var token = GetCurrentCancellationToken();
                int? totalPages = null;
                int pageNumber = 1;
                try
                {
                    if (request != null)
                    {
                        // Pages are fetched until the count from the first response is passed. For
                        // example, with TotalPages 3, pages 1, 2 and 3 are loaded and the loop
                        // stops at page 4. A response that is null or has a null Result sets the
                        // count to 0 and ends the loop.
                        while ((!totalPages.HasValue || pageNumber <= totalPages) && !token.IsCancellationRequested)
                        {
                            request.PageNumber = pageNumber;
                            request.PageSize = 2000;

                            PagedResponse<List<PendingJobResponse>> result = await VMService.DataService.VesselPMSService.GetWorkOrderUpdatePendingList(request, token);
                            if (result != null && result.Result != null)
                            {
                                response.AddRange(result.Result);
                                // ?? keeps the page count from the first response, so later
                                // responses cannot change it.
                                totalPages = totalPages ?? result.TotalPages;
                            }
                            else { totalPages = 0; }
                            pageNumber++;
                        }
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // As with added jobs, pages already collected are discarded once the token is
                // cancelled.
                if (response != null && response.Any() && !token.IsCancellationRequested)
                {
                    Requests.AddRange(response.Select(req => new PendingJobResponseViewModel(req, NavigationContext)
                    {
                        RefreshAfterSave = RefreshRequest,
                        ExternalRaiseCommandChangeAction = RaiseCommandChange
                    }));
                }
            }
        }

        private PendingJobRequest GetRequestParameter()
        {
            // An empty menu type puts the selected identifier into VesselId, and any other type
            // puts it into Identifier. The other field stays null in both cases.
            var MenuType = SharedFunctions.GetSelectedUserMenuType(_selectedVessel.UserMenuItemType);
            return new PendingJobRequest
            {
                MenuType = MenuType,
                Identifier = !string.IsNullOrWhiteSpace(MenuType) ? _selectedVessel.Identifier : null,
                VesselId = string.IsNullOrWhiteSpace(MenuType) ? _selectedVessel.Identifier : null,
                StatusIds = new List<string> { PMSRequestStatus.AwaitingApproval.GetKeyValue() }
            };
        }

        private bool CanEditJob()
        {
            // Editing needs a non-empty list and a selected item the user has rights on. Its
            // RequestType must be blank or differ from the JobControl key, so a job control
            // request can never be edited from this tab.
            return _requests != null && _requests.Any() && _selectedRequests != null && _selectedRequests.IsUserHaveRights &&
                (string.IsNullOrWhiteSpace(_selectedRequests.RequestType) || _selectedRequests.RequestType != PMSRequestType.JobControl.GetKeyValue());
        }

        private void Editjob()
        {
            // Work order items open the process request dialog, with SourceId passed as the
            // WorkOrderId and RefreshRequest as the save callback. Other items open the job
            // editor, but only when a JobId is present.
            if (!string.IsNullOrWhiteSpace(_selectedRequests.SourceTypeId) && _selectedRequests.SourceTypeId == PMSRequestType.WorkOrder.GetKeyValue())
            {
                var param = new PMSNavigationParameter
                {
                    VesselId = _selectedRequests.VesselId,
                    JobId = _selectedRequests.JobId,
                    RequestId = _selectedRequests.RequestId,
                    ComponentId = _selectedRequests.ComponentId,
                    WorkOrderId = _selectedRequests.SourceId,
                    SaveAction = RefreshRequest
                };

                if (param != null)
                {

                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAwaitingApprovalEditProcessRequestDialogView(NavigationContext, param);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(_selectedRequests.JobId))
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddEditJob(_selectedRequests.VesselName, _selectedRequests.VesselId, _selectedRequests.JobId, null, base.ID,
                            false, true, NavigationContext, false, true, false, true);
                }
            }
        }

        public override void Cleanup()
        {
            // The list and its items are cleaned up first, then the selection, the tracker and the
            // command. The messenger registration is released before base cleanup.
            if (_requests != null)
            {
                _requests.Cleanup();
                _requests = null;
            }
            if (_refreshStat != null) { _refreshStat = null; }
            if (_selectedRequests != null)
            {
                _selectedRequests.Cleanup();
                _selectedRequests = null;
            }
            if (_statusTrackerDetails != null)
            {
                _statusTrackerDetails.Cleanup();
                _statusTrackerDetails = null;
            }
            if (_editJobCommand != null) { _editJobCommand = null; }

            Messenger.Default.Unregister(this, ID, new Action<bool>(MessengerRefreshRequest));
            base.Cleanup();
        }

        #endregion

    }
}
