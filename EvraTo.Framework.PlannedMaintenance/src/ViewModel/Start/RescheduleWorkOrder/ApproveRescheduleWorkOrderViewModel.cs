/*
 * Drives the screen where a work order reschedule request is approved, rejected, sent back for
 * revision or acknowledged. RefreshAsync first reads the navigation parameters into fields. It
 * then loads the header, vessel, component and hierarchy data in parallel, and after that the
 * request detail, which the tabs and command states depend on. Approve, reject and revise each set
 * a status on that shared request detail and save it. An approval made at one below the global
 * reschedule limit saves only after a confirmation dialog. When the detail reports a finished
 * save, refresh messages are broadcast and, on success, the screen closes.
 */
using GalaSoft.MvvmLight.Command;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.VesselDetails;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Events;
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.ComponentModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Holds the loaded request detail in _rescheduleRequestDetail. The commands, the tabs and the
    /// save paths all read or change that one object, so it must be loaded before any of them act.
    /// </summary>
    internal class ApproveRescheduleWorkOrderViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        private string _workOrderId;
        private string _parentId;
        private string _componentId;
        private string _rescheduleStatusId;
        private RescheduleWorkOrderDetailViewModel _rescheduleRequestDetail;
        private string _vesselId;
        private string _scheduleTaskId;

        /// <summary>
        /// Count of reschedules so far, taken from the navigation parameters. It is compared with
        /// _globalRescheduleCount to decide whether an approval needs confirmation.
        /// </summary>
        private int? _rescheduleCount;
        /// <summary>
        /// Maximum reschedule limit read from the module's global settings. It stays null when no
        /// settings are available, and then no confirmation is ever asked for.
        /// </summary>
        private int? _globalRescheduleCount;

        /// <summary>
        /// True when the screen is opened only to view. Together with _isAcknowledged it decides
        /// whether the button reads Close or Cancel.
        /// </summary>
        private bool _isViewMode;
        /// <summary>
        /// Request id from the parameters. When it is null, GetRescheduleRequestDetails falls back
        /// to the id on the loaded header.
        /// </summary>
        private string _porId;
        private bool _isAcknowledged;
        private WorkOrderRescheduleHeaderDetailViewModel _headerDetails;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private TabCollectionViewModel _tabs;
        private string _buttonText;
        private bool _showCloseButton;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetails;
        private bool _showReviseButton;

        private RelayCommand _navigateComponentDetailCommand;
        private RelayCommand _approveRequestCommand;
        private RelayCommand _rejectRequestCommand;
        private RelayCommand _reopenCommand;
        private RelayCommand _acknowledgeCommand;

       


        #endregion

        #region Public Properties

        public bool IsAcknowledged
        {
            get
            {
                return _isAcknowledged;
            }
            set
            {
                Set(() => IsAcknowledged, ref _isAcknowledged, value);
            }
        }

        public WorkOrderRescheduleHeaderDetailViewModel HeaderDetails
        {
            get => _headerDetails;
            set => Set(() => HeaderDetails, ref _headerDetails, value);
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }
                
        public TabCollectionViewModel Tabs
        {
            get => _tabs;
            private set => Set(() => Tabs, ref _tabs, value);
        }

        public string ButtonText
        {
            get => _buttonText;
            set => Set(() => ButtonText, ref _buttonText, value);
        }

        public bool ShowCloseButton
        {
            get => _showCloseButton;
            set => Set(() => ShowCloseButton, ref _showCloseButton, value);
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get => _componentHierarchy;
            set
            {
                Set(() => ComponentHierarchy, ref _componentHierarchy, value);
            }
        }

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get => _componentDetails;
            set => Set(() => ComponentDetails, ref _componentDetails, value);
        }

        /// <summary>
        /// Has no setter. SetButtonsForTab writes the field and raises the change notification by
        /// hand.
        /// </summary>
        public bool ShowReviseButton
        {
            get => _showReviseButton;
        }

        /// <summary>
        /// Each command is created lazily on first access. Cleanup nulls the fields, so a later
        /// access builds a fresh command.
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand
            => _navigateComponentDetailCommand ??
            (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));

        /// <summary>
        /// Approve, reject and reopen are each enabled only once a request detail with a new due
        /// date has been loaded.
        /// </summary>
        public RelayCommand ApproveRequestCommand
            => _approveRequestCommand ??
            (_approveRequestCommand = new RelayCommand(ApproveRescheduleRequest, CanApproveRescheduleRequest));
        
        public RelayCommand RejectRequestCommand
            => _rejectRequestCommand ??
            (_rejectRequestCommand = new RelayCommand(RejectRescheduleRequest, CanRejectRescheduleRequest));

        public RelayCommand ReopenCommand
            => _reopenCommand ?? (_reopenCommand = new RelayCommand(ReopenWorkOrder, CanReopenWorkOrder));

        public RelayCommand AcknowledgeCommand
            => _acknowledgeCommand ?? (_acknowledgeCommand = new RelayCommand(Acknowledge));

        #endregion

        #region Constructor


        /// <summary>
        /// At runtime the tabs are not built here. InitialiseTabs creates them after the first
        /// load, because the job description tab needs the loaded header.
        /// </summary>
        public ApproveRescheduleWorkOrderViewModel() : base("Approve Reschedule Work Order", "Approve Reschedule Work Order", null)
        {
            if (IsInDesignMode)
            {
                Tabs = new TabCollectionViewModel(Common.Services.Default.NavigationContext.DesignContext(),
                    new ApproverRequestTabViewModel(),
                    new JobDescriptionTabViewModel(),
                    new LogsTabViewModel());
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The order of steps matters. Parameters must be read before the title, the buttons and
        /// the loads use them, and tabs are built only after the data exists.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            // For example, IsAcknowledged true gives the title "Acknowledge Reschedule Request";
            // otherwise the approve title is used.
            Description = Title = IsAcknowledged ? "Acknowledge Reschedule Request" : "Approve Reschedule Work Order";

            SetGlobalRescheduleCount();
            
            // A view-only screen that is not for acknowledging offers Close. Every other case
            // starts with Cancel and no close button.
            if (_isViewMode && !IsAcknowledged)
            {
                ButtonText = "Close";
                ShowCloseButton = true;
            }
            else
            {
                ButtonText = "Cancel";
            }

            await RefreshDetails();

            if (_headerDetails != null && _rescheduleRequestDetail != null)
            {
                // Copies the header's interval into the request detail, converted to an integer.
                // This is the value AcknowledgeAsync later sends as IntervalValue.
                _rescheduleRequestDetail.Interval = Convert.ToInt32(_headerDetails.IntervalValue);
            }

            InitialiseTabs();
            RefreshTabs();
            // Re-evaluates command states now that the request detail, and with it NewDueDate, may
            // be present.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Also called from OnPropertyChanged, so any change on the request detail refreshes
        /// whether approve, reject and reopen are enabled.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _approveRequestCommand?.RaiseCanExecuteChanged();
            _rejectRequestCommand?.RaiseCanExecuteChanged();
            _reopenCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Both the base rules and the request detail's own rules must pass. When no detail is
        /// loaded, only the base rules apply.
        /// </summary>
        public override bool Validate()
        {
            bool rescheduleWOValidate = true;
            if (_rescheduleRequestDetail != null)
            {
                rescheduleWOValidate = _rescheduleRequestDetail.Validate();
            }
            return base.Validate() && rescheduleWOValidate;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Starts the acknowledgement without awaiting it, so the command returns at once.
        /// </summary>
        private void Acknowledge()
        {
            var task = AcknowledgeAsync();
        }

        /// <summary>
        /// Requires a loaded request detail, since every request field except the vessel and work
        /// order ids comes from it.
        /// </summary>
        private async Task AcknowledgeAsync()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            EvraTo.DataServices.Shared.Contracts.UpdateResponse<Contracts.Custom.PlannedMaintenance.RescheduleWorkOrderDetail> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.AcknowledgeWorkOrderRescheduleRequest(new RescheduleRequest()
                {
                    IntervalTypeId = _rescheduleRequestDetail.PjiId,
                    IntervalValue = _rescheduleRequestDetail.Interval,
                    PorId = _rescheduleRequestDetail.PorId,
                    PorRequestId = _rescheduleRequestDetail.PorRequestId,
                    RescheduleStatus = _rescheduleRequestDetail.RescheduleStatusId,
                    VesselId = _vesselId,
                    WorkOrderId = _workOrderId
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The response stays null when the call was cancelled, so only a completed call
            // notifies the parent and the pending-review and reschedule listeners and then closes.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Account code cannot be blank.");
                Messenger.Default.Send<bool>(true, _parentId);
                Messenger.Default.Send<bool>(true, "RefreshPendingReviews");
                Messenger.Default.Send(true, "RescheduleWorkOrderToken");
                CloseAfterSave();
            }
        }

        private void ReopenWorkOrder()
        {
            if (Validate())
            {
                // The revise flag is set, and the others cleared, before navigating. The status and
                // save are applied later, in ReviseWorkOrder, once the comment is returned.
                _rescheduleRequestDetail.IsRevise = true;
                _rescheduleRequestDetail.IsApprove = false;
                _rescheduleRequestDetail.IsReject = false;
                // ReviseWorkOrder is passed as the callback, so the revise status and the save
                // happen only when the reopen screen returns a comment.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateReopenReschedule(NavigationContext, ReviseWorkOrder, _vesselId, _workOrderId, _headerDetails?.DueDate);
            }
        }

        private void ReviseWorkOrder(string comment)
        {
            if (_rescheduleRequestDetail != null)
            {
                _rescheduleRequestDetail.RevisitComment = comment;
            }
            
            // Revisit is not the Approved status, so SaveAsync saves at once and no confirmation
            // is asked for.
            SetSave(EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Revisit), false);
            var task = SaveAsync();
        }

        /// <summary>
        /// Does nothing until the vessel header has loaded its vessel detail.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if(GetSelectedVessel() != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, _componentId, ID, GetSelectedVessel(), null, true, false, false, null, false);
            }
        }

        /// <summary>
        /// Builds a vessel menu item from the loaded vessel's name and id. Returns null when either
        /// the header or its vessel detail is missing.
        /// </summary>
        private UserMenuItem GetSelectedVessel()
        {
            return _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null
                    ? new UserMenuItem()
                    {
                        DisplayText = _vesselHeaderDetail.VesselDetail.Name,
                        Identifier = _vesselHeaderDetail.VesselDetail.Id,
                        UserMenuItemType = UserMenuItemType.Vessel,
                    }
                    : null;
        }

        /// <summary>
        /// When no global settings exist, the previous value is kept.
        /// </summary>
        private void SetGlobalRescheduleCount()
        {
            if(VMService.ModuleService.GlobalSettings != null)
            {
                _globalRescheduleCount = VMService.ModuleService.GlobalSettings.PMWORescheduleMaxLimit;
            }
        }

        /// <summary>
        /// A parameter that is not a Dictionary&lt;string, object&gt; leaves every field unchanged.
        /// A dictionary resets each missing key to null or false, and a value of the wrong type
        /// throws on its cast.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var parameters = parameter as Dictionary<string, object>;

                if (parameters != null)
                {
                    _workOrderId = parameters.ContainsKey("WorkOrderId") ? (string)parameters["WorkOrderId"] : null;
                    _parentId = parameters.ContainsKey("ParentId") ? (string)parameters["ParentId"] : null;
                    _scheduleTaskId = parameters.ContainsKey("ScheduleTaskId") ? (string)parameters["ScheduleTaskId"] : null;
                    _rescheduleCount = parameters.ContainsKey("RescheduleCount") ? (int?)parameters["RescheduleCount"] : null;
                    _vesselId = parameters.ContainsKey("VesselId") ? (string)parameters["VesselId"] : null;
                    _componentId = parameters.ContainsKey("ComponentId") ? (string)parameters["ComponentId"] : null;
                    _rescheduleStatusId = parameters.ContainsKey("RescheduleStatus") ? (string)parameters["RescheduleStatus"] : null;
                    // The field is written directly, bypassing the setter, so the change
                    // notification is raised explicitly on the next line.
                    _isAcknowledged = parameters.ContainsKey("IsAcknowledged") ? (bool)parameters["IsAcknowledged"] : false;
                    this.RaisePropertyChanged(() => IsAcknowledged);

                    _isViewMode = parameters.ContainsKey("IsViewMode") ? (bool)parameters["IsViewMode"] : false;
                    _porId = parameters.ContainsKey("PorId") ? (string)parameters["PorId"] : null;
                }
            }
        }

        /// <summary>
        /// Creates the vessel header view model once and reuses it on later refreshes, only
        /// updating its vessel id before reloading.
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

        private void RefreshTabs()
        {
            _tabs?.Refresh(_rescheduleRequestDetail);
        }

        /// <summary>
        /// The four loads run together on one shared token. The request detail load comes last
        /// because it may need the PorId from the loaded header.
        /// </summary>
        private async Task RefreshDetails()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            await Task.WhenAll(
                GetHeaderDetails(cancelToken),
                GetVesselHeaderDetail(),
                GetComponentDetails(cancelToken),
                GetComponentHierarchy(cancelToken));

            await GetRescheduleRequestDetails();
        }

        /// <summary>
        /// Built only once. Every tab reports selection through SetButtonsForTab, so switching tabs
        /// updates the Close, Cancel and revise buttons.
        /// </summary>
        private void InitialiseTabs()
        {
            if (_tabs == null)
            {
                Tabs = new TabCollectionViewModel(NavigationContext, true,
                    new ApproverRequestTabViewModel(NavigationContext, _isAcknowledged)
                    {
                        Selected = SetButtonsForTab
                    },
                    new JobDescriptionTabViewModel(NavigationContext, _headerDetails)
                    {
                        Selected = SetButtonsForTab
                    },
                    new LogsTabViewModel(NavigationContext, _workOrderId)
                    {
                        Selected = SetButtonsForTab
                    });
            }
        }

        private bool CanApproveRescheduleRequest()
        {
            return _rescheduleRequestDetail != null && _rescheduleRequestDetail.NewDueDate.HasValue;
        }

        private bool CanRejectRescheduleRequest()
        {
            return _rescheduleRequestDetail != null && _rescheduleRequestDetail.NewDueDate.HasValue;
        }

        private bool CanReopenWorkOrder()
        {
            return _rescheduleRequestDetail != null && _rescheduleRequestDetail.NewDueDate.HasValue;
        }

        /// <summary>
        /// Sets the Approved status through SetSave first. SaveAsync then decides whether to save
        /// now or leave the save to the confirmation callback.
        /// </summary>
        private void ApproveRescheduleRequest()
        {
            if (Validate())
            {
                _rescheduleRequestDetail.IsApprove = true;
                SetSave(EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Approved), true);
                var task = SaveAsync();
            }            
        }

        /// <summary>
        /// At the threshold an approval saves nothing here, because the save for approval runs from the
        /// confirmation callback instead. Below the threshold, with unknown counts, or for any
        /// other status, the save runs directly.
        /// </summary>
        private async Task SaveAsync()
        {
            if (!CheckRescheduleCountForConfirmation()
                || _rescheduleRequestDetail?.RescheduleStatusId != EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Approved))
            {
                await SaveRescheduleRequestAsync();
            }
        }

        /// <summary>
        /// For example, with a limit of 3 and a count of 2, an approval opens the confirmation
        /// dialog. Rejections and revisions never do, because isApproved is false.
        /// </summary>
        private void SetSave(string statusId, bool isApproved)
        {
            if (_rescheduleRequestDetail != null)
            {
                _rescheduleRequestDetail.RescheduleStatusId = statusId;

                // Approved - 1 from Count
                if (isApproved && CheckRescheduleCountForConfirmation())
                {
                    VMService.DialogService.Confirm("Kindly discuss with fleet manager prior to approval.\nDo you want to continue?", ConfirmApprovedRescheduleWorkOrder);
                }
            }
        }

        /// <summary>
        /// True only when both counts are known and the current count is one below the limit. A
        /// limit of 3 with a count of 2 gives true; a count of 1 or 3 gives false.
        /// </summary>
        private bool CheckRescheduleCountForConfirmation()
        {
            return _rescheduleCount.HasValue && _globalRescheduleCount.HasValue && _rescheduleCount == _globalRescheduleCount - 1;
        }


        /// <summary>
        /// Saving goes through the request detail. Its SaveExecuted event, handled by
        /// OnSaveExecuted, does the follow-up.
        /// </summary>
        private async Task SaveRescheduleRequestAsync()
        {
            AddIsBusy();
            try
            {
                if (_rescheduleRequestDetail != null)
                {
                    await _rescheduleRequestDetail.Save();
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing, task has been cancelled...
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Only an explicit yes saves. A no or a dismissed dialog leaves the approval unsaved.
        /// </summary>
        private void ConfirmApprovedRescheduleWorkOrder(bool? confirm)
        {
            if(confirm == true)
            {
                var task = ApproveReschedule();
            }
        }
        
        /// <summary>
        /// The save that runs for an approval confirmed at the threshold. SaveAsync skips that
        /// case.
        /// </summary>
        private async Task ApproveReschedule()
        {
            AddIsBusy();
            try
            {
                if (_rescheduleRequestDetail != null)
                {
                    await _rescheduleRequestDetail.Save();
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing, task has been cancelled...
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The refresh messages go out after every save. Only a save that reports true notifies the
        /// parent and the reschedule listeners and closes the screen.
        /// </summary>
        private void OnSaveExecuted(object sender, Common.Events.EventArgs<bool> e)
        {
            Messenger.Default.Send<JobStatus?>(JobStatus.StatusChanged, "WorkOrderRefreshToken");
            Messenger.Default.Send<bool>(true, "RefreshPendingReviews");

            if (e != null && e.Data)
            {
                Messenger.Default.Send<bool>(e.Data, _parentId);
                Messenger.Default.Send(e.Data, "RescheduleWorkOrderToken");
                CloseAfterSave();
            }
        }
               
        /// <summary>
        /// Clears IsApprove so that only the reject flag is set. The Rejected status is saved
        /// directly by SaveAsync.
        /// </summary>
        private void RejectRescheduleRequest()
        {
            if(Validate())
            {
                _rescheduleRequestDetail.IsReject = true;
                _rescheduleRequestDetail.IsApprove = false;
                SetSave(EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Rejected), false);
                var task = SaveAsync();
            }           
        }

        #endregion

        #region Tab Methods

        /// <summary>
        /// The tab passes whether it wants a close button. View-only, non-acknowledge mode forces
        /// Close regardless of the tab.
        /// </summary>
        public void SetButtonsForTab(bool showCloseButton)
        {
            // For example, view mode on, not acknowledged and showCloseButton false gives Close
            // and a visible close button. Edit mode with false gives Cancel and no close button.
            if((_isViewMode && !_isAcknowledged) ||  showCloseButton)
            {
                ButtonText = "Close";
                ShowCloseButton = (_isViewMode && !_isAcknowledged) || showCloseButton;
            }
            else
            {
                ButtonText = "Cancel";
                ShowCloseButton = showCloseButton;
            }

            // The revise button needs both the module permission from this security key lookup and
            // a visible close button.
            _showReviseButton = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "3AE16434-6D24-41B6-9373-BF85A33DF5E5").Permission && ShowCloseButton;
            this.RaisePropertyChanged(() => ShowReviseButton);
        }

        /// <summary>
        /// Always assigns HeaderDetails. It uses an empty header view model when the id is blank,
        /// the call was cancelled or nothing came back, so later steps get a non-null header.
        /// </summary>
        private async Task GetHeaderDetails(CancellationToken cancelToken)
        {
            AddIsBusy();

            WorkOrderRescheduleHeaderDetail headerDetails = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    headerDetails = await VMService.DataService.VesselServiceCoreAPI.GetWORescheduleHeaderDetail(_workOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing, task has been cancelled...
            }
            finally
            {
                RemoveIsBusy();
            }

            if (headerDetails != null)
            {
                HeaderDetails = new WorkOrderRescheduleHeaderDetailViewModel(headerDetails, NavigationContext, false);
            }
            else
            {
                HeaderDetails = new WorkOrderRescheduleHeaderDetailViewModel(NavigationContext, false);
            }
        }

        /// <summary>
        /// Runs after the parallel loads have finished and creates its own token for this call.
        /// </summary>
        private async Task GetRescheduleRequestDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            RescheduleWorkOrderDetail data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    var request = new RescheduleRequest()
                    {
                        WorkOrderId = _workOrderId,
                        PorId = _porId ?? HeaderDetails?.PorId,
                        RescheduleStatus = _rescheduleStatusId
                    };
                    data = await VMService.DataService.VesselServiceCoreAPI.GetRescheduleWOForEdit(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing, task has been cancelled...
            }
            finally
            {
                RemoveIsBusy();
            }

            // The detail is replaced only when data arrives, otherwise any earlier detail is kept.
            // The new one is wired so that property changes refresh the commands and saves reach
            // OnSaveExecuted.
            if (data != null)
            {
                _rescheduleRequestDetail = new RescheduleWorkOrderDetailViewModel(data, NavigationContext) { IsViewMode = _isViewMode };
                _rescheduleRequestDetail.PropertyChanged += OnPropertyChanged;
                _rescheduleRequestDetail.SaveExecuted += OnSaveExecuted;
            }            
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Leaves ComponentDetails unchanged when there is no component id or no data comes back.
        /// </summary>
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
                // Do nothing, task has been cancelled...
            }
            finally
            {
                RemoveIsBusy();
            }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        /// <summary>
        /// Needs both a vessel id and a component id; otherwise the empty starting list gives a
        /// null hierarchy.
        /// </summary>
        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            AddIsBusy();

            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new Framework.Common.Model.VesselDetails.GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = null
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing, task has been cancelled...
            }
            finally
            {
                RemoveIsBusy();
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Ordered by Index from highest to lowest, so indexes 0, 1 and 2 are shown as 2,
                // 1, 0.
                ComponentHierarchy =
                        new List<ComponentHierarchyResponseViewModel>(
                            componentHierarchy.OrderByDescending(x => x.Index).Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
            }
            else
            {
                ComponentHierarchy = null;
            }
        }
        #endregion


        #region Clean Up
        /// <summary>
        /// Detaches the handlers on the request detail before cleaning it up, so its events no
        /// longer call into this view model.
        /// </summary>
        public override void Cleanup()
        {
            if (Tabs != null)
            {
                Tabs.CleanupItems();
                Tabs.Clear();
                Tabs.Cleanup();
                Tabs = null;
            }
            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }
            if (_rescheduleRequestDetail != null)
            {
                _rescheduleRequestDetail.PropertyChanged -= OnPropertyChanged;
                _rescheduleRequestDetail.SaveExecuted -= OnSaveExecuted;
                _rescheduleRequestDetail.Cleanup();
                _rescheduleRequestDetail = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_componentHierarchy != null)
            {
                if (_componentHierarchy.Any())
                {
                    _componentHierarchy.ForEach(hierarchy => hierarchy.Cleanup());
                }
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            _reopenCommand = null;
            _rejectRequestCommand = null;
            _approveRequestCommand = null;
            _navigateComponentDetailCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
