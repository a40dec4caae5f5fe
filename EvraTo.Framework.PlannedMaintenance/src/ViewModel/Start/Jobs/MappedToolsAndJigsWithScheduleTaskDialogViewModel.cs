/*
 * Loads and shows, for one job, the tools and jigs mapped to a schedule task, along with the job
 * header, the system area path and the vessel header. RefreshAsync first copies the navigation
 * parameter into private fields. It then runs three loads at the same time on one cancellation
 * token, and refreshes the vessel header only after all three have finished. Each load catches
 * cancellation itself and leaves its property unchanged, null or empty when it gets no data.
 * Cleanup tears down the child view models and lists that those loads created.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using GalaSoft.MvvmLight.Ioc;

    using EvraTo.Framework.Common.Model.Marine.PMSJobs;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModel.PMSJobs;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Contracts.Custom.Job;

    public class MappedToolsAndJigsWithScheduleTaskDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Set only by ExtractNavigationParameter; both the job header load and the tools list load
        /// skip their service call when this or _vesselId is blank or whitespace.
        /// </summary>
        private string _jobId;

        private string _selectedSystemAreaId;

        private string _vesselId;

        private string _jobType;

        private string _scheduleTaskId;

        /// <summary>
        /// Holds the hierarchy sorted by Index in descending order, or null when the lookup
        /// returned nothing or was skipped.
        /// </summary>
        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;

        private JobHeaderDetailViewModel _sharedObject;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private SpecialisedObservableCollection<MappedToolsAndJigsWithScheduleTaskResponseViewModel> _mappedToolsAndJigsList;

        private string _jobName;

        #endregion Private Members

        #region Properties

        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get
            {
                return _systemAreaHierarchyList;
            }
            set
            {
                Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value);
            }
        }

        public JobHeaderDetailViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }

            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }

            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public SpecialisedObservableCollection<MappedToolsAndJigsWithScheduleTaskResponseViewModel> MappedToolsAndJigsList
        {
            get
            {
                return _mappedToolsAndJigsList;
            }

            set
            {
                Set(() => MappedToolsAndJigsList, ref _mappedToolsAndJigsList, value);
            }
        }

        /// <summary>
        /// There is no setter, so the backing field is written directly and change notification is
        /// raised by hand in ExtractNavigationParameter.
        /// </summary>
        public string JobName
        {
            get
            {
                return _jobName;
            }
        }
        #endregion Properties

        #region BaseViewModel

        public MappedToolsAndJigsWithScheduleTaskDialogViewModel()
            : base("View Required Tools & Jigs", "View Required Tools & Jigs", null)
        {
        }

        /// <summary>
        /// The busy count added here spans all loads, so it stays up even while GetSystemAreaPath
        /// runs, which adds none of its own; finally removes it even if a load throws.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameter(parameter);

            ReleaseCurrentCancelationToken();

            CancellationToken token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                // Each load swallows OperationCanceledException, so cancellation does not fault
                // WhenAll; any other exception propagates and skips the vessel header step.
                await Task.WhenAll(
                    GetJobDetails(token),
                    GetSystemAreaPath(token),
                    GetMappedToolsAndJigsList(token));

                // Runs only after the three loads complete and is not given the cancellation
                // token.
                await GetVesselHeaderDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// A null parameter or one of another type leaves every field as the previous refresh set
        /// it, so the loads reuse the old ids.
        /// </summary>
        private void ExtractNavigationParameter(Object parameter)
        {
            if (parameter != null && parameter is PMSNavigationParameter)
            {
                PMSNavigationParameter navigation = parameter as PMSNavigationParameter;
                _jobId = navigation.JobId;
                _selectedSystemAreaId = navigation.SystemAreaId;
                _vesselId = navigation.VesselId;
                _jobType = navigation.JobType;
                _scheduleTaskId = navigation.ScheduleTaskId;
                _jobName = navigation.JobName;
                // Needed because JobName has no setter that would raise the notification.
                RaisePropertyChanged(() => JobName);
            }
        }

        /// <summary>
        /// If the ids are blank or the call is cancelled, jobDetails stays null and SharedObject
        /// keeps whatever an earlier refresh assigned.
        /// </summary>
        private async Task GetJobDetails(CancellationToken cancelToken)
        {
            AddIsBusy();
            JobHeaderDetail jobDetails = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_jobId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    jobDetails = await VMService.DataService.VesselPMSService.GetJobHeaderDetail(_vesselId, _jobId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (jobDetails != null)
            {
                SharedObject = new JobHeaderDetailViewModel(jobDetails, NavigationContext);
            }
        }

        /// <summary>
        /// Get vessel header detail
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            // The instance is created once and reused across refreshes; only its VesselId is
            // updated before each RefreshDetail.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Get Hirarcy of System Area from System Area sorted by index.
        /// </summary>
        private async Task GetSystemAreaPath(CancellationToken cancelToken)
        {
            // Unlike the other loads, this one does not touch the busy count itself.
            List<SystemAreaHierarchyResponse> areaPathList = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_selectedSystemAreaId))
                {
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_selectedSystemAreaId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (areaPathList != null && areaPathList.Any())
            {
                // For example, entries with Index 0, 1 and 2 are stored in the order 2, 1, 0.
                SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                // Null rather than an empty list, including after a cancelled or skipped lookup,
                // which clears any earlier path.
                SystemAreaHierarchyList = null;
            }
        }

        private async Task GetMappedToolsAndJigsList(CancellationToken token)
        {
            AddIsBusy();
            // ScheduleTaskId goes into the request as is; only JobId and VesselId are checked
            // before the call.
            MappedToolsAndJigsWithScheduleTaskRequest request = new MappedToolsAndJigsWithScheduleTaskRequest()
            {
                JobId = _jobId,
                VesselId = _vesselId,
                ScheduleTaskId = _scheduleTaskId
            };

            List<MappedToolsAndJigsWithScheduleTaskResponse> result = null;
            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(request.JobId) && !string.IsNullOrWhiteSpace(request.VesselId))
                {
                    result = await this.VMService.DataService.SSMarinePMSJobAPI.GetMappedToolsAndJigsWithScheduleTaskList(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // Each response is wrapped with the false constructor flag and the current vessel
                // id, keeping the response order.
                MappedToolsAndJigsList = new SpecialisedObservableCollection<MappedToolsAndJigsWithScheduleTaskResponseViewModel>
                (result.Select(wo => new MappedToolsAndJigsWithScheduleTaskResponseViewModel(wo, this.NavigationContext, false)
                {
                    VesselId = _vesselId,
                })
               );
            }
            else
            {
                // An empty collection rather than null, so the bound list shows no rows instead of
                // losing its source.
                MappedToolsAndJigsList = new SpecialisedObservableCollection<MappedToolsAndJigsWithScheduleTaskResponseViewModel>();
            }
        }
        /// <summary>
        /// Clears unused resources
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned before its property is set to null, because the setter only
            // swaps the reference and raises change notification.
            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if (SystemAreaHierarchyList != null)
            {
                SystemAreaHierarchyList.Clear();
                SystemAreaHierarchyList = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (MappedToolsAndJigsList != null)
            {
                MappedToolsAndJigsList.Cleanup();
                MappedToolsAndJigsList = null;
            }
            // Base cleanup runs last, after all owned objects are released.
            base.Cleanup();
        }
        #endregion BaseViewModel
    }
}
