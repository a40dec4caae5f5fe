/*
 * Loads the data for a simultaneous operations dialog and splits the jobs that run alongside a
 * work planning into two lists. RefreshAsync first stores the vessel and work planning ids from
 * the navigation parameter. It then loads the vessel header and the work planning header in
 * parallel. Last, it uses the work planning header to request the simultaneous jobs and divides
 * them by whether they share the performing authority. Two relay commands open a selected job or
 * its links view, and Cleanup releases the child view models and collections.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    public class SimultaneousOperationsDialogViewModel : BaseNavigationViewModel
    {
        #region private fields

        /// <summary>
        /// Set only by ExtractParameters. If a refresh passes some other parameter type, the value
        /// from the previous refresh stays in place, or null on the first refresh.
        /// </summary>
        private string _vesselId;
        private string _workPlanningId;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private WorkPlanningHeaderDetailResponseViewModel _workPlanningHeaderDetail;
        private SpecialisedObservableCollection<SimultaneousJobDetailResponseViewModel> _performingAuthorityOtherJobs;
        private SpecialisedObservableCollection<SimultaneousJobDetailResponseViewModel> _otherSimultaneousJobs;
        /// <summary>
        /// These three flags have no setters. GetSimultaneousJobs writes the backing fields and
        /// raises the change notifications by hand.
        /// </summary>
        private bool _hasOtherJobs;
        private bool _hasPerformingAuthorityOtherJobs;
        private bool _hasSimops;
        private RelayCommand<SimultaneousJobDetailResponseViewModel> _viewAdhocJobCommand;
        private RelayCommand<SimultaneousJobDetailResponseViewModel> _navigateViewLinksCommand;
        #endregion private fields

        #region Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        public WorkPlanningHeaderDetailResponseViewModel WorkPlanningHeaderDetail
        {
            get { return _workPlanningHeaderDetail; }
            set { Set(() => WorkPlanningHeaderDetail, ref _workPlanningHeaderDetail, value); }
        }
        public SpecialisedObservableCollection<SimultaneousJobDetailResponseViewModel> PerformingAuthorityOtherJobs
        {
            get { return _performingAuthorityOtherJobs; }
            set { Set(() => PerformingAuthorityOtherJobs, ref _performingAuthorityOtherJobs, value); }
        }
        public SpecialisedObservableCollection<SimultaneousJobDetailResponseViewModel> OtherSimultaneousJobs
        {
            get { return _otherSimultaneousJobs; }
            set { Set(() => OtherSimultaneousJobs, ref _otherSimultaneousJobs, value); }
        }
        /// <summary>
        /// Read-only for bindings. The value changes only inside GetSimultaneousJobs, which raises
        /// PropertyChanged explicitly.
        /// </summary>
        public bool HasOtherJobs => _hasOtherJobs;
        public bool HasPerformingAuthorityOtherJobs => _hasPerformingAuthorityOtherJobs;
        /// <summary>
        /// True when either job list was filled by the last successful job load.
        /// </summary>
        public bool HasSimops => _hasSimops;
        /// <summary>
        /// Created on first access and cached. Cleanup clears the field, so a later access builds a
        /// new command.
        /// </summary>
        public RelayCommand<SimultaneousJobDetailResponseViewModel> ViewAdhocJobCommand { get { return _viewAdhocJobCommand ?? (_viewAdhocJobCommand = new RelayCommand<SimultaneousJobDetailResponseViewModel>(ViewAdhocJoc)); } }
        public RelayCommand<SimultaneousJobDetailResponseViewModel> NavigateViewLinksCommand { get { return _navigateViewLinksCommand ?? (_navigateViewLinksCommand = new RelayCommand<SimultaneousJobDetailResponseViewModel>(NavigateViewLinks)); } }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Title and description share the same text, and no icon is given.
        /// </summary>
        public SimultaneousOperationsDialogViewModel() : base(title: "Simultaneous Operations", description: "Simultaneous Operations", icon: null)

        {
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }

        #endregion Constructors
        #region Methods
        /// <summary>
        /// Parameters must be extracted before loading, because every load step reads the stored
        /// ids.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            await GetViewDataAsync();
        }

        /// <summary>
        /// Parameters that are not PMSNavigationParameter are ignored without an error.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is PMSNavigationParameter navigationParameter)
            {
                _vesselId = navigationParameter.VesselId;
                _workPlanningId = navigationParameter.WorkPlanningId;
            }
        }

        /// <summary>
        /// A new cancellation token is created for each load and passed to the work planning and
        /// job requests. The vessel header refresh does not receive it.
        /// </summary>
        private async Task GetViewDataAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            // The two header loads run together. The job load has to wait for them, because its
            // request is built from WorkPlanningHeaderDetail. Cancellation is caught and
            // swallowed, while other exceptions propagate after the finally block.
            try
            {
                //Parallel
                await Task.WhenAll(GetVesselHeaderDetail(), GetWorkPlanningHeaderDetail(cancelToken));
                //CombinationData
                await GetSimultaneousJobs(cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Paired with AddIsBusy, so the busy count is released on success, on cancellation
                // and on failure.
                RemoveIsBusy();
            }
        }

        private async Task GetWorkPlanningHeaderDetail(CancellationToken cancelToken)
        {
            // This stays null when either id is blank or the call is cancelled. In that case
            // WorkPlanningHeaderDetail keeps whatever value it held before.
            WorkPlanningHeaderDetailResponse WorkPlanningHeaderDetails = null;

            //PRD-11365: fixing crash that happens when navigating to the dialog view while the window is refreshing
            try
            {
                // Both ids are required. Blank or whitespace ids skip the service call entirely.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    WorkPlanningHeaderDetails = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningHeaderDetail(_vesselId, _workPlanningId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (WorkPlanningHeaderDetails != null)
            {
                WorkPlanningHeaderDetail = new WorkPlanningHeaderDetailResponseViewModel(WorkPlanningHeaderDetails: WorkPlanningHeaderDetails, navigationContext: NavigationContext);
            }
        }

        /// <summary>
        /// Reuses the existing header view model across refreshes and only swaps its VesselId
        /// before refreshing it.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;

            await VesselHeaderDetail.RefreshDetail();
        }

        private async Task GetSimultaneousJobs(CancellationToken cancelToken)
        {
            List<SimultaneousJobDetailResponse> response = null;

            try
            {
                // Needs a loaded work planning header, because PlanDate and the performing
                // authority ids in the request come from it.
                if (WorkPlanningHeaderDetail != null && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    WorkPlanningSimultaneousJobRequest request = new WorkPlanningSimultaneousJobRequest
                    {
                        VesselId = _vesselId,
                        PpwId = _workPlanningId,
                        PlanDate = WorkPlanningHeaderDetail.PlanDate,
                        PerformingAuthorityCrewId = WorkPlanningHeaderDetail.PerformingAuthorityCrwId,
                        PerformingAuthorityCrewIdTp = WorkPlanningHeaderDetail.PerformingAuthorityCrwIdTp
                    };
                    response = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningSimultaneousJobs(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Flags and lists are cleared before the response is examined. On cancellation or on
            // an empty or null response, the view therefore shows no jobs and HasSimops becomes
            // false.
            _hasPerformingAuthorityOtherJobs = false;
            RaisePropertyChanged(() => HasPerformingAuthorityOtherJobs);
            _hasOtherJobs = false;
            RaisePropertyChanged(() => HasOtherJobs);
            PerformingAuthorityOtherJobs = null;
            OtherSimultaneousJobs = null;

            if (response != null && response.Any())
            {
                // Example: for three jobs where two have IsPerformingAuthoritySame true,
                // PerformingAuthorityOtherJobs gets two items and OtherSimultaneousJobs gets one.
                // Both flags become true, and each item receives VesselId from _vesselId.
                if (response.Any(x => x.IsPerformingAuthoritySame))
                {
                    _hasPerformingAuthorityOtherJobs = true;
                    RaisePropertyChanged(() => HasPerformingAuthorityOtherJobs);
                    PerformingAuthorityOtherJobs = new SpecialisedObservableCollection<SimultaneousJobDetailResponseViewModel>(NavigationContext, response.Where(x => x.IsPerformingAuthoritySame).Select(y => new SimultaneousJobDetailResponseViewModel(y, NavigationContext) { VesselId = _vesselId }));
                }
                if (response.Any(x => !x.IsPerformingAuthoritySame))
                {
                    _hasOtherJobs = true;
                    RaisePropertyChanged(() => HasOtherJobs);
                    OtherSimultaneousJobs = new SpecialisedObservableCollection<SimultaneousJobDetailResponseViewModel>(NavigationContext, response.Where(x => !x.IsPerformingAuthoritySame).Select(y => new SimultaneousJobDetailResponseViewModel(y, NavigationContext) { VesselId = _vesselId }));
                }
            }
            // Computed after both branches so it reflects the final state of both lists.
            _hasSimops = (HasPerformingAuthorityOtherJobs || HasOtherJobs);
            RaisePropertyChanged(() => HasSimops);
        }
        /// <summary>
        /// Opens the selected job in view mode, with ParentId set to this view's ID. selectedJob
        /// must not be null, because its members are read unconditionally.
        /// </summary>
        private void ViewAdhocJoc(SimultaneousJobDetailResponseViewModel selectedJob)
        {
            PMSNavigationParameter navigationParameter = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                WorkPlanningId = selectedJob.PpwId,
                IsInViewMode = true,
                SourceId = selectedJob.SourceId,
                SourceTypeId = selectedJob.SourceTypeId,
                StatusId = selectedJob.StatusId
            };
            // Jobs whose source type matches the key value of WorkPlanningSource.CheckOffJob open
            // the COW plan dialog. All other source types open the ad hoc job view.
            if (selectedJob.SourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.CheckOffJob))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlanCOWDialogView(NavigationContext, navigationParameter);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, navigationParameter);
            }
        }

        /// <summary>
        /// Only the vessel id and the selected job's PpwId are passed on to the links view.
        /// </summary>
        private void NavigateViewLinks(SimultaneousJobDetailResponseViewModel selectedJob)
        {
            PMSNavigationParameter navigationParameter = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                WorkPlanningId = selectedJob.PpwId
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningLinksNavigationView(NavigationContext, navigationParameter);
        }
        #endregion Methods
        #region HouseKeeping
        /// <summary>
        /// Each child is cleaned up and then cleared through its backing field, which avoids
        /// raising property change notifications during teardown. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_workPlanningHeaderDetail != null)
            {
                _workPlanningHeaderDetail.Cleanup();
                _workPlanningHeaderDetail = null;
            }

            if (_performingAuthorityOtherJobs != null)
            {
                _performingAuthorityOtherJobs.Cleanup();
                _performingAuthorityOtherJobs = null;
            }

            if (_otherSimultaneousJobs != null)
            {
                _otherSimultaneousJobs.Cleanup();
                _otherSimultaneousJobs = null;
            }

            _viewAdhocJobCommand = null;
            _navigateViewLinksCommand = null;

            base.Cleanup();
        }
        #endregion HouseKeeping
    }
}
