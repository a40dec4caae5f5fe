/*
 * Loads the data needed to reschedule one hotel defect work order, then builds the editable
 * reschedule request and the tabs that show it. Refresh reads the work order, parent id and vessel
 * id from a parameter dictionary and picks the save label from the interval type. It then starts
 * InitialiseAsync without awaiting it. InitialiseAsync awaits RefreshDetails, which runs five
 * loads in parallel that fill shared fields and properties, builds RescheduleRequest from them,
 * and only then builds the tabs. The send command is enabled only while the request is dirty, and
 * a successful save is broadcast through the messenger before the view closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.HotelDefectManager;
using System.Collections.Generic;
using System.Linq;
using RescheduleRequest = EvraTo.Contracts.Custom.PlannedMaintenance.RescheduleRequest;


namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.RescheduleAndApproveReschedule
{
    /// <summary>
    /// Work Order Reschedule Navigation View Model
    /// </summary>
    public partial class HotelDefectRescheduleNavigationViewModel : BaseNavigationViewModel
    {

         #region Class Members

        /// <summary>
        /// The work order identifier
        /// </summary>
        private string _workOrderId;

        /// <summary>
        /// The wo
        /// </summary>
        private HotelDefectWorkBasketResponseViewModel _selectedWo;

        /// <summary>
        /// The parent identifier
        /// </summary>
        private string _parentId;

        /// <summary>
        /// The vessel identifier
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The reschedule logs
        /// </summary>
        private List<RescheduleHMMWorkOrder> _logs;

        /// <summary>
        /// The due date
        /// </summary>
        private DateTime _dueDate;

        /// <summary>
        /// The  job interval type identifier
        /// </summary>
        private string _jobIntervalTypeId;

        /// <summary>
        /// The  component hierarchy
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;

        /// <summary>
        /// The component details
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetails;

        /// <summary>
        /// The vessel header detail
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// The items
        /// </summary>
        private TabCollectionViewModel _items;
        /// <summary>
        /// The header detail
        /// </summary>
        private HotelDefectWORescheduleHeaderDetailViewModel _headerDetails;

        /// <summary>
        /// The save button label
        /// </summary>
        string _saveButtonLabel;
        /// <summary>
        /// Text of the secondary button, set to "Cancel" by Refresh and switched between "Cancel"
        /// and "Close" by SetButtonsForTab.
        /// </summary>
        string _buttonText;
        /// <summary>
        /// Starts false and changes only when a tab reports its selection through SetButtonsForTab.
        /// </summary>
        bool _showCloseButton = false;
        /// <summary>
        /// The reschedule request
        /// </summary>
        private RescheduleHMMWorkOrderViewModel _recheduleRequest;
        #endregion Class Members

        /// <summary>
        /// Gets or sets the component hierarchy.
        /// </summary>
        /// <value>
        /// The component hierarchy.
        /// </value>
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get
            {
                return _componentHierarchy;
            }
            set
            {
                // Set from MvvmLight raises PropertyChanged only when the new value differs from
                // the stored one, and every setter below relies on this.
                Set(() => ComponentHierarchy, ref _componentHierarchy, value);
            }
        }

        /// <summary>
        /// The component details
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get
            {
                return _componentDetails;
            }
            set
            {
                Set(() => ComponentDetails, ref _componentDetails, value);
            }
        }

        /// <summary>
        /// Gets or sets the vessel header detail.
        /// </summary>
        /// <value>
        /// The vessel header detail.
        /// </value>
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

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public TabCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            // Private because only InitialiseTabs, the design-mode constructor and Cleanup replace
            // the tab collection.
            private set
            {
                Set(() => Items, ref _items, value);
            }
        }

        /// <summary>
        /// Gets or sets the header detail.
        /// </summary>
        /// <value>
        /// The header detail.
        /// </value>
        public HotelDefectWORescheduleHeaderDetailViewModel HeaderDetails
        {
            get
            {
                return _headerDetails;
            }
            set
            {
                Set(() => HeaderDetails, ref _headerDetails, value);
            }
        }

        /// <summary>
        /// Gets the save button label.
        /// </summary>
        /// <value>
        /// The save button label.
        /// </value>
        public string SaveButtonLabel
        {
            // There is no setter, so code that changes the label writes _saveButtonLabel and
            // raises PropertyChanged for SaveButtonLabel itself.
            get { return _saveButtonLabel; }
        }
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
        /// <summary>
        /// Gets or sets the reschedule request.
        /// </summary>
        /// <value>
        /// The reschedule request.
        /// </value>
        public RescheduleHMMWorkOrderViewModel RescheduleRequest
        {
            get
            {
                return _recheduleRequest;
            }
            set
            {
                Set(() => RescheduleRequest, ref _recheduleRequest, value);
            }
        }

        /// <summary>
        /// Created lazily by SendRequestCommand, so it can be null when RaiseCommandChanges runs.
        /// </summary>
        RelayCommand _sendRequestCommand;
        #region commands
        /// <summary>
        /// Gets the send request command.
        /// </summary>
        /// <value>
        /// The send request command.
        /// </value>
        public RelayCommand SendRequestCommand
        {
            get
            {

                // The command is created on first read and reused after that.
                // CanSendRescheduleRequest decides whether it can execute.
                return _sendRequestCommand = _sendRequestCommand ?? new RelayCommand(SendRescheduleRequest, CanSendRescheduleRequest);
            }
        }
        #endregion commands

        /// <summary>
        /// Initializes a new instance of the <see cref="HotelDefectRescheduleNavigationViewModel"/> class.
        /// </summary>
        public HotelDefectRescheduleNavigationViewModel() : base("Reschedule Work Order", "Reschedule Work Order", null)
        {

            // Only the designer path builds tabs here, and it builds three tabs with sample data.
            // At runtime the tabs come from InitialiseTabs after the data has loaded.
            if (IsInDesignMode)
            {
                Items = new TabCollectionViewModel(NavigationContext.DesignContext(), new HotelDefectRescheduleRequestTabViewModel(),
                    new HotelDefectRescheduleDetailsTabViewModel(), new HotelDefectRescheduleApproveRescheduleLogsViewModel());
                // Selects the first design tab so the designer shows content.
                Items.FirstOrDefault().IsSelected = true;
                ButtonText = "Cancel";
                _saveButtonLabel = "Send Request";
                RaisePropertyChanged(() => SaveButtonLabel);
            }
        }

        /// <summary>
        /// Refreshes the specified current.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Refresh(object parameter)
        {
            // When the parameter is not a dictionary, the fields from the previous call are kept
            // and the label below is recomputed from them. A missing key makes the indexer throw
            // KeyNotFoundException.
            if (parameter is Dictionary<string, object> ParameterData)
            {
                // The as-cast yields null for any other type, and the HdwId read below then
                // throws.
                _selectedWo = ParameterData["WorkOrderRequest"] as HotelDefectWorkBasketResponseViewModel;
                _parentId = (string)ParameterData["ParentId"];
                _vesselId = (string)ParameterData["VesselId"];

                _workOrderId = _selectedWo.HdwId;
                // A missing due date becomes default(DateTime), that is DateTime.MinValue, and
                // this value is carried into PreviousDueDate.
                _dueDate = (_selectedWo.DueDate == null) ? default(DateTime) : _selectedWo.DueDate.Value ;
                _jobIntervalTypeId = _selectedWo.JobIntervalTypeId;
            }

            // Periodic work orders get "Send Request", and every other interval type gets "Save".
            if (_jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Periodic))
            {
                _saveButtonLabel = "Send Request";
            }
            else
            {
                _saveButtonLabel = "Save";
            }

            RaisePropertyChanged(() => SaveButtonLabel);
            ButtonText = "Cancel";
            // Not awaited, so Refresh returns at the first await inside InitialiseAsync while the
            // loads are still running.
            InitialiseAsync();
        }

        /// <summary>
        /// Initialises the asynchronous.
        /// </summary>
        /// <returns>An awaitable task</returns>
        private async Task InitialiseAsync()
        {
            // refresh the data
            await RefreshDetails();

            if(_headerDetails != null)
            {
                // The interval type from the loaded header replaces the one read from the work
                // basket row, and the request and the tabs use this value.
                _jobIntervalTypeId = _headerDetails.ScheduledJobIntervalType;
            }

            // The previous due date, work order id and interval type all come from the fields
            // filled by Refresh and RefreshDetails.
            var workOrderDetailEntity = new RescheduleHMMWorkOrder
            {PreviousDueDate = _dueDate, HdwId=_workOrderId, ScheduleJobIntervalTypeId = _jobIntervalTypeId };
            // Only non-periodic work orders have RequestedDueDate filled with the current due
            // date. For periodic ones it is left unset.
            if (!(_jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Periodic)))
            {
                workOrderDetailEntity.RequestedDueDate = _dueDate;
            }
            RescheduleRequest = new RescheduleHMMWorkOrderViewModel(workOrderDetailEntity, NavigationContext, false);
            if (_headerDetails != null)
            {
                // Interval settings are copied only when a header was loaded; otherwise the
                // request keeps its defaults.
                RescheduleRequest.IntervalType = _headerDetails.DueDateIntervalTypeId;
                RescheduleRequest.Interval = Convert.ToInt32(_headerDetails.IntervalValue);
            }
            // Any property change on the request re-evaluates CanExecute, so the send button
            // follows IsDirty as the user edits.
            RescheduleRequest.PropertyChanged += (sender, e) =>
            {
                RaiseCommandChanges();
            };

            RescheduleRequest.SaveExecuted += (sender, e) =>
            {
                // Only a true result notifies the parent, which listens on the _parentId token,
                // and the pending reviews list, then closes. A false or null result leaves the
                // view open.
                if (e != null && e.Data)
                {
                    Messenger.Default.Send<bool>(e.Data, _parentId);
                    Messenger.Default.Send<bool>(true, "RefreshPendingReviews");
                    CloseAfterSave();
                }
            };
            RescheduleRequest.SetStartMarkDirty();

            // Runs last because the tabs take RescheduleRequest, _headerDetails and _logs as they
            // are at this point.
            InitialiseTabs();

        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Skipped when the command has not been created yet.
            if (_sendRequestCommand != null)
            {
                _sendRequestCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Refreshes the details.
        /// </summary>
        /// <returns>An awaitable task</returns>
        async Task RefreshDetails()
        {

            AddIsBusy();

            ReleaseCurrentCancelationToken();
            // The new token goes to four of the loads. The vessel header load does not take it.
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // Each load writes a different member, so their order of completion does not
                // matter. A cancellation is swallowed here, while any other exception passes up to
                // InitialiseAsync.
                await Task.WhenAll(GetVesselHeaderDetail(_vesselId),
                    GetHeaderDetails(cancelToken),
                    GetComponentDetails(cancelToken),
                    GetComponentHierarchy(cancelToken),
                    GetLogs(cancelToken));
            }

            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Paired with AddIsBusy above, so the busy count is restored even when a load
                // fails.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Initialises the tabs.
        /// </summary>
        private void InitialiseTabs()
        {
            // Passes a null entity to the tabs when GetHeaderDetails returned no header for this
            // work order.
            Items = new TabCollectionViewModel(NavigationContext, true,
                new HotelDefectRescheduleRequestTabViewModel(NavigationContext,_dueDate, RescheduleRequest, _headerDetails?.Entity, _logs, _jobIntervalTypeId) { Selected = SetButtonsForTab },
                new HotelDefectRescheduleDetailsTabViewModel(NavigationContext, _dueDate, _headerDetails?.Entity) { Selected = SetButtonsForTab }
                );

            // Gives the tab collection the header view model, which is null if no header was
            // found.
            Items.Refresh(_headerDetails);
        }
        private bool CanSendRescheduleRequest()
        {
            // False until a request exists and has unsaved changes.
            return RescheduleRequest != null && RescheduleRequest.IsDirty;
        }

        /// <summary>
        /// Sends the reschedule request.
        /// </summary>
        private void SendRescheduleRequest()
        {

            // The returned task is kept in a discard variable and not awaited, so the command
            // returns at once.
            var dummy = RequestReschedule();

        }

        /// <summary>
        /// Requests the reschedule.
        /// </summary>
        /// <returns>An awaitable task</returns>
        private async Task RequestReschedule()
        {

            AddIsBusy();

            // An invalid request is not saved, but the busy flag is still removed below.
            if (RescheduleRequest != null && RescheduleRequest.Validate())
            {
                await RescheduleRequest.Save();
            }
            RemoveIsBusy();

        }
        /// <summary>
        /// Sets the buttons for the selected tab.
        /// </summary>
        public void SetButtonsForTab(bool showCloseButton)
        {
            // True shows "Close" and the close button, and false shows "Cancel" and hides it.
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

        /// <summary>
        /// Gets the component hierarchy.
        /// </summary>
        /// <returns></returns>
        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            // Starts as an empty list, so a skipped or cancelled call falls through to the null
            // branch below.
            List<Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse> componentHierarchy = new List<Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse>();
            try
            {
                // All three values are needed: the vessel id, a selected work order and its PtrId.
                if (!string.IsNullOrWhiteSpace(_vesselId) && _selectedWo != null && !string.IsNullOrWhiteSpace(_selectedWo.PtrId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new Framework.Common.Model.VesselDetails.GetComponentHierarchyRequest { VesselId = _vesselId, ComponentId = _selectedWo.PtrId, SystemAreaId = null }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Reversed by Index, so entries with Index 0, 1 and 2 come out in the order 2, 1,
                // 0.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            { 
                // An empty or missing result clears the hierarchy to null rather than to an empty
                // list.
                ComponentHierarchy = null;
            }
        }

        /// <summary>
        /// Gets the component details.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns>An awaitable task</returns>
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            Contracts.Custom.PlannedMaintenance.ComponentSearchResponse componentDetail=null;
            try
            {
                // Without a PtrId, no call is made.
                if (_selectedWo != null && !string.IsNullOrWhiteSpace(_selectedWo.PtrId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails( _selectedWo.PtrId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }

            // When nothing comes back, ComponentDetails keeps whatever value it had before.
            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        /// <summary>
        /// Gets the vessel header detail.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {

            // The vessel header view model is created once and reused on later refreshes, where
            // only its VesselId changes.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            // Adds its own busy count on top of the one held by RefreshDetails.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();

        }

        /// <summary>
        /// Gets the reschedule header details.
        /// </summary>
        /// <returns>An awaitable task</returns>
        private async Task GetHeaderDetails(CancellationToken cancelToken)
        {
            Contracts.Custom.HotelDefectManager.HotelDefectWORescheduleHeaderDetail headerDetail = null;

            try
            {

                // With no work order id the service is not called, and HeaderDetails keeps its
                // earlier value.
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    headerDetail = await VMService.DataService.VesselHDMService.GetHMMWORescheduleHeaderDetail(new HMMWORescheduleHeaderDetailRequest()
                    {VesselId =_vesselId, HdwId = _workOrderId}, cancelToken);
                }

            }
            catch (OperationCanceledException)
            {

            }

            if (headerDetail != null)
            {
                // The due date from the selected work basket row overrides the one in the loaded
                // header.
                HeaderDetails = new HotelDefectWORescheduleHeaderDetailViewModel(headerDetail, NavigationContext, false) { DueDate=_selectedWo.DueDate };
            }
        }
        /// <summary>
        /// Gets the log.
        /// </summary>
        /// <returns></returns>
        private async Task GetLogs(CancellationToken cancelToken)
        {
            try
            {
                // GetActive is false in this request. When the work order id is blank or the call
                // is cancelled, _logs keeps its previous list.
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    _logs = await VMService.DataService.VesselHDMService.GetHMMWorkOrderRescheduleLog(new HMMWorkOrderRescheduleLogRequest()
                    { HdwId =(_workOrderId), GetActive= false}, cancelToken);
                }

                }
            catch (OperationCanceledException)
            {

            }
          
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // The tabs are cleaned up one by one first, then the collection is emptied and cleaned
            // up, and last the property is nulled.
            if (Items != null)
            {
                Items.CleanupItems();
                Items.Clear();
                Items.Cleanup();
                Items = null;
            }

            // cleanup the reschedule request
            if (RescheduleRequest != null)
            {
                // Cleans up the request, whose PropertyChanged and SaveExecuted handlers were
                // attached in InitialiseAsync, and then drops it.
                RescheduleRequest.Cleanup();
                RescheduleRequest = null;
            }

            if (_headerDetails != null)
            {
                // Writes the field directly, so no PropertyChanged is raised for HeaderDetails.
                _headerDetails = null;
            }

            if (_logs != null)
            {
                _logs.Clear();
                // The list is cleared before the reference is dropped.
                _logs = null;
            }


            if (_sendRequestCommand != null)
            {
                // Dropping the command means a later read of SendRequestCommand would create a new
                // one.
                _sendRequestCommand = null;
            }

            // The base cleanup runs after this class has released its own members.
            base.Cleanup();
        }
    }
}
