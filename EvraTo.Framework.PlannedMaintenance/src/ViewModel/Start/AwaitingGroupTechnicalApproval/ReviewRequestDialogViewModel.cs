/*
 * Drives the review-request dialog for a planned-maintenance job. RefreshAsync first copies ids
 * and flags from a PMSNavigationParameter and sets the title and button text. It then loads the
 * vessel header, component, work order, job detail and checklist/vessel-mapping data in parallel,
 * resolves the system-area path, and builds the tab collection. The checklist tab reports its
 * changes back through OnRaiseActionChange, which re-evaluates whether the send command is
 * enabled. Sending validates, builds a PMSJobCheckListResponse from the tab state and saves it; on
 * success it shows an alert, runs the caller's SaveAction and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.AlertMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Shared;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval
{
    public class ReviewRequestDialogViewModel : BaseNavigationViewModel
    {
        #region Members

        /// <summary>
        /// Kept after extraction so InitialiseTabs can pass the same navigation parameter on to
        /// TabItems.Refresh.
        /// </summary>
        private PMSNavigationParameter _navigationParam;
        private string _vesselId;
        private string _jobId;
        /// <summary>
        /// Stays unset until GetJobDetails finds a non-blank PgrId on the loaded job.
        /// GetSystemAreaPath skips its lookup while this is null or whitespace.
        /// </summary>
        private string _selectedSystemAreaId;
        private string _componentId;
        private string _workOrderId;
        /// <summary>
        /// When null or whitespace, the dialog keys everything by the job id: RequestType stays
        /// null, the job id is sent as RequestId and the header is hidden. When set, the request id
        /// is used with the AdditionalRequest type.
        /// </summary>
        private string _requestId;

        private ReviewRequestCheckListTabViewModel _checkListTab;
        private ReviewRequestJobDetailTabModel _jobDetailTab;
        private ReviewRequestLinkJobTabViewModel _linkJobTab;

        /// <summary>
        /// Copied to Lvd_Id only on the link-job branch of the save.
        /// </summary>
        private string _lvdId;
        /// <summary>
        /// Filled by GetCheckListAndVesselMappingAsync and handed to the checklist tab when the
        /// tabs are built. It is reset to null before each load, so a cancelled or skipped fetch
        /// does not reuse an earlier result.
        /// </summary>
        private PMSJobCheckListResponse _pmsJobCheckListResponse;
        private string _requestType;

        #endregion Members

        #region Action

        /// <summary>
        /// Comes from the navigation parameter. CloseAction invokes it after a successful save,
        /// just before the dialog closes.
        /// </summary>
        public Action SaveAction { get; set; }

        #endregion Action

        #region Properties

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private List<SystemAreaHierarchyResponse> _systemAreaHierarchyList;

        public List<SystemAreaHierarchyResponse> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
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

        /// <summary>
        /// Rebuilt on every refresh by InitialiseTabs. The setter is private, so only this class
        /// replaces the collection.
        /// </summary>
        private Common.Module.Patterns.Tabs.TabCollectionViewModel _tabItems;

        public Common.Module.Patterns.Tabs.TabCollectionViewModel TabItems
        {
            get { return _tabItems; }
            private set { Set(() => TabItems, ref _tabItems, value); }
        }

        /// <summary>
        /// After GetJobDetails finishes normally, this holds either the loaded job or a blank
        /// MaintenanceJobViewModel, so the job-detail tab always receives an instance.
        /// </summary>
        private MaintenanceJobViewModel _sharedObject;

        public MaintenanceJobViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        /// <summary>
        /// ExtractParameter writes the backing field directly and then raises the change
        /// notification by hand, because that assignment bypasses Set.
        /// </summary>
        private bool _isInViewMode;

        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }

        private bool _isLinkJobRequest;

        public bool IsLinkJobRequest
        {
            get { return _isLinkJobRequest; }
            set { Set(() => IsLinkJobRequest, ref _isLinkJobRequest, value); }
        }

        /// <summary>
        /// Assigned only in SetTitle for the link-job and send cases. In view mode it keeps
        /// whatever value it already had.
        /// </summary>
        private string _saveButtonContent;

        public string SaveButtonContent
        {
            get { return _saveButtonContent; }
            set { Set(() => SaveButtonContent, ref _saveButtonContent, value); }
        }

        private bool _hideHeader;

        public bool HideHeader
        {
            get { return _hideHeader; }
            set { Set(() => HideHeader, ref _hideHeader, value); }
        }

        #endregion Properties

        #region Commands

        private RelayCommand _sendToPmsTeamCommand;

        /// <summary>
        /// Created lazily on first access. Cleanup drops the instance, so the next access builds a
        /// new command.
        /// </summary>
        public RelayCommand SendToPmsTeamCommad
        {
            get
            {
                return _sendToPmsTeamCommand 
                    ?? ( _sendToPmsTeamCommand = new RelayCommand(SendToPmsTeam, CanSendToPmsTeam));
            }
        }

        #endregion Commands

        /// <summary>
        /// SetTitle later overwrites Title for link-job and view modes.
        /// </summary>
        public ReviewRequestDialogViewModel() : base("Review Request", "Review Request", null)
        {
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Must run first, because every loader below reads the ids this copies into fields.
            ExtractParameter(parameter);

            SetTitle();

            // One token is shared by the four loaders that accept it. Each of them swallows
            // OperationCanceledException, so a cancelled refresh leaves that data unset instead of
            // throwing.
            var token = base.GetCurrentCancellationToken();
            await Task.WhenAll(
                GetVesselHeaderDetail(_vesselId),
                GetComponentDetails(token),
                GetWorkOrderHeaderDetails(token),
                GetJobDetails(token),
                GetCheckListAndVesselMappingAsync(token));

            // Awaited only after the parallel batch, because it depends on _selectedSystemAreaId,
            // which GetJobDetails sets.
            await GetSystemAreaPath(token);
            // Runs last so the tabs are constructed with the job view model and the checklist
            // response already loaded.
            InitialiseTabs();
        }

        /// <summary>
        /// The checklist tab calls this through OnRaiseActionChange, so the send button re-checks
        /// CanSendToPmsTeam whenever the tab's data changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _sendToPmsTeamCommand?.RaiseCanExecuteChanged();
        }

        #region Helpers

        /// <summary>
        /// Link-job mode takes precedence over view mode. For example, if both flags are true, the
        /// title becomes "Link Job To PMS Library" and the button reads "Save".
        /// </summary>
        private void SetTitle()
        {
            if (_isLinkJobRequest)
            {
                Title = "Link Job To PMS Library";
                SaveButtonContent = "Save";
            }
            else if (_isInViewMode)
            {
                Title = "View";
            }
            else
            {
                SaveButtonContent = "Send To PMS Team";
            }
        }

        /// <summary>
        /// A null parameter, or one of another type, leaves every field from the previous refresh
        /// untouched.
        /// </summary>
        private void ExtractParameter(object parameter)
        {
            if (parameter != null && parameter is PMSNavigationParameter)
            {
                _navigationParam = (PMSNavigationParameter)parameter;
                _vesselId = _navigationParam.VesselId;
                _jobId = _navigationParam.JobId;
                _componentId = _navigationParam.ComponentId;
                _workOrderId = _navigationParam.WorkOrderId;
                _requestId = _navigationParam.RequestId;
                SaveAction = _navigationParam.SaveAction;
                _isInViewMode = _navigationParam.IsInViewMode;
                _isLinkJobRequest = _navigationParam.IsLinkJobRequest;
                _lvdId = _navigationParam.LvdId;

                RaisePropertyChanged(() => IsInViewMode);

                // The header is hidden when there is no request id, that is, when the dialog works
                // from the job id alone.
                HideHeader = string.IsNullOrWhiteSpace(_requestId);
            }
        }

        /// <summary>
        /// An existing, non-empty collection is cleaned up, its dirty flags cleared, emptied and
        /// released before the new tabs replace it. This stops tabs from an earlier refresh from
        /// lingering.
        /// </summary>
        private void InitialiseTabs()
        {
            if (TabItems != null && TabItems.Any())
            {
                TabItems.Cleanup();
                TabItems.ClearIsDirty();
                TabItems.Clear();
                TabItems = null;
            }

            // The final argument is true in link-job or view mode. The callback wiring on the next
            // line lets this tab trigger RaiseCommandChanges.
            _checkListTab = new ReviewRequestCheckListTabViewModel(NavigationContext, _pmsJobCheckListResponse, true, _requestId, _vesselId, _jobId, _isLinkJobRequest || _isInViewMode);
            _checkListTab.OnRaiseActionChange = RaiseCommandChanges;
            _jobDetailTab = new ReviewRequestJobDetailTabModel(NavigationContext, _sharedObject, _componentId, _workOrderId, _requestId);

            TabItems = new Common.Module.Patterns.Tabs.TabCollectionViewModel(NavigationContext, true,
                    _checkListTab,
                    _jobDetailTab
                    );
            // Selects the first item so that a tab is showing when the dialog opens.
            TabItems.FirstOrDefault().IsSelected = true;

            TabItems.Refresh(_navigationParam);
        }

        /// <summary>
        /// Outside link-job mode, the command is enabled when the checklist tab exists and at least
        /// one of these holds: the tab is dirty, its checklist response is dirty, its vessel list
        /// has entries, or any question is dirty. For example, a fresh tab with no edits but one
        /// mapped vessel still enables sending.
        /// </summary>
        private bool CanSendToPmsTeam()
        {
            bool isDirty = true;
            if (_isLinkJobRequest)
            {
                isDirty = _linkJobTab != null;
            }
            else
            {
                isDirty = _checkListTab != null && (_checkListTab.IsDirty ||
               (_checkListTab.PmsJobCheckListResonse != null && _checkListTab.PmsJobCheckListResonse.IsDirty) ||
               (_checkListTab.VesselList != null && _checkListTab.VesselList.Any()) ||
               (_checkListTab.PmsJobCheckListResonse?.QuestionList != null && _checkListTab.PmsJobCheckListResonse.QuestionList.Any(x => x.IsDirty)));
            }

            return isDirty;
        }

        /// <summary>
        /// The save is started without being awaited, so the command returns at once. Busy state
        /// and the result are handled inside the save method.
        /// </summary>
        private void SendToPmsTeam()
        {
            bool isValid = Validate();
            if (isValid)
            {
                _ = SaveCheckListAndVesselMappingAsync(base.GetCurrentCancellationToken());
            }
        }

        /// <summary>
        /// Outside link-job mode, validation fails when the checklist tab does not exist; otherwise
        /// it defers to the tab's PmsValidate.
        /// </summary>
        private bool Validate()
        {
            var isValid = true;
            if (_isLinkJobRequest)
            {
                isValid = _linkJobTab.Validate();
            }
            else
            {
                isValid = _checkListTab != null && _checkListTab.PmsValidate();
            }

            return isValid;
        }

        private async Task SaveCheckListAndVesselMappingAsync(CancellationToken token)
        {
            PMSJobCheckListResponse response = null;

            // Without a request id, the job id becomes RequestId and RequestType stays null; with
            // one, the request id and AdditionalRequest type are used, matching how the checklist
            // was loaded. The status is always SendForGroupTechnicalReview.
            response = new PMSJobCheckListResponse
            {
                RequestType = !string.IsNullOrWhiteSpace(_requestId) ? EnumsHelper.GetKeyValue(PMSRequestType.AdditionalRequest) : null,
                RequestId = string.IsNullOrWhiteSpace(_requestId) ? _jobId : _requestId,
                StatusId = EnumsHelper.GetKeyValue(PPMLibraryUpdateStatus.SendForGroupTechnicalReview),
                VesId = _vesselId
            };

            if (_isLinkJobRequest && _linkJobTab != null)
            {
                response.Remarks = _linkJobTab.Remarks;
                // Takes the job id of the first link entry not marked deleted. It is null when the
                // list is null or every entry is deleted.
                response.LinkedJobId = _linkJobTab.LinkJobs?.Any(x => !x.IsDeleted) == true ? _linkJobTab.LinkJobs.FirstOrDefault(x => !x.IsDeleted).JobId : null;
                response.Lvd_Id = _lvdId;
            }
            else if (_checkListTab != null && _checkListTab.PmsJobCheckListResonse != null)
            {
                response.Remarks = _checkListTab.PmsJobCheckListResonse.Remarks;

                // Only dirty questions are sent, as their entities. QuestionList stays unset when
                // no question changed.
                if (_checkListTab.PmsJobCheckListResonse.QuestionList != null && _checkListTab.PmsJobCheckListResonse.QuestionList.Any(x => x.IsDirty))
                {
                    response.QuestionList = _checkListTab.PmsJobCheckListResonse.QuestionList.Where(x => x.IsDirty).Select(x => x.Entity).ToList();
                }

                // Every vessel entry is sent, including ones flagged deleted, with IsDeleted
                // copied across. VlkId follows the request-id rule: PmsRequestToVessel without a
                // request id, AdditionalJobRequest with one.
                if (_checkListTab.VesselList != null && _checkListTab.VesselList.Any())
                {
                    response.VesselMappingList = new List<PMSJobVesselMappingResponse>();
                    _checkListTab.VesselList.ForEach(x =>
                    {
                        response.VesselMappingList.Add(new PMSJobVesselMappingResponse
                        {
                            VlkId = string.IsNullOrWhiteSpace(_requestId) ? EnumsHelper.GetKeyValue(MarineVesselMapping.PmsRequestToVessel) : EnumsHelper.GetKeyValue(MarineVesselMapping.AdditionalJobRequest),
                            SourceId = x.SourceId,
                            VesselId = x.VesselId,
                            IsDeleted = x.IsDeleted

                        });
                    });

                }
            }

            // Stays null if the call is cancelled. The success check below treats that the same as
            // a failure.
            UpdateResponse<bool> saveResponse = null;

            try
            {
                base.AddIsBusy();
                if (response != null)
                {
                    saveResponse = await VMService.DataService.VesselPMSService.SaveCheckListAndVesselMapping(response, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                base.RemoveIsBusy();
            }

            // The success alert and the close run only when the service reports success. On
            // failure or cancellation the dialog stays open with the entered details kept.
            if (saveResponse != null && saveResponse.OperationSuccess)
            {
                if (_isLinkJobRequest)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "PMS Library job linked successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Request has been successfully sent to the PMS team.");
                }

                CloseAction();
            }
        }

        /// <summary>
        /// Dirty flags are cleared before the caller's SaveAction runs and the dialog closes.
        /// </summary>
        private void CloseAction()
        {
            ClearIsDirty();

            if (SaveAction != null)
            {
                SaveAction();
            }

            CloseAfterSave();
        }

        /// <summary>
        /// Does nothing without a vessel id. The header view model is created once and reused
        /// across refreshes; only its VesselId changes.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (_vesselId != null)
            {
                if (VesselHeaderDetail == null)
                {
                    VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
                }

                VesselHeaderDetail.VesselId = vesselId;

                base.AddIsBusy();

                await VesselHeaderDetail.RefreshDetail();

                base.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Results are shown in descending Index order, so indices 0, 1, 2 display as 2, 1, 0. An
        /// empty, missing or cancelled result leaves the previous list in place.
        /// </summary>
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
                SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
            }
        }

        /// <summary>
        /// The busy indicator is shown only when a component id exists. A cancelled or null fetch
        /// leaves ComponentDetails unchanged.
        /// </summary>
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            if (!String.IsNullOrWhiteSpace(_componentId))
            {
                this.AddIsBusy();

                ComponentSearchResponse _componentDetail = null;
                try
                {
                    _componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (_componentDetail != null)
                {
                    ComponentDetails = new ComponentSearchResponseViewModel(_componentDetail, NavigationContext);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the component lookup, and also passes the vessel id to the
        /// header view model.
        /// </summary>
        private async Task GetWorkOrderHeaderDetails(CancellationToken cancelToken)
        {
            if (!String.IsNullOrWhiteSpace(_workOrderId))
            {
                this.AddIsBusy();

                WorkOrderHeaderDetail data = null;
                try
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_workOrderId, cancelToken);
                }
                catch (OperationCanceledException)
                { }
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

        /// <summary>
        /// The busy indicator wraps this method even when ids are missing. The service is called
        /// only when both the job id and the vessel id are present.
        /// </summary>
        private async Task GetJobDetails(CancellationToken token)
        {
            this.AddIsBusy();

            MaintenanceJob jobDetails = null;
            try
            {

                if (!string.IsNullOrWhiteSpace(_jobId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    jobDetails = await VMService.DataService.VesselPMSService.GetJobDetailForEdit(_vesselId, _jobId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }

            if (jobDetails != null)
            {
                SharedObject = new MaintenanceJobViewModel(jobDetails, NavigationContext);
                // The job's PgrId becomes the system-area id for GetSystemAreaPath. A blank PgrId
                // leaves any earlier value in place.
                if (!string.IsNullOrWhiteSpace(SharedObject.PgrId))
                {
                    _selectedSystemAreaId = SharedObject.PgrId;
                }
            }
            else
            {
                // When no job loaded, a blank view model is created instead, so the job-detail tab
                // never receives null.
                SharedObject = new MaintenanceJobViewModel(NavigationContext);
            }

        }

        private async Task GetCheckListAndVesselMappingAsync(CancellationToken token)
        {
            _pmsJobCheckListResponse = null;

            this.AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // The request is keyed the same way as the save: the request id with
                    // AdditionalRequest when one is present, otherwise the job id with no type. No
                    // call is made without a vessel id.
                    _pmsJobCheckListResponse = await VMService.DataService.VesselPMSService.GetCheckListAndVesselMapping(new Common.DataServiceContracts.Custom.PlannedMaintenance.PMSJobCheckListRequest
                    {
                        RequestType = !string.IsNullOrWhiteSpace(_requestId) ? EnumsHelper.GetKeyValue(PMSRequestType.AdditionalRequest) : null,
                        RequestId =!string.IsNullOrWhiteSpace(_requestId) ? _requestId : _jobId,
                        VesselId = _vesselId
                    }, token);
                }

            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }
        }
        #endregion Helpers

        #region Cleanup

        /// <summary>
        /// Releases the command, the child view models, the tab collection, the caller's SaveAction
        /// and the cached checklist data before the base cleanup. Children that have their own
        /// Cleanup are cleaned before being dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (_sendToPmsTeamCommand != null)
            {
                _sendToPmsTeamCommand = null;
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

            if (_tabItems != null)
            {
                _tabItems.Cleanup();
                _tabItems = null;
            }

            if (SaveAction != null)
            {
                SaveAction = null;
            }

            if (_pmsJobCheckListResponse != null)
            {
                _pmsJobCheckListResponse = null;
            }
            base.Cleanup();
        }

        #endregion Cleanup
    }
}
