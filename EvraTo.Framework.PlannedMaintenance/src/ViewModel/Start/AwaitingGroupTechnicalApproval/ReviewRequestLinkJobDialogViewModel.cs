/*
 * A dialog view model for linking a PMS library job to a vessel job or request and saving that
 * link. RefreshAsync first copies ids from a PMSNavigationParameter into fields. It then runs six
 * loaders at once, each filling one bound property, and finally sets the user and starts a paged
 * vessel load. The link collection calls back into RaiseCommandChanges, which refreshes the save
 * command and the active-link count. Save validates, sends the mapping with the first active
 * link's job id, reports the outcome, and then closes through CloseAction, which runs the caller's
 * SaveAction. Every service call is wrapped in AddIsBusy/RemoveIsBusy pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkJobMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Shared;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel.Generated;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval
{
    public class ReviewRequestLinkJobDialogViewModel : BaseNavigationViewModel
    {
        #region Declarations 
        /// <summary>
        /// Ids copied by ExtractParameter; they keep their previous values when RefreshAsync gets
        /// something other than a PMSNavigationParameter.
        /// </summary>
        string _vesselId;
        string _jobId;
        string _selectedSystemAreaId;
        string _componentId;
        string _workOrderId;
        /// <summary>
        /// Chooses the mode: when non-blank, the request id is the source for the checklist load,
        /// the save and the vessel mapping, and the header is shown; when blank, _jobId is used
        /// instead and the header is hidden.
        /// </summary>
        string _requestId;
        string _lvdId;
        string _requestType;
        string _linkJobId;
        RelayCommand _saveCommand;
        Framework.Common.Module.ViewModelBase.Vessel.Generated.PMSJobCheckListResponseViewModel _pmsJobCheckListResonse;
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;
        ComponentSearchResponseViewModel _componentDetails;
        WorkOrderHeaderDetailViewModel _headerDetails;
        MaintenanceJobViewModel _sharedObject;
        string _remark;
        CommonLinkJobMaintainerCollectionViewModel _linkjobs;
        VesselUserMain _currentUser;
        int _linkJobsCount;
        SpecialisedObservableCollection<MarineVesselDetailResponseViewModel> _vesselList;
        bool _hideHeader;
        /// <summary>
        /// Callback from the navigation parameter, invoked by CloseAction after every save attempt,
        /// successful or not; cleared in Cleanup.
        /// </summary>
        public Action SaveAction { get; set; }
        #endregion

        #region Properties

        public Framework.Common.Module.ViewModelBase.Vessel.Generated.PMSJobCheckListResponseViewModel PmsJobCheckListResonse
        {
            get { return _pmsJobCheckListResonse; }
            set { Set(() => PmsJobCheckListResonse, ref _pmsJobCheckListResonse, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
        }

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        public WorkOrderHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        public MaintenanceJobViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        public string Remarks
        {
            get { return _remark; }
            // Set returns true only when the value actually changes, so assigning the same remark
            // again does not mark the dialog dirty.
            set { if (Set(() => Remarks, ref _remark, value)) { this.AddIsDirty(); } }
        }

        public CommonLinkJobMaintainerCollectionViewModel LinkJobs
        {
            get { return _linkjobs; }
            set
            {
                Set(() => LinkJobs, ref _linkjobs, value);
            }
        }

        public VesselUserMain CurrentUser
        {
            get { return _currentUser; }
            set { Set(() => CurrentUser, ref _currentUser, value); }
        }

        public int LinkJobsCount
        {
            get { return _linkJobsCount; }
            set
            {
                Set(() => LinkJobsCount, ref _linkJobsCount, value);
            }
        }

        public SpecialisedObservableCollection<MarineVesselDetailResponseViewModel> VesselList
        {
            get { return _vesselList; }
            set { Set(() => VesselList, ref _vesselList, value); }
        }

        public bool HideHeader
        {
            get { return _hideHeader; }
            set { Set(() => HideHeader, ref _hideHeader, value); }
        }

        /// <summary>
        /// Created lazily on first access; because CanSave always returns true the button is never
        /// disabled, and the real check happens in Validate inside Save.
        /// </summary>
        public RelayCommand SaveCommad
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion
        /// <summary>
        /// Passes the same title for both title arguments and no icon.
        /// </summary>
        public ReviewRequestLinkJobDialogViewModel() : base("Link Job To PMS Library", "Link Job To PMS Library", (BaseIconViewModel)null)
        {
        }
        public override async Task RefreshAsync(object parameter)
        {
            // Must run before the loaders, since each of them reads the id fields set here;
            // InitLinkCollection must also precede GetLinkJobDetails, which adds the preselected
            // job only when LinkJobs is non-null.
            ExtractParameter(parameter);
            InitLinkCollection();
            CancellationToken token = GetCurrentCancellationToken();
            // All six loads start together and share one cancellation token, except the vessel
            // header, which takes none; each raises the busy count independently, so the indicator
            // stays on until the last one finishes.
            await Task.WhenAll(GetVesselHeaderDetail(_vesselId)
                                  , GetComponentDetails(token)
                                  , GetWorkOrderHeaderDetails(token)
                                  , GetCheckListAndVesselMappingAsync(token)
                                  , GetLinkJobDetails(token)
                                  , GetSystemAreaPath(token));
            InitCurrentUser();
            InitVesselList();
            // Runs after the loads so the count and command state include any preselected linked
            // job.
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            // The command is null until the view first reads SaveCommad, so there may be nothing
            // to notify yet.
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();
            // Because LinkJobs.OnRaiseActionChange points here, every add or delete in the link
            // collection also recalculates LinkJobsCount.
            SetCount();
        }

        public override bool Validate()
        {
            bool ret = true;
            // A null collection passes; only an existing collection with no non-deleted entries
            // fails, e.g. two entries both marked IsDeleted give false plus a warning.
            if (_linkjobs != null && !_linkjobs.Any(x => !x.IsDeleted))
            {
                ret = false;
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please link at least one job.");
            }
            return ret;
        }
        private void ExtractParameter(object parameter)
        {
            if (parameter != null && parameter is PMSNavigationParameter param)
            {
                _vesselId = param.VesselId;
                _jobId = param.JobId;
                _componentId = param.ComponentId;
                _workOrderId = param.WorkOrderId;
                _requestId = param.RequestId;
                _lvdId = param.LvdId;
                _linkJobId = param.LinkedJobId;
                SaveAction = param.SaveAction;
                // The header is hidden whenever there is no request id, i.e. the dialog was opened
                // for a job.
                HideHeader = string.IsNullOrWhiteSpace(_requestId);
                _selectedSystemAreaId = param.PgrId;
            }
        }
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // Tests the field rather than the argument; RefreshAsync passes _vesselId, so both are
            // the same. The header view model is created once and reused on later refreshes.
            if (_vesselId != null)
            {
                VesselHeaderDetail = VesselHeaderDetail ?? new VesselHeaderDetailViewModel(NavigationContext, ID);
                VesselHeaderDetail.VesselId = vesselId;
                this.AddIsBusy();
                await VesselHeaderDetail.RefreshDetail();
                this.RemoveIsBusy();
            }
        }
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                this.AddIsBusy();
                ComponentSearchResponse componentDetail = null;
                try
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (componentDetail != null)
                {
                    ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
                }
            }

        }
        private async Task GetWorkOrderHeaderDetails(CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(_workOrderId))
            {
                this.AddIsBusy();
                WorkOrderHeaderDetail data = null;
                try
                {
                    // Same pattern as the component load: the work order header replaces
                    // HeaderDetails only when data comes back.
                    data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_workOrderId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }
                if (data != null)
                {
                    HeaderDetails = new WorkOrderHeaderDetailViewModel(data, NavigationContext, _vesselId);
                }
            }
        }
        private async Task GetCheckListAndVesselMappingAsync(CancellationToken token)
        {
            PMSJobCheckListResponse pmsJobCheckListResponse = null;
            // The busy count is raised even when no vessel id is set, and lowered in the finally
            // block either way.
            this.AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // With a request id the call sends RequestType = the RequestId enum key and
                    // RequestId = _requestId; without one it sends RequestType = null and
                    // RequestId = _jobId.
                    pmsJobCheckListResponse = await VMService.DataService.VesselPMSService.GetCheckListAndVesselMapping(new PMSJobCheckListRequest
                    {
                        VesselId = _vesselId,
                        RequestType = !string.IsNullOrWhiteSpace(_requestId) ? EnumsHelper.GetKeyValue(PMSRequestType.RequestId) : null,
                        RequestId = !string.IsNullOrWhiteSpace(_requestId)? _requestId: _jobId
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (pmsJobCheckListResponse != null)
            {
                // The third argument is false, matching how the vessel rows are built in
                // RefreshVesselList.
                PmsJobCheckListResonse = new Framework.Common.Module.ViewModelBase.Vessel.Generated.PMSJobCheckListResponseViewModel(pmsJobCheckListResponse, NavigationContext, false);
            }
        }

        private async Task GetLinkJobDetails(CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(_linkJobId))
            {
                this.AddIsBusy();
                GenericSearchJobResponse jobDetails = null;
                try
                {
                    if (!string.IsNullOrWhiteSpace(_linkJobId))
                    {
                        jobDetails = await VMService.DataService.PMSLibraryService.GetGenericJobDetail(_linkJobId, cancelToken);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }

                // The fetched job joins the collection as a GenericSearchJobResponseViewModel, so
                // it counts toward LinkJobsCount and Validate like a job the user added.
                if (jobDetails != null && LinkJobs != null)
                {
                    LinkJobs.Add(new GenericSearchJobResponseViewModel(jobDetails, NavigationContext));
                }
            }
            // Runs even when there is no linked job id, so the count is reset from the current
            // collection on every refresh.
            SetCount();
        }

        private void InitLinkCollection()
        {
            if (_linkjobs == null)
            {
                LinkJobs = new CommonLinkJobMaintainerCollectionViewModel(NavigationContext);
                // Wires the collection back to this view model so changes in the link grid update
                // the save command and the count.
                LinkJobs.OnRaiseActionChange = RaiseCommandChanges;
            }
        }

        private void InitCurrentUser()
        {
            CurrentUser = VMService.ModuleService.VesselUserDetail;
        }
        private void SetCount()
        {
            // Counts only entries not marked deleted; e.g. three entries with one deleted give 2,
            // and a null or empty collection gives 0.
            LinkJobsCount = _linkjobs != null && _linkjobs.Any() ? _linkjobs.Count(x => !x.IsDeleted) : 0;
            
        }
        private async Task GetSystemAreaPath(CancellationToken cancelToken)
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
                // Sorted by Index in descending order, e.g. indexes 0, 1, 2 become 2, 1, 0; a null
                // or empty result leaves the previous list untouched.
                SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
            }
        }

        private void InitVesselList()
        {
            if (VesselList == null)
            {
                VesselList = new SpecialisedObservableCollection<MarineVesselDetailResponseViewModel>();
            }
            // Started without being awaited so RefreshAsync returns without waiting for every
            // page; the discarded task means only cancellation is handled inside it.
            var _ = RefreshVesselList();

        }

        /// <summary>
        /// Reads every page of mapped vessels into VesselList. The first non-empty page fixes
        /// totalPages and TotalRecords, and the loop stops once PageNumber passes totalPages; e.g.
        /// TotalPages = 3 fetches pages 1 to 3 and stops at 4. A null or empty page sets totalPages
        /// to 0, which ends the loop because PageNumber is at least 1.
        /// </summary>
        private async Task RefreshVesselList()
        {
            int? totalPages = null;
            PagedRequest pageRequest = new PagedRequest
            {
                PageNumber = 1
            };
            MarineVesselDetailRequest searchRequest = new MarineVesselDetailRequest()
            {
                SourceId = string.IsNullOrWhiteSpace(_requestId) ? _jobId : _requestId,
                SourceTypeId = string.IsNullOrWhiteSpace(_requestId) ? EnumsHelper.GetKeyValue(MarineVesselMapping.PMSHold) : EnumsHelper.GetKeyValue(MarineVesselMapping.PMSLVD),
                FetchOnlySelected = true,
                PagedRequest = pageRequest
            };
            CancellationToken token = GetCurrentCancellationToken();
            this.AddIsBusy();

            try
            {
                // Also checked between pages, so a cancellation stops fetching even when the
                // service call itself completes.
                while ((!totalPages.HasValue || pageRequest.PageNumber <= totalPages.GetValueOrDefault()) && !token.IsCancellationRequested)
                {
                    var result = await VMService.DataService.SSMarineAPI.GetMappedVesselListPaged(searchRequest, token);
                    if (result != null && result.Result != null && result.Result.Any())
                    {
                        result.Result.ForEach(x =>
                        {
                            VesselList.Add(new MarineVesselDetailResponseViewModel(x, NavigationContext, false));
                        });
                        if (!totalPages.HasValue)
                        {
                            totalPages = result.TotalPages;
                            pageRequest.TotalRecords = result.TotalRecords;
                        }
                    }
                    else
                    {
                        totalPages = 0;
                    }
                    pageRequest.PageNumber++;
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

        }
        private bool CanSave()
        {
            return true;
        }
        private void Save()
        {
            // A failed validation has already shown its warning, so nothing else happens and the
            // dialog stays open.
            if (Validate())
            {
                // Not awaited; SaveAsync reports its own outcome and closes the dialog.
                var _ = SaveAsync(GetCurrentCancellationToken());
            }
        }
        private async Task SaveAsync(CancellationToken token)
        {
            // Request type and id follow the same request-or-job rule as the checklist load, so
            // the save targets the record that was loaded.
            PMSJobCheckListResponse response = new PMSJobCheckListResponse
            {
                RequestType = !string.IsNullOrWhiteSpace(_requestId) ? EnumsHelper.GetKeyValue(PMSRequestType.RequestId) : null,
                RequestId = !string.IsNullOrWhiteSpace(_requestId)?_requestId:_jobId,
                VesId = _vesselId
            };
            response.PmslibraryRemarks = Remarks;
            // Only one job id is sent: the first non-deleted entry in collection order; e.g.
            // entries [A deleted, B, C] send B. It is null only when no active entry exists.
            response.LinkedJobId = LinkJobs != null && LinkJobs.Any(x => !x.IsDeleted) ? LinkJobs.FirstOrDefault(x => !x.IsDeleted).JobId : null;
            // Every save from this dialog records the PMSBased status.
            response.StatusId = EnumsHelper.GetKeyValue(PPMLibraryUpdateStatus.PMSBased);
            response.Lvd_Id = _lvdId;
            UpdateResponse<bool> saveResponse = null;
            try
            {
                this.AddIsBusy();
                if (response != null)
                {
                    saveResponse = await VMService.DataService.VesselPMSService.SaveCheckListAndVesselMapping(response, token);
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // A cancelled save leaves saveResponse null and is reported as a failure, like an
            // unsuccessful OperationSuccess.
            if (saveResponse != null && saveResponse.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "PMS Library job linked successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "PMS Library job linked failed.");
            }
            // Closes on both success and failure, so the user is not left in the dialog after a
            // failed save.
            CloseAction();
        }
        private void CloseAction()
        {
            // Clears the dirty flag set by Remarks edits before SaveAction and CloseAfterSave run.
            ClearIsDirty();

            if (SaveAction != null)
                SaveAction();
            CloseAfterSave();
        }

        /// <summary>
        /// Child view models that own their own Cleanup (vessel header, work order header,
        /// component) are cleaned and dropped; the remaining references are only set to null before
        /// the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            if (_systemAreaHierarchyList != null)
            {
                _systemAreaHierarchyList = null;
            }
            if (SaveAction != null)
            {
                SaveAction = null;
            }

            if (PmsJobCheckListResonse != null)
            {
                PmsJobCheckListResonse = null;
            }
            base.Cleanup();
        }
    }
}
