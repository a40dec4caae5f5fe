/*
 * Drives the screen for a single hotel defect work order: loads its data, builds its tabs and
 * offers the status-changing and navigation commands. RefreshDetails takes a
 * NavigateWorkOrderViewModel and copies its ids into fields. It then loads the work order
 * specification, and only after that runs the header, vessel header, component, purchase basket
 * and hierarchy loads in parallel. Last it rebuilds the tabs and re-evaluates every command. Each
 * command's availability combines a security-key permission with the cached status id. Messenger
 * registrations reload the screen when other screens report changes, and Cleanup removes exactly
 * those registrations.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using HotelDefectWorkBasketResponse = EvraTo.Framework.Common.Model.Marine.HDM.HotelDefectWorkBasketResponse;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails
{
    public class HMMWorkOrderViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Navigation argument from the last refresh, kept so message-driven reloads can repeat
        /// RefreshDetails with the same ids.
        /// </summary>
        private NavigateWorkOrderViewModel _parameter;
        private string _workOrderId;
        private UserMenuItem _selectedVessel;
        private string _vesselId;
        private string _componentId;
        /// <summary>
        /// Taken from the navigation parameter, then overwritten by the loaded specification when
        /// that load succeeds; every CanXxx status check compares against this value.
        /// </summary>
        private string _workOrderStatusId;
        private string _parentId;
        private string _workOrderHistoryId;
        /// <summary>
        /// Interval type from the loaded specification; it decides the counter check before report
        /// work done and the calendar-interval path in rescheduling.
        /// </summary>
        private string _jobIntervalTypeId;
        private int? _rescheduleCount;
        /// <summary>
        /// Indication type from the loaded specification; reschedule is disabled when it is Off or
        /// Round.
        /// </summary>
        private string _workOrderIndicationTypeId;
        private ProgressIndicator _progress;
        private ComponentSearchResponseViewModel _componentDetails;
        private TabCollectionViewModel _items;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private HotelDefectWOHeaderDetailViewModel _headerDetails;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private int _purchaseBasketCount;
        private HDMReportWorkOrderViewModel _workOrderDetails;
        /// <summary>
        /// Copied from the navigation parameter on each refresh.
        /// </summary>
        private bool _isCrewTaskView;
        /// <summary>
        /// Starts true; NavigateReportWorkDone blocks counter, hour, cycle and usage intervals only
        /// when this is false.
        /// </summary>
        private bool _isComponentCounterUpdated = true;

        //commands
        private RelayCommand _reOpenWorkOrderCommand;
        /// <summary>
        /// Command backing fields stay null until their public property is first read, which is why
        /// RaiseCommandChanges checks each one for null and Cleanup resets them.
        /// </summary>
        private RelayCommand _reportWorkDoneCommand;
        private RelayCommand _completeWorkDoneCommand;
        private RelayCommand _closeWorkCommand;
        private RelayCommand _rescheduleWorkOrderCommand;
        private RelayCommand _navigatePurchaseBasketCommand;
        private RelayCommand _navigateComponentDetailCommand;
        private RelayCommand _changeResponsibilityCommand;
        private RelayCommand _approveRescheduleWorkOrderCommand;
        private RelayCommand _printWorkOrderDetailReportCommand;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Registers the refresh handlers once for the lifetime of the view model; Cleanup must
        /// unregister the same four pairs of token and handler. The design-mode branch only fills
        /// sample data for the designer.
        /// </summary>
        public HMMWorkOrderViewModel() : base("Work Order", "Work Order", new ResourceIcon("WorkOrderGeometry"))
        {
            // ID is the token this view model passes to the screens it opens, so a true sent on it
            // reloads this work order.
            Messenger.Default.Register<bool>(this, ID, RefreshWorkOrderDetails);
            Messenger.Default.Register<bool>(this, "ReportWorkDoneToken", RefreshWorkOrderDetails);//refresh token after report work done
            Messenger.Default.Register<bool>(this, "DeleteRejectDefect", RefreshWorkOrderDetails);//refresh token after delete hotel defect
            // This token reloads only the purchase basket count, not the whole work order.
            Messenger.Default.Register<bool>(this, "RefreshPurchaseBasketCountToken", RefreshPurchaseBasketCount);

            if (IsInDesignMode)
            {
                var dataContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                // Sample tabs built with the design context; at run time InitialiseTabs builds the
                // tabs from loaded data instead.
                Items = new TabCollectionViewModel(dataContext, true, new HotelLastReportWorkDoneTabViewModel(), new HotelWorkOrderDetailsTabViewModel(), new HotelWorkOrderHistoryTabViewModel(), new HotelWorkOrderAuditTabViewModel());

                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>
                {
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                            {
                                Name = "Main Engine"
                            }, dataContext),

                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                            {
                                Name = "Cylinder Units"
                            }, dataContext),

                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                            {
                                Name = "Cylinder Cover"
                            }, dataContext),
                };

                HeaderDetails = new HotelDefectWOHeaderDetailViewModel(new HotelDefectWOHeaderDetail
                {
                    DueDate = DateTime.Now,
                    IntervalValue = 2
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                // A non-zero sample value, so IsShowPurchaseBasketCount is true in the designer.
                PurchaseBasketCount = 5;
            }
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Exists only while a report export is running; CreateProgess and CleanupProgess create it
        /// and clear it.
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// To dispaly component details on details tab
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return this._componentDetails; }
            set { this.Set(() => ComponentDetails, ref this._componentDetails, value); }
        }

        /// <summary>
        /// Replaced with a new collection on every refresh by InitialiseTabs and set to null by
        /// Cleanup.
        /// </summary>
        public TabCollectionViewModel Items
        {
            get { return _items; }
            private set { Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// Ordered by descending Index after loading, and null when the server returns no entries.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return this._componentHierarchy; }
            set { this.Set(() => ComponentHierarchy, ref this._componentHierarchy, value); }
        }

        /// <summary>
        /// Read by NavigateRescheduleWorkOrder for the interval type and value; a failed load keeps
        /// the previous value.
        /// </summary>
        public HotelDefectWOHeaderDetailViewModel HeaderDetails
        {
            get { return this._headerDetails; }
            set { this.Set(() => HeaderDetails, ref this._headerDetails, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Set returns true only when the value actually changes, so the dependent visibility flag
        /// is raised only on a real change.
        /// </summary>
        public int PurchaseBasketCount
        {
            get
            {
                return this._purchaseBasketCount;
            }

            set
            {
                if (Set(() => PurchaseBasketCount, ref _purchaseBasketCount, value))
                {
                    RaisePropertyChanged(() => IsShowPurchaseBasketCount);
                }
            }
        }

        /// <summary>
        /// Derived, with no backing field: a count of 0 hides the badge and a count of 3 shows it.
        /// </summary>
        public bool IsShowPurchaseBasketCount
        {
            get
            {
                return PurchaseBasketCount > 0;
            }
        }

        /// <summary>
        /// After GetWorkOrderDetails runs this is never null, because a failed load substitutes an
        /// empty view model.
        /// </summary>
        public HDMReportWorkOrderViewModel WorkOrderDetails
        {
            get
            {
                return _workOrderDetails;
            }
            set
            {
                Set(() => WorkOrderDetails, ref _workOrderDetails, value);
            }
        }

        public bool IsCrewTaskView
        {
            get { return _isCrewTaskView; }
            set
            {
                Set(() => IsCrewTaskView, ref _isCrewTaskView, value);
            }
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// CanExecute reads plain fields that raise no change notice, so the enabled state is
        /// refreshed only through RaiseCommandChanges.
        /// </summary>
        public RelayCommand ReOpenWorkOrderCommand => _reOpenWorkOrderCommand
            ?? (_reOpenWorkOrderCommand = new RelayCommand(NavigateReopenWorkOrder, CanNavigateReopenWorkOrder));

        public RelayCommand ReportWorkDoneCommand => _reportWorkDoneCommand
            ?? (_reportWorkDoneCommand = new RelayCommand(NavigateReportWorkDone, CanNavigateReportWorkDone));

        public RelayCommand CompleteWorkDoneCommand => _completeWorkDoneCommand
            ?? (_completeWorkDoneCommand = new RelayCommand(CompleteWorkDone, CanCompleteWorkDone));

        public RelayCommand CloseWorkCommand => _closeWorkCommand
            ?? (_closeWorkCommand = new RelayCommand(CloseWork, CanCloseWork));

        public RelayCommand RescheduleWorkOrderCommand => _rescheduleWorkOrderCommand
            ?? (_rescheduleWorkOrderCommand = new RelayCommand(NavigateRescheduleWorkOrder, CanNavigateRescheduleWorkOrder));

        /// <summary>
        /// Has no CanExecute; NavigatePurchaseBasket checks the vessel id itself.
        /// </summary>
        public RelayCommand NavigatePurchaseBasketCommand => _navigatePurchaseBasketCommand
        ?? (_navigatePurchaseBasketCommand = new RelayCommand(NavigatePurchaseBasket));

        /// <summary>
        /// Has no CanExecute; NavigateComponentDetail checks the component id and vessel itself.
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand => _navigateComponentDetailCommand
          ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));

        public RelayCommand ChangeResponsibilityCommand => _changeResponsibilityCommand
            ?? (_changeResponsibilityCommand = new RelayCommand(NavigateChangeResponsibilty, CanChangeResposibility));

        public RelayCommand ApproveRescheduleWorkOrderCommand => _approveRescheduleWorkOrderCommand
            ?? (_approveRescheduleWorkOrderCommand = new RelayCommand(NavigateApproveRescheduleWorkOrder, CanNavigateApproveRescheduleWorkOrder));

        public RelayCommand PrintWorkOrderDetailReportCommand => _printWorkOrderDetailReportCommand
        ?? (_printWorkOrderDetailReportCommand = new RelayCommand(PrintWorkOrderDetailReport, CanPrintWorkOrderDetailReport));

        #endregion Commands

        #region Methods

        /// <summary>
        /// When the context holds unsaved changes the user must confirm first; declining leaves the
        /// current data and tabs as they are. The reload is started without awaiting it.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                VMService.DialogService.Confirm("Are you sure you want to navigate away from the tab? You will lose any unsaved data", (confirmed) =>
                {
                    if (confirmed.HasValue && confirmed.Value)
                    {
                        _ = RefreshDetails(parameter);
                    }
                });
                return;
            }

            _ = RefreshDetails(parameter);
        }

        /// <summary>
        /// Re-queries CanExecute only for commands that the UI has already created; RefreshDetails
        /// calls this last, after the cached status fields are updated.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_closeWorkCommand != null)
            {
                _closeWorkCommand.RaiseCanExecuteChanged();
            }

            if (_reOpenWorkOrderCommand != null)
            {
                _reOpenWorkOrderCommand.RaiseCanExecuteChanged();
            }

            if (_completeWorkDoneCommand != null)
            {
                _completeWorkDoneCommand.RaiseCanExecuteChanged();
            }

            if (_reportWorkDoneCommand != null)
            {
                _reportWorkDoneCommand.RaiseCanExecuteChanged();
            }

            if (_rescheduleWorkOrderCommand != null)
            {
                _rescheduleWorkOrderCommand.RaiseCanExecuteChanged();
            }

            if (_changeResponsibilityCommand != null)
            {
                _changeResponsibilityCommand.RaiseCanExecuteChanged();
            }

            if (_approveRescheduleWorkOrderCommand != null)
            {
                _approveRescheduleWorkOrderCommand.RaiseCanExecuteChanged();
            }

            if (_printWorkOrderDetailReportCommand != null)
            {
                _printWorkOrderDetailReportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Between loading can navigate away
        /// </summary>
        /// <returns>True if IsBusy is false</returns>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Order matters. The ids must be copied first, and GetWorkOrderDetails must finish before
        /// the parallel batch and before InitialiseTabs, because it sets the status, interval and
        /// WorkOrderDetails that they read. If the parameter is not a NavigateWorkOrderViewModel,
        /// the previous field values stay and only the tabs and commands are rebuilt.
        /// </summary>
        private async Task RefreshDetails(object parameter)
        {
            // The dirty state is discarded here because Refresh either found nothing dirty or the
            // user confirmed losing it.
            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            _parameter = parameter as NavigateWorkOrderViewModel;

            if (_parameter != null)
            {
                _workOrderId = _parameter.WorkOrderId;
                _workOrderStatusId = _parameter.WorkOrderStatusId;
                _componentId = _parameter.ComponentId;
                _parentId = _parameter.ParentId;
                _selectedVessel = _parameter.SelectedVessel;
                _workOrderHistoryId = _parameter.WorkOrderHistoryId;
                _rescheduleCount = _parameter.RescheduleCount;
                IsCrewTaskView = _parameter.IsCrewTaskView;

                // The vessel id is updated only when a vessel is supplied; otherwise the previous
                // id is kept.
                if(_selectedVessel != null)
                {
                    _vesselId = _selectedVessel.Identifier;
                }

                await GetWorkOrderDetails();
                // One busy count spans the whole parallel batch, and the finally block drops it
                // even if a load throws.
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                try
                {
                    // The five loads run at the same time and write to different properties; each
                    // loader except the vessel header catches its own cancellation, so a cancelled
                    // call leaves its property unchanged.
                    await Task.WhenAll
                        (GetWorkOrderHeaderDetails(cancelToken),
                        GetVesselHeaderDetail(_selectedVessel.Identifier),
                        GetComponentDetails(cancelToken),
                        GetPurchaseBasketCount(cancelToken),
                        GetComponentHierarchy(cancelToken));
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // Runs after the loads so the tabs receive the freshly loaded ComponentDetails and
            // WorkOrderDetails.
            InitialiseTabs();

            RaiseCommandChanges();
        }

        /// <summary>
        /// Rebuilds the tab set from the loaded status. For Pending, CompleteWorkDone or Reopened
        /// the tabs are Last Report Work Done, Details (audit flag false), History and Audit; for
        /// Issued they are Details (audit flag true), History and Audit.
        /// </summary>
        private void InitialiseTabs()
        {
            var isAuditTabAvailable = true;

            // Created before the collection so it can be marked selected after it is added.
            var hotelWorkOrderHistoryTabViewmodel = new HotelWorkOrderHistoryTabViewModel
                (NavigationContext, true, _vesselId, _selectedVessel.DisplayText, _workOrderHistoryId); //workOrderHistoryTabVM

            Items = new TabCollectionViewModel(NavigationContext, true);

            if (WorkOrderDetails != null && !string.IsNullOrWhiteSpace(WorkOrderDetails.StatusId) &&
                (WorkOrderDetails.StatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Pending) ||
                WorkOrderDetails.StatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.CompleteWorkDone) ||
                WorkOrderDetails.StatusId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderStatus.Reopened)))
            {
                isAuditTabAvailable = false;

                Items.Add(new HotelLastReportWorkDoneTabViewModel(NavigationContext, true, _selectedVessel));
            }

            Items.Add(new HotelWorkOrderDetailsTabViewModel(NavigationContext, true, ComponentDetails, isAuditTabAvailable, _selectedVessel.DisplayText));
            Items.Add(hotelWorkOrderHistoryTabViewmodel);
            Items.Add(new HotelWorkOrderAuditTabViewModel(NavigationContext, true, _workOrderId));

            // A history id in the navigation parameter opens the screen on the History tab.
            if (!string.IsNullOrWhiteSpace(_workOrderHistoryId))
            {
                hotelWorkOrderHistoryTabViewmodel.IsSelected = true;
            }

            // Every tab receives the same WorkOrderDetails instance as its refresh argument.
            foreach (var item in Items)
            {
                item.Refresh(WorkOrderDetails);
            }
        }

        /// <summary>
        /// Loads the work order specification under its own busy count and token. A blank work
        /// order id skips the call, and a cancelled call leaves the result null. In either case an
        /// empty view model is used, and the cached interval, status and indication ids keep their
        /// earlier values.
        /// </summary>
        private async Task GetWorkOrderDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            HDMReportWorkOrder workOrderDetails = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    workOrderDetails = await VMService.DataService.VesselHDMService.GetHotelWOSpecification(new GetHotelWOSpecificationRequest()
                    {
                        VesselId = _vesselId,
                        HdwId = _workOrderId
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //cancel the request
            }
            finally
            {
                RemoveIsBusy();
            }

            if (workOrderDetails != null)
            {
                WorkOrderDetails = new HDMReportWorkOrderViewModel(workOrderDetails, NavigationContext);
                _jobIntervalTypeId = workOrderDetails.JobIntervalId;
                _workOrderStatusId = workOrderDetails.StatusId;
                _workOrderIndicationTypeId = workOrderDetails.IndicationTypeId;
            }
            else
            {
                WorkOrderDetails = new HDMReportWorkOrderViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// A blank component id or a cancelled call leaves the previous ComponentDetails in place
        /// rather than clearing it.
        /// </summary>
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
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
                //cancel the request
            }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        /// <summary>
        /// With no data, HeaderDetails keeps its previous value, which the reschedule interval
        /// check will then read.
        /// </summary>
        private async Task GetWorkOrderHeaderDetails(CancellationToken cancelToken)
        {
            HotelDefectWOHeaderDetail data = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    data = await VMService.DataService.VesselHDMService.GetHMMWOHeaderDetail(new GetHMMWOHeaderDetailRequest()
                    {
                        VesselId = _vesselId,
                        HdwId = _workOrderId
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //cancel the request
            }

            if (data != null) HeaderDetails = new HotelDefectWOHeaderDetailViewModel(data, NavigationContext);
        }

        /// <summary>
        /// Starts from an empty list, so a skipped call falls into the null branch below just as an
        /// empty server result does.
        /// </summary>
        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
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
            catch (OperationCanceledException)
            {
                //cancel the request
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Reorders by descending Index: entries with indexes 0, 1 and 2 end up in the
                // order 2, 1, 0.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        /// <summary>
        /// Creates the vessel header view model once with this ID and reuses it afterwards; later
        /// refreshes only change its vessel id and reload it.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;

            // The busy count is not in a finally block, so an exception from RefreshDetail would
            // leave it raised.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// A blank vessel id or a cancelled call leaves the current count unchanged.
        /// </summary>
        private async Task GetPurchaseBasketCount(CancellationToken token)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    PurchaseBasketCount = await VMService.DataService.VesselPMSService.GetPurchaseBasketCount(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                //cancel the request
            }
        }

        /// <summary>
        /// Sends a status change for just this work order. On success it sends true on the parent's
        /// token so the opening screen can update, and then reloads this screen. A failed,
        /// cancelled or skipped call does nothing further.
        /// </summary>
        private async Task UpdateWorkOrderStatus(HotelDefectWorkOrderStatus workOrderStatus)
        {

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;

            var request = new HotelWOStatusUpdateRequest()
            {
                WorkOrderStatus = workOrderStatus,
                HdwIds = new List<string>()
                {
                    _workOrderId
                }
            };

            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    response = await VMService.DataService.VesselHDMService.UpdateHotelWOStatus(request, false, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //cancel the request
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.OperationSuccess)
            {
                Messenger.Default.Send(response.OperationSuccess, _parentId);
                RefreshWorkOrderDetails(true); //refresh
            }
        }

        /// <summary>
        /// Asks the server whether this work order may be rescheduled and opens the reschedule
        /// screen only on a true result; cancellation leaves the result false, so no navigation
        /// happens.
        /// </summary>
        private async Task ValidateRescheduleWorkOrder(HotelDefectWorkBasketResponseViewModel selectedWO)
        {

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            var result = false;

            try
            {
                result = await VMService.DataService.VesselHDMService.ValidateRescheduleHMMWorkOrder(new ValidateRescheduleHMMWorkOrderRequest()
                {
                    VesselId = _vesselId,
                    HdwId = _workOrderId
                }, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //cancel the request
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result)
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateHotelDefectReschedule(NavigationContext, ID,
                _vesselId, selectedWO);
            }
        }

        /// <summary>
        /// The permission comes from a security key looked up by module name and a fixed
        /// identifier; closing is allowed only from CompleteWorkDone.
        /// </summary>
        private bool CanCloseWork()
        {
           var securityKey = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "D6116394-1EA9-41E1-832E-5BD514D9775F");

           return securityKey.Permission && _workOrderStatusId == EnumsHelper.GetKeyValue<HotelDefectWorkOrderStatus>(HotelDefectWorkOrderStatus.CompleteWorkDone);
        }

        /// <summary>
        /// Moves CompleteWorkDone to Closed after the user confirms.
        /// </summary>
        private void CloseWork()
        {
            VMService.DialogService.Confirm("Do you want to close work order?", response =>
            {
                if (response.HasValue && response.Value)
                {
                    _ = UpdateWorkOrderStatus(HotelDefectWorkOrderStatus.Closed);
                }
            });
        }

        /// <summary>
        /// Report work done is allowed only while the work order is Issued.
        /// </summary>
        private bool CanNavigateReportWorkDone()
        {
            var securityKey = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "01C9FA21-6082-42ED-8BA6-4E947C620FED");

            return securityKey.Permission && _workOrderStatusId == EnumsHelper.GetKeyValue<HotelDefectWorkOrderStatus>(HotelDefectWorkOrderStatus.Issued);
        }

        /// <summary>
        /// Counter-driven interval types are blocked until component counters are updated. Round
        /// work orders go to the rounds report screen; all others go to the standard report work
        /// done screen.
        /// </summary>
        private void NavigateReportWorkDone()
        {
            if (!string.IsNullOrWhiteSpace(_jobIntervalTypeId) &&
                (_jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CounterInterval)
                || _jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.HourInterval)
                || _jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CycleInterval)
                || _jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Usage)) && !_isComponentCounterUpdated)
            {
                VMService.DialogService.Alert("Component counter is not updated. Update the counters before doing report work done.");
                return;
            }

            if (WorkOrderDetails.IndicationTypeId == EnumsHelper.GetKeyValue<WorkOrderIndicationType>(WorkOrderIndicationType.Round))
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateRoundsReportWorkOrder(NavigationContext, ID,
    _vesselId, _workOrderId);
            }
            else
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateReportWorkDone(ID, WorkOrderDetails.HdwId, _selectedVessel);
            }
        }

        /// <summary>
        /// Completion is allowed only from Pending.
        /// </summary>
        private bool CanCompleteWorkDone()
        {
            var securityKey = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "AD257C39-46A7-4CD3-A27D-9FA50DC2F42A");

            return securityKey.Permission && _workOrderStatusId == EnumsHelper.GetKeyValue<HotelDefectWorkOrderStatus>(HotelDefectWorkOrderStatus.Pending);
        }

        /// <summary>
        /// Moves Pending to CompleteWorkDone after the user confirms.
        /// </summary>
        private void CompleteWorkDone()
        {
            VMService.DialogService.Confirm("Do you want to complete work order?", response =>
            {
                if (response.HasValue && response.Value)
                {
                    _ = UpdateWorkOrderStatus(HotelDefectWorkOrderStatus.CompleteWorkDone);
                }
            });
        }

        /// <summary>
        /// Reopen is allowed from Pending or CompleteWorkDone.
        /// </summary>
        private bool CanNavigateReopenWorkOrder()
        {
            var securityKey = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "89190A3E-D04B-4257-A74A-FF8B8FF162AF");

            return securityKey.Permission && (_workOrderStatusId == EnumsHelper.GetKeyValue<HotelDefectWorkOrderStatus>(HotelDefectWorkOrderStatus.Pending) ||
                  _workOrderStatusId == EnumsHelper.GetKeyValue<HotelDefectWorkOrderStatus>(HotelDefectWorkOrderStatus.CompleteWorkDone));
        }

        /// <summary>
        /// Does not change the status here; after confirmation it hands a Reopened request for this
        /// work order to the reopen comment screen.
        /// </summary>
        private void NavigateReopenWorkOrder()
        {
            VMService.DialogService.Confirm("Are you sure you want to reopen selected defect?", confirmed =>
            {
                if (confirmed.HasValue && confirmed.Value)
                {
                    var hotelDefectIds = new List<string>()
                    {
                        WorkOrderDetails.HdwId
                    };

                    if (hotelDefectIds.Any())
                    {
                        var userInput = new HotelWOStatusUpdateRequest()
                        {
                            HdwIds = hotelDefectIds,
                            WorkOrderStatus = HotelDefectWorkOrderStatus.Reopened
                        };

                        VMService.ModuleNavigationService.HotelDefectManager.NavigateReopenWOComment(NavigationContext, userInput);
                    }
                }
            });
        }

        /// <summary>
        /// Requires Issued status and an indication type that is neither Off nor Round.
        /// </summary>
        private bool CanNavigateRescheduleWorkOrder()
        {
            var securityKey = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "13D006B6-A921-49C7-85F0-010EEC8198A8");

            return securityKey.Permission &&
                (_workOrderStatusId == EnumsHelper.GetKeyValue<HotelDefectWorkOrderStatus>(HotelDefectWorkOrderStatus.Issued)
                && (_workOrderIndicationTypeId != EnumsHelper.GetKeyValue<WorkOrderIndicationType>(WorkOrderIndicationType.Off) &&
                _workOrderIndicationTypeId != EnumsHelper.GetKeyValue<WorkOrderIndicationType>(WorkOrderIndicationType.Round)));
        }

        /// <summary>
        /// Builds a one-row basket entry from the loaded details. A calendar interval must be at
        /// least 1 month or 4 weeks and must also pass server validation: Weeks 3 gives a warning,
        /// while Weeks 4 or Month 1 proceeds to validation. Every other interval type opens the
        /// reschedule screen directly. Missing header details on a calendar interval also give the
        /// warning.
        /// </summary>
        private void NavigateRescheduleWorkOrder()
        {
            if (WorkOrderDetails != null)
            {
                var selectedWO = new HotelDefectWorkBasketResponseViewModel(
                 new HotelDefectWorkBasketResponse()
                 {
                     HdwId = WorkOrderDetails.HdwId,
                     DueDate = WorkOrderDetails.DueDate, //cast to nullable match with master model
                     JobIntervalTypeId = WorkOrderDetails.JobIntervalId
                 },
                NavigationContext);

                if (_jobIntervalTypeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.CalendarInterval))
                {
                    if (HeaderDetails != null &&
                        ((HeaderDetails.IntervalType == EnumsHelper.GetDescription(JobIntervalType.Month) && HeaderDetails.IntervalValue >= 1) ||
                        (HeaderDetails.IntervalType == EnumsHelper.GetDescription(JobIntervalType.Weeks) && HeaderDetails.IntervalValue >= 4)))
                    {
                        _ = ValidateRescheduleWorkOrder(selectedWO);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot reschedule work order whose interval is less than 1 month/4 Weeks.");
                    }
                }
                else
                {
                    VMService.ModuleNavigationService.HotelDefectManager.NavigateHotelDefectReschedule(NavigationContext, ID,
                    _vesselId, selectedWO);
                }
            }
        }

        /// <summary>
        /// Approval is available only while the work order is AwaitingApproveReschedule.
        /// </summary>
        private bool CanNavigateApproveRescheduleWorkOrder()
        {
            var securityKey = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "9FD7B91A-587E-49E6-ABEB-238B20A248C1");

            return securityKey.Permission && _workOrderStatusId == EnumsHelper.GetKeyValue<HotelDefectWorkOrderStatus>(HotelDefectWorkOrderStatus.AwaitingApproveReschedule);
        }

        /// <summary>
        /// Every argument comes from the loaded WorkOrderDetails, except the vessel id and this
        /// view model's ID.
        /// </summary>
        private void NavigateApproveRescheduleWorkOrder()
        {
            VMService.ModuleNavigationService.HotelDefectManager.NavigateHotelDefectApproveReschedule
                (NavigationContext, _vesselId, WorkOrderDetails.HdwId, WorkOrderDetails.PtrId,
                WorkOrderDetails.DueDate, ID, WorkOrderDetails.JobIntervalId,
                WorkOrderDetails.RescheduleCount);
        }

        private void NavigateChangeResponsibilty()
        {
            VMService.ModuleNavigationService.HotelDefectManager.NavigateHmmChangeResponsibility(NavigationContext, ID,
                    _vesselId, _workOrderId);
        }

        /// <summary>
        /// Needs a work order id and Issued status, in addition to the permission.
        /// </summary>
        private bool CanChangeResposibility()
        {
            var securityKey = VMService.ModuleService.GetSecurityKey("HotelDefectManager", "C3B33EBC-DC09-4ADD-A85A-D0423D8F6E57");

            return securityKey.Permission && !string.IsNullOrWhiteSpace(_workOrderId) &&
                   _workOrderStatusId == EnumsHelper.GetKeyValue<HotelDefectWorkOrderStatus>(HotelDefectWorkOrderStatus.Issued);
        }

        /// <summary>
        /// Opens the component screen only when both a component id and a vessel are known.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (!string.IsNullOrWhiteSpace(_componentId) && _selectedVessel != null)
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateAddOrEditComponent(NavigationContext, ID, null, _componentId, null, _selectedVessel, null);
            }
        }

        private void NavigatePurchaseBasket()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigatePurchaseBasket(NavigationContext, _vesselId, null);
            }
        }

        /// <summary>
        /// Reuses the current cancellation token instead of creating a new one, so a running
        /// refresh is not disturbed.
        /// </summary>
        private void RefreshPurchaseBasketCount(bool result)
        {
            if (result)
            {
                _ = GetPurchaseBasketCount(GetCurrentCancellationToken());
            }
        }

        /// <summary>
        /// Repeats the last navigation with the stored parameter and bypasses the unsaved-data
        /// confirmation in Refresh.
        /// </summary>
        private void RefreshWorkOrderDetails(bool result)
        {
            if (result)
            {
                _ = RefreshDetails(_parameter);
            }
        }

        /// <summary>
        /// Enabled only when both report parameters can be filled.
        /// </summary>
        private bool CanPrintWorkOrderDetailReport()
        {
            return !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workOrderId);
        }

        /// <summary>
        /// RelayCommand takes a synchronous action, so the async export is started and discarded.
        /// </summary>
        private void PrintWorkOrderDetailReport()
        {
            _ = PrintWorkOrderDetailReportAsync();
        }

        /// <summary>
        /// Fetches the report definition by its file-name key and forces PDF output. It fills the
        /// vessel and work order parameters, then exports with a progress indicator. When no
        /// definition is found it shows an info alert.
        /// </summary>
        private async Task PrintWorkOrderDetailReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.HotelWorkOrderDetail),
                token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Parameters are matched by substring, so any parameter name containing
                        // the marker receives the value.
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _vesselId };
                        }

                        if (reportParameter.ParameterName.Contains("@PWO_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _workOrderId };
                        }
                    }

                    // The progress indicator is created only when there is a report to export.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
                //cancel the request
            }
            finally
            {
                RemoveIsBusy();
                // Runs after success, failure or cancellation; it is harmless if the completion
                // event already cleared Progress.
                CleanupProgess();
            }
        }

        /// <summary>
        /// Subscribes to the completion event only when creating a new indicator, which avoids
        /// attaching the handler twice.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, System.EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// The null check makes repeat calls harmless, from both the completion event and the
        /// finally block of the export.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Unregisters the same four pairs of token and handler added in the constructor and cleans
        /// up the child view models. It nulls the command fields so any later access builds fresh
        /// commands, then calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "RefreshPurchaseBasketCountToken", RefreshPurchaseBasketCount);
            Messenger.Default.Unregister<bool>(this, ID, RefreshWorkOrderDetails);
            Messenger.Default.Unregister<bool>(this, "ReportWorkDoneToken", RefreshWorkOrderDetails);
            Messenger.Default.Unregister<bool>(this, "DeleteRejectDefect", RefreshWorkOrderDetails);

            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            if (ComponentHierarchy != null)
            {
                ComponentHierarchy.Clear();
                ComponentHierarchy = null;
            }

            if (HeaderDetails != null)
            {
                HeaderDetails.Cleanup();
                HeaderDetails = null;
            }

            if (ComponentDetails != null)
            {
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }

            _navigatePurchaseBasketCommand = null;
            _navigateComponentDetailCommand = null;
            _changeResponsibilityCommand = null;
            _reOpenWorkOrderCommand = null;
            _reportWorkDoneCommand = null;
            _completeWorkDoneCommand = null;
            _closeWorkCommand = null;
            _rescheduleWorkOrderCommand = null;
            _approveRescheduleWorkOrderCommand = null;
            _printWorkOrderDetailReportCommand = null;

            base.Cleanup();
        }

        #endregion Methods
    }
}
