/*
 * The view model drives a screen where a pending reschedule request for a hotel defect work order
 * is approved or rejected. Refresh reads identifiers from a navigation parameter dictionary and
 * loads vessel, header, component, hierarchy, request and log data concurrently under one
 * cancellation token. It then copies interval data onto the loaded request, builds two tabs and
 * re-evaluates the commands. Approve and reject each set a status, validate, stamp the work order
 * id and save. The request's SaveExecuted event then sends messages and closes the screen, and
 * Cleanup releases tabs, loaded data and commands.
 */
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.RescheduleAndApproveReschedule
{
    #region using directives
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.HotelDefectManager;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.DataServices.CoreApiServices;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using EvraTo.Framework.Common.Model.VesselHDM;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Properties;
    #endregion using directives

    public partial class HotelDefectApproveRescheduleNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set from the navigation parameter in Refresh. Each loader checks its ids for null or
        /// whitespace and skips its service call when one is missing.
        /// </summary>
        private string _workOrderId;
        private string _parentId;
        private string _vesselId;
        /// <summary>
        /// Holds the value of the "ComponentId" key and is used as the component id for the
        /// hierarchy and component detail requests.
        /// </summary>
        private string _ptrId;

        #region Observable Fields

        /// <summary>
        /// Filled by GetLogs and handed to the request tab. It keeps its earlier value when the
        /// call is skipped or cancelled.
        /// </summary>
        private List<RescheduleHMMWorkOrder> _logs;
        /// <summary>
        /// Created only when GetRescheduleRequestDetails receives data, so it can be null. Both
        /// commands stay disabled while it is null.
        /// </summary>
        private RescheduleHMMWorkOrderViewModel _rescheduleRequestDetail;
        private System.DateTime _dueDate;
        private string _jobIntervalTypeId;
        /// <summary>
        /// Taken from the parameter and compared with _globalRescheduleCount in
        /// ApproveRescheduleRequest to decide whether a confirmation is required.
        /// </summary>
        private int? _rescheduleCount;
        /// <summary>
        /// Copied from the global settings on each refresh. When the settings are null it keeps any
        /// earlier value.
        /// </summary>
        private int? _globalRescheduleCount;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetails;
        private Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel _vesselHeaderDetail;

        private EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectWORescheduleHeaderDetailViewModel _headerDetails;

        #endregion Observable Fields

        #region Tabs Fields

        private TabCollectionViewModel _items;

        #endregion Tabs Fields

        #region UI Fields

        private string _buttonText;

        private bool _showCloseButton;

        #endregion UI Fields

        #region Commands

        /// <summary>
        /// Both commands are created lazily by their getters and set back to null in Cleanup.
        /// </summary>
        private RelayCommand _approveRequestCommand;
        private RelayCommand _rejectRequestCommand;

        #endregion Commands

        #endregion Fields

        #region Observable Properties

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get => _componentHierarchy;
            set => Set(() => ComponentHierarchy, ref _componentHierarchy, value);
        }

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get => _componentDetails;
            set => Set(() => ComponentDetails, ref _componentDetails, value);
        }

        public Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        public HotelDefectWORescheduleHeaderDetailViewModel HeaderDetails
        {
            get => _headerDetails;
            set => Set(() => HeaderDetails, ref _headerDetails, value);
        }

        #endregion Observable Properties

        #region Tabs Properties

        public TabCollectionViewModel Items
        {
            get { return _items; }
            // The private setter is used only by the design-time constructor, InitialiseTabs and
            // Cleanup, so each refresh replaces the whole tab collection.
            private set { Set(() => Items, ref _items, value); }
        }

        #endregion Tabs Properties

        #region UI Properties

        /// <summary>
        /// Gets or sets the value displaying on cancel close button.
        /// </summary>
        public string ButtonText
        {
            get { return _buttonText; }
            set { Set(() => ButtonText, ref _buttonText, value); }
        }

        public bool ShowCloseButton
        {
            get { return _showCloseButton; }
            set { Set(() => ShowCloseButton, ref _showCloseButton, value); }
        }

        #endregion UI Properties

        #region Commands

        #region Command: Approve Reschedule Request
        /// <summary>
        /// Gets the command which approves the reschedule request.
        /// </summary>
        public RelayCommand ApproveRequestCommand
        {
            get
            {
                // Created on first access. Until then RaiseCommandChanges skips this command.
                return _approveRequestCommand
                    ?? (_approveRequestCommand = new RelayCommand(ApproveRescheduleRequest, CanApproveRescheduleRequest));
            }
        }

        #endregion Command: Approve Reschedule Request

        #region Command: Reject Reschedule Request
        /// <summary>
        /// Gets the command which rejects the reschedule request.
        /// </summary>
        public RelayCommand RejectRequestCommand
        {
            get
            {
                return _rejectRequestCommand
                    ?? (_rejectRequestCommand = new RelayCommand(RejectRescheduleRequest, CanRejectRescheduleRequest));
            }
        }
        #endregion Command: Reject Reschedule Request

        #endregion Commands

        #region Constructor

        /// <summary>
        /// At run time Items stays null until Refresh builds it. Only in design mode are
        /// placeholder tabs created, and these include a logs tab that InitialiseTabs does not add.
        /// </summary>
        public HotelDefectApproveRescheduleNavigationViewModel()
            : base("Approve Reschedule Work Order", "Approve Reschedule Work Order", null)
        {
            if (IsInDesignMode)
            {
                Items = new TabCollectionViewModel(Common.Services.Default.NavigationContext.DesignContext(),
                new HotelDefectApproveRescheduleRequestTabViewModel(),
                new HotelDefectRescheduleDetailsTabViewModel(),
                new HotelDefectRescheduleApproveRescheduleLogsViewModel());
            }
        }

        #endregion Constructor

        #region Methods

        #region Database
        /// <summary>
        /// The order matters: parse the parameter, read the global limit, load everything, then
        /// adjust the request, build tabs and refresh commands. A parameter that is not a
        /// dictionary leaves the ids from the previous refresh in place. A dictionary that lacks
        /// any of the keys throws on the indexer.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            Dictionary<string, object> workOrderParameter = parameter as Dictionary<string, object>;
            if (workOrderParameter != null)
            {
                _workOrderId = (string)workOrderParameter["WorkOrderId"];
                _parentId = (string)workOrderParameter["ParentId"];
                _vesselId = (string)workOrderParameter["VesselId"];
                _ptrId = (string)workOrderParameter["ComponentId"];
                // Convert.ToDateTime returns DateTime.MinValue for a null value and parses a
                // string using the current culture.
                _dueDate = Convert.ToDateTime(workOrderParameter["DueDate"]);
                _jobIntervalTypeId = (string)workOrderParameter["JobIntervalTypeId"];
                // Unboxing to int? accepts a boxed int or null. Any other boxed type, such as a
                // long, throws InvalidCastException.
                _rescheduleCount = (int?)workOrderParameter["RescheduleCount"];
            }

            if (VMService.ModuleService.GlobalSettings != null)
            {
                _globalRescheduleCount = VMService.ModuleService.GlobalSettings.PMWORescheduleMaxLimit;
            }

            // Starts as "Cancel". SetButtonsForTab changes it when a tab is selected.
            ButtonText = "Cancel";

            await RefreshDetails();

            // The header and the request come from separate parallel loads, so this copy can only
            // run after both have finished. It is skipped if either one failed to load.
            if (_headerDetails != null && _rescheduleRequestDetail != null)
            {
                _rescheduleRequestDetail.IntervalType = _headerDetails.DueDateIntervalTypeId;
                _rescheduleRequestDetail.Interval = Convert.ToInt32(_headerDetails.IntervalValue);
            }

            // Runs after the interval assignments above so that they come before this call on the
            // request.
            _rescheduleRequestDetail?.SetStartMarkDirty();

            // The tabs receive the loaded objects through their constructors, so they must be
            // built after loading.
            InitialiseTabs();

            // The request has only just been created, so the commands' enabled state must be
            // re-evaluated.
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            if (_approveRequestCommand != null)
            {
                _approveRequestCommand.RaiseCanExecuteChanged();
            }
            if (_rejectRequestCommand != null)
            {
                _rejectRequestCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Increments the busy state and swaps in a fresh cancellation token shared by the loaders.
        /// It then awaits all six loads together. Each loader catches OperationCanceledException
        /// itself, so a cancelled load does not fail WhenAll. The busy state is removed in finally,
        /// even when another exception propagates.
        /// </summary>
        private async Task RefreshDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            try
            {
                // GetVesselHeaderDetail takes no token, so it cannot be cancelled through this
                // refresh's token.
                await Task.WhenAll(
                    GetVesselHeaderDetail(_vesselId),
                    GetHeaderDetails(cancelToken),
                    GetComponentDetails(cancelToken),
                    GetComponentHierarchy(cancelToken),
                    GetRescheduleRequestDetails(cancelToken),
                    GetLogs(cancelToken)
                );
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion Database

        #region Initialisation

        private void InitialiseTabs()
        {
            // Both tabs call SetButtonsForTab when selected. If the header did not load, the
            // null-conditional passes a null entity to both tabs.
            Items = new TabCollectionViewModel(
                NavigationContext,
                true,
                new HotelDefectApproveRescheduleRequestTabViewModel(NavigationContext, _workOrderId, _dueDate, _rescheduleRequestDetail, _headerDetails?.Entity, _logs, _jobIntervalTypeId)
                {
                    Selected = SetButtonsForTab
                },
                new HotelDefectRescheduleDetailsTabViewModel(NavigationContext, _dueDate, _headerDetails?.Entity)
                {
                    Selected = SetButtonsForTab
                }
            );
        }

        #endregion Initialisation

        #region UI Command Methods
        /// <summary>
        /// Requires a loaded request with a NewDueDate. It is re-checked whenever the request
        /// raises PropertyChanged.
        /// </summary>
        private bool CanApproveRescheduleRequest()
        {
            return _rescheduleRequestDetail != null && _rescheduleRequestDetail.NewDueDate.HasValue;
        }

        private bool CanRejectRescheduleRequest()
        {
            return _rescheduleRequestDetail != null && _rescheduleRequestDetail.NewDueDate.HasValue;
        }

        /// <summary>
        /// The status is set to Approved before Validate runs, so validation sees it, and the
        /// status stays Approved even when validation fails. If both counts are known and the
        /// request count equals the limit minus one, a confirmation dialog is shown instead of
        /// saving. For example, with a limit of 3 and a count of 2 the dialog appears, while a
        /// count of 1 saves at once. In the dialog case the save happens in
        /// ConfirmApprovedRescheduleWorkOrder.
        /// </summary>
        private async void ApproveRescheduleRequest()
        {
            AddIsBusy();
            if (_rescheduleRequestDetail != null)
            {
                _rescheduleRequestDetail.RescheduleStatus = WorkOrderRescheduleStatus.Approved;
                if (_rescheduleRequestDetail.Validate())
                {
                    // kindly discuss with FM prior to approval
                    if ((_rescheduleCount.HasValue && _globalRescheduleCount.HasValue) && _rescheduleCount == (_globalRescheduleCount - 1))
                    {
                        VMService.DialogService.Confirm("Kindly discuss with fleet manager prior to approval.\nDo you want to continue?", ConfirmApprovedRescheduleWorkOrder);
                    }
                    else
                    {
                        _rescheduleRequestDetail.HdwId = _workOrderId;
                        await _rescheduleRequestDetail.Save();
                    }
                }
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Only an explicit true proceeds. False or null leaves the request unsaved. The returned
        /// task is discarded, so this callback does not wait for the save.
        /// </summary>
        private void ConfirmApprovedRescheduleWorkOrder(bool? confirm)
        {
            if (confirm == true)
            {
                _ = ApproveReschedule();
            }
        }

        /// <summary>
        /// Repeats the id stamping and save of the direct path under its own busy mark. The dialog
        /// is shown only when the request is non-null.
        /// </summary>
        private async Task ApproveReschedule()
        {
            AddIsBusy();
            _rescheduleRequestDetail.HdwId = _workOrderId;
            await _rescheduleRequestDetail.Save();
            RemoveIsBusy();
        }

        /// <summary>
        /// Subscribed in GetRescheduleRequestDetails, so it runs after both approve and reject
        /// saves. It sends the save result to recipients registered with the parent id token,
        /// signals "RefreshPendingReviews", and then closes the screen.
        /// </summary>
        private void rescheduleRequestDetail_SaveExecuted(object sender, Common.Events.EventArgs<bool> eventAgrs)
        {
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(eventAgrs.Data, _parentId);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, "RefreshPendingReviews");
            CloseAfterSave();
        }

        /// <summary>
        /// Unlike approval, rejection never asks for confirmation, whatever the reschedule counts
        /// are.
        /// </summary>
        private async void RejectRescheduleRequest()
        {
            AddIsBusy();
            if (_rescheduleRequestDetail != null)
            {
                _rescheduleRequestDetail.RescheduleStatus = WorkOrderRescheduleStatus.Rejected;
                if (_rescheduleRequestDetail.Validate())
                {
                    _rescheduleRequestDetail.HdwId = _workOrderId;
                    await _rescheduleRequestDetail.Save();
                }
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// The tab passes true to show "Close" with the close button visible, or false to show
        /// "Cancel" with it hidden.
        /// </summary>
        public void SetButtonsForTab(bool showCloseButton)
        {
            if (showCloseButton)
            {
                ButtonText = "Close";
                ShowCloseButton = showCloseButton;
            }
            else
            {
                ButtonText = "Cancel";
                ShowCloseButton = showCloseButton;
            }
        }

        #endregion UI Command Methods

        #region Core API Database

        /// <summary>
        /// Get the reschedule header details from the Core API
        /// </summary>
        private async Task GetHeaderDetails(CancellationToken cancelToken)
        {
            // Loads only when a work order id exists. On cancellation headerDetail stays null and
            // HeaderDetails keeps its previous value. The view model's DueDate is overwritten with
            // the due date from the parameter.
            HotelDefectWORescheduleHeaderDetail headerDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    headerDetail = await VMService.DataService.VesselHDMService.GetHMMWORescheduleHeaderDetail(new HMMWORescheduleHeaderDetailRequest
                    {
                        VesselId = _vesselId,
                        HdwId = _workOrderId                        
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (headerDetail != null)
            {
                HeaderDetails = new HotelDefectWORescheduleHeaderDetailViewModel(headerDetail, base.NavigationContext, false)
                {
                    DueDate = _dueDate
                };
            }
        }

        /// <summary>
        /// Get ComponentHierarchy from the Core API
        /// </summary>
        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            // Starts as an empty list. A skipped call, a cancelled call or an empty result
            // therefore sets ComponentHierarchy to null rather than to an empty list.
            List<Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse> componentHierarchy = new List<Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse>();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_ptrId))
                {
                    var request = new GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _ptrId,
                        SystemAreaId = null
                    };
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Sorts by Index in descending order, so indexes 0, 1, 2 become 2, 1, 0.
                // Reassigning the property raises a second change notification.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        /// <summary>
        /// Get ComponentDetails from the Core API
        /// </summary>
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            // When nothing is loaded, ComponentDetails keeps the value from an earlier refresh.
            Contracts.Custom.PlannedMaintenance.ComponentSearchResponse componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_ptrId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_ptrId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        /// <summary>
        /// The vessel header view model is created once and reused on later refreshes, with only
        /// its VesselId updated. Its own busy mark nests inside the one held by RefreshDetails.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Gets the WO logs that was performed on WO
        /// </summary>
        private async Task GetLogs(CancellationToken cancelToken)
        {
            // Requests the logs for the work order with GetActive set to false. A skipped or
            // cancelled call leaves _logs unchanged.
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    _logs = await VMService.DataService.VesselHDMService.GetHMMWorkOrderRescheduleLog(new HMMWorkOrderRescheduleLogRequest()
                    {
                        HdwId = _workOrderId,
                        GetActive = false
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Get the Reschedule WO from the database 
        /// </summary>
        private async Task GetRescheduleRequestDetails(CancellationToken cancelToken)
        {
            // Each successful load creates a new request view model. Any property change on it
            // re-evaluates both commands, and its SaveExecuted event leads to the messaging and
            // closing in rescheduleRequestDetail_SaveExecuted.
            RescheduleHMMWorkOrder data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    data = await VMService.DataService.VesselHDMService.GetRescheduleHMMWOForEdit(_workOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (data != null)
            {
                _rescheduleRequestDetail = new RescheduleHMMWorkOrderViewModel(data, base.NavigationContext, false)
                {
                    ScheduleJobIntervalTypeId = _jobIntervalTypeId
                };
                _rescheduleRequestDetail.PropertyChanged += (sender, e) =>
                {
                    RaiseCommandChanges();
                };
                _rescheduleRequestDetail.SaveExecuted += rescheduleRequestDetail_SaveExecuted;
            }
        }
        #endregion Core API Database

        #region Cleanup

        /// <summary>
        /// Cleans up, clears and releases the tabs, then drops the loaded data and commands. The
        /// commands are set to null, so their getters would build new ones on next access. The
        /// request is cleaned up before base.Cleanup runs. _headerDetails is cleared through the
        /// field, so no change notification is raised.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.CleanupItems();
                Items.Clear();
                Items.Cleanup();
                Items = null;
            }
            if (_headerDetails != null)
            {
                _headerDetails = null;
            }
            if (_logs != null)
            {
                _logs.Clear();
                _logs = null;
            }
            if (_approveRequestCommand != null)
            {
                _approveRequestCommand = null;
            }
            if (_rejectRequestCommand != null)
            {
                _rejectRequestCommand = null;
            }
            if (_rescheduleRequestDetail != null)
            {
                _rescheduleRequestDetail.Cleanup();
                _rescheduleRequestDetail = null;
            }
            base.Cleanup();
        }

        #endregion Cleanup
        #endregion Methods
    }
}
