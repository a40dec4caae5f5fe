/*
 * Loads, shows and submits a pending work-order edit request in a dialog that can open editable,
 * read-only or as history. RefreshAsync drives a fixed sequence: it reads the navigation
 * dictionary into the id and mode fields, then loads the header data, the edit request, the user's
 * action rights and a vessel attribute lookup concurrently under one cancellation token. Those
 * results may switch the dialog to view mode, which then sets the title, close label, process
 * button and tabs. The tabs share the loaded PMSRequestViewModel and report their edits back
 * through RaiseCommandChanges. Processing validates every tab, marks the request approved, sends
 * it, broadcasts messages and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PendingRequests.JobRequests.ProcessJobRequest
{
    public class ProcessRequestDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        private string _vesselId;
        private string _parentId;

        //Request or Job IDs
        private string _jobId;
        private string _componentId;
        private string _workOrderId;
        private string _requestId;

        //View Models
        private PendingJobResponseViewModel _selectedRequest;
        /// <summary>
        /// Starts from the "IsInViewMode" parameter but SetWorkFlowForEditJob can switch it on
        /// later, so it is only final after the detail loads finish.
        /// </summary>
        private bool _isInViewMode;
        private bool _isInHistoryMode;
        private bool _showProcessRequestButton;
        private PRJobDescriptionTabViewModel _descriptionTab;
        private PRJobDetailsTabViewModel _jobDetailTab;
        private TabCollectionViewModel _tabs;
        private PMSRequestViewModel _sharedObject;

        //Others
        private string _closeButtonLabel;
        /// <summary>
        /// Action-right keys for the current request or job, filled only when the dialog opens
        /// editable; SetWorkFlowForEditJob looks in it for the technical-approval key.
        /// </summary>
        private List<string> _availableActionRights;
        /// <summary>
        /// First entry from the vessel attribute lookup; its VlkName decides whether action rights
        /// are checked at all.
        /// </summary>
        private VesAttributeLookupDetailResponse _vesGlobalAttribute;
        /// <summary>
        /// When true, the tab set leaves out the description tab and the details tab receives the
        /// flag.
        /// </summary>
        private bool _isFromAwaitingApprove;

        //Header Values
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private ComponentSearchResponseViewModel _componentDetails;
        private WorkOrderHeaderDetailViewModel _headerDetails;
        private string _wOHeaderStatus;

        //Commands
        private RelayCommand _processRequestCommand;
        private RelayCommand _navigateComponentDetailCommand;
        #endregion

        #region Properties

        public bool IsInHistoryMode
        {
            get { return _isInHistoryMode; }
            set { Set(() => IsInHistoryMode, ref _isInHistoryMode, value); }
        }

        public bool ShowProcessRequestButton
        {
            get { return _showProcessRequestButton; }
            set { Set(() => ShowProcessRequestButton, ref _showProcessRequestButton, value); }
        }

        public TabCollectionViewModel Tabs
        {
            get => _tabs;
            set { Set(() => Tabs, ref _tabs, value); }
        }

        public PMSRequestViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        public string CloseButtonLabel
        {
            get => _closeButtonLabel;
            set { Set(() => CloseButtonLabel, ref _closeButtonLabel, value); }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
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

        public string WOHeaderStatus
        {
            get { return _wOHeaderStatus; }
            set { Set(() => WOHeaderStatus, ref _wOHeaderStatus, value); }
        }

        public RelayCommand ProcessRequestCommand
        {
            // Created on first access, so RaiseCommandChanges only re-evaluates it once something
            // has read this property.
            get { return _processRequestCommand ?? (_processRequestCommand = new RelayCommand(ProcessRequest, CanProcessRequest)); }
        }

        public RelayCommand NavigateComponentDetailCommand
        {
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        }

        #endregion

        #region Constructors
        public ProcessRequestDialogViewModel() : base(Constant.ProcessRequestTitle, "Process Request Dialog View.")
        {
            // At design time there is no navigation parameter, so a design context and
            // parameterless tabs are used for the designer preview.
            if (IsInDesignMode)
            {
                INavigationContext context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                Tabs = new TabCollectionViewModel(context,new TabItemViewModel [] { new PRJobDetailsTabViewModel(), new PRJobDescriptionTabViewModel() });
            }
        }
        #endregion

        /// <summary>
        /// The order matters: the parameters set the ids and mode flags that the loaders read, and
        /// the mode-dependent setters read _isInViewMode only after SetWorkFlowForEditJob may have
        /// changed it.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            await GetDetailsAsync();

            // Must run after GetDetailsAsync because it relies on the action rights and attribute
            // loaded there, and before InitialiseTabs because the tabs take _isInViewMode when
            // they are built.
            SetWorkFlowForEditJob();

            SetTitle();
            SetCloseButtonLabel();
            SetProcessRequestButtonVisibility();
            InitialiseTabs();
        }

        /// <summary>
        /// Only an editable dialog is checked, and only when the attribute's VlkName is "1". In
        /// that case the dialog stays editable only if the rights list contains the
        /// WaitingForTechnicalApproval key. For example, rights ["X"] with VlkName "1" turn on view
        /// mode, while VlkName "0" or a null attribute leave the mode unchanged.
        /// </summary>
        private void SetWorkFlowForEditJob()
        {
            if (!_isInHistoryMode && !_isInViewMode)
            {
                if (_vesGlobalAttribute != null && !string.IsNullOrWhiteSpace(_vesGlobalAttribute.VlkName) && _vesGlobalAttribute.VlkName == "1")
                {
                    bool isValid = _availableActionRights != null && _availableActionRights.Any() && _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(PMSRequestStatus.WaitingForTechnicalApproval));
                    _isInViewMode = !isValid;
                }
            }
        }

        /// <summary>
        /// Every tab is validated even after one fails, because tab.Validate() is evaluated before
        /// the &amp;&amp; short-circuits on isValid; that way each tab can show its own errors.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;

            if (_tabs != null && _tabs.Any())
            {
                _tabs.ToList().ForEach(tab => { isValid = tab.Validate() && isValid; });
            }

            return base.Validate() && isValid;
        }

        /// <summary>
        /// Tabs call this through ExternalChanges, so the Process button re-checks
        /// CanProcessRequest whenever a tab changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_processRequestCommand != null) { ProcessRequestCommand.RaiseCanExecuteChanged(); }

            base.RaiseCommandChanges();
        }

        private void SetCloseButtonLabel()
        {
            // Read-only and history dialogs discard nothing on close, so they show "Close"; an
            // editable dialog shows "Cancel".
            CloseButtonLabel = _isInHistoryMode || _isInViewMode ? "Close" : "Cancel";
        }

        private void SetTitle()
        {
            // When neither flag is set, the title stays as Constant.ProcessRequestTitle from the
            // constructor; view mode wins when both flags are set.
            if (_isInViewMode)
            {
                Title = Constant.ViewProcessRequestTitle;
            }
            else if (_isInHistoryMode)
            {
                Title = Constant.ProcessRequestHistoryTitle;
            }
        }

        private void SetProcessRequestButtonVisibility()
        {
            ShowProcessRequestButton = !_isInHistoryMode && !_isInViewMode;
        }

        /// <summary>
        /// Any earlier token is released and a fresh one is shared by all four loads, so they run
        /// in parallel and finish together before RefreshAsync continues.
        /// </summary>
        private async Task GetDetailsAsync()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            await Task.WhenAll(
                GetHeaders(token),
                GetEditRequest(token),
                GetJobRequestControlRightsAsync(token),
                GetVesAttributeLookupDetails(token));
        }

        /// <summary>
        /// Anything other than a Dictionary&lt;string, object&gt; is ignored and leaves every field
        /// as it was. "VesselId" and "ParentId" are read with the indexer, so the dictionary must
        /// contain both or a KeyNotFoundException is thrown. The other keys are optional and
        /// default to false or null.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> param = parameter as Dictionary<string, object>;

                if (param != null)
                {
                    _vesselId = Convert.ToString(param["VesselId"]);
                    _parentId = Convert.ToString(param["ParentId"]);

                    if (param.ContainsKey("SelectedRequest")) { _selectedRequest = param["SelectedRequest"] as PendingJobResponseViewModel; }
                    _isInViewMode = param.ContainsKey("IsInViewMode") ? Convert.ToBoolean(param["IsInViewMode"]) : false;
                    IsInHistoryMode = param.ContainsKey("IsInHistoryMode") ? Convert.ToBoolean(param["IsInHistoryMode"]) : false;
                    _jobId = param.ContainsKey("JobId") ? Convert.ToString(param["JobId"]) : null;
                    _componentId = param.ContainsKey("ComponentId") ? Convert.ToString(param["ComponentId"]) : null;
                    _workOrderId = param.ContainsKey("WorkOrderId") ? Convert.ToString(param["WorkOrderId"]) : null;
                    _requestId = param.ContainsKey("RequestId") ? Convert.ToString(param["RequestId"]) : null;
                    _isFromAwaitingApprove = param.ContainsKey("IsFromAwaitingApprove") ? Convert.ToBoolean(param["IsFromAwaitingApprove"]) : false;

                    // A supplied SelectedRequest overrides the WorkOrderId, ComponentId and
                    // RequestId keys. _jobId still comes only from the "JobId" key and is what the
                    // audit log tab receives.
                    if (_selectedRequest != null)
                    {
                        _workOrderId = _selectedRequest.SourceId;
                        _componentId = _selectedRequest.ComponentId;
                        WOHeaderStatus = _selectedRequest.Status;
                        _requestId = _selectedRequest.RequestId;
                    }
                    else
                    {
                        // Without a selected request, one is built from the separate ids so that
                        // GetRequestParameter and the rights lookup have a single source. No
                        // vessel name is set, so GetSelectedVessel then returns an item without
                        // display text.
                        _selectedRequest = new PendingJobResponseViewModel(new PendingJobResponse
                        {
                            ComponentId = _componentId,
                            SourceId = _workOrderId,
                            JobId = _jobId,
                            VesselId = _vesselId,
                            RequestId = _requestId
                        }, NavigationContext);
                    }
                }
            }
        }

        /// <summary>
        /// The busy counter is raised before the call and lowered in finally. A cancelled call is
        /// swallowed and leaves sharedObject null; other exceptions pass through after
        /// RemoveIsBusy.
        /// </summary>
        private async Task GetEditRequest(CancellationToken token)
        {
            AddIsBusy();

            PMSRequest sharedObject = null;
            var parameter = GetRequestParameter();

            try
            {
                if (parameter != null)
                {
                    sharedObject = await VMService.DataService.VesselServiceCoreAPI.GetEditWorkOrderRequest(parameter, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // With no result, an empty PMSRequestViewModel is created so the tabs built later
            // still get a shared object to bind to.
            if (sharedObject != null)
            {
                CheckMappedComponents(sharedObject);

                // Both descriptions are converted to HTML before they are wrapped, so the
                // description tab receives HTML in both the old and new text.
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
        /// Marks each mapped component whose WorkOrderId appears in
        /// EditRequest.OtherWorkOrderToUpdate. For example, with the update list ["W2"] and mapped
        /// components W1, W2 and W3, only W2 gets IsSelected = true. Only the first component with
        /// a matching id is marked, and flags that are already set are never cleared.
        /// </summary>
        private void CheckMappedComponents(PMSRequest sharedObject)
        {
            if(sharedObject != null &&
               sharedObject.OtherMappedComponents != null &&
               sharedObject.OtherMappedComponents.Any() &&
               sharedObject.EditRequest != null &&
               sharedObject.EditRequest.OtherWorkOrderToUpdate != null && 
               sharedObject.EditRequest.OtherWorkOrderToUpdate.Any())
            {
                foreach(var selectedComponent in sharedObject.EditRequest.OtherWorkOrderToUpdate)
                {
                    if(sharedObject.OtherMappedComponents.Any(mappedComponent => mappedComponent.WorkOrderId == selectedComponent))
                    {
                        sharedObject.OtherMappedComponents.FirstOrDefault(mappedComponent => mappedComponent.WorkOrderId == selectedComponent).IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// The request's SourceId is sent as the WorkOrderId, and SourceTypeId is fixed to the
        /// WorkOrder request type key. A null return makes GetEditRequest skip the service call.
        /// </summary>
        private PendingWorkOrderRequest GetRequestParameter()
        {
            if(_selectedRequest != null)
            {
                return new PendingWorkOrderRequest
                {
                    JobId = _selectedRequest.JobId,
                    RequestId = _selectedRequest.RequestId,
                    VesselId = _selectedRequest.VesselId,
                    WorkOrderId = _selectedRequest.SourceId,
                    SourceTypeId = EnumsHelper.GetKeyValue(PMSRequestType.WorkOrder)
                };
            }

            return null;
        }

        /// <summary>
        /// Tabs are built only when _tabs is null, so a later RefreshAsync keeps the existing tabs
        /// and the mode flags they were built with. Both editable tabs are created in either case
        /// so that SetSave can reach them.
        /// </summary>
        private void InitialiseTabs()
        {
            if (_tabs == null)
            {
                _jobDetailTab = new PRJobDetailsTabViewModel(NavigationContext, _isInViewMode, _isInHistoryMode, _sharedObject, _isFromAwaitingApprove) { ExternalChanges = RaiseCommandChanges };
                _descriptionTab = new PRJobDescriptionTabViewModel(NavigationContext, _isInViewMode, _isInHistoryMode, _sharedObject) { ExternalChanges = RaiseCommandChanges };

                // Requests opened from awaiting approval show only the job details and audit logs;
                // otherwise the description tab sits between them.
                if (_isFromAwaitingApprove)
                {
                    Tabs = new TabCollectionViewModel(NavigationContext, true, new TabItemViewModel[]
                    {
                        _jobDetailTab,
                        new PRAuditLogsViewModel(NavigationContext, _jobId)
                    });
                }
                else
                {
                    Tabs = new TabCollectionViewModel(NavigationContext, true, new TabItemViewModel[]
                    {
                        _jobDetailTab,
                        _descriptionTab,
                        new PRAuditLogsViewModel(NavigationContext, _jobId)
                    });
                }
            }
        }

        /// <summary>
        /// The button is enabled once the shared request or any tab is dirty; with no tabs and no
        /// shared object it stays disabled.
        /// </summary>
        private bool CanProcessRequest()
        {
            return (_sharedObject != null && _sharedObject.IsDirty) || (_tabs != null && _tabs.Any(tab => tab.IsDirty));
        }

        private void ProcessRequest()
        {
            // Nothing is saved unless every tab and the base pass validation. ProcessRequestAsync
            // is started without being awaited, so the command returns at once and that method
            // reports the outcome itself.
            if (Validate())
            {
                SetSave();
                var task = ProcessRequestAsync();
            }
        }

        /// <summary>
        /// Replacing the cancellation token gives the submit its own token, separate from the one
        /// used by the detail loads.
        /// </summary>
        private async Task ProcessRequestAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;

            try
            {
                if (_sharedObject != null)
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.ProcessEditWorkRequest(_sharedObject.Entity, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A null response, from cancellation or a missing shared object, counts as a failure
            // just like OperationSuccess being false.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Request processed successfully.");
                // Two messages are sent: one on the fixed "ProcessRequestToken" and one on the
                // parent's id, so recipients registered with either token learn that processing
                // succeeded before the dialog closes.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, "ProcessRequestToken");
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, _parentId);
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Fail, "Process requesting failed.");
            }
        }

        /// <summary>
        /// Skipped in history or view mode, which leaves the previous list in place. Otherwise the
        /// old list is cleared first, so a cancelled call or a request with neither RequestId nor
        /// JobId leaves it empty or null, and SetWorkFlowForEditJob then finds no rights.
        /// </summary>
        private async Task GetJobRequestControlRightsAsync(CancellationToken cancelToken)
        {
            if(!_isInHistoryMode && !_isInViewMode)
            {
                AddIsBusy();

                if (_availableActionRights != null)
                {
                    _availableActionRights.Clear();
                }

                try
                {
                    if (_selectedRequest != null)
                    {
                        // The RequestId takes priority; the technical-approval rights keyed by
                        // JobId are fetched only when there is no RequestId.
                        if (!string.IsNullOrWhiteSpace(_selectedRequest.RequestId))
                        {
                            _availableActionRights = await VMService.DataService.VesselPMSService.GetJobRequestControlRights(_selectedRequest.RequestId, cancelToken);
                        }
                        else if (!string.IsNullOrWhiteSpace(_selectedRequest.JobId))
                        {
                            _availableActionRights = await VMService.DataService.VesselPMSService.GetJobTechnicalApprovalControlRights(_selectedRequest.JobId, cancelToken);
                        }
                    }
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); } 
            }
        }

        /// <summary>
        /// Runs only for an editable dialog. It asks for a single lookup id and keeps the first
        /// entry returned, and it does not raise the busy counter.
        /// </summary>
        private async Task GetVesAttributeLookupDetails(CancellationToken token)
        {
            if(!_isInHistoryMode && !_isInViewMode)
            {
                try
                {
                    var vesGlobalAttributes = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookupDetails(new VesAttributeLookupDetailRequest
                    {
                        VlkIds = new List<string> { "MRAA00000181" }
                    }, token);

                    if (vesGlobalAttributes != null && vesGlobalAttributes.Any())
                    {
                        _vesGlobalAttribute = vesGlobalAttributes.FirstOrDefault();
                    }
                }
                catch (OperationCanceledException) { }
                finally { } 
            }
        }

        /// <summary>
        /// Each tab pushes its pending values, and the status is set to Approved on the shared view
        /// model before ProcessRequestAsync sends its Entity.
        /// </summary>
        private void SetSave()
        {
            if(_jobDetailTab != null)
            {
                _jobDetailTab.SetSave();
            }

            if (_descriptionTab != null)
            {
                _descriptionTab.SetSave();
            }

            if(_sharedObject != null)
            {
                _sharedObject.Status = EnumsHelper.GetKeyValue(PMSRequestStatus.Approved);
            }
        }

        private string GetHtmlFormatDescription(string description)
        {
            if (!string.IsNullOrWhiteSpace(description)) { description = SharedFunctions.GetJobDescriptionInHtmlFormat(description); }

            return description;
        }

        #region Headers
        /// <summary>
        /// Starts all four header loads at once. The vessel header does not take the cancellation
        /// token.
        /// </summary>
        private async Task GetHeaders(CancellationToken token)
        {
            await Task.WhenAll(
                GetComponentDetails(token),
                GetComponentHierarchy(token),
                GetVesselHeaderDetail(),
                GetWorkOrderHeaderDetails(token)
                );
        }

        /// <summary>
        /// HeaderDetails keeps its previous value when there is no work order id, the call is
        /// cancelled or nothing is returned.
        /// </summary>
        private async Task GetWorkOrderHeaderDetails(CancellationToken cancelToken)
        {
            AddIsBusy();
            WorkOrderHeaderDetail data = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_workOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (data != null)
            {
                HeaderDetails = new WorkOrderHeaderDetailViewModel(data, NavigationContext, _vesselId);
            }
        }

        /// <summary>
        /// Does nothing when there is no selected request. The vessel menu item is built twice,
        /// once for the check and once for the call, and the dialog's ID is passed as both the
        /// caller and return identifiers.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (GetSelectedVessel() != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, _componentId, ID, GetSelectedVessel(), null, true, false, false, null, false);
            }
        }

        private UserMenuItem GetSelectedVessel()
        {
            if (_selectedRequest != null)
            {
                return new UserMenuItem
                {
                    DisplayText = _selectedRequest.VesselName,
                    Identifier = _selectedRequest.VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
            }

            return null;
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
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        /// <summary>
        /// Needs both a vessel id and a component id. The result is sorted by descending Index, so
        /// levels with indexes 0, 1 and 2 are shown as 2, 1, 0. An empty, null or cancelled result
        /// sets ComponentHierarchy to null rather than an empty list.
        /// </summary>
        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            AddIsBusy();

            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = null
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.OrderByDescending(x => x.Index).Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)).ToList());
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        /// <summary>
        /// The header view model is created once and reused; only its VesselId is replaced before
        /// each refresh.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Tabs and the shared request are cleaned up and dropped, and the lookups are cleared. The
        /// commands are set to null so that their getters create new ones if the view model is used
        /// again.
        /// </summary>
        public override void Cleanup()
        {
            if(_tabs != null)
            {
                _tabs.Cleanup();
                _tabs = null;
            }

            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            if(_availableActionRights != null)
            {
                _availableActionRights = null;
            }

            if(_vesGlobalAttribute != null)
            {
                _vesGlobalAttribute = null;
            }

            _processRequestCommand = null;
            _navigateComponentDetailCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
