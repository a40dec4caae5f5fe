/*
 * Backs a history tab that lists closed planned-maintenance jobs for the vessel or menu item
 * passed to Refresh, filtered by a closed-date range that defaults to the last seven days.
 * Refresh, or a change to either date, runs RefreshList, which empties Jobs, rebuilds the status
 * tracker and starts a load that is not awaited. The load fetches added jobs in one call, then
 * pages through edited jobs, appends both to Jobs and selects the first row. A counter bumped per
 * load lets each fetch drop its rows if a newer load has begun. Selecting a job feeds the status
 * tracker and enables the history dialog command.
 */
#region Using Directives

using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval
{
    public class AwaitingHistoryTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Callback from the owner, run by ClearRequests each time an existing list is cleared
        /// before a reload.
        /// </summary>
        private Action _refreshStat;
        /// <summary>
        /// Set only by Refresh; while null, RefreshList clears the list but loads nothing.
        /// </summary>
        private UserMenuItem _selectedVessel;
        private PendingJobResponseViewModel _selectedJob;
        private SpecialisedObservableCollection<PendingJobResponseViewModel> _jobs;
        private DateTime? _closedDateFrom;
        private DateTime? _closedDateTo;
        private AwaitingGroupStatusTrackerDetailsViewModel _statusTrackerDetails;
        private RelayCommand _viewJobHistoryCommand;
        /// <summary>
        /// Incremented once per GetPendingRequests call; each fetch compares it with the value it
        /// saw at entry before adding rows.
        /// </summary>
        private int _refreshVersion;
        public PendingJobResponseViewModel SelectedJob
        {
            get => _selectedJob;
            // On a real change the command's enabled state is re-evaluated and the new job, which
            // may be null, is pushed into the status tracker.
            set { if (Set(() => SelectedJob, ref _selectedJob, value)) { RaiseCommandChanges(); if (StatusTrackerDetails != null){ StatusTrackerDetails.SetStatusTrackerValue(SelectedJob);} } }
        }
        public SpecialisedObservableCollection<PendingJobResponseViewModel> Jobs { get => _jobs; set => Set(() => Jobs, ref _jobs, value); }
        /// <summary>
        /// Each effective change of either bound date reloads the whole list; setting the same
        /// value does nothing.
        /// </summary>
        public DateTime? ClosedDateFrom { get => _closedDateFrom; set { if (Set(() => ClosedDateFrom, ref _closedDateFrom, value)) { RefreshList(); }; } }
        public DateTime? ClosedDateTo { get => _closedDateTo; set { if (Set(() => ClosedDateTo, ref _closedDateTo, value)) { RefreshList(); }; } }
        public AwaitingGroupStatusTrackerDetailsViewModel StatusTrackerDetails { get => _statusTrackerDetails; set => Set(() => StatusTrackerDetails, ref _statusTrackerDetails, value); }
        public RelayCommand ViewJobHistoryCommand => _viewJobHistoryCommand ?? (_viewJobHistoryCommand = new RelayCommand(ViewJobHistory, CanViewJobHistory));

        public AwaitingHistoryTabViewModel(INavigationContext navigationContext, Action refreshStat) : base(navigationContext, "HISTORY", true, false)
        {
            _refreshStat = refreshStat;
        }
        public override void Refresh(object parameter)
        {
            if (parameter != null && parameter is UserMenuItem)
            {
                _selectedVessel = (UserMenuItem)parameter;
            }
            // The fields are written directly so the date setters do not each trigger RefreshList;
            // the single RefreshList below does one reload for both dates.
            _closedDateFrom = DateTime.Now.AddDays(-7);
            _closedDateTo = DateTime.Now;
            RaisePropertyChanged(() => ClosedDateFrom);
            RaisePropertyChanged(() => ClosedDateTo);
            RefreshList();
            // RefreshList has already created a tracker, so this call normally finds it set and
            // does nothing.
            GetStausTrackerDetails();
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
                // Cleared through the field, so no change is raised until GetStausTrackerDetails
                // assigns the new tracker through the property.
                _statusTrackerDetails = null;
            }
        }
        private void RefreshList()
        {
            ClearRequests();
            InitialiseRequests();
            ClearStausTrackerDetails();
            GetStausTrackerDetails();
            if (_selectedVessel != null)
            {
                // The task is discarded, so RefreshList returns before any rows arrive and
                // exceptions from the load are not observed here.
                var t = GetPendingRequests();
            }
        }
        private void RefreshStat()
        {
            if (_refreshStat != null)
            {
                _refreshStat();
            }
        }
        private PendingJobRequest GetRequestParameter()
        {
            // A blank menu type routes the identifier into VesselId; any other type routes it into
            // Identifier. For example, type "" and identifier "A1" give VesselId "A1" and
            // Identifier null.
            var type = SharedFunctions.GetSelectedUserMenuType(_selectedVessel.UserMenuItemType);
            return new PendingJobRequest()
            {
                MenuType = type,
                Identifier = string.IsNullOrWhiteSpace(type) ? null : _selectedVessel.Identifier,
                VesselId = string.IsNullOrWhiteSpace(type) ? _selectedVessel.Identifier : null,
                IsPendingRequest = false,
                IsHistoryRequest = true,
                CloseFromDate = _closedDateFrom,
                CloseToDate = _closedDateTo,
            };
        }
        private async Task GetPendingRequests()
        {
            // Added jobs load first and edited jobs are appended after them. The first selected
            // job is therefore an added job whenever any exist. Both fetches share one token that
            // only Cleanup cancels, so a load superseded by a newer one stops and adds no rows.
            int version = ++_refreshVersion;
            await GetAddedJobs();
            if (version != _refreshVersion)
                return;
            await GetEditedJobs();
            if (Jobs != null && Jobs.Any())
            {
                // Runs only once both fetches have finished and this load is still current, so the
                // first added job is selected whenever one exists.
                SelectedJob = Jobs.FirstOrDefault();
            }
        }
        private async Task GetEditedJobs()
        {
            // Paired with RemoveIsBusy in finally so the busy count stays balanced even when the
            // call throws or is cancelled.
            AddIsBusy();
            int version = _refreshVersion;
            var response = new List<PendingJobResponse>();
            PendingJobRequest request = _selectedVessel != null ? GetRequestParameter() : null;
            var token = GetCurrentCancellationToken();
            int? totalPages = null;
            int pageNumber = 1;
            try
            {
                if (request != null)
                {
                    // totalPages is unknown until the first page answers. With TotalPages 3, pages
                    // 1, 2 and 3 are fetched and pageNumber 4 ends the loop; cancellation also
                    // stops it between pages.
                    while ((!totalPages.HasValue || pageNumber <= totalPages) && !token.IsCancellationRequested)
                    {
                        request.PageNumber = pageNumber;
                        request.PageSize = 2000;
                        var result = await VMService.DataService.VesselPMSService.GetWorkOrderUpdatePendingList(request, token);
                        if (result != null && result.Result != null)
                        {
                            response.AddRange(result.Result);
                            if (!totalPages.HasValue)
                            {
                                // Only the first page's total is used; later pages cannot change
                                // the page count.
                                totalPages = result.TotalPages;
                            }
                        }
                        else
                        {
                            // A null result or page ends the loop without failing, keeping any
                            // rows already gathered.
                            totalPages = 0;
                        }
                        pageNumber++;
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A newer load started during the await changes _refreshVersion, so this stale result
            // is discarded instead of mixing into the new list.
            if (version == _refreshVersion && response != null && response.Any())
            {
                Jobs.AddRange(response.Select(req => new PendingJobResponseViewModel(req, NavigationContext)));
            }
        }
        private async Task GetAddedJobs()
        {
            AddIsBusy();
            int version = _refreshVersion;
            List<PendingJobResponse> requests = null;
            PendingJobRequest requestParameter = _selectedVessel != null ? GetRequestParameter() : null;
            var token = GetCurrentCancellationToken();
            try
            {
                if (requestParameter != null)
                {
                    // Added jobs come back in one unpaged call, unlike edited jobs.
                    requests = await VMService.DataService.SSMarinePMSJobAPI.GetPendingJobRequestList(requestParameter, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (version == _refreshVersion && requests != null && requests.Any())
            {
                Jobs.AddRange(requests.Select(req => new PendingJobResponseViewModel(req, NavigationContext)));
            }
        }
        private void InitialiseRequests()
        {
            if (_jobs == null)
            {
                Jobs = new SpecialisedObservableCollection<PendingJobResponseViewModel>(NavigationContext);
            }
        }
        private void ClearRequests()
        {
            if (_jobs != null)
            {
                // Runs only when a list already exists, so the first Refresh does not invoke the
                // callback.
                RefreshStat();
                _jobs.CleanupItems();
                _jobs.Clear();
                // The field is cleared directly so the setter does not push a null job into the
                // status tracker; change notification is raised by hand instead.
                _selectedJob = null;
                RaisePropertyChanged(() => SelectedJob);
                RaiseCommandChanges();
            }
        }
        private void OnSelectedRequestChanged()
        {
            RaiseCommandChanges();
        }
        private void RaiseCommandChanges()
        {
            if (_viewJobHistoryCommand != null)
            {
                _viewJobHistoryCommand.RaiseCanExecuteChanged();
            }
        }
        private bool CanViewJobHistory()
        {
            // The history dialog needs a job to show, so the command is disabled until one is
            // selected.
            return _selectedJob != null;
        }
        private void ViewJobHistory()
        {
            // The selected job travels to the dialog as the parameter's SharedObject.
            var navParam = new PMSNavigationParameter { SharedObject = SelectedJob };
            if (navParam != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAwaitingApprovalHistoryDialogView(NavigationContext, navParam);
            }
        }
        public override void Cleanup()
        {
            if (_jobs != null)
            {
                if (_jobs.Any())
                {
                    // Each job view model is cleaned before the list is dropped; the selected job
                    // is cleaned again separately below.
                    _jobs.ForEach(x => x.Cleanup());
                }
                _jobs.Clear();
                _jobs = null;
            }
            if (_selectedJob != null)
            {
                _selectedJob.Cleanup();
                _selectedJob = null;
            }
            if (_viewJobHistoryCommand != null)
            {
                _viewJobHistoryCommand = null;
            }
            if(_statusTrackerDetails != null)
            {
                _statusTrackerDetails.Cleanup();
                _statusTrackerDetails = null;
            }
            if(_refreshStat != null)
            {
                // The owner's callback is released so the tab no longer holds on to it.
                _refreshStat = null;
            }
            base.Cleanup();
        }
    }
}
