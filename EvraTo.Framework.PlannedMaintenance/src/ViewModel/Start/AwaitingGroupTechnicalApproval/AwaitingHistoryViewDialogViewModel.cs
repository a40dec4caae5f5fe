/*
 * Loads a read-only history view for one pending or planned maintenance job that arrives through
 * navigation. RefreshAsync first copies identifiers from the shared job into private fields. It
 * then runs four loaders at once: vessel header, component header, work order header and system
 * area path. Each loader skips when its identifier is missing, and three of them wrap their call
 * in AddIsBusy/RemoveIsBusy. Once all four finish, paging of the mapped vessel list starts without
 * being awaited, and SelectedJob is built from the shared job's entity. Cleanup later cleans up
 * and drops these loaded children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Model.Shared;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Shared;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval
{
    public class AwaitingHistoryViewDialogViewModel : BaseNavigationViewModel
    {

        /// <summary>
        /// Identifiers set only by ExtractParameter. They stay null unless the parameter is a
        /// PMSNavigationParameter carrying a PendingJobResponseViewModel, and then every loader
        /// skips its call.
        /// </summary>
        private string _requestId;
        private string _vesselId;
        private string _componentId;
        private string _workOrderId;
        private string _jobId;
        private string _selectedSystemAreaId;
        private string _linkJobId;

        /// <summary>
        /// The navigation's shared job, kept so InitSelectedJob can wrap its Entity.
        /// </summary>
        private PendingJobResponseViewModel _shareObject;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private ComponentSearchResponseViewModel _componentDetails;
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        private WorkOrderHeaderDetailViewModel _headerDetails;
        public WorkOrderHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
        }

        private MaintenanceJobViewModel _jobDetail;
        public MaintenanceJobViewModel JobDetail
        {
            get { return _jobDetail; }
            set { Set(() => JobDetail, ref _jobDetail, value); }
        }

        /// <summary>
        /// True when the shared job has no request id. The same test picks the vessel list source
        /// in RefreshVesselList.
        /// </summary>
        private bool _hideHeader;
        public bool HideHeader
        {
            get { return _hideHeader; }
            set { Set(() => HideHeader, ref _hideHeader, value); }
        }

        private SpecialisedObservableCollection<MarineVesselDetailResponseViewModel> _vesselList;
        public SpecialisedObservableCollection<MarineVesselDetailResponseViewModel> VesselList
        {
            get { return _vesselList; }
            set { Set(() => VesselList, ref _vesselList, value); }
        }

        private PendingJobResponseViewModel _selectedJob;
        public PendingJobResponseViewModel SelectedJob
        {
            get { return _selectedJob; }
            set { Set(() => SelectedJob, ref _selectedJob, value); }
        }

        public AwaitingHistoryViewDialogViewModel()
            : base("View", "View", null)
        { }

        public override async Task RefreshAsync(object parameter)
        {
            // Must run before the loaders, which read only the fields it sets.
            ExtractParameter(parameter);

            // One token is shared by the three service calls that accept it. When one of those
            // calls is cancelled, it ends quietly and its property keeps its previous value.
            var token = GetCurrentCancellationToken();
            // The loaders write different properties, so they run concurrently. A failure other
            // than cancellation is rethrown here, and the vessel list and selected job are then
            // not initialised.
            await Task.WhenAll(GetVesselHeaderDetail(_vesselId),
                              GetComponentDetails(token),
                              GetWorkOrderHeaderDetails(token),
                              GetSystemAreaPath(token));

            // Runs after the loads and is not awaited, so RefreshAsync can complete while vessel
            // pages are still arriving.
            InitVesselList();
            InitSelectedJob();
        }

        #region --Get Method--

        void ExtractParameter(object parameter)
        {
            if (parameter != null)
            {
                if (parameter is Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter)
                {
                    var data = (Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter)parameter;
                    if (data != null && data.SharedObject != null && data.SharedObject is PendingJobResponseViewModel)
                    {
                        _shareObject = data.SharedObject as PendingJobResponseViewModel;

                        if (_shareObject != null)
                        {
                            _vesselId = _shareObject.VesselId;
                            _requestId = _shareObject.RequestId;
                            _componentId = _shareObject.ComponentId;
                            _workOrderId = _shareObject.SourceId;
                            _jobId = _shareObject.JobId;
                            _linkJobId = _shareObject.LinkedJobId;
                            _selectedSystemAreaId = _shareObject.PgrId;

                            // For example, a request id of "" or "  " hides the header.
                            HideHeader = string.IsNullOrWhiteSpace(_requestId);
                        }
                    }
                }
            }
        }

        async Task GetVesselHeaderDetail(string vesselId)
        {
            // An empty string still passes this null check, unlike the blank checks in the other
            // loaders.
            if (_vesselId != null)
            {
                // Created on the first refresh and reused on later ones; only VesselId changes.
                if (VesselHeaderDetail == null)
                {
                    VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
                }

                VesselHeaderDetail.VesselId = vesselId;
                AddIsBusy();
                await VesselHeaderDetail.RefreshDetail();
                RemoveIsBusy();
            }
        }

        async Task GetComponentDetails(System.Threading.CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                AddIsBusy();
                ComponentSearchResponse componentDetail = null;
                try
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                // Stays null after a cancelled call, so ComponentDetails then keeps whatever it
                // held before.
                if (componentDetail != null)
                {
                    ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
                }
            }
        }

        async Task GetWorkOrderHeaderDetails(System.Threading.CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(_workOrderId))
            {
                AddIsBusy();
                WorkOrderHeaderDetail data = null;
                try
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_workOrderId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (data != null)
                {
                    // The vessel id from the shared job is passed along with the fetched header.
                    HeaderDetails = new WorkOrderHeaderDetailViewModel(data, NavigationContext, _vesselId);
                }
            }
        }

        async Task GetSystemAreaPath(System.Threading.CancellationToken cancelToken)
        {
            List<SystemAreaHierarchyResponse> areaPathList = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_selectedSystemAreaId))
                {
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_selectedSystemAreaId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (areaPathList != null && areaPathList.Any())
            {
                // Reversed by Index, e.g. entries with Index 0, 1, 2 become 2, 1, 0. A null or
                // empty result leaves the previous list in place.
                SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
            }
        }

        /// <summary>
        /// The collection is created only once, and RefreshVesselList appends to it.
        /// </summary>
        void InitVesselList()
        {
            if (VesselList == null)
            {
                VesselList = new SpecialisedObservableCollection<MarineVesselDetailResponseViewModel>();
            }

            // The task is discarded, so RefreshAsync does not observe its outcome; cancellation is
            // handled inside.
            _ = RefreshVesselList();
        }

        async Task RefreshVesselList()
        {
            // Null means no page with results has been read yet, which forces the first loop pass.
            int? totalPages = null;
            var pageRequest = new DataServices.Shared.Contracts.PagedRequest{
                PageNumber = 1
            };
            // With no request id, vessels are looked up by job id under the PlannedMaintenanceJob
            // mapping. Otherwise they are looked up by request id under the PendingJob mapping.
            // FetchOnlySelected is always set.
            var searchRequest = new Common.Model.Marine.Shared.MarineVesselDetailRequest
            {
                SourceId = string.IsNullOrWhiteSpace(_requestId) ? _jobId : _requestId,
                SourceTypeId = string.IsNullOrWhiteSpace(_requestId) ? DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(Common.Model.MarineVesselMapping.PlannedMaintenanceJob) : DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(Common.Model.MarineVesselMapping.PendingJob),
                FetchOnlySelected = true,
                PagedRequest = pageRequest
            };

            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // The first pass always runs. After that, the loop continues while PageNumber <=
                // totalPages and no cancellation is requested. Example: if page 1 reports
                // TotalPages 3, pages 1, 2 and 3 are fetched, and the loop stops when PageNumber
                // reaches 4.
                while (!totalPages.HasValue || (pageRequest.PageNumber <= totalPages.GetValueOrDefault() && !token.IsCancellationRequested))
                {
                    var result = await VMService.DataService.SSMarineAPI.GetMappedVesselListPaged(searchRequest, token);
                    if (result != null && result.Result != null && result.Result.Any())
                    {
                        result.Result.ForEach(x =>
                        {
                            VesselList.Add(new MarineVesselDetailResponseViewModel(x, NavigationContext, false));
                        });

                        // Paging totals come from the first page that has results and are not
                        // updated by later pages.
                        if (!totalPages.HasValue)
                        {
                            totalPages = result.TotalPages;
                            pageRequest.TotalRecords = result.TotalRecords;
                        }
                    }
                    else
                    {
                        // A null or empty page ends the loop, because PageNumber is at least 2
                        // after the increment and so exceeds 0.
                        totalPages = 0;
                    }

                    // searchRequest holds this same pageRequest object, so incrementing it moves
                    // the next call to the following page.
                    pageRequest.PageNumber += 1;
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        void InitSelectedJob()
        {
            // Built only once per instance, as a new view model around the shared job's Entity
            // rather than the shared object itself.
            if (_selectedJob == null && _shareObject != null)
            {
                SelectedJob = new PendingJobResponseViewModel(_shareObject.Entity, NavigationContext);
            }
        }

        /// <summary>
        /// Works on the backing fields directly rather than through the property setters. The two
        /// header view models are only dereferenced, while the component, job, selected job and
        /// vessel list are cleaned up before being dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (_systemAreaHierarchyList != null)
            {
                _systemAreaHierarchyList.Clear();
                _systemAreaHierarchyList = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail = null;
            }

            if (_headerDetails != null)
            {
                _headerDetails = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            if (_jobDetail != null)
            {
                _jobDetail.Cleanup();
                _jobDetail = null;
            }

            if (_vesselList != null)
            {
                // The collection is cleaned first, then each vessel item in it.
                _vesselList.Cleanup();
                if (_vesselList.Any())
                {
                    _vesselList.ForEach(x => x.Cleanup());
                }
                _vesselList = null;
            }

            if (_selectedJob != null)
            {
                _selectedJob.Cleanup();
                _selectedJob = null;
            }

            // Runs last, after this view model has released its own children.
            base.Cleanup();
        }
        #endregion
    }
}
