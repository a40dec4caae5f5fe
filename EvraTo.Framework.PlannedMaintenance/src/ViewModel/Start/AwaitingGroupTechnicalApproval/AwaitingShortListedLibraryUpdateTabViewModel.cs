/*
 * Lists the change requests shown under the "SHORTLISTED FOR LIBRARY UPDATE" tab for the vessel or
 * menu scope last passed to Refresh, and lets the user review or cancel the selected one.
 * RefreshJobs rebuilds the Jobs collection and the status tracker, then asynchronously appends a
 * single-call list followed by a paged list and selects the first item. Setting SelectedJob loads
 * that job's control rights, re-evaluates both commands and pushes the job into the status
 * tracker. Cancelling asks for confirmation, saves the request with the OnHold library status and
 * reloads the list. Cleanup releases every held view model and callback before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Language;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval
{
    public class AwaitingShortListedLibraryUpdateTabViewModel : TabItemViewModel
    {
        #region Fields

        /// <summary>
        /// Callback from the constructor, run by RefreshStat only when an existing Jobs list is
        /// being replaced, so the first load never invokes it.
        /// </summary>
        private Action _refreshStat;
        private PMSNavigationParameter _param;
        /// <summary>
        /// Last UserMenuItem given to Refresh; it is kept when Refresh receives anything else, and
        /// while it is null both fetch methods send no request.
        /// </summary>
        private UserMenuItem _selectedVessel;

        #region SelectedJob
        private PendingJobResponseViewModel _SelectedJob;
        public PendingJobResponseViewModel SelectedJob
        {
            get { return _SelectedJob; }
            set
            {
                // Set returns true only when the value actually changes, so reassigning the same
                // job does not reload its rights.
                if (Set(() => SelectedJob, ref _SelectedJob, value))
                {
                    // Not awaited: the setter returns before rights are loaded, and command state
                    // updates later when OnSelectedJob reaches RaiseCommandChange.
                    _ = OnSelectedJob();
                }
            }
        }

        #endregion

        #region Jobs
        private SpecialisedObservableCollection<PendingJobResponseViewModel> _jobs;
        public SpecialisedObservableCollection<PendingJobResponseViewModel> Jobs
        {
            get { return _jobs; }
            set
            {
                Set(() => Jobs, ref _jobs, value);
            }
        }

        #endregion

        #region StatusTrackerDetails

        private AwaitingGroupStatusTrackerDetailsViewModel _statusTrackerDetails;
        public AwaitingGroupStatusTrackerDetailsViewModel StatusTrackerDetails
        {
            get { return _statusTrackerDetails; }
            set
            {
                Set(() => StatusTrackerDetails, ref _statusTrackerDetails, value);
            }
        }
        #endregion

        #region Relay Commands

        private RelayCommand _reviewRequestCommand;
        public RelayCommand ReviewRequestCommand
        {
            get
            {
                // Created on first access; later selection changes reach it through
                // RaiseCommandChange.
                if (_reviewRequestCommand == null)
                    _reviewRequestCommand = new RelayCommand(ReviewRequest, CanReviewRequestCommand);
                return _reviewRequestCommand;
            }
        }

        private RelayCommand _cancelRequestCommand;
        public RelayCommand CancelRequestCommand
        {
            get
            {
                if (_cancelRequestCommand == null)
                    _cancelRequestCommand = new RelayCommand(CancelRequest, CanCancelRequestCommand);
                return _cancelRequestCommand;
            }
        }

        #endregion
        #endregion

        #region Ctor

        /// <summary>
        /// The header text and the two flags go to the TabItemViewModel base; the stat callback is
        /// stored for RefreshStat.
        /// </summary>
        public AwaitingShortListedLibraryUpdateTabViewModel(INavigationContext navigationContext, Action refreshStat) : base(navigationContext, "SHORTLISTED FOR LIBRARY UPDATE", true, false)
        {
            _refreshStat = refreshStat;
        }

        #endregion

        #region Methods

        public override void Refresh(object parameter)
        {
            // A null or non-UserMenuItem parameter still triggers a reload, using the previously
            // stored vessel.
            if (parameter != null && parameter is UserMenuItem)
            {
                _selectedVessel = (UserMenuItem)parameter;
            }
            RefreshJobs();
        }

        #region Commands Implementation

        private void ReviewRequest()
        {
            // CanReviewRequestCommand guarantees _SelectedJob is non-null here. SourceId is sent
            // as WorkOrderId, and SaveAction lets the dialog reload this list after it saves.
            var param = new PMSNavigationParameter()
            {
                VesselId = _SelectedJob.VesselId,
                JobId = _SelectedJob.JobId,
                RequestId = _SelectedJob.RequestId,
                ComponentId = _SelectedJob.ComponentId,
                WorkOrderId = _SelectedJob.SourceId,
                SaveAction = RefreshJobs
            };
            if (param != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAwaitingApprovalReviewRequestDialogView(NavigationContext, param);
            }
        }

        private bool CanReviewRequestCommand()
        {
            // Both commands use this same rule: a non-empty list, a selection, and
            // IsUserHaveRights, which GetAvailableActionRight loads for the selected job.
            return _jobs != null && _jobs.Any() && _SelectedJob != null && _SelectedJob.IsUserHaveRights;
        }

        private void CancelRequest()
        {
            DialogParameters parameter = new DialogParameters()
            {
                Content = "Are you sure you want to cancel selected job request process?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async value =>
                {
                    if (Equals(value, true))
                        _ = SaveCheckListAndVesselMappingAsync(GetCurrentCancellationToken());
                }
            };
            VMService.DialogService.Confirm(parameter);
        }

        private async Task SaveCheckListAndVesselMappingAsync(CancellationToken token)
        {
            // With a non-blank RequestId the ComponentModification key is sent as the type and
            // RequestId is used; otherwise the type is null and JobId is sent as RequestId. For
            // example, RequestId "  " counts as blank, so JobId is used.
            PMSJobCheckListResponse response = new PMSJobCheckListResponse()
            {
                RequestType = !string.IsNullOrWhiteSpace(SelectedJob.RequestId) ? EnumsHelper.GetKeyValue<PMSRequestType>(PMSRequestType.ComponentModification) : null,
                RequestId = !string.IsNullOrWhiteSpace(SelectedJob.RequestId) ? SelectedJob.RequestId : SelectedJob.JobId,
                VesId = SelectedJob.VesselId,
                StatusId = EnumsHelper.GetKeyValue(PPMLibraryUpdateStatus.OnHold),
            };
            UpdateResponse<bool> saveResponse = null;
            try
            {
                if (response != null)
                {
                    saveResponse = await VMService.DataService.VesselPMSService.SaveCheckListAndVesselMapping(response, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // The success alert appears only on OperationSuccess; after cancellation or failure
            // there is no message, yet ClearIsDirty and RefreshJobs still run, so the list reloads
            // either way.
            if (saveResponse != null && saveResponse.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "The shortlisted job request has been rejected.");
            }
            ClearIsDirty();
            RefreshJobs();
        }

        private bool CanCancelRequestCommand()
        {
            return _jobs != null && _jobs.Any() && _SelectedJob != null && _SelectedJob.IsUserHaveRights;
        }

        #endregion

        private void RefreshJobs()
        {
            // When replacing a loaded list, the parent stat callback runs first and the old items
            // are cleaned before the reference is dropped.
            if (Jobs != null)
            {
                RefreshStat();
                ClearRequests();
                Jobs = null;

            }
            // Because Jobs is assigned here, _jobs is already non-null when InitialiseRequests
            // runs, so that call keeps this instance.
            Jobs = new SpecialisedObservableCollection<PendingJobResponseViewModel>();
            CancellationToken token = GetCurrentCancellationToken();
            ClearRequests();
            InitialiseRequests();
            // The tracker is disposed and recreated on every refresh, so it holds no job until
            // GetPendingRequests selects one.
            ClearStausTrackerDetails();
            GetStausTrackerDetails();
            // Fire-and-forget: RefreshJobs returns before any data arrives, and both loads use the
            // token taken above.
            _ = GetPendingRequests(token);
        }

        private void RefreshStat()
        {
            if (_refreshStat != null)
            {
                _refreshStat();
            }
        }

        private void GetStausTrackerDetails()
        {
            if (_statusTrackerDetails == null)
            {
                StatusTrackerDetails = new AwaitingGroupStatusTrackerDetailsViewModel(NavigationContext, false);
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

        private async Task GetPendingRequests(CancellationToken token)
        {
            // Both loads run in sequence and append to the same Jobs, so single-call results come
            // before paged ones and the first of them is selected. When both are empty,
            // SelectedJob is not reassigned.
            await GetAddedJobs(token);
            await GetEditedJobs(token);
            if (Jobs != null && Jobs.Any())
            {
                SelectedJob = Jobs.FirstOrDefault();
            }
        }

        private void InitialiseRequests()
        {
            if (_jobs == null)
            {
                _jobs = new SpecialisedObservableCollection<PendingJobResponseViewModel>(NavigationContext);
            }
        }

        private void ClearRequests()
        {
            if (_jobs != null)
            {
                _jobs.CleanupItems();
                _jobs.Clear();
            }
        }

        private async Task GetAddedJobs(CancellationToken token)
        {
            AddIsBusy();

            List<PendingJobResponse> requests = null;
            // Without a vessel no call is made, but the busy counter is still raised and lowered
            // as a pair.
            PendingJobRequest requestParameter = _selectedVessel != null ? GetRequestParameter() : null;
            try
            {
                if (requestParameter != null)
                    requests = await VMService.DataService.SSMarinePMSJobAPI.GetPendingJobRequestList(requestParameter, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (requests != null && requests.Any())
            {
                // Each response is wrapped in its own PendingJobResponseViewModel sharing this
                // tab's NavigationContext.
                Jobs.AddRange(requests.Select(req => new PendingJobResponseViewModel(req, NavigationContext)));
            }
        }

        private async Task GetEditedJobs(CancellationToken token)
        {
            if (_selectedVessel != null)
            {
                AddIsBusy();
                List<PendingJobResponse> response = new List<PendingJobResponse>();
                var request = GetRequestParameter();
                int? totalPages = default;
                int pageNumber = 1;
                try
                {
                    if (request != null)
                    {
                        // totalPages starts unknown, so page 1 is always requested; the first
                        // non-null result fixes it. With TotalPages 3, pages 1 to 3 are fetched
                        // and pageNumber 4 ends the loop. A null result sets totalPages to 0,
                        // which also ends it, and cancellation is checked before each page.
                        while ((!totalPages.HasValue || pageNumber <= totalPages) && !token.IsCancellationRequested)
                        {
                            request.PageNumber = pageNumber;
                            // Each call asks for up to 2000 rows; the same request object is
                            // reused with only PageNumber changing.
                            request.PageSize = 2000;
                            PagedResponse<List<PendingJobResponse>> result = await VMService.DataService.VesselPMSService.GetWorkOrderUpdatePendingList(request, token);
                            if (result != null && result.Result != null)
                            {
                                response.AddRange(result.Result);
                                if (!totalPages.HasValue) totalPages = result.TotalPages;
                            }
                            else
                            {
                                totalPages = 0;
                            }
                            pageNumber++;
                        }
                    }
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
                // Pages collected before a cancellation or a failed page are still added to Jobs.
                if (response != null && response.Any())
                {
                    Jobs.AddRange(response.Select(req => new PendingJobResponseViewModel(req, NavigationContext)));
                }
            }
        }

        private PendingJobRequest GetRequestParameter()
        {
            // This needs _selectedVessel to be set, so the callers check it before calling this.
            var menuType = SharedFunctions.GetSelectedUserMenuType(_selectedVessel.UserMenuItemType);
            // Exactly one of Identifier and VesselId carries the menu item's Identifier:
            // Identifier when the menu type is non-blank, VesselId otherwise. Results are limited
            // to the ComponentModification request type and the Request library status.
            return new PendingJobRequest()
            {
                MenuType = menuType,
                Identifier = !string.IsNullOrWhiteSpace(menuType) ? _selectedVessel.Identifier : null,
                VesselId = string.IsNullOrWhiteSpace(menuType) ? _selectedVessel.Identifier : null,
                RequestType = new List<string>() { EnumsHelper.GetKeyValue<PMSRequestType>(PMSRequestType.ComponentModification) },
                LibraryStatusIds = new List<string>() { EnumsHelper.GetKeyValue<PPMLibraryUpdateStatus>(PPMLibraryUpdateStatus.Request) }
            };
        }

        /// <summary>
        /// Commands not yet created are skipped; they evaluate their condition fresh when first
        /// bound.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (_reviewRequestCommand != null)
            {
                _reviewRequestCommand.RaiseCanExecuteChanged();
            }
            if (_cancelRequestCommand != null)
            {
                _cancelRequestCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task OnSelectedJob()
        {
            // Rights are awaited first so IsUserHaveRights is current when the commands re-query
            // CanExecute.
            await GetAvailableActionRight();
            RaiseCommandChange();
            if (StatusTrackerDetails != null)
            {
                StatusTrackerDetails.SetStatusTrackerValue(SelectedJob);
            }
        }

        private async Task GetAvailableActionRight()
        {
            try
            {
                AddIsBusy();
                // A blank RequestId selects the technical-approval rights lookup, otherwise the
                // request rights lookup; both are given the Rejected status.
                if (string.IsNullOrWhiteSpace(_SelectedJob.RequestId))
                {
                    await _SelectedJob.GetJobTechnicalApprovalControlRightsAsync(PMSRequestStatus.Rejected);
                }
                else
                {
                    await _SelectedJob.GetJobRequestControlRightsAsync(PMSRequestStatus.Rejected);
                }
            }
            catch (Exception)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        /// <summary>
        /// Releases the selected job, every listed job, the collection and the tracker, and drops
        /// the command and callback references before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_reviewRequestCommand != null)
            {
                _reviewRequestCommand = null;
            }
            if (_cancelRequestCommand != null)
            {
                _cancelRequestCommand = null;
            }
            if (_SelectedJob != null)
            {
                _SelectedJob.Cleanup();
                _SelectedJob = null;
            }
            if (_jobs != null)
            {
                // Jobs returns _jobs, so this cleans each item before the collection itself is
                // cleaned.
                if (Jobs.Any())
                {
                    Jobs.ForEach(x => x.Cleanup());
                }
                _jobs.Cleanup();
                _jobs = null;
            }
            if (_refreshStat != null)
            {
                _refreshStat = null;
            }
            if (_statusTrackerDetails != null)
            {
                _statusTrackerDetails.Cleanup();
                _statusTrackerDetails = null;
            }
            base.Cleanup();
        }
    }
}
