/*
 * Backs the dialog in which an edit request for a job awaiting group technical approval is
 * reviewed, then approved, approved and shortlisted, or rejected. RefreshAsync reads ids from a
 * PMSNavigationParameter and runs five loads in parallel: component, hierarchy, vessel header,
 * work order header and the edit request itself. Only after those loads does it build the tabs,
 * because the job detail and description tabs share the PMSRequestViewModel that the edit-request
 * load produces. Save validates every tab, copies the chosen review action and comments into the
 * request entity, sends it to the vessel service and reports the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PendingRequests.JobRequests.ProcessJobRequest;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval
{
    public class AwaitingApprovalEditProccessRequestDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback taken from the navigation parameter; after a save it is run and the dialog is
        /// then closed, and while it is null the dialog stays open after saving.
        /// </summary>
        private Action _refreshAfterSave;
        /// <summary>
        /// Ids copied from the navigation parameter on each refresh; if the parameter is not a
        /// PMSNavigationParameter they keep their earlier values, and each load skips its service
        /// call when an id it needs is blank.
        /// </summary>
        private string _componentId, _vesselId,_workOrderId,_jobId,_requestId;

        /// <summary>
        /// Kept apart from Tabs because saving reads the selected review action and the comments
        /// from the job detail tab and calls SetSave on both tabs directly.
        /// </summary>
        private EPRJobDeailsTabViewModel _jobDetailTab;
        private EPRJobDescriptionTabViewModel _descriptionTab;
        private TabCollectionViewModel _tabs;
        public TabCollectionViewModel Tabs
        {
            get { return _tabs; }
            set
            {
                Set(() => Tabs, ref _tabs, value);
            }
        }
        /// <summary>
        /// Wraps the PMSRequest loaded by GetEditRequest, which sets an empty view model when no
        /// request comes back, so the tabs built afterwards receive a non-null object.
        /// </summary>
        private PMSRequestViewModel _sharedObject;
        public PMSRequestViewModel SharedObject 
        {
            get { return _sharedObject; }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }
        private ComponentSearchResponseViewModel _componentDetails;
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private WorkOrderHeaderDetailViewModel _headerDetails;
        public WorkOrderHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        /// <summary>
        /// Created lazily with CanSave as its guard; RaiseCommandChanges re-queries that guard, and
        /// both editable tabs are handed RaiseCommandChanges as their ExternalChanges action.
        /// </summary>
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public AwaitingApprovalEditProccessRequestDialogViewModel() : base("Edit Process Request", "Edit Process Request", null)
        {
        }

        /// <summary>
        /// Order matters: the ids must be set before the loads read them, and the tabs are built
        /// only after every load has finished so that they receive the SharedObject set by
        /// GetEditRequest rather than null.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameter(parameter);
            await GetDetailsAsync();
            InitialiseTabs();
        }

        /// <summary>
        /// Writing tab.Validate() before &amp;&amp; isValid makes each tab's Validate run even
        /// after an earlier tab has failed; the result is true only when every tab and the base
        /// validation pass.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            if (_tabs != null && _tabs.Any())
            {
                _tabs.ToList().ForEach(tab => isValid = tab.Validate() && isValid);
            }
            return isValid && base.Validate();
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null) _saveCommand.RaiseCanExecuteChanged();
        }

        private void ExtractParameter(object parameter)
        {
            if (parameter != null && parameter is PMSNavigationParameter)
            {
                PMSNavigationParameter navigationParameter = parameter as PMSNavigationParameter;
                _vesselId = navigationParameter.VesselId;
                _componentId = navigationParameter.ComponentId;
                _jobId = navigationParameter.JobId;
                _workOrderId = navigationParameter.WorkOrderId;
                _requestId = navigationParameter.RequestId;
                _refreshAfterSave = navigationParameter.SaveAction;
            }
        }

        /// <summary>
        /// Runs only while no tab collection exists, so a later refresh keeps the first set of
        /// tabs, still bound to the SharedObject instance they were given, even though the
        /// SharedObject property itself is replaced. The audit log tab receives only the job id.
        /// </summary>
        private void InitialiseTabs()
        {
            if (_tabs == null)
            {
                _jobDetailTab = new EPRJobDeailsTabViewModel(NavigationContext, _sharedObject) { ExternalChanges = RaiseCommandChanges };
                _descriptionTab = new EPRJobDescriptionTabViewModel(NavigationContext, _sharedObject) { ExternalChanges = RaiseCommandChanges };
                
                Tabs = new TabCollectionViewModel(NavigationContext,true,_jobDetailTab, _descriptionTab, new PRAuditLogsViewModel(NavigationContext,_jobId));
            }
        }

        /// <summary>
        /// One cancellation token is shared by four of the loads; the vessel header load runs
        /// without it. Task.WhenAll waits for all five, and each load assigns only its own
        /// property, so none depends on another's result.
        /// </summary>
        private async Task GetDetailsAsync()
        {
            CancellationToken token = GetCurrentCancellationToken();
            await Task.WhenAll(GetComponentDetails(token), GetComponentHierarchy(token),GetVesselHeaderDetail(), GetWorkOrderHeaderDetails(token), GetEditRequest(token));
        }

        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            AddIsBusy();
            ComponentSearchResponse componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // On a blank component id or a cancelled call componentDetail stays null, and
            // ComponentDetails keeps whatever value it already had.
            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            AddIsBusy();
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                // Needs both the vessel id and the component id; SystemAreaId is always sent as
                // null.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = null
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Entries are ordered by Index from highest to lowest, so indexes 0, 1, 2 are shown as
            // 2, 1, 0. A cancelled or skipped call leaves the initial empty list, which, like a
            // null or empty reply, sets ComponentHierarchy to null.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(
                    componentHierarchy.OrderByDescending(x => x.Index).Select(x =>
                    new ComponentHierarchyResponseViewModel(x,NavigationContext)));
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused; only its vessel id is updated
            // before RefreshDetail reloads it.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        private async Task GetWorkOrderHeaderDetails(CancellationToken cancelToken)
        {
            AddIsBusy();
            WorkOrderHeaderDetail data = null;
            try
            {
                // Loaded only when a work order id is present, and the resulting view model also
                // receives the vessel id. A cancelled or skipped call leaves HeaderDetails
                // unchanged.
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_workOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (data != null)
            {
                HeaderDetails = new WorkOrderHeaderDetailViewModel(data, NavigationContext, _vesselId);
            }
        }

        private async Task GetEditRequest(CancellationToken token)
        {
            AddIsBusy();
            PMSRequest sharedObject = null;
            PendingWorkOrderRequest requestParameter = GetRequestParameter();
            try
            {
                if (requestParameter != null)
                {
                    sharedObject = await VMService.DataService.VesselServiceCoreAPI.GetEditWorkOrderRequest(requestParameter,token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Selections are marked and both job descriptions converted to HTML on the raw
            // PMSRequest before it is wrapped, so the view model starts from the prepared values.
            if (sharedObject != null)
            {
                CheckMappedComponents(sharedObject);
                sharedObject.OldJobDescription = GetHtmlFormatDescription(sharedObject.OldJobDescription);
                sharedObject.NewJobDescription = GetHtmlFormatDescription(sharedObject.NewJobDescription);
                SharedObject = new PMSRequestViewModel(sharedObject, NavigationContext);
            }
            else
            {
                SharedObject = new PMSRequestViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// For each work order id in EditRequest.OtherWorkOrderToUpdate, the first entry in
        /// OtherMappedComponents with that WorkOrderId is marked selected, and ids with no match
        /// are ignored. For example, ids A and C against mapped entries A and B select only A.
        /// Nothing is deselected here.
        /// </summary>
        private void CheckMappedComponents(PMSRequest sharedObject)
        {
            if (sharedObject != null && sharedObject.OtherMappedComponents != null && sharedObject.OtherMappedComponents.Any()
                && sharedObject.EditRequest != null && sharedObject.EditRequest.OtherWorkOrderToUpdate != null && sharedObject.EditRequest.OtherWorkOrderToUpdate.Any())
            {
                foreach (string selectedComponent in sharedObject.EditRequest.OtherWorkOrderToUpdate)
                {
                    if (sharedObject.OtherMappedComponents.Any(mappedComponent => mappedComponent.WorkOrderId == selectedComponent))
                    {
                        sharedObject.OtherMappedComponents.FirstOrDefault(mappedComponent => mappedComponent.WorkOrderId == selectedComponent).IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Null, empty or whitespace descriptions are returned unchanged; only text with content is
        /// passed to the shared HTML formatter.
        /// </summary>
        private string GetHtmlFormatDescription(string description)
        {
            if (!string.IsNullOrWhiteSpace(description))
            {
                description = SharedFunctions.GetJobDescriptionInHtmlFormat(description);
            }
            return description;
        }
        /// <summary>
        /// Builds the lookup key for the edit request from the stored ids, with the source type
        /// always set to the key value of PMSRequestType.SEATEC.
        /// </summary>
        private PendingWorkOrderRequest GetRequestParameter()
        {
           return new PendingWorkOrderRequest()
            {
                JobId = _jobId,
                RequestId = _requestId,
                VesselId = _vesselId,
                WorkOrderId = _workOrderId,
                SourceTypeId = EnumsHelper.GetKeyValue<PMSRequestType>(PMSRequestType.SEATEC)
            };
        }

        /// <summary>
        /// Enabled when the shared request is dirty, when the tab collection itself is dirty, or
        /// when any single tab is; before the tabs are built, only the shared request counts.
        /// </summary>
        private bool CanSave()
        {
            return (_sharedObject != null && _sharedObject.IsDirty) || (_tabs != null && _tabs.Any() && (_tabs.IsDirty || _tabs.Any(x=>x.IsDirty)));
        }

        /// <summary>
        /// When validation fails nothing happens. Otherwise SetSave is called on both tabs, and
        /// ProcessRequestAsync is started without being awaited, so Save returns while the service
        /// call is still running.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                SetSave();
                Task processTask = ProcessRequestAsync();
            }
        }

        private async Task ProcessRequestAsync()
        {
            if (_sharedObject != null)
            {
                PMSRequest request = SharedObject.Entity;
                if (request != null)
                {
                    // The shared entity is filled in place from the job detail tab: IsShortlisted
                    // is true only for the approve-and-shortlist action, and the status comes from
                    // SetStatusId.
                    request.RequestId = _requestId;
                    request.Comments = _jobDetailTab.Comments;
                    request.IsShortlisted = _jobDetailTab != null && _jobDetailTab.SelectedActionReview != null && _jobDetailTab.SelectedActionReview.Identifier == EnumsHelper.GetKeyValue<EditJobReviewAction>(EditJobReviewAction.ApproveAndShortlistForPmsLibrary);
                    request.TechnicalApprovalStatusId = SetStatusId();
                }
                
                // A cancelled call leaves response null, which is reported as a failure just like
                // a reply whose OperationSuccess is false.
                UpdateResponse<bool> response = null;
                CancellationToken token = GetCurrentCancellationToken();

                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.ProcessEditWorkRequest(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally { RemoveIsBusy(); }
                                
                if (response != null && response.OperationSuccess)
                {
                    // The action text from SetMsgString is placed in the message, e.g. "Awaiting
                    // job Approved and shortlist successfully."
                    VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("Awaiting job {0} successfully.", SetMsgString()));
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Awaiting job {0} failed.", SetMsgString()));
                }

                // All done. Close the dialog.
                if (_refreshAfterSave != null)
                {
                    // The caller's refresh runs before CloseAfterSave, and both follow either
                    // message, whether the save succeeded or failed.
                    _refreshAfterSave();
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Reject maps to the Rejected status; every other action, including both approve choices,
        /// maps to Approved.
        /// </summary>
        private string SetStatusId()
        {
            if (_jobDetailTab.SelectedActionReview.Identifier == EnumsHelper.GetKeyValue<EditJobReviewAction>(EditJobReviewAction.Reject))
            {
                return EnumsHelper.GetKeyValue<PMSRequestStatus>(PMSRequestStatus.Rejected);
            }

            return EnumsHelper.GetKeyValue<PMSRequestStatus>(PMSRequestStatus.Approved);
        }

        /// <summary>
        /// Returns the text used in the save message for each of the three review actions, and null
        /// for any other identifier.
        /// </summary>
        private object SetMsgString()
        {
            if (_jobDetailTab.SelectedActionReview.Identifier == EnumsHelper.GetKeyValue<EditJobReviewAction>(EditJobReviewAction.ApproveOnlyForSelectedVessel))
            {
                return "Approved";
            }
            else if (_jobDetailTab.SelectedActionReview.Identifier == EnumsHelper.GetKeyValue<EditJobReviewAction>(EditJobReviewAction.ApproveAndShortlistForPmsLibrary))
            {
                return "Approved and shortlist";
            }
            else if (_jobDetailTab.SelectedActionReview.Identifier == EnumsHelper.GetKeyValue<EditJobReviewAction>(EditJobReviewAction.Reject))
            {
                return "Reject";
            }

            return null;
        }

        private void SetSave()
        {
            // Each tab is told to save only if it exists; before InitialiseTabs has run, both
            // fields are null.
            if (_jobDetailTab != null) _jobDetailTab.SetSave();
            if (_descriptionTab != null) _descriptionTab.SetSave();
        }

        /// <summary>
        /// Each child view model is cleaned up and its field cleared directly, so no property
        /// change is raised; the hierarchy list is only emptied, without cleaning up its items.
        /// Clearing _saveCommand means a later read of SaveCommand builds a new command.
        /// </summary>
        public override void Cleanup()
        {
            if (_tabs != null)
            {
                _tabs.Cleanup();
                _tabs = null;
            }
            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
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
            if (_refreshAfterSave != null)
            {
                _refreshAfterSave = null;
            }
            if(_saveCommand != null)
            {
                _saveCommand = null;
            }
            base.Cleanup();
        }
    }
}
