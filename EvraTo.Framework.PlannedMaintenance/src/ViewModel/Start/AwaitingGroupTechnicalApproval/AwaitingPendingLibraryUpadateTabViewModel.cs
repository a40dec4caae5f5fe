/*
 * Drives a tab that lists pending job requests for the vessel picked in a user menu, and the
 * actions a user can take on the selected request. Refresh stores the vessel and rebuilds the
 * list. The collection and status tracker are recreated, then two service lists are fetched one
 * after the other into Jobs, and the first entry is selected. Selecting a job loads its action
 * rights, re-queries every command already created and feeds the status tracker. Complete and link
 * open dialogs that get RefreshJobs as their save action, while mark-as-updated and cancel ask for
 * confirmation, post a new library status and then reload the list.
 */
using GalaSoft.MvvmLight.Command;

using Microsoft.Practices.ObjectBuilder2;

using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;     
using System.Collections.Generic;

using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.PMSLibrary;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval
{
    public class AwaitingPendingLibraryUpadateTabViewModel : Common.Module.Patterns.Tabs.TabItemViewModel
    {
        #region Private Fields

        /// <summary>
        /// Callback given to the constructor. RefreshStat invokes it from ClearRequests on every
        /// list rebuild, and Cleanup drops it.
        /// </summary>
        private Action _refreshStat;

        /// <summary>
        /// Set only by Refresh when it receives a UserMenuItem. While it is null, both fetch
        /// methods make no service call and the list stays empty.
        /// </summary>
        private UserMenuItem _selectedVessel;

        private PendingJobResponseViewModel _selectedJob;

        private SpecialisedObservableCollection<PendingJobResponseViewModel> _jobs;

        private AwaitingGroupStatusTrackerDetailsViewModel _statusTrackerDetails;

        private RelayCommand _viewRequestCommand;

        private RelayCommand _completeRequestCommand;

        private RelayCommand _linkJobRequestCommand;

        private RelayCommand _markAsUpdateToLibraryCommand;

        private RelayCommand _cancelRequestCommand;
        #endregion

        #region Public Properties

        /// <summary>
        /// Set raises the change notification and returns true only when the value actually
        /// differs. Reselecting the same job therefore does not reload rights or re-query the
        /// commands. The async follow-up is started without awaiting, so the setter returns before
        /// the rights are known.
        /// </summary>
        public PendingJobResponseViewModel SelectedJob
        {
            get { return _selectedJob; }
            set
            {
                if (Set(() => SelectedJob, ref _selectedJob, value))
                {
                    _ = OnSelectedJob();
                }
            }
        }

        /// <summary>
        /// Replaced wholesale on each refresh, not cleared in place. Bindings therefore see a new
        /// collection instance through this setter's notification.
        /// </summary>
        public SpecialisedObservableCollection<PendingJobResponseViewModel> Jobs { get { return _jobs; } set { Set(() => Jobs, ref _jobs, value); } }

        public AwaitingGroupStatusTrackerDetailsViewModel StatusTrackerDetails { get { return _statusTrackerDetails; } set { Set(() => StatusTrackerDetails, ref _statusTrackerDetails, value); } }

        #endregion

        #region Public Commands

        /// <summary>
        /// Each command is created on first access. RaiseCommandChange and Cleanup check for null
        /// because a command that was never bound has no instance.
        /// </summary>
        public RelayCommand ViewRequestCommand { get { return _viewRequestCommand ?? (_viewRequestCommand = new RelayCommand(ViewRequest, CanViewRequest)); } }

        public RelayCommand CompleteRequestCommand { get { return _completeRequestCommand ?? (_completeRequestCommand = new RelayCommand(CompleteRequest, CanCompleteRequest)); } }

        public RelayCommand LinkJobRequestCommand { get { return _linkJobRequestCommand ?? (_linkJobRequestCommand = new RelayCommand(LinkJobRequest, CanLinkJobRequest)); } }

        public RelayCommand MarkAsUpdateToLibraryCommand { get { return _markAsUpdateToLibraryCommand ?? (_markAsUpdateToLibraryCommand = new RelayCommand(MarkAsUpdateToLibrary, CanMarkAsUpdateToLibrary)); } }

        public RelayCommand CancelRequestCommand { get { return _cancelRequestCommand ?? (_cancelRequestCommand = new RelayCommand(CancelRequest, CanCancelRequestCommand)); } }

        #endregion

        #region Constructor

        /// <summary>
        /// The callback is only stored here. It is first invoked on the first refresh, when
        /// ClearRequests runs.
        /// </summary>
        public AwaitingPendingLibraryUpadateTabViewModel(INavigationContext navigationContext, Action refreshStat)
            : base(navigationContext, "PENDING LIBRARY UPDATES", true, false)
        {
            _refreshStat = refreshStat;
        }

        #endregion

        #region Methods

        /// <summary>
        /// A parameter that is null or not a UserMenuItem keeps the previously stored vessel, so
        /// calling Refresh(null) reloads the same vessel's list.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (parameter != null && parameter is UserMenuItem)
            {
                _selectedVessel = (UserMenuItem)parameter;
            }

            RefreshJobs();
        }

        #region Service Calls            

        #region Management

        /// <summary>
        /// Creates the tracker only when none exists. RefreshJobs calls ClearStausTrackerDetails
        /// first, so every refresh ends with a new instance assigned through the property, which
        /// notifies the view.
        /// </summary>
        private void GetStausTrackerDetails()
        {
            if (_statusTrackerDetails == null)
            {
                StatusTrackerDetails = new AwaitingGroupStatusTrackerDetailsViewModel(NavigationContext, false);
            }
        }

        /// <summary>
        /// Cleans up the tracker and sets the field directly, so no change notification is raised
        /// until GetStausTrackerDetails assigns the replacement.
        /// </summary>
        private void ClearStausTrackerDetails()
        {
            if (_statusTrackerDetails != null)
            {
                _statusTrackerDetails.Cleanup();
                _statusTrackerDetails = null;
            }
        }

        private void RefreshJobs()
        {
            // The collection is replaced before ClearRequests runs, so _jobs is never null there
            // and RefreshStat fires on every refresh. ClearRequests then drops this empty
            // collection, and InitialiseRequests assigns a fresh one with NavigationContext
            // through the property. The old items are cleaned up before they are dropped.
            _jobs?.CleanupItems();
            Jobs = new SpecialisedObservableCollection<PendingJobResponseViewModel>();
            // The token is taken before the list is cleared and the fetch starts. The service
            // calls started below run under it.
            var token = this.GetCurrentCancellationToken();
            ClearRequests();
            InitialiseRequests();
            ClearStausTrackerDetails();
            GetStausTrackerDetails();
            // The fetch is not awaited. RefreshJobs returns with an empty list, and rows arrive
            // later as each service call completes.
            _ = GetPendingRequests(token);
        }

        private void RefreshStat()
        {
            if (_refreshStat != null)
            {
                _refreshStat();
            }
        }

        /// <summary>
        /// Only fills an empty slot, which after ClearRequests is always the case. The new
        /// collection is built with NavigationContext, unlike the placeholder created in
        /// RefreshJobs.
        /// </summary>
        private void InitialiseRequests()
        {
            if (_jobs == null)
            {
                Jobs = new SpecialisedObservableCollection<PendingJobResponseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// RefreshStat runs before the old items are torn down. Because the field is nulled
        /// directly, no change notification fires until InitialiseRequests assigns through the
        /// property.
        /// </summary>
        private void ClearRequests()
        {
            if (_jobs != null)
            {
                RefreshStat();
                _jobs.CleanupItems();
                _jobs.Clear();
                _jobs = null;
            }
        }

        /// <summary>
        /// Added requests are appended before edited ones, so the first entry selected below comes
        /// from the first list whenever that list returned any rows.
        /// </summary>
        private async Task GetPendingRequests(CancellationToken token)
        {
            await GetAddedJobs(token);
            await GetEditedJobs(token);

            if (Jobs != null && Jobs.Any())
            {
                SelectedJob = Jobs.FirstOrDefault();
            }
        }

        /// <summary>
        /// AddIsBusy and RemoveIsBusy are paired through finally, so the busy indicator is released
        /// even when the call throws. Only OperationCanceledException is caught. Any other
        /// exception leaves this method after the indicator is removed.
        /// </summary>
        private async Task GetAddedJobs(CancellationToken token)
        {
            AddIsBusy();
            List<PendingJobResponse> requests = null;
            // No request is built without a vessel. The service call is then skipped and nothing
            // is added.
            var requestParameter = _selectedVessel != null ? GetRequestParameter() : null;

            try
            {
                if (requestParameter != null)
                {
                    requests = await VMService.DataService.SSMarinePMSJobAPI.GetPendingJobRequestList(requestParameter, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves requests null, so nothing is appended.
            if (requests != null && requests.Any())
            {
                Jobs.AddRange(requests.Select(req => new PendingJobResponseViewModel(req, NavigationContext)));
            }
        }

        /// <summary>
        /// Fetches pages of 2000 rows until the reported page count is reached. The page count is
        /// taken from the first non-empty result only. For example, if TotalPages is 3, pages 1, 2
        /// and 3 are requested, and pageNumber reaches 4 and ends the loop.
        /// </summary>
        private async Task GetEditedJobs(CancellationToken token)
        {
            if (_selectedVessel != null)
            {
                AddIsBusy();
                var response = new List<PendingJobResponse>();
                var request = GetRequestParameter();
                int? totalPages = null;
                int pageNumber = 1;
                try
                {
                    if (request != null)
                    {
                        do
                        {
                            // The same request object is reused for each page, with only
                            // PageNumber and PageSize changing between calls.
                            request.PageNumber = pageNumber;
                            request.PageSize = 2000;
                            var result = await VMService.DataService.VesselPMSService.GetWorkOrderUpdatePendingList(request, token);
                            if (result != null && result.Result != null)
                            {
                                response.AddRange(result.Result);
                                if (!totalPages.HasValue)
                                {
                                    totalPages = result.TotalPages;
                                }
                            }
                            else
                            {
                                // A null result or null Result sets the count to 0. The next
                                // check, pageNumber 2 <= 0, fails and stops paging, while rows
                                // from earlier pages are kept.
                                totalPages = 0;
                            }
                            pageNumber++;
                        }
                        while (totalPages.HasValue && pageNumber <= totalPages && !token.IsCancellationRequested);
                    }
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // Pages gathered before a cancellation are still added, because response is built
                // up outside the try.
                if (response != null && response.Any())
                {
                    Jobs.AddRange(response.Select(req => new PendingJobResponseViewModel(req, NavigationContext)));
                }
            }
        }

        /// <summary>
        /// Requires _selectedVessel to be non-null, which both callers check. When the menu type is
        /// non-blank the vessel identifier goes into Identifier; otherwise it goes into VesselId.
        /// Exactly one of the two is filled. Every request is limited to manual request type and
        /// the three listed library statuses.
        /// </summary>
        private PendingJobRequest GetRequestParameter()
        {
            var menuType = SharedFunctions.GetSelectedUserMenuType(_selectedVessel.UserMenuItemType);

            return new PendingJobRequest
            {
                MenuType = menuType,
                Identifier = !string.IsNullOrWhiteSpace(menuType) ? _selectedVessel.Identifier : null,
                VesselId = string.IsNullOrWhiteSpace(menuType) ? _selectedVessel.Identifier : null,
                RequestType = new List<string> { EnumsHelper.GetKeyValue(PMSRequestType.Manual) },
                LibraryStatusIds = new List<string> { EnumsHelper.GetKeyValue(PPMLibraryUpdateStatus.UpdatedinVessel), EnumsHelper.GetKeyValue(PPMLibraryUpdateStatus.Updated), EnumsHelper.GetKeyValue(PPMLibraryUpdateStatus.VesseltoUpdateLibrary) },
            };
        }

        #endregion

        #region View Request

        /// <summary>
        /// CanExecute results depend on the selected job and its loaded rights. OnSelectedJob calls
        /// this after the rights are fetched so that buttons follow the new selection.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (_viewRequestCommand != null)
            {
                _viewRequestCommand.RaiseCanExecuteChanged();
            }

            if (_completeRequestCommand != null)
            {
                _completeRequestCommand.RaiseCanExecuteChanged();
            }

            if (_linkJobRequestCommand != null)
            {
                _linkJobRequestCommand.RaiseCanExecuteChanged();
            }

            if (_cancelRequestCommand != null)
            {
                _cancelRequestCommand.RaiseCanExecuteChanged();
            }

            if (_markAsUpdateToLibraryCommand != null)
            {
                _markAsUpdateToLibraryCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Viewing needs a non-empty list and a selection but no user rights, unlike complete and
        /// cancel.
        /// </summary>
        private bool CanViewRequest()
        {
            return _jobs != null && _jobs.Any() && _selectedJob != null;
        }

        private void ViewRequest()
        {
            // IsInViewMode is set and no SaveAction is passed, so this dialog has no reload hook
            // into this tab.
            var paramObj = new PMSNavigationParameter()
            {
                VesselId = _selectedJob.VesselId,
                JobId = _selectedJob.JobId,
                RequestId = _selectedJob.RequestId,
                ComponentId = _selectedJob.ComponentId,
                WorkOrderId = _selectedJob.SourceId,
                IsInViewMode = true
            };

            if (paramObj != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAwaitingApprovalReviewRequestDialogView(NavigationContext, paramObj);
            }
        }

        #endregion

        #region Complete Request

        /// <summary>
        /// Besides a selection, requires IsUserHaveRights, which is read after
        /// GetAvailableActionRight has run for the selected job.
        /// </summary>
        private bool CanCompleteRequest()
        {
            return _jobs != null && this.Jobs.Any()
                && SelectedJob != null && _selectedJob.IsUserHaveRights;
        }

        private void CompleteRequest()
        {
            NavigateToCompleteView();
        }

        /// <summary>
        /// Opens the common link-job picker in single-select mode without a final save. The chosen
        /// jobs come back through FillMapList.
        /// </summary>
        private void MapJobLink()
        {
            var jobLinkparam = new CommonViewNavigationParameter()
            {
                OnDataSaveAction = FillMapList,
                IsFinalSave = false,
                IsSingleSelect = true
            };

            VMService.ModuleNavigationService.Common.NavigateCommonLinkJobMaintainerDialogView(NavigationContext, jobLinkparam);
        }

        /// <summary>
        /// Acts only on a non-empty List&lt;GenericSearchJobResponse&gt;. Only the first job is
        /// used, and the status is saved as UpdatedinVessel.
        /// </summary>
        private void FillMapList(object obj)
        {
            if (obj != null && obj is List<GenericSearchJobResponse>)
            {
                var item = obj as List<GenericSearchJobResponse>;
                if (item != null && item.Any())
                {
                    var job = item.First();
                    _ = SaveCheckListAndVesselMappingAsync(EnumsHelper.GetKeyValue(PPMLibraryUpdateStatus.UpdatedinVessel), this.GetCurrentCancellationToken(), job.JobId);
                }
            }
        }

        private void NavigateToCompleteView()
        {
            // Adds LinkedJobId and PgrId to the usual identifiers. RefreshJobs is passed as
            // SaveAction so that this tab can be reloaded after the dialog saves.
            var paramObj = new PMSNavigationParameter()
            {
                VesselId = _selectedJob.VesselId,
                JobId = _selectedJob.JobId,
                RequestId = _selectedJob.RequestId,
                ComponentId = _selectedJob.ComponentId,
                WorkOrderId = _selectedJob.SourceId,
                LinkedJobId = _selectedJob.LinkedJobId,
                PgrId = _selectedJob.PgrId,
                SaveAction = RefreshJobs
            };

            if (paramObj != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAwaitingApprovalReviewRequestCompleteDialogView(NavigationContext, paramObj);
            }
        }

        #endregion

        #region Link Job

        /// <summary>
        /// Linking needs no user rights, only a non-empty list and a selection.
        /// </summary>
        private bool CanLinkJobRequest()
        {
            return _jobs != null && _jobs.Any() && _selectedJob != null;
        }

        private void LinkJobRequest()
        {
            // IsLinkJobRequest marks the dialog as a link request, and Lvd_Id is passed along with
            // LinkedJobId and PgrId. As with completion, RefreshJobs is handed over as SaveAction.
            var paramObj = new PMSNavigationParameter()
            {
                VesselId = _selectedJob.VesselId,
                JobId = _selectedJob.JobId,
                RequestId = _selectedJob.RequestId,
                ComponentId = _selectedJob.ComponentId,
                WorkOrderId = _selectedJob.SourceId,
                IsLinkJobRequest = true,
                SaveAction = RefreshJobs,
                LvdId = _selectedJob.Lvd_Id,
                LinkedJobId = _selectedJob.LinkedJobId,
                PgrId = _selectedJob.PgrId
            };

            if (paramObj != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAwaitingApprovalReviewRequestLinkJobDialogView(NavigationContext, paramObj);
            }
        }

        #endregion

        #region Mark As Update To Library

        /// <summary>
        /// Enabled only when the selected job already has a non-blank LinkedJobId.
        /// </summary>
        private bool CanMarkAsUpdateToLibrary()
        {
            return _jobs != null && _jobs.Any() && _selectedJob != null && !string.IsNullOrWhiteSpace(_selectedJob.LinkedJobId);
        }

        private void MarkAsUpdateToLibrary()
        {
            var parameters = new EvraTo.Framework.Common.Model.DialogParameters()
            {
                Content = $"It is recommended to update the job changes in the linked PMS Library job before marking the selected request as updated.{Environment.NewLine} {Environment.NewLine}Click Yes if the job has been updated in the library.{Environment.NewLine}Click No to close this view.",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async value =>
                {
                    // object.Equals with a boxed true means only a Yes result triggers the save. A
                    // false or null result closes without any change.
                    if (object.Equals(value, true))
                    {
                        // The save runs with the token current when the dialog closes and is not
                        // awaited by the dialog callback.
                        _ = SaveCheckListAndVesselMappingAsync(EnumsHelper.GetKeyValue(PPMLibraryUpdateStatus.Updated), this.GetCurrentCancellationToken());
                    }
                }
            };

            VMService.DialogService.Confirm(parameters);
        }

        #endregion

        #region Cancel Request

        /// <summary>
        /// Like completion, cancelling requires the user rights loaded for the selected job.
        /// </summary>
        private bool CanCancelRequestCommand()
        {
            return _jobs != null && _jobs.Any() && _selectedJob != null && _selectedJob.IsUserHaveRights;
        }

        private void CancelRequest()
        {
            var parameters = new EvraTo.Framework.Common.Model.DialogParameters()
            {
                Content = "Are you sure you want to cancel selected job request process?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async value =>
                {
                    if (object.Equals(value, true))
                    {
                        // Cancelling is posted as the Rejected library status through the same
                        // save path as the other status changes.
                        _ = SaveCheckListAndVesselMappingAsync(EnumsHelper.GetKeyValue(PPMLibraryUpdateStatus.Rejected), this.GetCurrentCancellationToken());
                    }
                }
            };

            VMService.DialogService.Confirm(parameters);
        }

        #endregion

        /// <summary>
        /// Reads SelectedJob, so a job must be selected, which every command's CanExecute requires.
        /// A job with a RequestId is sent as a manual request under that id. Without one,
        /// RequestType is null and JobId is sent in RequestId instead.
        /// </summary>
        private async Task SaveCheckListAndVesselMappingAsync(string statusId, CancellationToken token, string jobId = null)
        {
            var response = new PMSJobCheckListResponse
            {
                RequestType = !string.IsNullOrWhiteSpace(SelectedJob.RequestId) ? EnumsHelper.GetKeyValue(PMSRequestType.Manual) : null,
                RequestId = !string.IsNullOrWhiteSpace(SelectedJob.RequestId) ? SelectedJob.RequestId : SelectedJob.JobId,
                VesId = SelectedJob.VesselId,
                StatusId = statusId,
                LinkedJobId = SelectedJob.LinkedJobId,
                Lvd_Id = SelectedJob.Lvd_Id
            };

            UpdateResponse<bool> saveResponse = null;

            try
            {
                AddIsBusy();
                if (response != null)
                {
                    saveResponse = await VMService.DataService.VesselPMSService.SaveCheckListAndVesselMapping(response, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Exactly one alert is shown for the three known statuses, success only when
            // OperationSuccess is true. Any other statusId shows no alert.
            if (statusId == EnumsHelper.GetKeyValue(PPMLibraryUpdateStatus.Rejected))
            {
                if (saveResponse != null && saveResponse.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, $"The shortlisted job request has been rejected successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failed, $"The shortlisted job request has been rejected failed.");
                }
            }

            if (statusId == EnumsHelper.GetKeyValue(PPMLibraryUpdateStatus.Updated))
            {
                if (saveResponse != null && saveResponse.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, $"The shortlisted job request has been mark as updated library successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failed, $"The shortlisted job request has been mark as updated library failed.");
                }
            }

            if (statusId == EnumsHelper.GetKeyValue(PPMLibraryUpdateStatus.UpdatedinVessel))
            {
                if (saveResponse != null && saveResponse.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, $"PMS Library job linked successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failed, $"PMS Library job linked failed.");
                }
            }

            // The dirty flag is cleared and the list reloaded whatever the outcome, so a failed
            // save still rebuilds the tab.
            ClearIsDirty();
            RefreshJobs();
        }

        /// <summary>
        /// Rights are awaited before the commands are re-queried. Otherwise complete and cancel
        /// would be evaluated against rights not yet loaded.
        /// </summary>
        private async Task OnSelectedJob()
        {
            await GetAvailableActionRight();
            RaiseCommandChange();

            if (StatusTrackerDetails != null)
            {
                StatusTrackerDetails.SetStatusTrackerValue(SelectedJob);
            }
        }

        /// <summary>
        /// A job without a RequestId loads technical approval control rights; otherwise request
        /// control rights are loaded, both for the ApprovedbySuperintendent status. Every exception
        /// is caught, so OnSelectedJob still re-queries the commands afterwards.
        /// </summary>
        private async Task GetAvailableActionRight()
        {
            try
            {
                AddIsBusy();
                if (string.IsNullOrWhiteSpace(_selectedJob.RequestId))
                {
                    await _selectedJob.GetJobTechnicalApprovalControlRightsAsync(PMSRequestStatus.ApprovedbySuperintendent);
                }
                else
                {
                    await _selectedJob.GetJobRequestControlRightsAsync(PMSRequestStatus.ApprovedbySuperintendent);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        /// <summary>
        /// Fields are nulled directly, so no change notifications are raised during teardown. Each
        /// job is cleaned up before the collection itself, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_viewRequestCommand != null)
            {
                _viewRequestCommand = null;
            }

            if (_completeRequestCommand != null)
            {
                _completeRequestCommand = null;
            }

            if (_linkJobRequestCommand != null)
            {
                _linkJobRequestCommand = null;
            }

            if (_markAsUpdateToLibraryCommand != null)
            {
                _markAsUpdateToLibraryCommand = null;
            }

            if (_cancelRequestCommand != null)
            {
                _cancelRequestCommand = null;
            }

            if (_selectedJob != null)
            {
                _selectedJob.Cleanup();
                _selectedJob = null;
            }

            if (_jobs != null)
            {
                if (_jobs.Any())
                {
                    _jobs.ForEach(x => x.Cleanup());
                }
                _jobs.Cleanup();
                _jobs = null;
            }

            ClearStausTrackerDetails();

            if (_refreshStat != null)
            {
                _refreshStat = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
