/*
 * Drives a screen for requesting or drafting a new due date for a planned work order. RefreshAsync
 * copies a dictionary of navigation values into fields, loads the reschedule header, vessel
 * header, component details and component hierarchy together, and then either fetches an existing
 * reschedule request or builds a new one from the loaded header. It then builds the tabs once,
 * hands them the current request and re-evaluates the command states. Send and save-as-draft stamp
 * a status on the request, validate it and call its Save. A successful save comes back through the
 * request's SaveExecuted event, which broadcasts messages and closes the screen. Cleanup unhooks
 * those events and releases the child view models.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder
{
    public class RescheduleWorkOrderNavigationViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Taken from the required "WorkOrderId" value; it keys the header fetch, the reschedule
        /// detail fetch and the logs tab, and each of those fetches is skipped when it is blank.
        /// </summary>
        private string _workOrderId;
        /// <summary>
        /// Optional "RescheduleStatus" value. When it is not blank, both save commands are enabled
        /// even if nothing has been edited, and it is sent along when an existing request is
        /// fetched.
        /// </summary>
        private string _rescheduleStatusId;

        private string _vesselId;
        /// <summary>
        /// Used as the Messenger token for the first success message after a save.
        /// </summary>
        private string _parentId;

        /// <summary>
        /// Filled only by GetHeaderDetails and used as OriginalDueDate when a new request is built,
        /// so the header must be loaded first.
        /// </summary>
        private DateTime _dueDate;
        private string _scheduleTaskId;
        private string _componentId;
        /// <summary>
        /// Optional "IsViewMode" value, false when absent; it is passed to a fetched request and
        /// forces the button to read "Close".
        /// </summary>
        private bool _isViewMode;

        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetails;
        private WorkOrderRescheduleHeaderDetailViewModel _headerDetails;
        private TabCollectionViewModel _tabs;
        private string _buttonText;
        private bool _showCloseButton;
        /// <summary>
        /// Replaced on every refresh. The screen subscribes to its PropertyChanged and SaveExecuted
        /// events to drive command states and closing.
        /// </summary>
        private RescheduleWorkOrderDetailViewModel _rescheduleRequest;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        #endregion Variables

        #region Properties

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        public WorkOrderRescheduleHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        public TabCollectionViewModel Tabs
        {
            get { return _tabs; }
            private set { Set(() => Tabs, ref _tabs, value); }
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

        public RescheduleWorkOrderDetailViewModel RescheduleRequest
        {
            get { return _rescheduleRequest; }
            set { Set(() => RescheduleRequest, ref _rescheduleRequest, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        #endregion Properties

        #region Commands

        #region NavigateComponentDetailCommand

        private RelayCommand _navigateComponentDetailCommand;

        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // Created on first access. Cleanup clears the field, so an access after Cleanup
                // builds a new command.
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        #endregion NavigateComponentDetailCommand

        #region SendRequestCommand

        private RelayCommand _sendRequestCommand;

        public RelayCommand SendRequestCommand
        {
            get
            {
                // The CanExecute check is re-run through RaiseCommandChanges, after a refresh and
                // on every property change of RescheduleRequest.
                return _sendRequestCommand ?? (_sendRequestCommand = new RelayCommand(SendRescheduleRequest, CanSendRescheduleRequest));
            }
        }

        #endregion SendRequestCommand

        #region SaveAsDraftCommand

        private RelayCommand _saveAsDraftCommand;

        public RelayCommand SaveAsDraftCommand
        {
            get
            {
                return _saveAsDraftCommand ?? (_saveAsDraftCommand = new RelayCommand(SaveAsDraft, CanSaveAsDraft));
            }
        }

        #endregion SaveAsDraftCommand

        #endregion Commands

        #region Constructor

        public RescheduleWorkOrderNavigationViewModel() : base("Reschedule Work Order", "Reschedule Work Order", null)
        {
            // At run time the constructor builds nothing more; tabs and the request are created in
            // RefreshAsync. Only the designer gets these sample tabs made with parameterless
            // constructors.
            if (IsInDesignMode)
            {
                this.Tabs = new TabCollectionViewModel(Common.Services.Default.NavigationContext.DesignContext(), new TabItemViewModel[]
                {
                  new RescheduleRequestTabViewModel(),
                  new JobDescriptionTabViewModel(),
                  new LogsTabViewModel(),
                });

                Tabs.FirstOrDefault().IsSelected = true;

                this.ButtonText = "Cancel";
            }
        }

        #endregion Constructor

        #region Methods

        public async override Task RefreshAsync(object parameter)
        {
            // Must run first, because every loader below reads the fields it sets.
            ExtractParameters(parameter);

            ReleaseCurrentCancelationToken();
            // This token goes to three of the four loads; the vessel header load takes none.
            var cancelToken = CreateCurrentCancelationToken();

            // Each loader swallows OperationCanceledException, so a cancelled load leaves its data
            // unset and WhenAll does not throw for it. The header has to be complete here, because
            // the PorId test and InitialiseRescheduleRequest both read it.
            await Task.WhenAll(GetHeaderDetails(cancelToken), GetVesselHeaderDetail(), GetComponentDetails(cancelToken), GetComponentHierarchy(cancelToken));

            SetButtonsLabels();

            // A PorId on the header means a request already exists and is fetched for editing;
            // otherwise a fresh request is seeded from the header and navigation values.
            if (this.HeaderDetails != null && !string.IsNullOrWhiteSpace(this.HeaderDetails.PorId))
            {
                await GetRescheduleWorkOrderDetail();
            }
            else
            {
                InitialiseRescheduleRequest();
            }

            // Tabs are built only on the first refresh. RefreshTabs then hands the current request
            // to the existing tabs, so later refreshes reach them with the newly created request
            // object.
            InitialiseTabs();
            RefreshTabs();

            // The request now exists, so the CanExecute results may have changed.
            RaiseCommandChanges();
        }

        /// <summary>
        /// The commands are created lazily, so one that has never been accessed is skipped.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_sendRequestCommand != null)
                _sendRequestCommand.RaiseCanExecuteChanged();

            if (_saveAsDraftCommand != null)
                _saveAsDraftCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        public override bool Validate()
        {
            // A missing request counts as valid. The request is validated before the base check,
            // so both always run and both can mark errors.
            var validRescheduleRequest = true;

            if (_rescheduleRequest != null)
                validRescheduleRequest = _rescheduleRequest.Validate();

            return base.Validate() && validRescheduleRequest;
        }

        private async Task GetRescheduleWorkOrderDetail()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // Creates a token of its own for this fetch, separate from the one RefreshAsync passed
            // to the parallel loads.
            var cancelToken = CreateCurrentCancelationToken();
            RescheduleWorkOrderDetail data = null;

            try
            {
                // With no work order id, or when the fetch is cancelled, data stays null and a
                // blank request view model is built below.
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    var request = new RescheduleRequest()
                    {
                        WorkOrderId = _workOrderId,
                        PorId = HeaderDetails?.PorId,
                        RescheduleStatus = _rescheduleStatusId,
                    };

                    data = await VMService.DataService.VesselServiceCoreAPI.GetRescheduleWOForEdit(request, cancelToken);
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
                RescheduleRequest = new RescheduleWorkOrderDetailViewModel(data, NavigationContext);
            }
            else
            {
                RescheduleRequest = new RescheduleWorkOrderDetailViewModel(NavigationContext);
            }

            // Both branches end here, so a fetched request and a blank one get the same flags and
            // event subscriptions.
            RescheduleRequest.IsRescheduleRequest = true;
            RescheduleRequest.IsViewMode = _isViewMode;
            if (_headerDetails != null)
            {
                // The interval comes from the header, which GetHeaderDetails always sets, either
                // fetched or blank, during a refresh.
                RescheduleRequest.Interval = Convert.ToInt32(_headerDetails.IntervalValue);
            }

            // Cleanup removes these two handlers.
            RescheduleRequest.PropertyChanged += OnPropertyChanged;
            RescheduleRequest.SaveExecuted += OnSaveExecuted;
        }

        private void InitialiseRescheduleRequest()
        {
            // Seeds a new request from the navigation values and the loaded header. Interval
            // fields stay null when no header is held.
            var data = new RescheduleWorkOrderDetail()
            {
                OriginalDueDate = _dueDate,
                PwoId = _workOrderId,
                VesselId = _vesselId,
                PstId = _scheduleTaskId,
                OriginalInterval = _headerDetails?.IntervalValue,
                PjiId = _headerDetails?.DueDateIntervalTypeId
            };

            this.RescheduleRequest = new RescheduleWorkOrderDetailViewModel(data, this.NavigationContext);

            if (_headerDetails != null)
            {
                RescheduleRequest.Interval = Convert.ToInt32(_headerDetails.IntervalValue);
            }

            RescheduleRequest.PropertyChanged += OnPropertyChanged;
            RescheduleRequest.SaveExecuted += OnSaveExecuted;
        }

        private void NavigateComponentDetail()
        {
            // Does nothing until the vessel header has loaded a VesselDetail. Each call to
            // GetSelectedVessel builds a separate menu item.
            if (GetSelectedVessel() != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, _componentId,
                    ID, GetSelectedVessel(), null, true, false, false, null, false);
            }
        }

        /// <summary>
        /// Builds a new vessel menu item from the loaded vessel detail on every call, or returns
        /// null when none is loaded.
        /// </summary>
        private UserMenuItem GetSelectedVessel()
        {
            if (_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null)
            {
                return new UserMenuItem() { DisplayText = _vesselHeaderDetail.VesselDetail.Name, Identifier = _vesselHeaderDetail.VesselDetail.Id, UserMenuItemType = UserMenuItemType.Vessel };
            }
            return null;
        }

        /// <summary>
        /// Any property change on the request re-evaluates both save commands, so a change that
        /// sets IsDirty can enable them.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Acts only on a successful save (Data true). It sends true on the parent token and on the
        /// shared reschedule token, then a refresh-required status on the work order token, and
        /// closes the screen only after all three messages are sent.
        /// </summary>
        private void OnSaveExecuted(object sender, EventArgs<bool> e)
        {
            if (e != null && e.Data)
            {
                Messenger.Default.Send(e.Data, _parentId);
                Messenger.Default.Send(e.Data, "RescheduleWorkOrderToken");
                Messenger.Default.Send<JobStatus?>(JobStatus.RefreshRequired, "WorkOrderRefreshToken");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// In view mode the button reads "Close" and the close button is shown. Otherwise only the
        /// text changes, and ShowCloseButton keeps its current value.
        /// </summary>
        private void SetButtonsLabels()
        {
            if (_isViewMode)
            {
                this.ButtonText = "Close";
                this.ShowCloseButton = true;
            }
            else
            {
                this.ButtonText = "Cancel";
            }
        }

        /// <summary>
        /// A parameter that is not a Dictionary&lt;string, object&gt; leaves every field as it was.
        /// The first four keys are required: a missing key throws KeyNotFoundException, and a
        /// non-string value throws InvalidCastException.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var paramDic = parameter as Dictionary<string, object>;
                if (paramDic != null)
                {
                    _workOrderId = (string)paramDic["WorkOrderId"];
                    _parentId = (string)paramDic["ParentId"];
                    _scheduleTaskId = (string)paramDic["ScheduleTaskId"];
                    _vesselId = (string)paramDic["VesselId"];
                    _componentId = paramDic.ContainsKey("ComponentId") ? (string)paramDic["ComponentId"] : null;
                    _rescheduleStatusId = paramDic.ContainsKey("RescheduleStatus") ? (string)paramDic["RescheduleStatus"] : null;
                    // The key may be absent, but when present its value must be a boxed bool;
                    // unboxing a null value throws.
                    _isViewMode = paramDic.ContainsKey("IsViewMode") && (bool)paramDic["IsViewMode"];
                }
            }
        }

        /// <summary>
        /// The job description tab gets the header and the logs tab gets the work order id as they
        /// are at creation. Later refreshes pass only the request through Refresh. Every tab
        /// reports selection to SetButtonsForTab.
        /// </summary>
        private void InitialiseTabs()
        {
            if (_tabs == null)
            {
                Tabs = new TabCollectionViewModel(NavigationContext, true, new TabItemViewModel[]
                {
                  new RescheduleRequestTabViewModel(NavigationContext,RescheduleRequest){Selected= SetButtonsForTab},
                  new JobDescriptionTabViewModel(NavigationContext, _headerDetails){Selected=SetButtonsForTab},
                  new LogsTabViewModel(NavigationContext, _workOrderId){Selected=SetButtonsForTab},
                });
            }
        }

        private void RefreshTabs()
        {
            if (_tabs != null)
            {
                Tabs.Refresh(RescheduleRequest);
            }
        }

        private bool CanSendRescheduleRequest()
        {
            // Example: a new request with no edits and no RescheduleStatus gives false. Once
            // IsDirty becomes true and the request raises PropertyChanged, it gives true.
            return (RescheduleRequest != null && RescheduleRequest.IsDirty) || !string.IsNullOrWhiteSpace(_rescheduleStatusId);
        }

        private void SendRescheduleRequest()
        {
            // Send stamps Pending and draft stamps Started. The status is set before validation,
            // so it stays on the request even when Validate fails.
            SetSave(WorkOrderRescheduleStatus.Pending.GetKeyValue());

            if (Validate())
            {
                // The save task is started without being awaited, so the command returns at once
                // while the busy indicator covers the save.
                _ = RequestReschedule();
            }
        }

        private bool CanSaveAsDraft()
        {
            // Same rule as CanSendRescheduleRequest, so both buttons are enabled and disabled
            // together.
            return (RescheduleRequest != null && RescheduleRequest.IsDirty) || !string.IsNullOrWhiteSpace(_rescheduleStatusId);
        }

        private void SaveAsDraft()
        {
            SetSave(WorkOrderRescheduleStatus.Started.GetKeyValue());

            if (Validate())
            {
                _ = RequestReschedule();
            }
        }

        /// <summary>
        /// Does nothing without a request; in that case Validate treats the missing request as
        /// valid and RequestReschedule skips the save.
        /// </summary>
        private void SetSave(string statusId)
        {
            if (_rescheduleRequest != null)
            {
                _rescheduleRequest.RescheduleStatusId = statusId;
            }
        }

        /// <summary>
        /// Only runs the save. Closing and notifying happen in OnSaveExecuted when the request
        /// raises SaveExecuted.
        /// </summary>
        private async Task RequestReschedule()
        {
            AddIsBusy();

            try
            {
                if(RescheduleRequest != null)
                    await RescheduleRequest.Save();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Called by each tab on selection. Example: not in view mode, a tab passing true gives
        /// "Close" and a shown button, and false gives "Cancel" and a hidden one. In view mode the
        /// result is always "Close" and shown.
        /// </summary>
        public void SetButtonsForTab(bool showCloseButton)
        {
            if (_isViewMode || showCloseButton)
            {
                this.ButtonText = "Close";
                this.ShowCloseButton = _isViewMode || showCloseButton;
            }
            else
            {
                this.ButtonText = "Cancel";
                this.ShowCloseButton = showCloseButton;
            }
        }

        /// <summary>
        /// Reuses the existing vessel header view model and only updates its VesselId, so a refresh
        /// reloads it for the current vessel.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (this.VesselHeaderDetail == null)
            {
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }
            this.VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await this.VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// When there is no component id, or the fetch is cancelled, ComponentDetails keeps its
        /// value from an earlier refresh. ComponentHierarchy, by contrast, is cleared in that case.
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

        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            AddIsBusy();

            // Starts empty, so with a missing vessel or component id the result falls through to a
            // null ComponentHierarchy; a null result from the service does the same.
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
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
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Items are ordered by Index from highest to lowest; for indexes 0, 1 and 2 the
                // list reads 2, 1, 0.
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.OrderByDescending(x => x.Index).Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
            }
            else
            {
                this.ComponentHierarchy = null;
            }
        }

        /// <summary>
        /// Always leaves HeaderDetails set, either from the fetched header or as a blank view
        /// model. The PorId test and the interval code rely on this.
        /// </summary>
        private async Task GetHeaderDetails(CancellationToken token)
        {
            AddIsBusy();
            WorkOrderRescheduleHeaderDetail headerDetails = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    headerDetails = await VMService.DataService.VesselServiceCoreAPI.GetWORescheduleHeaderDetail(_workOrderId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (headerDetails != null)
            {
                HeaderDetails = new WorkOrderRescheduleHeaderDetailViewModel(headerDetails, NavigationContext, false);
                // A header returned without a due date gives default(DateTime).
                // When no header comes back at all, _dueDate keeps its earlier value, which is
                // default(DateTime) on a first load.
                _dueDate = headerDetails.DueDate.GetValueOrDefault();
            }
            else
            {
                HeaderDetails = new WorkOrderRescheduleHeaderDetailViewModel(NavigationContext, false);
            }
        }

        /// <summary>
        /// Tabs are released first, then the request's handlers are detached so that a later save
        /// event no longer reaches this view model. The remaining child view models follow.
        /// </summary>
        public override void Cleanup()
        {
            if (this.Tabs != null)
            {
                this.Tabs.Cleanup();
                this.Tabs = null;
            }

            if (this.RescheduleRequest != null)
            {
                this.RescheduleRequest.PropertyChanged -= OnPropertyChanged;
                this.RescheduleRequest.SaveExecuted -= OnSaveExecuted;
                this.RescheduleRequest.Cleanup();
                this.RescheduleRequest = null;
            }

            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }

            if (_componentHierarchy != null)
            {
                if (_componentHierarchy.Any())
                {
                    // Each hierarchy item is cleaned up before the list is emptied and dropped.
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

            // Clearing these fields means an access after Cleanup builds new commands, and
            // RaiseCommandChanges skips them until then.
            _saveAsDraftCommand = null;
            _sendRequestCommand = null;
            _navigateComponentDetailCommand = null;

            base.Cleanup();
        }
        #endregion Methods
    }
}
