/*
 * Lets the user filter a vessel's adhoc jobs by name and date range, pick one, and open the
 * add/edit adhoc job view in copy mode. RefreshAsync reads the vessel id and a save callback from
 * the navigation parameter, loads the current user's work planning details once, then fetches the
 * jobs page by page. Search repeats the fetch with the current filters, while Clear only resets
 * them. Copy is enabled only while a job is selected. When the copy view reports a save, the
 * callback is passed on to the original caller and this dialog closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public class AdhocJobsForCopyDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Supplied by the caller through the navigation parameter and invoked from RefreshCowList
        /// after the copied job is saved.
        /// </summary>
        private Action<string> _onWorkPlanningDetailsSaved;
        private string _vesselId;
        /// <summary>
        /// Cached once loaded, so GetWorkPlanningApprovalDetail skips the service call. It is
        /// handed to every row view model and to the copy view.
        /// </summary>
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;
        private string _jobName;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private SpecialisedObservableCollection<COWCopyAdhocJobResponseViewModel> _adhocJobs;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _copyCommand;

        #region Properties
        public string JobName
        {
            get { return _jobName; }
            set
            {
                Set(() => JobName, ref _jobName, value);
            }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                Set(() => FromDate, ref _fromDate, value);
            }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                Set(() => ToDate, ref _toDate, value);
            }
        }

        public SpecialisedObservableCollection<COWCopyAdhocJobResponseViewModel> AdhocJobs
        {
            get { return _adhocJobs; }
            set
            {
                Set(() => AdhocJobs, ref _adhocJobs, value);
            }
        }

        #endregion

        #region Commands

        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search)); }
        }
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }
        public RelayCommand CopyCommand
        {
            // CanCopy is re-evaluated only when RaiseCommandChanges runs, which happens after a
            // load and on each selection change.
            get { return _copyCommand ?? (_copyCommand = new RelayCommand(Copy, CanCopy)); }
        }
        #endregion

        public AdhocJobsForCopyDialogViewModel()
        : base("Copy Adhoc Job", "Copy Adhoc Job", null)
        {
        }

        public async override Task RefreshAsync(object parameter)
        {
            // This must run first, because the detail fetch and the job request both use the
            // vessel id it sets.
            ExtractParameter(parameter);
            await GetWorkPlanningApprovalDetail();
            await GetAdhocJobsForCopyAsync();
        }

        public override void RaiseCommandChanges()
        {
            _copyCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        private void ExtractParameter(object parameter)
        {
            // Any other parameter type leaves the vessel id and callback as they were.
            if (parameter is PMSNavigationParameter data)
            {
                _vesselId = data.VesselId;
                _onWorkPlanningDetailsSaved = data.OnWorkPlanningDetailsSaved;
            }
        }

        private async Task GetAdhocJobsForCopyAsync()
        {
            // Each call replaces the collection, and the local reference lets the end of this
            // method detect that a newer search has replaced it.
            AdhocJobs = new SpecialisedObservableCollection<COWCopyAdhocJobResponseViewModel>();
            var jobs = AdhocJobs;
            var response = new List<COWCopyAdhocJobResponse>();
            var request = new COWCopyAdhocJobRequest
            {
                VesselId = _vesselId,
                JobName = JobName,
                FromDate = FromDate,
                ToDate = ToDate,
            };
            var token = GetCurrentCancellationToken();
            // totalPages stays null until the first page with results supplies it.
            int? totalPages = null;
            int pageNumber = 1;
            AddIsBusy();
            try
            {
                // request is never set to null, so the loop ends only through cancellation or the
                // break below.
                while (request != null && !token.IsCancellationRequested)
                {
                    request.PageNumber = pageNumber;
                    request.PageSize = 2000;
                    var result = await VMService.DataService.VesselPMSService.GetAdhocJobsForCopy(request, token);
                    if (result != null && result.Result != null)
                    {
                        response.AddRange(result.Result);
                        if (totalPages == null)
                        {
                            totalPages = result.TotalPages;
                        }

                    }
                    else
                    {
                        // A null result forces totalPages to 0, so the check below stops paging at
                        // once.
                        totalPages = 0;
                    }
                    pageNumber++;
                    // Here && binds tighter than ||. For example, with TotalPages 3, pages 1 to 3
                    // are requested, then pageNumber becomes 4 and 4 > 3 breaks the loop. With a
                    // null first result, 2 > 0 breaks.
                    if (totalPages != null && pageNumber > totalPages ||
                        token.IsCancellationRequested)
                        break;
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Results are dropped if another search replaced AdhocJobs while this one was
            // awaiting. Pages gathered before a cancellation are still added.
            if (response != null && response.Any() && ReferenceEquals(jobs, AdhocJobs))
            {

                AdhocJobs.AddRange(response.Select(x=> new COWCopyAdhocJobResponseViewModel(x,NavigationContext) { UserAuthorityDetail = _userAuthorityDetail }));
                // The handler is attached only when rows exist, so selection changes re-evaluate
                // whether Copy is available.
                AdhocJobs.OnSelectedItemChanged += OnSelectionRaiseCommandChange;
                RaiseCommandChanges();
            }
        }

        private async Task GetWorkPlanningApprovalDetail()
        {
            // The details are fetched once for the life of this view model, or until Cleanup
            // clears them.
            if (_userAuthorityDetail != null)
            {
                return;
            }
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // With a blank vessel id the detail stays null, so the next refresh tries again.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    _userAuthorityDetail = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningCurrentUserDetails(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void OnSelectionRaiseCommandChange(COWCopyAdhocJobResponseViewModel model)
        {
            RaiseCommandChanges();
        }
        private void Search()
        {
            // The load is started without being awaited, so the command returns immediately.
            var task = GetAdhocJobsForCopyAsync();
        }

        private void Clear()
        {
            // The filters are reset without searching again, so the list keeps its current rows
            // until Search runs.
            JobName = null;
            FromDate = null;
            ToDate = null;
        }

        private bool CanCopy()
        {
            return AdhocJobs != null && AdhocJobs.SelectedItem != null;
        }
        private void Copy()
        {
            // RefreshCowList is passed as the save callback, so this dialog can close after the
            // copy is saved.
            var parameter = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                IsInViewMode = false,
                UserAuthorityDetail = _userAuthorityDetail,
                OnWorkPlanningDetailsSaved = RefreshCowList,
                IsCopy = true,
            };
            if (AdhocJobs.SelectedItem != null)
            {
                // PpwId of the selected row identifies the job that the add/edit view copies.
                parameter.WorkPlanningId = AdhocJobs.SelectedItem.PpwId;
            }
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, parameter);
        }

        private void RefreshCowList(string obj)
        {
            // Passes the string from the copy view on to the original caller, then closes this
            // dialog.
            _onWorkPlanningDetailsSaved?.Invoke(obj);
            Close();
        }

        /// <summary>
        /// The command properties create new commands on their next access, because their fields
        /// are null after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_adhocJobs != null)
            {
                _adhocJobs.Cleanup();
                _adhocJobs = null;
            }
            if (_userAuthorityDetail != null)
            {
                _userAuthorityDetail = null;
            }
            _searchCommand = null;
            _clearCommand = null;
            _copyCommand = null;

            base.Cleanup();
        }
    }
}
