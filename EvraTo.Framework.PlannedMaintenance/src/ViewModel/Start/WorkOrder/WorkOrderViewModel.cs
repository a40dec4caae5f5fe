/*
 * Loads one planned-maintenance work order and offers the actions a user can take on it. A refresh
 * resolves the navigation parameter and copies its ids into fields. It then runs several service
 * loads in parallel that fill the header, component, hierarchy, postponement, counter,
 * configuration and Control of Work fields, and rebuilds the tabs and command states from those
 * fields. Each action's Can method reads the same fields together with a security key, so
 * RaiseCommandChanges has to follow every load before bound buttons show the new state. Dialogs
 * and other views report back through Messenger tokens registered in the constructor, and those
 * messages reload the order. Tracked calls share one current cancellation token, so starting a new
 * tracked call cancels the one still running.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder
{
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Helpers;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using EvraTo.Framework.Common.ModuleNavigation;
    using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
    using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;
    using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModel;
    using System.Diagnostics.CodeAnalysis;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Contracts.Custom.Vessel;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Contracts;
    using JobStatus = EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus;
    using JobType = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.JobType;
    using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;
    using ScheduleJobIntervalType = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.ScheduleJobIntervalType;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

    public class WorkOrderViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// Copied from the navigation parameter on each refresh and handed to the details tab
        /// through its parameter object; it is not called in this class.
        /// </summary>
        private Action _externalRefreshCall;
        /// <summary>
        /// Filled from the header load. NavigateComponentDetail needs it, and it is passed on to
        /// round, e-form and reschedule parameters as the system area key.
        /// </summary>
        private string _systemAreaId;
        /// <summary>
        /// The parameter as returned by the shared transform. Message handlers and reschedule
        /// cancellation reload with it, so a later refresh shows the same order without a new
        /// navigation.
        /// </summary>
        private PMSNavigationParameter _parameter;
        /// <summary>
        /// Key for most service calls. When it is empty, the header, status, validation and delete
        /// checks send nothing and fall back to their null or false defaults.
        /// </summary>
        private string _workOrderId;
        /// <summary>
        /// Set from the navigation parameter. RefreshDetails and CheckIfComponentCounterUpdated
        /// read its Identifier without a null check, so a parameter that reaches the loads is
        /// expected to carry a vessel.
        /// </summary>
        private UserMenuItem _selectedVessel;
        private string _vesselId;
        /// <summary>
        /// An empty value marks an order without a schedule task. The header then comes from the
        /// unplanned work service, reschedule opens the popup, and approval skips the rules lookup.
        /// </summary>
        private string _scheduleTaskId;
        private string _componentId;
        /// <summary>
        /// Period from the vessel's postponement setup. Null or a value of zero or less disables
        /// postponement and gives rounds dialogs 0 valid days.
        /// </summary>
        private int? _postponePeriod;
        /// <summary>
        /// Job id from the header, passed to rounds, edit job and reject navigation.
        /// </summary>
        private string _jobId;
        /// <summary>
        /// JobStatus key value from the header load. Most Can methods compare it with JobStatus
        /// keys, so it stays null, and those commands stay off, until a header arrives.
        /// </summary>
        private string _workOrderStatusId;
        /// <summary>
        /// Taken from the navigation parameter. UpdateWorkOrderStatus sends its success flag on
        /// this token, and reopen and reject navigation pass it on.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// When set, InitialiseTabs selects the history tab, and the value also goes to the work
        /// planning lookup and the status update.
        /// </summary>
        private string _workOrderHistoryId;
        /// <summary>
        /// ScheduleJobIntervalType key value from the header. Its two range values make the order a
        /// range work order.
        /// </summary>
        private string _jobIntervalTypeId;
        /// <summary>
        /// Derived from a vessel-wide lookup; NavigateReportWorkDoneAsync reads it only for
        /// counter-based orders.
        /// </summary>
        private bool _isComponentCounterUpdated;
        /// <summary>
        /// Reschedule count from the header, passed unchanged in the reschedule parameters and
        /// possibly null.
        /// </summary>
        private int? _rescheduleCount;
        /// <summary>
        /// WorkOrderIndicationType key value from the header. It picks report screens and history
        /// tabs, and it excludes Rounds, condition-based and other kinds from individual actions.
        /// </summary>
        private string _indicationTypeId;
        /// <summary>
        /// WorkOrderRescheduleStatus key value. Draft stops edit, report and plan through
        /// CheckIfWorkOrderHasResheduleRequest, while Submitted enables the approve and process
        /// commands.
        /// </summary>
        private string _rescheduleStatus;
        /// <summary>
        /// Id of the reschedule request. Every cancel path and the office lookup send nothing when
        /// it is empty.
        /// </summary>
        private string _porId;
        /// <summary>
        /// Last loaded configuration. It is kept when a later refresh has no vessel id, so the two
        /// flags derived from it can carry over.
        /// </summary>
        private VesselConfigurationDetails _vesselConfiguration;
        /// <summary>
        /// Passed to the history, last-report and details tabs.
        /// </summary>
        private bool _pmsWorkOrdersCanUseRiskAssessment;
        /// <summary>
        /// Copied from the navigation parameter and passed only to the history and last-report
        /// tabs.
        /// </summary>
        private CbmReportParameter _cbmExternalReportParameters;
        /// <summary>
        /// Control of Work record id for this order. When it is empty, the rights fetch and the
        /// related-job check before report work done are skipped.
        /// </summary>
        private string _workPlanningId;
        /// <summary>
        /// True only when the vessel configuration grants the work planning menu. Without it, the
        /// Control of Work status gates on JSA and report work done never block.
        /// </summary>
        private bool _hasWorkPlanningAccess;
        /// <summary>
        /// Starts from the navigation parameter and is replaced only when the work planning lookup
        /// returns a response.
        /// </summary>
        private string _workPlanningStatusId;
        /// <summary>
        /// Passed to the Control of Work start view so it can open on this order's record.
        /// </summary>
        private string _workPlanningJobNumber;
        /// <summary>
        /// Any non-empty value blocks edit, approve, reschedule, postpone and plan through
        /// WorkOrderHasActivePostponeviaMocRequest.
        /// </summary>
        private string _rescheduleLinkedMocId;
        /// <summary>
        /// Reset to null at the start of each GetCOWControlRightsAsync call, so a failed or
        /// cancelled fetch leaves it null instead of keeping the previous order's rights.
        /// </summary>
        private List<string> _availableCOWActionRights;
        /// <summary>
        /// Set only by CancelPendingRescheduleRequestInOffice after the office confirms the
        /// cancellation.
        /// </summary>
        private bool _refreshViewOnCancellingRescheduleRequestInOffice;
        /// <summary>
        /// Created when a report export starts and dropped by CleanupProgess, either on the
        /// completion event or in the print method's finally block.
        /// </summary>
        private ProgressIndicator _progress;
        private ComponentSearchResponseViewModel _componentDetails;
        private TabCollectionViewModel _items;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private string _vesselName;
        private WorkOrderHeaderDetailViewModel _headerDetails;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Backs PurchaseBasketCount, which the basket count load and the refresh message both
        /// write.
        /// </summary>
        private int _purchaseBasketCount;
        /// <summary>
        /// Messages sent on this token with true reload only the basket count, not the whole order.
        /// </summary>
        private const string RefreshPurchaseBasketCountToken = "RefreshPurchaseBasketCountToken";
        private ComponentReliability.ComponentReliabilityControlViewModel _componentReliabilityDetail;
        /// <summary>
        /// Bound flag that ExtractParameters copies from the parameter; RefreshDetails sets it to
        /// true first.
        /// </summary>
        private bool _showBlueRibbonActions;
        /// <summary>
        /// Set in GetWorkOrderDetails from the schedule interval type. It is sent to the office
        /// cancel request and decides whether the reschedule menu is built.
        /// </summary>
        private bool _isRangeWO;
        /// <summary>
        /// Stays null for range work orders; otherwise it holds four menu items bound to
        /// reschedule, approve, plan and postpone.
        /// </summary>
        private MenuItemGroup _rescheduleActionFilter;
        private RelayCommand _reOpenWorkOrderCommand;
        private RelayCommand _rejectRWDCommand;
        private RelayCommand _editJobCommand;
        private RelayCommand _mapJsaCommand;
        private RelayCommand _unmapJsaCommand;
        private RelayCommand _reportWorkDoneCommand;
        private RelayCommand _completeWorkDoneCommand;
        private RelayCommand _closeWorkCommand;
        private RelayCommand _rescheduleWorkOrderCommand;
        private RelayCommand _navigatePurchaseBasketCommand;
        private RelayCommand _navigateComponentDetailCommand;
        private RelayCommand _changeResponsibilityCommand;
        private RelayCommand _approveRescheduleWorkOrderCommand;
        private RelayCommand _printWorkOrderDetailReportCommand;
        private RelayCommand _planWorkOrderCommand;
        private RelayCommand _postponeWorkOrderCommand;
        private RelayCommand _deleteWorkOrderCommand;
        private RelayCommand _reportPerformanceRangeWOCommand;
        private RelayCommand _processReportedPerformanceRangeWOCommand;
        #endregion

        #region Public Properties

        /// <summary>
        /// Reads the permission every time the getter runs. It raises no property change, so a
        /// binding keeps the value it read at bind time.
        /// </summary>
        public bool CanViewComponentReliabilityDetails
        {
            get
            {
                return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "0BE9DCC7-C450-41EE-A21B-080728EFE8A6").Permission;
            }
        }

        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        public ProgressIndicator Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }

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
        /// Only InitialiseTabs and the design-time constructor assign it, so a refresh swaps the
        /// whole collection and raises one change for it.
        /// </summary>
        public TabCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            private set
            {
                Set(() => Items, ref _items, value);
            }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get
            {
                return _componentHierarchy;
            }
            set
            {
                Set(() => ComponentHierarchy, ref _componentHierarchy, value);
            }
        }

        public WorkOrderHeaderDetailViewModel HeaderDetails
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
        /// Set returns true only when the value actually changes, so the visibility property is
        /// raised only then; writing the same count twice raises nothing more.
        /// </summary>
        public int PurchaseBasketCount
        {
            get
            {
                return _purchaseBasketCount;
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
        /// Derived with no field of its own: a count of 5 shows the badge, while 0, or a negative
        /// value, hides it.
        /// </summary>
        public bool IsShowPurchaseBasketCount
        {
            get
            {
                return PurchaseBasketCount > 0;
            }
        }

        public ComponentReliability.ComponentReliabilityControlViewModel ComponentReliabilityDetail
        {
            get
            {
                return _componentReliabilityDetail;
            }
            set
            {
                Set(() => ComponentReliabilityDetail, ref _componentReliabilityDetail, value);
            }
        }

        public bool ShowBlueRibbonActions
        {
            get
            {
                return _showBlueRibbonActions;
            }
            set
            {
                Set(() => ShowBlueRibbonActions, ref _showBlueRibbonActions, value);
            }
        }

        /// <summary>
        /// Has no setter; GetWorkOrderDetails raises its change after it updates the field.
        /// </summary>
        public bool IsRangeWO
        {
            get
            {
                return _isRangeWO;
            }
        }

        /// <summary>
        /// Has no setter; SetRescheduleActions raises the change when it builds a new group.
        /// </summary>
        public MenuItemGroup RescheduleActionFilter
        {
            get
            {
                return _rescheduleActionFilter;
            }
        }

        /// <summary>
        /// Each command is built on first read and then cached. RaiseCommandChanges skips commands
        /// whose field is still null, so a command bound later gets its state when it is first
        /// queried.
        /// </summary>
        public RelayCommand ReOpenWorkOrderCommand
        {
            get
            {
                return _reOpenWorkOrderCommand ?? (_reOpenWorkOrderCommand = new RelayCommand(NavigateReopenWorkOrder, CanNavigateReopenWorkOrder));
            }
        }

        public RelayCommand RejectRWDCommand
        {
            get
            {
                return _rejectRWDCommand ?? (_rejectRWDCommand = new RelayCommand(RejectRWD, CanRejectRWD));
            }
        }

        public RelayCommand EditJobCommand
        {
            get
            {
                return _editJobCommand ?? (_editJobCommand = new RelayCommand(EditJob, CanEditJob));
            }
        }

        public RelayCommand MapJsaCommand
        {
            get
            {
                return _mapJsaCommand ?? (_mapJsaCommand = new RelayCommand(MapJsa, CanMapJsa));
            }
        }

        public RelayCommand UnmapJsaCommand
        {
            get
            {
                return _unmapJsaCommand ?? (_unmapJsaCommand = new RelayCommand(UnmapJsa, CanUnmapJsa));
            }
        }

        public RelayCommand ReportWorkDoneCommand
        {
            get
            {
                return _reportWorkDoneCommand ?? (_reportWorkDoneCommand = new RelayCommand(NavigateReportWorkDone, CanNavigateReportWorkDone));
            }
        }

        public RelayCommand CompleteWorkDoneCommand
        {
            get
            {
                return _completeWorkDoneCommand ?? (_completeWorkDoneCommand = new RelayCommand(CompleteWorkDone, CanCompleteWorkDone));
            }
        }

        public RelayCommand CloseWorkCommand
        {
            get
            {
                return _closeWorkCommand ?? (_closeWorkCommand = new RelayCommand(CloseWork, CanCloseWork));
            }
        }

        public RelayCommand RescheduleWorkOrderCommand
        {
            get
            {
                return _rescheduleWorkOrderCommand ?? (_rescheduleWorkOrderCommand = new RelayCommand(NavigateRescheduleWorkOrder, CanNavigateRescheduleWorkOrder));
            }
        }

        /// <summary>
        /// Has no can-execute check, so it is always enabled; NavigatePurchaseBasket itself does
        /// nothing without a vessel id.
        /// </summary>
        public RelayCommand NavigatePurchaseBasketCommand
        {
            get
            {
                return _navigatePurchaseBasketCommand ?? (_navigatePurchaseBasketCommand = new RelayCommand(NavigatePurchaseBasket));
            }
        }

        /// <summary>
        /// Always enabled as well; NavigateComponentDetail ignores the call unless the four ids it
        /// needs are present.
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        public RelayCommand ChangeResponsibilityCommand
        {
            get
            {
                return _changeResponsibilityCommand ?? (_changeResponsibilityCommand = new RelayCommand(NavigateChangeResponsibilty, CanChangeResposibility));
            }
        }

        public RelayCommand ApproveRescheduleWorkOrderCommand
        {
            get
            {
                return _approveRescheduleWorkOrderCommand ?? (_approveRescheduleWorkOrderCommand = new RelayCommand(NavigateApproveRescheduleWorkOrder, CanNavigateApproveRescheduleWorkOrder));
            }
        }

        public RelayCommand PrintWorkOrderDetailReportCommand
        {
            get
            {
                return _printWorkOrderDetailReportCommand ?? (_printWorkOrderDetailReportCommand = new RelayCommand(PrintWorkOrderDetailReport, CanPrintWorkOrderDetailReport));
            }
        }

        public RelayCommand PlanWorkOrderCommand
        {
            get
            {
                return _planWorkOrderCommand ?? (_planWorkOrderCommand = new RelayCommand(PlanWorkOrder, CanPlanWorkOrder));
            }
        }

        public RelayCommand PostponeWorkOrderCommand
        {
            get
            {
                return _postponeWorkOrderCommand ?? (_postponeWorkOrderCommand = new RelayCommand(PostponeWorkOrder, CanPostponeWorkOrder));
            }
        }

        public RelayCommand DeleteWorkOrderCommand
        {
            get
            {
                return _deleteWorkOrderCommand ?? (_deleteWorkOrderCommand = new RelayCommand(DeleteWorkOrder, CanDeleteWorkOrder));
            }
        }

        public RelayCommand ReportPerformanceRangeWOCommand
        {
            get
            {
                return _reportPerformanceRangeWOCommand ?? (_reportPerformanceRangeWOCommand = new RelayCommand(NavigateReportPerformanceRangeWO, CanNavigateReportPerformanceRangeWO));
            }
        }

        public RelayCommand ProcessReportedPerformanceRangeWOCommand
        {
            get
            {
                // Gives the same cached instance on every read, like the other command getters.
                return _processReportedPerformanceRangeWOCommand = _processReportedPerformanceRangeWOCommand ?? (_processReportedPerformanceRangeWOCommand = new RelayCommand(NavigateProcessReportedPerformanceRangeWO, CanNavigateProcessReportedPerformanceRangeWO));
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// The base constructor receives the tab title, header text and icon. All run-time data
        /// waits for the first Refresh, so until then every field is null and each gated command is
        /// off.
        /// </summary>
        public WorkOrderViewModel() : base("Work Order", "Work Order", new ResourceIcon("WorkOrderGeometry"))
        {
            // The registrations last until Cleanup calls UnregisterMessengers, so this view
            // reloads on those tokens for as long as it lives.
            RegisterMessengers();
            // The reliability control is built once here with the navigation context and is not
            // replaced by later refreshes.
            ComponentReliabilityDetail = new ComponentReliability.ComponentReliabilityControlViewModel(NavigationContext);

            // Sample data for the designer only; at run time this block is skipped.
            if (IsInDesignMode)
            {
                var navigationContext = Common.Services.Default.NavigationContext.DesignContext();

                // The design-time tabs use parameterless view models and a design navigation
                // context, so they load no data.
                Items = new TabCollectionViewModel(navigationContext, true, new WorkOrderDetailsTabViewModel(), new WorkOrderHistoryTabViewModel(), new WorkOrderAuditTabViewModel());
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>()
                {
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse { Name = "Main Engine"}, navigationContext),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse { Name = "Cylinder Units"}, navigationContext),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse { Name = "Cylinder Cover"}, navigationContext)
                };
                VesselName = "Sample Vessel";


                // DueDate uses the current time, so the designer always shows an order due now.
                HeaderDetails = new WorkOrderHeaderDetailViewModel(new WorkOrderHeaderDetail()
                {
                    ComponentName = "Main Engine",
                    WorkOrderStatus = "Work Order",
                    WorkOrderStatusCode = "WO",
                    MakerName = "Sample Equipment Supplier",
                    Model = "",
                    Designer = "",
                    DueDate = DateTime.Now,
                    IntervalValue = 2,
                    DueDateIntervalType = EnumsHelper.GetDescription(JobIntervalType.Calender),
                    DueDateIntervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Calender),
                    JobTypeDescription = EnumsHelper.GetDescription(JobType.Overhaul),
                    JobTypeShortCode = "OVH"
                }, Common.Services.Default.NavigationContext.DesignContext()); ;

                // A value of 5 makes IsShowPurchaseBasketCount true, so the badge shows in the
                // designer.
                PurchaseBasketCount = 5;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Called by the navigation base with the raw navigation parameter; RefreshDetails resolves
        /// it, so this method only guards unsaved edits.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Refreshing discards edits in the open tabs, so a dirty context asks the user first
            // and a declined dialog keeps the current data.
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                VMService.DialogService.Confirm("Are you sure you want to navigate away from the tab? You will lose any unsaved data", obj =>
                {
                    if (obj.HasValue && obj.Value)
                    {
                        // The returned task is discarded; the dialog callback cannot await it.
                        RefreshDetails(parameter);
                    }
                });
            }
            else
            {
                RefreshDetails(parameter);
            }
        }

        /// <summary>
        /// Each created command re-queries its Can method. Call this after any field that a Can
        /// method reads has changed.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_closeWorkCommand != null)
            {
                _closeWorkCommand.RaiseCanExecuteChanged();
            }

            if (_postponeWorkOrderCommand != null)
            {
                // The property is read here only once the field is non-null, so it returns the
                // cached command and creates nothing.
                PostponeWorkOrderCommand.RaiseCanExecuteChanged();
            }

            if (_unmapJsaCommand != null)
            {
                UnmapJsaCommand.RaiseCanExecuteChanged();
            }

            if (_reOpenWorkOrderCommand != null)
            {
                _reOpenWorkOrderCommand.RaiseCanExecuteChanged();
            }

            if (_editJobCommand != null)
            {
                _editJobCommand.RaiseCanExecuteChanged();
            }

            if (_mapJsaCommand != null)
            {
                _mapJsaCommand.RaiseCanExecuteChanged();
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

            if (_planWorkOrderCommand != null)
            {
                _planWorkOrderCommand.RaiseCanExecuteChanged();
            }

            if (_deleteWorkOrderCommand != null)
            {
                _deleteWorkOrderCommand.RaiseCanExecuteChanged();
            }

            if (_rejectRWDCommand != null)
            {
                _rejectRWDCommand.RaiseCanExecuteChanged();
            }

            if (_reportPerformanceRangeWOCommand != null)
            {
                _reportPerformanceRangeWOCommand.RaiseCanExecuteChanged();
            }

            if (_processReportedPerformanceRangeWOCommand != null)
            {
                _processReportedPerformanceRangeWOCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The tab cannot be closed while any tracked operation is still running.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Messenger handler for the basket count token; a false message is ignored.
        /// </summary>
        private void RefreshPurchaseBasketCount(bool result)
        {
            if (result)
            {
                // The count is fetched on the current token without busy tracking, so a later
                // refresh that replaces the token cancels it.
                Task getCount = GetPurchaseBasketCount(GetCurrentCancellationToken());
            }
        }

        #region PrintReportsActions

        /// <summary>
        /// Both ids must be present. The print methods fill the report parameters from them and run
        /// no check of their own.
        /// </summary>
        private bool CanPrintWorkOrderDetailReport()
        {
            return !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workOrderId);
        }

        /// <summary>
        /// The task is not awaited, so the command returns at once and the export runs in the
        /// background while busy tracking covers it.
        /// </summary>
        private void PrintWorkOrderDetailReport()
        {
            Task printWorkOrderDetailReport = PrintWorkOrderDetailReportAsync();
        }

        private async Task PrintWorkOrderDetailReportAsync()
        {
            // Rounds work orders use the round job report; all others, including those without an
            // indication type, use the work basket details report.
            if (_indicationTypeId != EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds))
            {
                await PrintWorkBasketDetailsReportAsync();
            }
            else
            {
                await PrintRoundJobReportAsync();
            }
        }

        /// <summary>
        /// Exports the work basket details report as PDF with the vessel and work order ids filled
        /// in.
        /// </summary>
        private async Task PrintWorkBasketDetailsReportAsync()
        {
            AddIsBusy();
            // Replacing the token cancels any load or action still running on the previous one.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // The report definition is looked up by the key value of the report enum. A null
                // result means no definition exists, which the user sees as a warning.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(Common.Module.ViewModel.Data.Enumerations.ReportMaster.VesselWorkbasketDetails), token);

                if (reportRequest != null)
                {
                    // The export format is forced to PDF whatever the definition holds.
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Parameter names are matched by substring, so a name merely containing
                        // the token also receives the value.
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }

                        if (reportParameter.ParameterName.Contains("@PWO_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _workOrderId };
                        }
                    }

                    // A progress indicator is created, or the existing one reused, so the export
                    // can report progress to the bound view.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
                // Nothing to do
            }
            finally
            {
                // Busy is released and the progress dropped on success, cancellation or failure
                // alike; CleanupProgess does nothing if the completion event already cleared it.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Same steps as the work basket report with the round job report key; only the definition
        /// lookup differs.
        /// </summary>
        private async Task PrintRoundJobReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                // A missing round job definition ends in the same warning as a missing work basket
                // definition.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(Common.Module.ViewModel.Data.Enumerations.ReportMaster.VesselRoundJob), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }

                        if (reportParameter.ParameterName.Contains("@PWO_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _workOrderId };
                        }
                    }

                    // Shares the single Progress instance, so two exports running at once would
                    // report into the same indicator.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
                // Nothing to do
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }
        #endregion

        /// <summary>
        /// Subscribes the completion handler only when a new indicator is created, so calling this
        /// twice does not attach the handler twice.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Detaches itself and clears Progress, so the print method's later cleanup finds nothing
        /// left to do.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Messenger and callback handler: true reloads the stored parameter and false is ignored.
        /// The reload task is discarded.
        /// </summary>
        private void RefreshWokOrderDetails(bool result)
        {
            if (result)
            {
                Task getDetails = RefreshDetails(_parameter);
            }
        }

        /// <summary>
        /// Overload for the work order refresh token.
        /// </summary>
        private void RefreshWokOrderDetails(JobStatus? result)
        {
            if (result.HasValue)
            {
                Task getDetails = RefreshDetails(_parameter);
            }
        }

        /// <summary>
        /// Runs the full reload. Every entry point, including Refresh, the message handlers and the
        /// post-action handlers, ends up here.
        /// </summary>
        private async Task RefreshDetails(object parameter)
        {
            // Dirty flags are cleared before reloading so the new tab set does not start out
            // marked as edited.
            ClearIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            // The incoming parameter is resolved through the shared transform first;
            // ExtractParameters and every later load read the fields it fills.
            _parameter = await ViewModelLocator.ParameterTransform.Transform(parameter);
            // This default is overwritten by ExtractParameters when a parameter is present, so a
            // null parameter leaves the blue ribbon actions shown.
            ShowBlueRibbonActions = true;

            if (_parameter != null)
            {
                ExtractParameters(_parameter);

                // One busy mark covers the whole batch; several loads add their own marks on top
                // of it.
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                // Creating the token cancels whatever tracked call was running, including an
                // earlier refresh.
                var cancelToken = CreateCurrentCancelationToken();

                try
                {
                    // These loads run in parallel on one token, and each catches its own
                    // cancellation. None of them may depend on a field another one sets, because
                    // completion order is not fixed.
                    await Task.WhenAll(
                        GetWorkOrderDetails(cancelToken),
                        GetVesselHeaderDetail(_selectedVessel.Identifier),
                        GetPostponementDetails(_selectedVessel.Identifier, cancelToken),
                        GetComponentDetails(cancelToken),
                        GetPurchaseBasketCount(cancelToken),
                        GetComponentHierarchy(cancelToken),
                        CheckIfComponentCounterUpdated(cancelToken),
                        GetVesselConfigurationDetails(_selectedVessel.Identifier, cancelToken),
                        GetWorkPlanningWorkOrderDetails(cancelToken)
                        );

                    // This runs after WhenAll because _workPlanningId is set only once
                    // GetWorkPlanningWorkOrderDetails has finished.
                    if (!string.IsNullOrWhiteSpace(_workPlanningId))
                    {
                        // COW actions can only be retrieved after work order details is retrieved where _workPlanningId is set.
                        await GetCOWControlRightsAsync();
                    }

                    // SetVchatURL runs only outside the vessel view, after all loads, so the tags
                    // carry the final ids.
                    if (!IsVesselView)
                    {
                        SetVchatURL();
                    }
                }
                finally
                {
                    // A load that throws something other than cancellation ends the method here,
                    // after the busy mark is released, so the tabs below are not rebuilt for that
                    // call.
                    RemoveIsBusy();
                }
            }

            // Tabs and command states are rebuilt even when the parameter transform returns null,
            // so they reflect whatever fields remain from a previous load.
            InitialiseTabs();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads the vessel configuration and derives the risk assessment and work planning flags
        /// from it.
        /// </summary>
        private async Task GetVesselConfigurationDetails(string vesId, CancellationToken cancellationToken)
        {
            AddIsBusy();

            try
            {
                // With an empty vessel id no call is made and the configuration from an earlier
                // load stays in the field.
                if (!string.IsNullOrWhiteSpace(vesId))
                {
                    _vesselConfiguration = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(vesId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Nothing to do
            }
            finally
            {
                RemoveIsBusy();
            }

            // Both flags are false when the configuration is missing or the call was cancelled.
            // This runs after the finally block, so it is set on every path.
            _pmsWorkOrdersCanUseRiskAssessment = _vesselConfiguration != null && _vesselConfiguration.PMSWorkOrdersCanUseRiskAssessment;
            _hasWorkPlanningAccess = _vesselConfiguration != null && _vesselConfiguration.HasAccessToWorkPlanningMenu;
        }

        /// <summary>
        /// Loads the Control of Work record linked to this order.
        /// </summary>
        private async Task GetWorkPlanningWorkOrderDetails(CancellationToken cancelToken)
        {
            WorkPlanningDetailForWorkOrderResponse response = null;
            AddIsBusy();

            // The request is built before the try, so a null vessel gives a null VesselId and the
            // check below skips the call.
            WorkPlanningDetailForWorkOrderRequest request = new WorkPlanningDetailForWorkOrderRequest
            {
                VesselId = _selectedVessel != null ? _selectedVessel.Identifier : null,
                WorkOrderHistoryId = _workOrderHistoryId,
                WorkOrderId = _workOrderId
            };

            try
            {
                // Both the vessel and the work order id are needed; the history id may be null.
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.WorkOrderId))
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningDetailForWorkOrder(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Nothing to do
            }
            finally
            {
                RemoveIsBusy();
            }

            // Work planning fields are only replaced when a response arrives; a missing response
            // keeps values from the parameter or an earlier load.
            if (response != null)
            {
                _workPlanningId = response.PpwId;
                _workPlanningStatusId = response.MlaIdStatus;
                _workPlanningJobNumber = response.PpwNumber;
            }
        }

        /// <summary>
        /// Builds a page source with the vessel and work order ids as tags and navigation details
        /// that point back to this view with the same parameter, then hands it to SetURL.
        /// </summary>
        private void SetVchatURL()
        {
            // Missing ids are sent as empty strings, so both tags are always present.
            var tags = new
            {
                vesselId = !string.IsNullOrWhiteSpace(_vesselId) ? _vesselId : string.Empty,
                workOrderId = !string.IsNullOrWhiteSpace(_workOrderId) ? _workOrderId : string.Empty
            };
            var srcProperty = new PageSourceParameters
            {
                PageTags = ContextDataHelper.GenerateSourceTags(tags),
                NavigationDetails = new PageSourceNavigationDetails
                {
                    ModuleName = "PlannedMaintenance",
                    ViewName = "WorkOrderView",
                    Param = _parameter
                }
            };
            SetURL(srcProperty);
        }

        /// <summary>
        /// Copies the parameter's ids into fields on every refresh. Fields that come from the
        /// header load keep their old values until GetWorkOrderDetails replaces them.
        /// </summary>
        private void ExtractParameters(PMSNavigationParameter navigationParameter)
        {
            if (navigationParameter != null)
            {
                _workOrderId = navigationParameter.WorkOrderId;
                _scheduleTaskId = navigationParameter.ScheduleTaskId;
                _componentId = navigationParameter.ComponentId;
                _parentId = navigationParameter.ParentId;
                _selectedVessel = navigationParameter.SelectedVessel;
                _workOrderHistoryId = navigationParameter.WorkOrderHistoryId;
                // This overwrites the true default that RefreshDetails set just before.
                ShowBlueRibbonActions = navigationParameter.ShowBlueRibbonActions;
                _cbmExternalReportParameters = navigationParameter.CbmExternalReportParameters;
                // This value from the parameter is replaced if the work planning lookup returns a
                // record.
                _workPlanningStatusId = navigationParameter.WorkPlanningStatusId;
                // Replaced on each refresh, so a later parameter without a callback clears it.
                _externalRefreshCall = navigationParameter.ExternalRefreshCall;
            }

            // VesselName and _vesselId change only when a vessel is given; otherwise they keep
            // values from the previous load.
            if (_selectedVessel != null)
            {
                // Set here first, then replaced by the vessel header's name once
                // GetVesselHeaderDetail finishes.
                VesselName = _selectedVessel.DisplayText;
                _vesselId = _selectedVessel.Identifier;
            }
        }

        /// <summary>
        /// Reads the vessel's postponement setup and keeps its Period for the postpone checks.
        /// </summary>
        private async Task GetPostponementDetails(string vesselId, CancellationToken token)
        {
            AddIsBusy();

            PostponementSetupResponse result = null;

            try
            {
                // The request is sent even with a null vessel id; only a null result leaves the
                // previous period in place.
                result = await VMService.DataService.VesselServiceCoreAPI.GetPostponementSetupDetails(GetPostponeSetupRequest(vesselId), token);
            }
            catch (OperationCanceledException)
            {
                // Nothing to do
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                _postponePeriod = result.Period;
            }
        }

        private PostponementSetupRequest GetPostponeSetupRequest(string vesselId)
        {
            return new PostponementSetupRequest
            {
                VesselId = vesselId
            };
        }

        /// <summary>
        /// Decides whether reporting work done is blocked by stale counters. The query asks about
        /// the whole vessel, not this component, so any listed component marks this order not
        /// updated.
        /// </summary>
        private async Task CheckIfComponentCounterUpdated(CancellationToken cancelToken)
        {
            // Hotel maintenance components are excluded by the false flag.
            var request = new NonUpdatedCounterComponentRequest
            {
                VesselId = _selectedVessel.Identifier,
                IsFromHotelMaintenance = false
            };

            AddIsBusy();

            List<NonUpdatedCounterComponentResponse> componentList = null;

            try
            {
                componentList = await VMService.DataService.VesselServiceCoreAPI.GetNonUpdatedCounterComponent(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // Nothing to do
            }
            finally
            {
                RemoveIsBusy();
            }

            // The counter counts as updated when the service returns no components or fails, so a
            // failed lookup does not block reporting work done.
            _isComponentCounterUpdated = componentList == null || !componentList.Any();
        }

        /// <summary>
        /// Opens the component editor for this order's component. Missing system area, component,
        /// parent or vessel makes the command do nothing without any message.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (!string.IsNullOrWhiteSpace(_systemAreaId)
                && !string.IsNullOrWhiteSpace(_componentId)
                && !string.IsNullOrWhiteSpace(_parentId)
                && _selectedVessel != null)
            {

                // ID goes in as the parent, followed by the fixed flags that this navigation
                // expects for this view.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, _systemAreaId, _componentId, _parentId, _selectedVessel, null, true, false, false);
            }
        }

        /// <summary>
        /// Loads the component header. It has no busy mark of its own and relies on the one
        /// RefreshDetails holds.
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
            catch (OperationCanceledException) { }

            // A missing result keeps the previous ComponentDetails, so IsComponentActive may still
            // read the last component shown.
            if (componentDetail != null)
            {
                // Wrapped with the navigation context so the view model can work within this
                // view's tabs.
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        /// <summary>
        /// Rebuilds the full tab set from the current fields. It must run after the loads because
        /// the tabs take header, component and configuration values when they are built.
        /// </summary>
        private void InitialiseTabs()
        {
            // Starts true and turns false only when a last-report tab is added.
            var isDocumentTab = true;

            WorkOrderHistoryTabViewModel workhistoryTab = null;
            WorkHistory.RoundWorkOrderHistoryDetailTabViewModel roundHistoryTab = null;

            // A Rounds order gets the round history tab; every other indication type, including
            // none, gets the standard history tab.
            if (!string.IsNullOrWhiteSpace(_indicationTypeId) && _indicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds))
            {
                roundHistoryTab = new WorkHistory.RoundWorkOrderHistoryDetailTabViewModel(NavigationContext, _jobId, _selectedVessel, _scheduleTaskId, _workOrderId);
            }
            else
            {
                // Without a loaded header the history tab receives no CBT id.
                workhistoryTab = new WorkOrderHistoryTabViewModel(NavigationContext, true, _workOrderId, _vesselId, _scheduleTaskId, HeaderDetails?.CbtId, VesselName, _workOrderHistoryId, _pmsWorkOrdersCanUseRiskAssessment, _cbmExternalReportParameters);
            }

            // A new collection replaces the old one, so every refresh recreates the tabs and their
            // selection.
            Items = new TabCollectionViewModel(NavigationContext, true);

            // Once work is reported done, done, or rejected after reporting, a last-report tab is
            // added first, and the details tab is told not to show documents.
            if (HeaderDetails != null && !string.IsNullOrWhiteSpace(HeaderDetails.WorkOrderStatusId) &&
                    (HeaderDetails.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.ReportedDone) || HeaderDetails.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.WorkDone) || HeaderDetails.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RejectedReportedDone))
                    )
            {
                isDocumentTab = false;
                Items.Add(new LastReportWorkDoneTabViewModel(NavigationContext, true, _workOrderId, _selectedVessel, HeaderDetails.WorkOrderStatusId, _scheduleTaskId, HeaderDetails.CbtId, _pmsWorkOrdersCanUseRiskAssessment, _cbmExternalReportParameters));
            }

            // Without loaded component details the tab receives no component entity.
            var workOrderParameters = new NavigateWorkOrderViewModel
            {
                WorkOrderId = _workOrderId,
                ScheduleTaskId = _scheduleTaskId,
                JobId = _jobId,
                VesselId = _vesselId,
                ComponentId = _componentId,
                HeaderDetail = HeaderDetails,
                VesselName = VesselName,
                ComponentDetails = ComponentDetails?.Entity,
                PmsWorkOrdersCanUseRiskAssessment = _pmsWorkOrdersCanUseRiskAssessment,
                WorkPlanningId = _workPlanningId,
                WorkPlanningStatusId = _workPlanningStatusId,
                ExternalRefreshCall = _externalRefreshCall
            };

            // The details tab gets the loaded header and component as they stand after the
            // parallel loads.
            Items.Add(new WorkOrderDetailsTabViewModel(NavigationContext, true, isDocumentTab, workOrderParameters));

            // The history tab goes after the details tab in both cases, so the tab order is last
            // report (when present), details, history, audit.
            if (!string.IsNullOrWhiteSpace(_indicationTypeId) && _indicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds))
            {
                Items.Add(roundHistoryTab);
            }
            else
            {
                Items.Add(workhistoryTab);
            }

            // The audit tab is always last and needs only the work order id.
            Items.Add(new WorkOrderAuditTabViewModel(NavigationContext, true, _workOrderId));

            // Opening from a specific history record selects the history tab instead of the first
            // tab.
            if (!string.IsNullOrWhiteSpace(_workOrderHistoryId))
            {
                // Only one of the two history tabs exists, so exactly one of these branches can
                // apply.
                if (workhistoryTab != null)
                {
                    workhistoryTab.IsSelected = true;
                }
                else if (roundHistoryTab != null)
                {
                    roundHistoryTab.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Loads the header and copies its status, type and reschedule ids into the fields the Can
        /// methods read.
        /// </summary>
        private async Task GetWorkOrderDetails(CancellationToken cancelToken)
        {
            WorkOrderHeaderDetail data = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    // Orders with a schedule task use the core API; without one the unplanned work
                    // service supplies the header.
                    if (!string.IsNullOrWhiteSpace(_scheduleTaskId))
                    {
                        data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_workOrderId, cancelToken);
                    }
                    else
                    {
                        data = await VMService.DataService.VesselPMSService.GetUnplannedWorkHeaderDetail(_workOrderId, cancelToken);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Nothing to do
            }

            if (data != null)
            {
                // The header view model also gets the vessel id, which the raw header data does
                // not hold.
                HeaderDetails = new WorkOrderHeaderDetailViewModel(data, NavigationContext, _vesselId);
                // These fields are replaced only when data arrives; a failed load keeps the
                // previous values and the commands based on them.
                _systemAreaId = data.SystemAreaId;
                _workOrderStatusId = data.WorkOrderStatusId;
                _indicationTypeId = data.WorkOrderIndicationTypeId;
                _jobIntervalTypeId = data.ScheduleJobIntervalTypeId;
                _jobId = data.JobId;
                _rescheduleCount = data.RescheduleCount;
                _rescheduleStatus = data.RescheduleStatusId;
                _porId = data.PorId;
                _rescheduleLinkedMocId = data.RescheduleLinkedMocId;

                // A range work order is one whose schedule interval is running-hours range or
                // revolutions range. It decides whether the reschedule menu is built and which
                // reschedule or report-performance commands can run.
                _isRangeWO = _jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange) || _jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RevolutionsRange);
                // IsRangeWO has no setter, so its change is raised here by hand.
                RaisePropertyChanged(() => IsRangeWO);
            }

            // This runs even when no header was returned, so the menu is still built on a failed
            // load unless the order is a range work order.
            SetRescheduleActions();
        }

        /// <summary>
        /// Builds the menu group for non-range orders. Each call makes a new group, so the menu is
        /// rebuilt on every header load.
        /// </summary>
        private void SetRescheduleActions()
        {
            // Range work orders get no reschedule menu group; they use the report-performance
            // commands instead. The field stays null if the first load finds a range order.
            if (!_isRangeWO)
            {
                _rescheduleActionFilter = new MenuItemGroup("");

                // Reading the command property here creates the command if needed, so these items
                // and RaiseCommandChanges share the same instances.
                var reScheduleRequest = new MenuItem("Reschedule Work Order", "Reschedule Work Order", "RescheduleWorkOrderGeometry", RescheduleWorkOrderCommand) { DisplaySize = DisplaySize.Large };
                _rescheduleActionFilter.Items.Add(reScheduleRequest);

                var processRescheduleRequest = new MenuItem("Process Reschedule WO", "Process Reschedule WO", "AuthorisedGeometry", ApproveRescheduleWorkOrderCommand) { DisplaySize = DisplaySize.Large };
                _rescheduleActionFilter.Items.Add(processRescheduleRequest);

                var plannedFor = new MenuItem("Planned For", "Planned For", "PlannedForGeometry", PlanWorkOrderCommand) { DisplaySize = DisplaySize.Large };
                _rescheduleActionFilter.Items.Add(plannedFor);

                var postponement = new MenuItem("Postponement", "Postponement", "CalendarGeometry", PostponeWorkOrderCommand) { DisplaySize = DisplaySize.Large };
                _rescheduleActionFilter.Items.Add(postponement);

                // RescheduleActionFilter has no setter, so its change is raised here.
                RaisePropertyChanged(() => RescheduleActionFilter);
            }
        }

        /// <summary>
        /// Loads the component hierarchy for the breadcrumb.
        /// </summary>
        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            // Starts as an empty list, so a skipped call takes the empty branch below and clears
            // the breadcrumb.
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    // SystemAreaId is sent as null; the vessel and component ids select the
                    // hierarchy.
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest { VesselId = _vesselId, ComponentId = _componentId, SystemAreaId = null }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // The hierarchy is shown in descending Index order. An empty or missing result
                // clears the breadcrumb instead of keeping the previous one.
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        /// <summary>
        /// Closing needs its permission and Work Done status; every other status disables it.
        /// </summary>
        private bool CanCloseWork()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "01EEB3D1-CD56-4D9F-B182-31AFBDCA3748").Permission
                && _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.WorkDone);
        }

        /// <summary>
        /// Only a confirmed answer starts the update; the status change then goes through
        /// UpdateWorkOrderStatus with Closed.
        /// </summary>
        private void CloseWork()
        {
            VMService.DialogService.Confirm("Do you want to Close Work Order?", response =>
            {
                if (response.HasValue && response.Value)
                {
                    Task updateWO = UpdateWorkOrderStatus(JobStatus.Closed);
                }
            });
        }

        /// <summary>
        /// Completing needs Reported Done status and its permission.
        /// </summary>
        private bool CanCompleteWorkDone()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "D685E3F0-6059-482C-914C-E6D8RENTEVIA5A5C4").Permission
                && _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.ReportedDone);
        }

        /// <summary>
        /// A draft report e-form sends the user to finish it first. Otherwise completion asks for
        /// confirmation and either opens fluid analysis completion or sets Work Done.
        /// </summary>
        private void CompleteWorkDone()
        {
            if (HeaderDetails?.ReportEformInDraft == true)
            {
                var eformConfirmationDialogParameters = new DialogParameters
                {
                    Content = "All required fields in the Report E-Form must be completed before submission.\r\nClick ‘Update Report E-Form’ to proceed or ‘Cancel’ to return to the view.",
                    CancelButtonContent = "Cancel",
                    OkButtonContent = "Update Report E-Form",
                    Closed = response =>
                    {
                        if (response.HasValue && response.Value)
                        {
                            // Opens the e-form for this order's history record, using the parent
                            // template and e-form ids held in the header.
                            var systemNavigationParameter = new EformNavigationParameter
                            {
                                VesselId = _vesselId,
                                ComponentId = _componentId,
                                WorkOrderId = _workOrderId,
                                SelectedReportFormEtpId = HeaderDetails.ParentReportEformEtpId,
                                SystemAreaId = _systemAreaId,
                                ReportEformTemplateName = HeaderDetails.ReportEformTemplateName,
                                EfhId = HeaderDetails.WorkOrderHistoryEFhId,
                                IsViewMode = string.IsNullOrWhiteSpace(HeaderDetails.ReportEformStatusId)
                                    || HeaderDetails.ReportEformStatusId == EnumsHelper.GetKeyValue(ReportEformStatus.Draft),
                                PwhId = HeaderDetails.WorkOrderHistoryId
                            };

                            // Only the e-form opens here; the status is not changed in this
                            // branch.
                            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewReportEform(NavigationContext, systemNavigationParameter);
                        }
                    }
                };

                VMService.DialogService.Confirm(eformConfirmationDialogParameters);
            }
            else
            {
                VMService.DialogService.Confirm("Do you want to Complete Work Order?", response =>
                {
                    if (response.HasValue && response.Value)
                    {
                        // Oil analysis orders are completed through their own view instead of a
                        // direct status update.
                        if (HeaderDetails.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.OilAnalysis))
                        {
                            var navigationParamater = new PMSNavigationParameter
                            {
                                VesselId = _vesselId,
                                WorkOrderId = _workOrderId,
                                ScheduleTaskId = _scheduleTaskId,
                                ComponentId = _componentId,
                                ParentId = ID
                            };
                            // ID is passed as ParentId in the navigation parameter.
                            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToCompleteFluidAnalysisWorkOrderView(NavigationContext, navigationParamater);
                        }
                        else
                        {
                            // Any other indication type goes straight to Work Done through the
                            // shared status update.
                            Task updateWO = UpdateWorkOrderStatus(JobStatus.WorkDone);
                        }
                    }
                });
            }
        }

        private bool CanNavigateReopenWorkOrder()
        {
            // Reopening is allowed from Reported Done, or from Work Done unless the order is
            // condition based. A missing indication type counts as not condition based.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "499F24FF-A41C-4698-B03A-6C06C54EC5A0").Permission &&
            (_workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.ReportedDone) || (_workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.WorkDone) && (string.IsNullOrWhiteSpace(_indicationTypeId) ||
                (!string.IsNullOrWhiteSpace(_indicationTypeId) && _indicationTypeId != EnumsHelper.GetKeyValue(WorkOrderIndicationType.ConditionBased)))));
        }

        /// <summary>
        /// Opens the reopen flow for this order with its parent id. All status rules live in the
        /// Can method.
        /// </summary>
        private void NavigateReopenWorkOrder()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReopenRescheduleWorkOrder(NavigationContext, _workOrderId, _parentId);
        }

        private bool CanRejectRWD()
        {
            // Rejecting reported work needs Work Done status. Condition-based orders are excluded,
            // and a null indication type is allowed.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "BF04B473-B189-40AB-B706-670B4D579AE2").Permission
                && _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.WorkDone)
                  && (_indicationTypeId == null || _indicationTypeId != EnumsHelper.GetKeyValue(WorkOrderIndicationType.ConditionBased));
        }

        private void RejectRWD()
        {
            // Rejection happens in the work history detail view. This passes the order's ids with
            // no history id and the fixed flags that navigation expects.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(NavigationContext, _selectedVessel, _workOrderId, null, _scheduleTaskId, _componentId, _jobId, true, _parentId, false, false);
        }

        private bool CanEditJob()
        {
            // Editing is limited to calendar, running-hours and the two range interval types. It
            // excludes Rounds, RS Rounds, certificate and condition-monitoring jobs, and orders
            // waiting on a reschedule.
            var result = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "038A1200-90EE-4BA6-A2D0-2513E2495210").Permission &&
               (_indicationTypeId != EnumsHelper.GetKeyValue(WorkOrderIndicationType.RSRounds)
                    && _indicationTypeId != EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds)
                    && _indicationTypeId != EnumsHelper.GetKeyValue(WorkOrderIndicationType.Certificate)
                    && (_jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calender)
                         || _jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHours)
                         || _jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange)
                         || _jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RevolutionsRange))
                    && HeaderDetails.JobTypeId != EnumsHelper.GetKeyValue(JobType.ConditionMonitoringTask)
                    &&  _workOrderStatusId != EnumsHelper.GetKeyValue(JobStatus.PendingReschedule)
            );

            // The component check comes last, so an inactive or unloaded component disables
            // editing even when every status rule passes.
            result = result && IsComponentActive();

            return result;
        }

        private void EditJob()
        {
            // The MOC link and draft reschedule checks come before the meter-based warning, so
            // either one stops the edit before any dialog about equipment health.
            if (WorkOrderHasActivePostponeviaMocRequest("Work order cannot be edited as it is linked to MOC for Reschedule process."))
            {
                return;
            }

            if (CheckIfWorkOrderHasResheduleRequest())
            {
                return;
            }

            // Orders raised from equipment health are not edited here. The user is told to report
            // work done instead.
            if (!string.IsNullOrWhiteSpace(_indicationTypeId) && _indicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.MeterBased))
            {
                VMService.DialogService.Alert("The selected Work Order has been triggered due to health of the equipment. Please do report work done before raising a edit work order request.");
            }
            else
            {
                // The dialog gets the ids as a dictionary built by GetJobParameters.
                var parameters = GetJobParameters();

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateEditJobDialog(NavigationContext, parameters);
            }
        }

        private bool CanMapJsa()
        {
            // Mapping needs a JSA to be required and none to be linked yet; unmapping needs the
            // opposite. The two commands are never enabled together.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "06a27351-c8b5-40ab-b4d6-7906d8575803").Permission
                && HeaderDetails != null && HeaderDetails.JsaRequired == true
                && string.IsNullOrWhiteSpace(HeaderDetails.JsaId)
                && IsComponentActive();
        }

        private void MapJsa()
        {
            // When this vessel has work planning access and a Control of Work record exists, the
            // JSA can only change while that record is Work Done, Work Done Pending Defect
            // Rectification, Planned or Work Commenced. Any other status sends the user to Control
            // of Work.
            if (_hasWorkPlanningAccess && !string.IsNullOrWhiteSpace(_workPlanningStatusId)
                    && (_workPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkDone)
                        && _workPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkDonePendingDefectRectification)
                        && _workPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Planned)
                        && _workPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkStarted)))
            {
                var dialogParameters = new DialogParameters
                {
                    Header = "Alert",
                    Content = "JSA cannot be updated as Control of Work is planned for this Work Order.",
                    OkButtonContent = "Go to Control Of Work",
                    CancelButtonContent = "Close",
                    Closed = response =>
                    {
                        if (response.HasValue && response.Value)
                        {
                            NavigateToWorkPlanningModule();
                        }
                    }
                };

                VMService.DialogService.Confirm(dialogParameters);
            }
            else
            {
                // The link dialog receives every listed JSA status and is told to keep unselected
                // statuses disabled, to check matching permits and to check future JSAs.
                var statusList = new List<string> {
                    EnumsHelper.GetKeyValue(JSAStatus.Planned),
                    EnumsHelper.GetKeyValue(JSAStatus.Executed),
                    EnumsHelper.GetKeyValue(JSAStatus.Cancelled),
                    EnumsHelper.GetKeyValue(JSAStatus.Archieve),
                    EnumsHelper.GetKeyValue(JSAStatus.Rejected),
                    EnumsHelper.GetKeyValue(JSAStatus.Draft),
                    EnumsHelper.GetKeyValue(JSAStatus.RequiredRevision)
                };
                // The vessel name is null when no vessel is selected; the other values come from
                // the fields filled on refresh.
                var parameter = new JSANavigationParameter { ParentId = ID, vesselId = _vesselId, vesselName = _selectedVessel?.DisplayText, WorkOrderId = _workOrderId, StatusIds = statusList, IsDisableUnSelectedStatus = true, IsCheckMatchedPermits = true, IsCheckFutureJSA = true };
                VMService.ModuleNavigationService.Common.NavigateLinkJSADialog(NavigationContext, parameter);
            }
        }

        /// <summary>
        /// The keys must match what the edit job dialog reads. Values are null when the matching
        /// field was never loaded.
        /// </summary>
        private Dictionary<string, dynamic> GetJobParameters()
        {
            return new Dictionary<string, dynamic>
                {
                    {"VesselId", _vesselId},
                    {"ParentId", ID},
                    {"ComponentId", _componentId},
                    {"WorkOrderId", _workOrderId},
                    {"ScheduleTaskId", _scheduleTaskId},
                    {"JobId", _jobId}
                };
        }

        /// <summary>
        /// Uses its own security key and needs a linked JSA id, the reverse of CanMapJsa.
        /// </summary>
        private bool CanUnmapJsa()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "779e20d5-6e5b-41d7-b977-a63fb7dbca5e").Permission
                && HeaderDetails != null && HeaderDetails.JsaRequired == true
                 && !string.IsNullOrWhiteSpace(HeaderDetails.JsaId)
                 && IsComponentActive();
        }

        private void UnmapJsa()
        {
            // This uses the same Control of Work status gate as MapJsa, so mapping and unmapping
            // are blocked in the same cases.
            if (_hasWorkPlanningAccess && !string.IsNullOrWhiteSpace(_workPlanningStatusId)
                    && (_workPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkDone)
                        && _workPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkDonePendingDefectRectification)
                        && _workPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Planned)
                        && _workPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkStarted)))
            {
                var dialogParameters = new DialogParameters
                {
                    Header = "Alert",
                    Content = "JSA cannot be updated as Control of Work is planned for this Work Order.",
                    OkButtonContent = "Go to Control Of Work",
                    CancelButtonContent = "Close",
                    Closed = response =>
                    {
                        if (response.HasValue && response.Value)
                        {
                            NavigateToWorkPlanningModule();
                        }
                    }
                };

                VMService.DialogService.Confirm(dialogParameters);
            }
            else
            {
                // The task is discarded; UnmapJsaAsync reports its own result through alerts.
                Task unmapJsa = UnmapJsaAsync();
            }
        }

        /// <summary>
        /// Sends the unmap request for the linked JSA, then reloads the order on success.
        /// </summary>
        private async Task UnmapJsaAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // The request is null without a header or work order id. No call is then made and the
            // failure alert is shown.
            MapWorkOrderJSARequest request = GetUnmapRequest();
            UpdateResponse<bool> response = null;

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.UnmapWorkOrderFromJsa(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Nothing to do
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "JSA unmapped from work order successfully.");

                // Other views listening on this token learn that the JSA link changed.
                Messenger.Default.Send(true, "JSAMappedToken");

                // Reloads the header so JsaId clears and the map and unmap commands swap state.
                RefreshWokOrderDetails(true);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Unmapping JSA from work order failed.");
            }
        }

        /// <summary>
        /// Builds the unmap request from the header's current JSA id and the Control of Work id.
        /// </summary>
        private MapWorkOrderJSARequest GetUnmapRequest()
        {
            if (HeaderDetails != null && !string.IsNullOrWhiteSpace(_workOrderId))
            {
                return new MapWorkOrderJSARequest
                {
                    WorkOrderId = _workOrderId,
                    ComponentId = _componentId,
                    JsaJobId = HeaderDetails.JsaId,
                    VesselId = _vesselId,
                    WorkPlanningId = _workPlanningId
                };
            }

            return null;
        }

        private bool CanNavigateApproveRescheduleWorkOrder()
        {
            // Approving a reschedule excludes range work orders and needs a submitted request on
            // an order pending reschedule.
            var result = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "318A150B-BFE1-41C3-9D3E-4F479840E9B9").Permission
                && _jobIntervalTypeId != EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange) && _jobIntervalTypeId != EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RevolutionsRange)
                && ((_workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.PendingReschedule) && _rescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Submitted)));

            return result;
        }

        /// <summary>
        /// Starts approval of a submitted reschedule request, unless an MOC link requires approval
        /// there.
        /// </summary>
        private void NavigateApproveRescheduleWorkOrder()
        {
            if (WorkOrderHasActivePostponeviaMocRequest("Work order is linked to an MOC. Please navigate to the MOC to approve the reschedule."))
            {
                return;
            }

            // A work order without a schedule task is approved in the popup straight away.
            // Scheduled ones first fetch the reschedule rules so the percentage and month limits
            // can be passed on.
            if (string.IsNullOrWhiteSpace(_scheduleTaskId))
            {
                // Uses the parameter set with IsViewMode false and no rule limits.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateApproveRescheduleWorkOrder(NavigationContext, GetRescheduleParameters());
            }
            else
            {
                Task approveWO = ApproveRescheduledWorkOrderAsync();
            }
        }

        /// <summary>
        /// Fetches the reschedule rules and opens the reschedule view with the percentage and month
        /// limits. Null rules from a failed or cancelled call show nothing.
        /// </summary>
        private async Task ApproveRescheduledWorkOrderAsync()
        {
            var result = await GetRescheduleWorkOrderRules();

            if (result != null)
            {
                // Approval opens the same reschedule view that a new reschedule uses, with the
                // limits converted to whole numbers.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateRescheduleWorkOrder(NavigationContext, GetRescheduleParameters(Convert.ToInt32(result.PercentValue), Convert.ToInt32(result.MonthsValue)));
            }
        }

        /// <summary>
        /// True only when the header says a JSA is required; an unloaded header gives false.
        /// </summary>
        private bool HasJsa()
        {
            return HeaderDetails != null && HeaderDetails.JsaRequired == true;
        }

        /// <summary>
        /// True when the header holds a linked JSA id.
        /// </summary>
        private bool IsJsaMapped()
        {
            return HeaderDetails != null && !string.IsNullOrWhiteSpace(HeaderDetails.JsaId);
        }

        /// <summary>
        /// Reads the schedule interval type. The range types are not counted here, so the counter
        /// check does not block range orders.
        /// </summary>
        private bool IsCounterBasedWorkOrder()
        {
            return !string.IsNullOrWhiteSpace(_jobIntervalTypeId) &&
                (_jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHours)
                || _jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Rundays)
                || _jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Revolutions)
                || _jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MeterBased));
        }

        private bool CanNavigateReportWorkDone()
        {
            // Report work done uses the same security key as mapping a JSA.
            var result = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "06a27351-c8b5-40ab-b4d6-7906d8575803").Permission;

            // Only the vessel view can report work on an order pending reschedule; the office view
            // cannot. Rejected-reported-done is allowed in both views.
            if (IsVesselView)
            {
                result = result
                    && ((_workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.NotStarted)
                        || _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Started)
                        || _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.PendingApproval)
                        || _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.PendingReschedule))
                    || _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RejectedReportedDone));
            }
            else
            {
                result = result
                    && ((_workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.NotStarted)
                        || _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Started)
                        || _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.PendingApproval))
                    || _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RejectedReportedDone));
            }

            return result;
        }

        /// <summary>
        /// Unlike the JSA gate, this one lets the flow through only for Planned, Rejected and
        /// Archived Control of Work states, or when no record is linked.
        /// </summary>
        private void NavigateReportWorkDone()
        {
            // While a Control of Work record exists and is not Draft, Rejected or Archived, work
            // done cannot be reported from here.
            if (_hasWorkPlanningAccess && !string.IsNullOrWhiteSpace(_workPlanningStatusId)
                && (_workPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Planned)
                    && _workPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Rejected)
                    && _workPlanningStatusId != EnumsHelper.GetKeyValue(WorkPlanningStatus.Archived)))
            {
                var dialogParameters = new DialogParameters
                {
                    Header = "Alert",
                    Content = "Work done cannot be reported on this Work Order until the Control of Work Process is completed.",
                    OkButtonContent = "Go to Control Of Work",
                    CancelButtonContent = "Close",
                    Closed = response =>
                    {
                        if (response.HasValue && response.Value)
                        {
                            NavigateToWorkPlanningModule();
                        }
                    }
                };

                VMService.DialogService.Confirm(dialogParameters);
            }
            else
            {
                CheckToCancelRescheduleRequestForRportWorkDone();
            }
        }

        private void CheckToCancelRescheduleRequestForRportWorkDone()
        {
            // On the vessel an order pending reschedule may still have an office request open. The
            // user must accept that it may be cancelled before reporting continues.
            if(IsVesselView && _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.PendingReschedule))
            {
                var dialogParameters = new DialogParameters
                {
                    Content = "Reschedule request has been submitted for selected work order.\r\nIf Office approval is still pending, the reschedule request will be cancelled.\r\nIf approval has already been processed, please wait until the approval details are updated in the system.\r\nAre you sure to proceed with Reporting work?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = response =>
                {
                    if (response.HasValue && response.Value)
                    {
                        Task navigateRWD = NavigateReportWorkDoneAsync();
                    }
                }
                };

                VMService.DialogService.Confirm(dialogParameters);
            }
            else
            {
                Task navigateRWD = NavigateReportWorkDoneAsync();
            }
        }

        private async Task NavigateReportWorkDoneAsync()
        {
            // Checks with the office run before any local check, so an office cancellation may
            // already have happened by the time a JSA or counter problem stops the flow.
            bool proceedToReportWorkDone = await CanProceedToReportWorkDone();

            if (proceedToReportWorkDone)
            {
                // A draft reschedule request ends the flow here, after any office cancellation has
                // already run.
                if (CheckIfWorkOrderHasResheduleRequest())
                {
                    return;
                }

                // A missing JSA stops the flow before the counter check. Confirming opens the
                // mapping dialog, but only if mapping is still allowed.
                if (HasJsa() && !IsJsaMapped())
                {
                    VMService.DialogService.Confirm("JSA needs to be mapped before Report Work Done.\n\nDo you want to map the JSA now?", OnJsaConfirmationClosed);
                    return;
                }
                else if (IsCounterBasedWorkOrder() && !_isComponentCounterUpdated)
                {
                    // Only counter-based orders are checked, and only after the JSA check has
                    // passed.
                    VMService.DialogService.Alert("Component counter is not updated. Update the counters before doing report work done.");
                    return;
                }

                // A non-empty alert from the Control of Work check means a related job must be
                // reported first. Continue then opens report work done for the parent Control of
                // Work source order, not for this one.
                string relatedJobAlert = null;
                // The related job check runs only with work planning access and a linked Control
                // of Work record.
                if(_hasWorkPlanningAccess && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    relatedJobAlert = await CheckCanReportCOWJobAsync();
                }

                if (string.IsNullOrWhiteSpace(relatedJobAlert))
                {
                    OpenReportWorkDone();
                }
                else
                {
                    // The parent lookup finishes before the dialog opens, so the Continue action
                    // can use it without waiting.
                    COWNavigationDetail parentCOWDetails = null;
                    var parent = await GetParentCOWDetailForNavigationAsync();
                    parentCOWDetails = parent;
                    var dialogParameters = new DialogParameters
                    {
                        Header = "Alert",
                        Content = relatedJobAlert,
                        OkButtonContent = "Continue",
                        CancelButtonContent = "Cancel",
                        Closed = response =>
                        {
                            if (response.HasValue && response.Value)
                            {
                                // If the parent lookup returned nothing, confirming closes the
                                // dialog and does nothing else.
                                if(parentCOWDetails != null)
                                {
                                    var extendedParameters = new Dictionary<string, dynamic>
                                    {
                                        { "ParentId", this.ID },
                                        { "WorkOrderId", parentCOWDetails.SourceId },
                                        { "ScheduleTaskId",  parentCOWDetails.ScheduleTaskId },
                                        { "EditReportWorkDone", false},
                                        { "VesselDetail", _selectedVessel }
                                    };
                                    // Report work done opens for the parent's source order and
                                    // schedule task, not edit mode, with this view's vessel.
                                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportWorkDone(extendedParameters);
                                }
                            }
                        }
                    };

                    VMService.DialogService.Confirm(dialogParameters);
                }
            }
        }

        /// <summary>
        /// Gets the parent source order of the Control of Work record. It uses the current token
        /// without replacing it, so it cancels nothing but is cancelled by the next tracked call.
        /// </summary>
        private async Task<COWNavigationDetail> GetParentCOWDetailForNavigationAsync()
        {
            var cancel = GetCurrentCancellationToken();
            AddIsBusy();

            COWNavigationDetail response = null;

            try
            {
                response = await VMService.DataService.VesselPMSService.GetParentCOWDetailForNavigation(_workPlanningId, cancel);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            return response;
        }

        /// <summary>
        /// Asks whether the Control of Work job may be reported. A null or empty string means yes,
        /// and cancellation returns null, which counts as yes.
        /// </summary>
        private async Task<string> CheckCanReportCOWJobAsync()
        {
            AddIsBusy();

            string relatedJobAlert = null;
            try
            {
                relatedJobAlert = await VMService.DataService.VesselPMSService.CheckCanReportCOWJob(_workPlanningId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            return relatedJobAlert;
        }

        private void OpenReportWorkDone()
        {
            // The report screen depends on the order: Rounds, certificate or statutory jobs, oil
            // analysis, and a general screen for the rest.
            if (HeaderDetails.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds))
            {
                // Rounds orders get the round report with the vessel name from the header, or null
                // before the header loads.
                var parameters = new PMSNavigationParameter
                {
                    VesselId = _vesselId,
                    JobId = _jobId,
                    WorkOrderId = _workOrderId,
                    ParentId = ID,
                    ComponentId = _componentId,
                    SystemAreaId = _systemAreaId,
                    VesselName = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateRoundsReportWorkOrder(NavigationContext, parameters);
            }
            else if (HeaderDetails.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Certificate)
                     || HeaderDetails.JobTypeId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobType.Statutory))
            {
                // Certificate orders and statutory jobs share the certificates report, which takes
                // the ids as separate arguments.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateCertificatesReportWorkOrder(NavigationContext, ID, _selectedVessel, _workOrderId, _componentId);
            }
            else if (HeaderDetails.WorkOrderIndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.OilAnalysis))
            {
                var navParameters = new PMSNavigationParameter
                {
                    SelectedVessel = _selectedVessel,
                    ParentId = ID,
                    WorkOrderId = _workOrderId,
                    ComponentId = _componentId
                };
                // Oil analysis orders open the fluid analysis report with the selected vessel.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToFluidAnalysisReportWorkDoneView(NavigationContext, navParameters);
            }
            else
            {
                // Only the general report path can open in edit mode.
                var isRecheduledWorkOrder = false;

                // A rejected report is opened in edit mode so the earlier report can be corrected.
                isRecheduledWorkOrder = _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.RejectedReportedDone);

                var extendedParameters = new Dictionary<string, dynamic>
                    {
                        { "ParentId", ID },
                        { "WorkOrderId", _workOrderId },
                        { "ScheduleTaskId", _scheduleTaskId },
                        { "EditReportWorkDone", isRecheduledWorkOrder },
                        { "VesselDetail", _selectedVessel },
                        { "WorkOrderHistoryId", HeaderDetails?.WorkOrderHistoryId }
                    };
                // The history id goes only to the general path, so the report can find the earlier
                // record.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportWorkDone(extendedParameters);
            }

            // The office reschedule request was cancelled in this flow, so the header and status
            // shown here are stale.
            if (_refreshViewOnCancellingRescheduleRequestInOffice)
            {
                RefreshWokOrderDetails(true);
            }
        }

        private void NavigateToWorkPlanningModule()
        {
            // Without a header the Control of Work view opens on the next seven days (today plus
            // six); with one it opens on the due date alone.
            DateTime now = DateTime.Now;
            // With today the 10th the range is the 10th to the 16th; with a header both ends equal
            // the due date.
            DateTime endDate = now.AddDays(6);

            PlannedMaintenanceStartParameter parameters = new PlannedMaintenanceStartParameter
            {
                StartDate = (HeaderDetails == null) ? now : HeaderDetails.DueDate,
                EndDate = (HeaderDetails == null) ? endDate : HeaderDetails.DueDate,
                MenuItem = new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    Identifier = _vesselId
                },
                ShowDue = true,
                ShowPreviousMonthsOverdue = true,
                ShowCurrentMonthOverdue = true,
                WorkOrderId = _workOrderId,
                WorkPlanningJobNumber = _workPlanningJobNumber
            };

            // The start view is filtered to this vessel and order, with due and overdue items
            // shown.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToWorkPlanningStartView(parameters);
        }

        /// <summary>
        /// Callback of the map-now prompt. CanMapJsa runs again because permission or component
        /// state may have changed since the prompt opened.
        /// </summary>
        private void OnJsaConfirmationClosed(bool? isYes)
        {
            if (isYes == true && CanMapJsa())
            {
                MapJsa();
            }
        }

        private bool CanNavigateRescheduleWorkOrder()
        {
            // Calendar-style rescheduling excludes range work orders. A Started order passes
            // without the reschedule status and indication type checks; a Not Started order needs
            // no reschedule request or one that is unprocessed or in draft.
            var result = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "AC73FEA0-4BFB-429D-A6B6-D3B2BC566378").Permission
                && _jobIntervalTypeId != EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange) && _jobIntervalTypeId != EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RevolutionsRange)
                && (((((_workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.NotStarted))
                        && (string.IsNullOrWhiteSpace(_rescheduleStatus) || _rescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Unprocessed)
                           || _rescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Draft)))
                          || (_workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.PendingReschedule)
                              && !string.IsNullOrWhiteSpace(_rescheduleStatus)
                              && (_rescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Draft)
                                  || _rescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Cancelled))))
                    && (_indicationTypeId != EnumsHelper.GetKeyValue(WorkOrderIndicationType.RSRounds)
                        && _indicationTypeId != EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds)))
                    || _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Started));

            // Every command that changes the schedule also needs an active component.
            result = result && IsComponentActive();

            return result;
        }

        /// <summary>
        /// Starts a normal reschedule, so the server validation call runs first.
        /// </summary>
        private void NavigateRescheduleWorkOrder()
        {
            Task resdheTask = RescheduleWorkOrder(false);
        }

        /// <summary>
        /// Fetches the rules for rescheduling this order, with weekly intervals converted to
        /// months.
        /// </summary>
        private async Task<PMSRescheduleRulesResponse> GetRescheduleWorkOrderRules()
        {
            // Replacing the token cancels any tracked call still running before the rules are
            // requested.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            PMSRescheduleRulesResponse result = null;
            // Built with no header check, so a missing header sends a null request to the service.
            PMSRescheduleRulesRequest request = GetRescheduleRulesRequest(true);

            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetRescheduleWorkOrderRules(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            return result;
        }

        private PMSRescheduleRulesRequest GetRescheduleRulesRequest(bool convertWeeksToMonth)
        {
            if (HeaderDetails == null)
            {
                return null;
            }

            // Local copies let the weekly conversion change the request without touching the
            // header.
            var intervalTypeId = HeaderDetails.DueDateIntervalTypeId;
            var jobInterval = HeaderDetails.IntervalValue;

            // Weekly intervals are sent as calendar months only when the caller asks for it;
            // approving a reschedule and the reschedule check pass true, while planning passes
            // false and keeps the weekly interval.
            if (convertWeeksToMonth && IsWeeklyBasedWO(intervalTypeId))
            {
                intervalTypeId = EnumsHelper.GetKeyValue(JobIntervalType.Calender);
                jobInterval = ConvertWeeksToMonths(HeaderDetails.IntervalValue);
            }

            var result = new PMSRescheduleRulesRequest
            {
                IntervalTypeId = intervalTypeId,
                IntervalValue = jobInterval,
                IsCritical = Convert.ToBoolean(HeaderDetails.IsCritical),
                VesselId = _vesselId,
                JobIntervalTypeId = _jobIntervalTypeId,
                RescheduleCount = HeaderDetails.RescheduleCount.GetValueOrDefault()
            };

            return result;
        }

        private bool IsWeeklyBasedWO(string frequencyId)
        {
            return frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Weekly);
        }

        /// <summary>
        /// Integer division truncates the remainder, so 10 weeks becomes 2 months and 3 weeks
        /// becomes 0; a null week count stays null.
        /// </summary>
        private int? ConvertWeeksToMonths(int? weeks)
        {
            return weeks / 4;
        }

        /// <summary>
        /// Weekly orders count as calendar orders here, so they need a positive percentage rule
        /// like monthly ones.
        /// </summary>
        private bool IsCalenderBasedWO(string frequencyId)
        {
            return frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Calender)
                    || frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Weekly);
        }

        /// <summary>
        /// Reads the due date interval type, unlike IsCounterBasedWorkOrder, which reads the
        /// schedule interval type.
        /// </summary>
        private bool IsCounterBasedWO(string frequencyId)
        {
            return frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions)
                    || frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours)
                    || frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.MeterBased);
        }

        /// <summary>
        /// Applies the rules to a scheduled order and either opens the reschedule or
        /// report-performance view or explains why it cannot.
        /// </summary>
        private async Task RescheduleWorkOrderAsync(bool isReportPerformance)
        {
            if (HeaderDetails == null)
            {
                return;
            }

            // A null result from a failed or cancelled call ends the method with no message.
            var result = await GetRescheduleWorkOrderRules();

            if (result != null)
            {
                var frequencyId = HeaderDetails.DueDateIntervalTypeId;
                // Calendar and weekly orders need a positive percentage rule. Counter orders
                // accept a positive percentage or a positive month value.
                var canRescheduleWO = (IsCalenderBasedWO(frequencyId) && result.PercentValue > 0) ||
                                       (IsCounterBasedWO(frequencyId) && (result.PercentValue > 0 || result.MonthsValue > 0));
                // This adds result.IsCritical to the same tests as canRescheduleWO, so it holds
                // only when canRescheduleWO does.
                var canRescheduleCriticalWO = (IsCalenderBasedWO(frequencyId) && result.IsCritical && result.PercentValue > 0) ||
                                            (IsCounterBasedWO(frequencyId) && result.IsCritical && (result.PercentValue > 0 || result.MonthsValue > 0));

                if (canRescheduleWO || canRescheduleCriticalWO)
                {
                    if (isReportPerformance)
                    {
                        // Range orders reach the report-performance view through this branch with
                        // the rule limits.
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportPerformanceRangeWO(NavigationContext, GetRescheduleParameters(Convert.ToInt32(result.PercentValue), Convert.ToInt32(result.MonthsValue)));
                    }
                    else
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateRescheduleWorkOrder(NavigationContext, GetRescheduleParameters(Convert.ToInt32(result.PercentValue), Convert.ToInt32(result.MonthsValue)));
                    }

                }
                else if (!canRescheduleCriticalWO && HeaderDetails.IsCritical)
                {
                    // Reached for a critical order whenever the rules allow no reschedule, before
                    // any interval message.
                    VMService.DialogService.Alert($"You can reschedule only non critical work order.");
                }
                else if (IsCalenderBasedWO(frequencyId) && result.ToValue.HasValue)
                {
                    // ToValue is the largest interval that cannot be rescheduled, so the message
                    // shows ToValue + 1; a ToValue of 2 reads "less than 3 months".
                    VMService.DialogService.Alert($"Please note that you cannot reschedule a work order whose calendar interval is less than {result.ToValue.Value + 1} months.");
                }
                else if (IsCounterBasedWO(frequencyId) && result.ToValue.HasValue)
                {
                    // With ToValue 999 the message says less than 1000, using the title-cased name
                    // and the unit name for the interval type.
                    VMService.DialogService.Alert($"Please note that you cannot reschedule a work order whose {GetCounterBasedJobName(frequencyId)} interval is less than {result.ToValue.Value + 1} {GetCounterBasedIntervalName(frequencyId)}.");
                }
                else
                {
                    // Shown when the rules allow nothing and carry no ToValue, or when the type is
                    // neither calendar nor counter.
                    VMService.DialogService.AlertOnUI(MessageType.Warning, $"Cannot reschedule work order.");
                }
            }
        }

        private string GetCounterBasedJobName(string frequencyId)
        {
            if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions))
            {
                // The job name is title-cased for the sentence, while the unit name further on
                // keeps its constant casing.
                return (CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Constant.RevolutionsUnit));
            }
            else if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours))
            {
                return (CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Constant.RunningHoursUnit));
            }
            else if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.MeterBased))
            {
                return (CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Constant.EventsUnit));
            }
            return string.Empty;
        }

        /// <summary>
        /// Running hours use HoursUnit here instead of RunningHoursUnit. Other types give an empty
        /// string.
        /// </summary>
        private string GetCounterBasedIntervalName(string frequencyId)
        {
            if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Revolutions))
            {
                return (Constant.RevolutionsUnit);
            }
            else if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.RunningHours))
            {
                return (Constant.HoursUnit);
            }
            else if (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.MeterBased))
            {
                return (Constant.EventsUnit);
            }

            return string.Empty;
        }

        /// <summary>
        /// These parameters are the same as in GetRescheduleParameters(), with the rule limits
        /// added in place of IsViewMode.
        /// </summary>
        private Dictionary<string, dynamic> GetRescheduleParameters(int percentageValue, int monthValue)
        {
            // RescheduleCount here is the field from the header load and may be null, while the
            // rules request sends 0 for null.
            return new Dictionary<string, dynamic>
                {
                    { "WorkOrderId", _workOrderId },
                    { "DueDate", HeaderDetails.DueDate },
                    { "ParentId", ID },
                    { "ScheduleTaskId", _scheduleTaskId },
                    { "JobIntervalTypeId", _jobIntervalTypeId },
                    { "VesselId", _vesselId },
                    { "JobId", _jobId },
                    { "ComponentId", _componentId },
                    { "SystemAreaKey", _systemAreaId },
                    { "RescheduleStatus", _rescheduleStatus },
                    { "FrequencyTypeId", HeaderDetails.DueDateIntervalTypeId },
                    { "FrequencyValue", HeaderDetails.IntervalValue },
                    { "RescheduleCount", _rescheduleCount },
                    { "PercentageValue", percentageValue },
                    { "MonthValue", monthValue }
                };
        }

        /// <summary>
        /// Asks the server whether the order may be rescheduled. An empty id or cancellation
        /// returns false.
        /// </summary>
        private async Task<bool> ValidateRescheduleWorkOrder(string workOrderId)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            // The header is read before the id check, so the request needs a loaded header.
            var request = new ValidateRescheduleWorkOrderRequest
            {
                VesselId = _vesselId,
                WorkOrderId = workOrderId,
                DueDateIntervalTypeId = HeaderDetails.DueDateIntervalTypeId
            };

            bool result = false;

            try
            {
                if (!string.IsNullOrWhiteSpace(workOrderId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.ValidateRescheduleWorkOrder(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Nothing to do
            }
            finally
            {
                RemoveIsBusy();
            }

            return result;
        }

        private async Task RescheduleWorkOrder(bool isReportPerformance)
        {
            // A report-performance request skips the server validation call and is always treated
            // as valid at this point.
            bool isValidWorkOrder = isReportPerformance || await ValidateRescheduleWorkOrder(_workOrderId);
            // A work order without a schedule task is a ship's own order and is rescheduled in the
            // popup without reading the rules.
            bool isShipsWO = string.IsNullOrWhiteSpace(_scheduleTaskId);

            // The MOC check runs after the validation call and shows its alert whether or not
            // validation passed.
            isValidWorkOrder = !WorkOrderHasActivePostponeviaMocRequest("Work order cannot be further rescheduled as it is linked to MOC.") && isValidWorkOrder;

            if (isValidWorkOrder)
            {
                if (isShipsWO)
                {
                    // The popup gets the parameter set with IsViewMode false and no rule limits.
                    RescheduleShipsWorkOrder();
                }
                else
                {
                    // Orders triggered by equipment health need an extra confirmation before the
                    // rules are loaded.
                    if (!string.IsNullOrWhiteSpace(_indicationTypeId) && _indicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.MeterBased))
                    {
                        VMService.DialogService.Confirm($"The selected Work Order has been triggered due to health of the equipment, do you still want to reschedule the same?", confirm =>
                        {
                            if (confirm.HasValue && confirm.Value)
                            {
                                // The callback cannot await, so the task is discarded and runs on
                                // its own.
                                Task resdheTask = RescheduleWorkOrderAsync(isReportPerformance);
                            }
                        });
                    }
                    else
                    {
                        await RescheduleWorkOrderAsync(isReportPerformance);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the reschedule popup for an order without a schedule task.
        /// </summary>
        private void RescheduleShipsWorkOrder()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateRescheduleWorkOrderPopup(NavigationContext, GetRescheduleParameters());
        }

        private bool CheckCalendarBasedFrequency(string frequencyId, int? frequency)
        {
            // Calendar intervals of at least one month or weekly intervals of at least four weeks
            // pass; a null frequency never passes.
            return (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Calender) && frequency.HasValue && frequency >= 1)
                   || (frequencyId == EnumsHelper.GetKeyValue(JobIntervalType.Weekly) && frequency.HasValue && frequency >= 4);
        }

        /// <summary>
        /// Shared by ship's orders and approval without a schedule task. It reads HeaderDetails
        /// directly, so a header must be loaded.
        /// </summary>
        private Dictionary<string, dynamic> GetRescheduleParameters()
        {
            return new Dictionary<string, dynamic>
                {
                    { "WorkOrderId", _workOrderId },
                    { "DueDate", HeaderDetails.DueDate },
                    { "ParentId", ID },
                    { "ScheduleTaskId", _scheduleTaskId },
                    { "JobIntervalTypeId", _jobIntervalTypeId },
                    { "VesselId", _vesselId },
                    { "JobId", _jobId },
                    { "ComponentId", _componentId },
                    { "SystemAreaKey", _systemAreaId },
                    { "RescheduleStatus", _rescheduleStatus },
                    { "FrequencyTypeId", HeaderDetails.DueDateIntervalTypeId },
                    { "FrequencyValue", HeaderDetails.IntervalValue },
                    { "RescheduleCount", _rescheduleCount },
                    { "IsViewMode", false }
                };
        }

        private async Task UpdateWorkOrderStatus(JobStatus workOrderStatus)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            UpdateResponse<bool> response = null;
            // The update carries only this order's id, even though the request takes a list.
            var request = new WorkOrderStatusUpdateRequest
            {
                JobStatus = workOrderStatus,
                WorkOrderIds = new List<string> { _workOrderId }
            };
            try
            {
                // With no work order id no request is sent, the response stays null and nothing is
                // refreshed.
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    // The status change goes through CloseCOWAfterWO, which also receives the
                    // vessel and history ids, not through a plain status update call.
                    response = await CommonFunctions.CloseCOWAfterWO(request, cancelToken, _vesselId, _workOrderId, _workOrderHistoryId);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The parent view, which listens on _parentId, is told about the status change, and
            // this view reloads itself.
            if (response != null && response.OperationSuccess)
            {
                /* Messenger token added cause that refreshing is processing asynchronous  */
                Messenger.Default.Send(response.OperationSuccess, _parentId);
                RefreshWokOrderDetails(true);
            }
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused; later refreshes only change its
            // vessel id.
            if (VesselHeaderDetail == null)
            {
                // ID is passed to the header view model when it is created.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            // Set before RefreshDetail so the header loads the new vessel.
            VesselHeaderDetail.VesselId = vesselId;

            AddIsBusy();

            try
            {
                // Runs without the refresh token, so replacing that token does not cancel this
                // load.
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }

            // The vessel name from the header replaces the one from the navigation parameter, and
            // becomes null if the header has no vessel.
            VesselName = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null;
        }

        /// <summary>
        /// Opens the purchase basket for this vessel; without a vessel id nothing happens.
        /// </summary>
        private void NavigatePurchaseBasket()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigatePurchaseBasket(NavigationContext, _vesselId);
            }
        }

        /// <summary>
        /// Loads the basket count for the vessel. It has no busy mark, so the refresh message can
        /// update the badge quietly.
        /// </summary>
        private async Task GetPurchaseBasketCount(CancellationToken token)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // The setter raises the badge visibility change when the count differs.
                    PurchaseBasketCount = await VMService.DataService.VesselPMSService.GetPurchaseBasketCount(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
        }

        private void NavigateChangeResponsibilty()
        {
            // Passes the current status so the responsibility dialog knows the order's state.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateChangeResponsibility(NavigationContext, ID, _workOrderId, _workOrderStatusId);
        }

        /// <summary>
        /// Changing responsibility needs an order id, Not Started or Started status, and an active
        /// component.
        /// </summary>
        private bool CanChangeResposibility()
        {
            var result = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "5E4AD29F-54D1-4917-A540-967425BC4A41").Permission &&
                               !string.IsNullOrWhiteSpace(_workOrderId) &&
                               (_workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.NotStarted) || _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Started));

            result = result && IsComponentActive();

            return result;
        }

        private bool CanPostponeWorkOrder()
        {
            // Postponing needs a positive postpone period configured for the vessel, an open
            // status, and either a calendar schedule or a Rounds job.
            var isTimeBasedWorkOrder = _jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calender);
            var isRoundsJob = _indicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds);
            var result = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "9430905B-979F-4DFB-9FC8-69BD292724EC").Permission
                         && _postponePeriod.HasValue && (_postponePeriod.Value > 0)
                         && (_workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.NotStarted)
                         || _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Started)
                         || _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.PendingApproval))
                         && (isTimeBasedWorkOrder || isRoundsJob);

            result = result && IsComponentActive();

            return result;
        }

        /// <summary>
        /// Blocks on a MOC link, asks again for orders triggered by equipment health, then opens
        /// the postponement flow.
        /// </summary>
        private void PostponeWorkOrder()
        {
            if (WorkOrderHasActivePostponeviaMocRequest("Work order cannot be Postpone further as it is linked to MOC for Reschedule process."))
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(_indicationTypeId) && _indicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.MeterBased))
            {
                VMService.DialogService.Confirm($"The selected Work Order has been triggered due to health of the equipment, do you still want to postpone the same?", confirm =>
                {
                    if (confirm.HasValue && confirm.Value)
                    {
                        NavigateToPostponeWorkOrder();
                    }
                });
            }
            else
            {
                NavigateToPostponeWorkOrder();
            }
        }

        /// <summary>
        /// Rounds jobs get the rounds postpone dialog; other orders get the standard postpone view.
        /// </summary>
        private void NavigateToPostponeWorkOrder()
        {
            var isRoundsJob = _indicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds);

            if (isRoundsJob)
            {
                var parameters = new PMSNavigationParameter
                {
                    VesselId = _vesselId,
                    JobId = _jobId,
                    WorkOrderId = _workOrderId,
                    ParentId = ID,
                    ComponentId = _componentId,
                    SystemAreaId = _systemAreaId,
                    VesselName = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null,
                    ValidDays = (_postponePeriod.HasValue && _postponePeriod.Value > 0) ? _postponePeriod.Value : 0
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRoundsPostponeDialog(NavigationContext, parameters);
            }
            else
            {
                // The parameters may be null if the period changed after the command was enabled.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPostponeWorkOrder(NavigationContext, GetPostponeWOParameters());
            }
        }

        private PMSNavigationParameter GetPostponeWOParameters()
        {
            // Returns null when no positive postpone period is configured; CanPostponeWorkOrder
            // normally keeps the command off in that case.
            if (_postponePeriod.HasValue && _postponePeriod.Value > 0)
            {
                return new PMSNavigationParameter
                {
                    VesselId = _vesselId,
                    ScheduleTaskId = _scheduleTaskId,
                    WorkOrderId = _workOrderId,
                    ComponentId = _componentId,
                    JobIntervalTypeId = _jobIntervalTypeId,
                    ParentId = ID,
                    ValidDays = _postponePeriod.Value
                };
            }

            return null;
        }

        /// <summary>
        /// Planning needs one of the open statuses and an active component.
        /// </summary>
        private bool CanPlanWorkOrder()
        {
            var result = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "EF521E5F-306D-405E-89F1-55B8C3FB0C3F").Permission
                && (_workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.NotStarted)
                    || _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.Started)
                    || _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.PendingApproval));

            result = result && IsComponentActive();

            return result;
        }

        /// <summary>
        /// The task is discarded; every outcome is reported through dialogs.
        /// </summary>
        private void PlanWorkOrder()
        {
            Task plannedTask = ValidateAndPlanForAsync();
        }

        private async Task ValidateAndPlanForAsync()
        {
            if (WorkOrderHasActivePostponeviaMocRequest("Work order cannot be Planned for as it is linked to MOC for Reschedule process."))
            {
                return;
            }

            // Planning is refused unless the active-delete check returns true; a cancelled or
            // failed check also counts as false.
            bool canDelete = await CheckIfCanDeleteWorkOrder();
            if (!canDelete)
            {
                return;
            }

            // Compared without a null check, so a missing indication type counts as not Rounds.
            var isRoundsJob = _indicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds);

            // Rounds jobs skip the plan-for validation and the draft reschedule check and go
            // straight to the rules.
            if (isRoundsJob)
            {
                Task plannedTask = PlanWorkOrderAsync(true);
            }
            else
            {
                // The server validation must return true; failure or cancellation stops silently.
                bool isValidWorkOrder = await ValidatePlanForWorkOrder();

                if (!isValidWorkOrder)
                {
                    return;
                }
                else if (CheckIfWorkOrderHasResheduleRequest())
                {
                    return;
                }
                else if (!string.IsNullOrWhiteSpace(_indicationTypeId) && _indicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.MeterBased))
                {
                    VMService.DialogService.Confirm($"The selected Work Order has been triggered due to health of the equipment, do you still want to plan the same?", confirm =>
                    {
                        if (confirm.HasValue && confirm.Value)
                        {
                            Task plannedTask = PlanWorkOrderAsync(false);
                        }
                    });
                }
                else
                {
                    Task plannedTask = PlanWorkOrderAsync(false);
                }
            }
        }

        /// <summary>
        /// Asks the server whether the order may be planned. The header is read before the id
        /// check.
        /// </summary>
        private async Task<bool> ValidatePlanForWorkOrder()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var request = new ValidatePlannedForRequest
            {
                WorkOrderId = _workOrderId,
                VesselId = _vesselId,
                DueDateIntervalTypeId = HeaderDetails.DueDateIntervalTypeId
            };
            bool isValid = false;

            try
            {
                // Without a work order or vessel id no call is made and false is returned.
                if (!string.IsNullOrWhiteSpace(_workOrderId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    isValid = await VMService.DataService.VesselServiceCoreAPI.ValidatePlannedForWorkOrder(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Nothing to do
            }
            finally
            {
                RemoveIsBusy();
            }

            return isValid;
        }

        private async Task PlanWorkOrderAsync(bool isRoundsJob)
        {
            // Without a header the method returns before any call, so no dialog opens.
            if (HeaderDetails == null)
            {
                return;
            }

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            PMSRescheduleRulesResponse result = null;
            // The rules request keeps weekly intervals as weeks here, unlike the reschedule path.
            PMSRescheduleRulesRequest request = GetRescheduleRulesRequest(false);

            try
            {
                if (request != null)
                {
                    // Planned-for rules come from their own service call, separate from the
                    // reschedule rules.
                    result = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderPlannedForRules(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Rounds jobs open their dialog even when the rules call fails, and then get 0 valid
            // days.
            if (isRoundsJob)
            {
                var parameters = new PMSNavigationParameter
                {
                    VesselId = _vesselId,
                    JobId = _jobId,
                    WorkOrderId = _workOrderId,
                    ParentId = this.ID,
                    ComponentId = _componentId,
                    SystemAreaId = _systemAreaId,
                    VesselName = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null,
                    ValidDays = (result != null && result.Value.HasValue) ? (int)result.Value : 0
                };
                var navigationParameters = parameters;
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRoundWOPlannedForDialog(NavigationContext, navigationParameters);
            }
            else
            {
                // The due date must lie within the rule's number of days either side of today.
                // With 7 days and today the 10th, due dates from the 3rd to the 17th are allowed.
                if (result != null && result.Value.HasValue && result.Value > 0)
                {
                    var plannedDays = (int)result.Value;
                    var todaysDate = DateTime.Now.Date;
                    var dueDate = HeaderDetails.DueDate;
                    var validDateAfterTodaysDate = todaysDate.AddDays(result.Value.Value);
                    var validDateBeforeTodaysDate = todaysDate.AddDays(-result.Value.Value);

                    if (dueDate <= validDateAfterTodaysDate && dueDate >= validDateBeforeTodaysDate)
                    {
                        VMService.ModuleNavigationService.PlannedMaintenance.NavigateToPlannedForWorkOrder(NavigationContext, GetPlannedWorkOrderParameters(result.Value.Value));
                    }
                    else if (dueDate > validDateAfterTodaysDate)
                    {
                        // The message gives the side of the window and the rule's day count.
                        VMService.DialogService.Alert(string.Format("Work orders with due date {0} {1} days from today cannot be postoned.", "after", plannedDays));
                    }
                    else if (dueDate < validDateBeforeTodaysDate)
                    {
                        VMService.DialogService.Alert(string.Format("Work orders with due date {0} {1} days from today cannot be postoned.", "before", plannedDays));
                    }
                }
                else
                {
                    // Shown when the rules fail, are cancelled, or give no positive day count.
                    VMService.DialogService.Alert("Planned for is not applicable for selected work order.");
                }
            }
        }

        /// <summary>
        /// Passes the rule's day count as ValidDays with the order's ids and schedule interval
        /// type.
        /// </summary>
        private PMSNavigationParameter GetPlannedWorkOrderParameters(int validDays)
        {
            return new PMSNavigationParameter
            {
                VesselId = _vesselId,
                ScheduleTaskId = _scheduleTaskId,
                WorkOrderId = _workOrderId,
                ComponentId = _componentId,
                JobIntervalTypeId = _jobIntervalTypeId,
                ParentId = ID,
                ValidDays = validDays
            };
        }

        private bool CheckIfWorkOrderHasResheduleRequest()
        {
            // A draft reschedule request blocks the caller. Return true means the caller stops,
            // whether the alert or the cancel dialog was shown.
            if (_rescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Draft))
            {
                // Called with null, so the MOC test shows nothing itself and the alert on the next
                // line does.
                if (WorkOrderHasActivePostponeviaMocRequest(null))
                {
                    VMService.DialogService.Alert("Work order cannot be Reported as it is linked to MOC for Reschedule process.");
                }
                else
                {
                    // Only OnConfirm acts on the answer; the caller has already stopped.
                    VMService.DialogService.Confirm($"The selected work order has a Reschedule request in Draft mode.\n Do you want to cancel the reschedule request?", OnConfirm);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Callback of the draft cancel prompt; only a confirmed answer cancels the request.
        /// </summary>
        private void OnConfirm(bool? result)
        {
            if (result.HasValue && result.Value)
            {
                Task canvelTask = CancelRescheduleRequest();
            }
        }

        private async Task CancelRescheduleRequest()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var request = new RescheduleRequest
            {
                PorId = _porId,
                VesselId = _vesselId,
                WorkOrderId = _workOrderId
            };

            UpdateResponse<RescheduleWorkOrderDetail> response = null;

            try
            {
                // Without a reschedule request id no call is made, so the response stays null and
                // the failure message is shown.
                if (!string.IsNullOrWhiteSpace(_porId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.CancelWorkOrderRescheduleRequest(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Reschedule request cancelled successfully.");
                // Reloads with the stored parameter so the status and reschedule fields update.
                Task task = RefreshDetails(_parameter);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Reschedule request cancellation failed.");
            }
        }

        private bool CanDeleteWorkOrder()
        {
            // Only Not Started orders can be deleted; Rounds orders never can, and a missing
            // indication type is allowed.
            var result = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "075FD45C-EC48-49D0-AC51-7667FB51EBB2").Permission
                && _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.NotStarted)
                && (string.IsNullOrWhiteSpace(_indicationTypeId) || _indicationTypeId != EnumsHelper.GetKeyValue(WorkOrderIndicationType.Rounds));

            return result;
        }

        /// <summary>
        /// The task is discarded; the delete check runs first and leads only to navigation.
        /// </summary>
        private void DeleteWorkOrder()
        {
            Task checkDeleteTask = DeleteWorkOrderAsync();
        }

        /// <summary>
        /// Opens the delete flow only when the service check returns true.
        /// </summary>
        private async Task DeleteWorkOrderAsync()
        {
            bool canRequest = await CheckIfCanDeleteWorkOrder();

            if (canRequest)
            {
                var parameters = new PMSNavigationParameter
                {
                    VesselId = _vesselId,
                    ScheduleTaskId = _scheduleTaskId,
                    WorkOrderId = _workOrderId,
                    ComponentId = _componentId,
                    ParentId = ID,
                    IsInViewMode = false
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToDeleteWorkOrder(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// Shared by delete and plan. A missing id or cancellation returns false, which stops both
        /// callers.
        /// </summary>
        private async Task<bool> CheckIfCanDeleteWorkOrder()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            bool canDelete = false;

            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    canDelete = await VMService.DataService.VesselServiceCoreAPI.CheckWorkOrderHasActiveDeleteRequest(new CheckWorkOrderHasActiveDeleteRequest
                    {
                        VesselId = _vesselId,
                        WorkOrderId = _workOrderId
                    }, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Nothing to do
            }
            finally
            {
                RemoveIsBusy();
            }

            return canDelete;
        }

        private bool CanNavigateReportPerformanceRangeWO()
        {
            // Report performance applies only to range work orders, with the same status and
            // reschedule status rules as a calendar reschedule.
            var result = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "46B635DC-24D6-44B1-B471-E653CB375FF7").Permission
                    && (_jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange) || _jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RevolutionsRange))
                    && ((_workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.NotStarted)
                            && (string.IsNullOrWhiteSpace(_rescheduleStatus) || _rescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Unprocessed)
                                  || _rescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Draft)))
                        || (_workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.PendingReschedule)
                            && !string.IsNullOrWhiteSpace(_rescheduleStatus)
                            && (_rescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Draft)
                                  || _rescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Cancelled))));
            result = result && IsComponentActive();
            return result;
        }

        private void NavigateReportPerformanceRangeWO()
        {
            // The report-performance flag skips server validation, and RescheduleWorkOrderAsync
            // then opens the report-performance view.
            Task resheduleTask = this.RescheduleWorkOrder(isReportPerformance: true);
        }

        private bool CanNavigateProcessReportedPerformanceRangeWO()
        {
            // Processing reported performance needs a range work order pending reschedule with a
            // submitted request.
            var result = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "884E556A-57E3-4190-BFA2-4CFE3641BC01").Permission
                  && (_jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange) || _jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RevolutionsRange))
                  && ((_workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.PendingReschedule)
                          && _rescheduleStatus == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Submitted)));

            return result;
        }

        /// <summary>
        /// The task is discarded; a failed rules call shows nothing.
        /// </summary>
        private void NavigateProcessReportedPerformanceRangeWO()
        {
            Task task = ProcessReportedPerformanceRangeWOAsync();
        }

        /// <summary>
        /// Unlike RescheduleWorkOrderAsync, this has no header check and does not read the rule
        /// values before opening the view.
        /// </summary>
        private async Task ProcessReportedPerformanceRangeWOAsync()
        {
            var result = await GetRescheduleWorkOrderRules();

            if (result != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportPerformanceRangeWO(NavigationContext, GetRescheduleParameters(Convert.ToInt32(result.PercentValue), Convert.ToInt32(result.MonthsValue)));
            }
        }

        private bool IsComponentActive()
        {
            // The component counts as active when IsActive is null or true. No component details
            // means inactive, which disables every command gated on it.
            return _componentDetails != null && (!_componentDetails.IsActive.HasValue || _componentDetails.IsActive.Value == true);
        }

        /// <summary>
        /// Messenger handler for the link dialog's result; a null item is ignored.
        /// </summary>
        private void AddJsaItem(JsaJobDetailResponseViewModel selectedJsaItem)
        {
            if (selectedJsaItem != null)
            {
                Task mapJsa = MapJsaAsync(selectedJsaItem);
            }
        }

        /// <summary>
        /// Maps the chosen JSA to this order and reloads on success.
        /// </summary>
        private async Task MapJsaAsync(JsaJobDetailResponseViewModel selectedJsaItem)
        {
            if (selectedJsaItem != null)
            {
                // The busy mark comes before the token is replaced; both are balanced in the
                // finally block.
                AddIsBusy();
                var request = new MapWorkOrderJSARequest
                {
                    JsaJobId = selectedJsaItem.JobId,
                    WorkOrderId = _workOrderId,
                    VesselId = _vesselId,
                    ComponentId = _componentId,
                    UpdatedSite = selectedJsaItem.UpdatedSite,
                    WorkPlanningId = _workPlanningId

                };
                UpdateResponse<bool> response = null;
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                try
                {
                    if (request != null)
                    {
                        response = await VMService.DataService.VesselServiceCoreAPI.MapWorkOrderWithJSA(request, token);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "JSA mapped successfully to the work order.");
                    // Passes the success flag, which is always true on this path, so the reload
                    // runs.
                    RefreshWokOrderDetails(response.OperationSuccess);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "JSA mapping to the work order failed.");
                }
            }
        }

        private bool WorkOrderHasActivePostponeviaMocRequest(string alertText)
        {
            // Any linked MOC id blocks the action. The alert is shown only when text is given, so
            // a caller can test silently with null.
            if (!string.IsNullOrWhiteSpace(_rescheduleLinkedMocId))
            {
                if (!string.IsNullOrWhiteSpace(alertText))
                {
                    VMService.DialogService.Alert(alertText);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fetches the Control of Work action rights after a refresh has set _workPlanningId.
        /// </summary>
        private async Task GetCOWControlRightsAsync()
        {
            if (_availableCOWActionRights != null)
            {
                _availableCOWActionRights = null;
            }
            AddIsBusy();
            // A fresh default token is used, so this fetch is not cancelled when the view's
            // current token is replaced.
            CancellationToken token = new CancellationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    _availableCOWActionRights = await VMService.DataService.SSWorkPlanningAPI.GetCOWControlRights(_workPlanningId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task<bool> CanProceedToReportWorkDone()
        {
            bool proceedToReportWorkDone = true;

            // Only the vessel view checks with the office, and only for orders pending reschedule.
            // Without a JWT token the check is skipped and reporting goes ahead.
            if(IsVesselView && _workOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.PendingReschedule))
            {
                var accessToken = VMService.SecurityService.GetCurrentJWTToken();
                if (accessToken != null)
                {
                    var response = await CheckLatestWorkOrderAndRescheduleDataFromOffice(accessToken.Token);
                    // A null office response, from a failed call or a missing id, stops reporting.
                    if (response == null)
                    {
                        proceedToReportWorkDone = false;
                    }
                    else if (!string.IsNullOrWhiteSpace(response.ErrorMessage))
                    {
                        VMService.DialogService.Alert(response.ErrorMessage);
                        proceedToReportWorkDone = false;
                    }
                    else
                    {
                        // Only a request still submitted and pending in the office is cancelled
                        // there; any other office state lets reporting go ahead unchanged.
                        if (response.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Submitted) && response.WorkOrderStatusId == EnumsHelper.GetKeyValue(JobStatus.PendingReschedule))
                        {
                            var respone = await CancelPendingRescheduleRequestInOffice(accessToken.Token);
                            // Reporting continues only when the office confirms the cancellation;
                            // a null response stops it.
                            proceedToReportWorkDone = respone != null && respone.Result;
                        }
                    }
                }
            }

            return proceedToReportWorkDone;
        }

        /// <summary>
        /// Asks the office for the latest order and reschedule state. Without a work order, vessel
        /// or reschedule request id, no call is made and null comes back.
        /// </summary>
        private async Task<LatestWorkOrderRescheduleOfficeData> CheckLatestWorkOrderAndRescheduleDataFromOffice(string accessToken)
        {
            var request = new LatestWorkOrderRescheduleOfficeDataRequest
            {
                VesselId = _vesselId,
                WorkOrderId = _workOrderId,
                PorId = _porId,
                AccessToken = accessToken
            };

            AddIsBusy();
            LatestWorkOrderRescheduleOfficeData response = null;
            // A default token, so this call is not cancelled by other tracked calls.
            CancellationToken cancelToken = new CancellationToken();

            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(request.WorkOrderId) && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.PorId))
                {
                    response = await VMService.DataService.VesselPMSService.GetLatestWorkOrderAndRescheduleDataFromOffice(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Nothing to do
            }
            finally
            {
                RemoveIsBusy();
            }

            return response;
        }

        /// <summary>
        /// Cancels the submitted reschedule request in the office for the current user and role.
        /// </summary>
        private async Task<UpdateResponse<bool>> CancelPendingRescheduleRequestInOffice(string accessToken)
        {
            // The user is fetched first because the request needs the user id and role.
            var user = await VMService.UserSessionData.GetCurrentUser();
            var request = new CancelOfficeWorkOrderRescheduleRequest
            {
                VesselId = _vesselId,
                PwoId = _workOrderId,
                PorId = _porId,
                AccessToken = accessToken,
                UserId = user.UserId,
                RoleIdentifier = user.PrimaryRole != null ? user.PrimaryRole.RoleId : user.Roles.FirstOrDefault().RoleId,
                IsRangeWO = _isRangeWO
            };

            AddIsBusy();
            UpdateResponse<bool> response = null;
            CancellationToken cancelToken = new CancellationToken();

            try
            {
                // The same three ids are required as for the office lookup; a missing one returns
                // null.
                if (request != null && !string.IsNullOrWhiteSpace(request.PwoId) && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.PorId))
                {
                    response = await VMService.DataService.VesselPMSService.CancelPendingWorkOrderRescheduleRequest(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Nothing to do
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Result)
            {
                // The flag makes OpenReportWorkDone reload this view after navigating, because the
                // office cancellation changed the order's state.
                _refreshViewOnCancellingRescheduleRequestInOffice = true;
                VMService.DialogService.AlertOnUI(MessageType.Success, "Reschedule request has been cancelled successfully.");
            }

            return response;
        }

        private void RegisterMessengers()
        {
            // The ID channel takes refresh requests addressed to this view instance. Dialogs
            // opened with ParentId = ID report back through it.
            Messenger.Default.Register<bool>(this, ID, RefreshWokOrderDetails);
            // A saved report e-form reloads this order.
            Messenger.Default.Register<bool>(this, "ReportEformSaveToken", RefreshWokOrderDetails);
            // The link JSA dialog returns the chosen JSA on ID + "LinkJSA", and the JSA is then
            // mapped through MapJsaAsync.
            Messenger.Default.Register<JsaJobDetailResponseViewModel>(this, ID + "LinkJSA", AddJsaItem);
            // Reported work done reloads this order.
            Messenger.Default.Register<bool>(this, "ReportWorkDoneToken", RefreshWokOrderDetails);
            // A null status is ignored, and any value triggers a reload.
            Messenger.Default.Register<JobStatus?>(this, "WorkOrderRefreshToken", RefreshWokOrderDetails);
            // Only the basket count reloads on this token.
            Messenger.Default.Register<bool>(this, RefreshPurchaseBasketCountToken, RefreshPurchaseBasketCount);
        }

        /// <summary>
        /// Each call matches a registration in RegisterMessengers by message type, token and
        /// handler, so a new registration needs its own unregister here.
        /// </summary>
        private void UnregisterMessengers()
        {
            Messenger.Default.Unregister<bool>(this, ID, RefreshWokOrderDetails);
            Messenger.Default.Unregister<bool>(this, "ReportEformSaveToken", RefreshWokOrderDetails);
            Messenger.Default.Unregister<JsaJobDetailResponseViewModel>(this, ID + "LinkJSA", AddJsaItem);
            Messenger.Default.Unregister<bool>(this, "ReportWorkDoneToken", RefreshWokOrderDetails);
            Messenger.Default.Unregister<JobStatus?>(this, "WorkOrderRefreshToken", RefreshWokOrderDetails);
            Messenger.Default.Unregister<bool>(this, RefreshPurchaseBasketCountToken, RefreshPurchaseBasketCount);
        }

        /// <summary>
        /// Detaches the handler before dropping the indicator so it cannot call back into this
        /// view.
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
        /// Tears the view down. Messengers are removed first so no message can start a reload while
        /// fields are being cleared.
        /// </summary>
        public override void Cleanup()
        {
            UnregisterMessengers();

            if (_items != null)
            {
                // The tabs get their own Cleanup before the reference is dropped.
                _items.Cleanup();
                _items = null;
            }

            if (_componentHierarchy != null)
            {
                // The list is emptied as well as dropped, so any other holder of the same list
                // also sees it empty.
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_headerDetails != null)
            {
                // The header and component view models are cleaned up because this view created
                // them.
                _headerDetails.Cleanup();
                _headerDetails = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            if (_rescheduleActionFilter != null)
            {
                // The menu group is cleaned up before it is released.
                _rescheduleActionFilter.Cleanup();
                _rescheduleActionFilter = null;
            }

            if (_availableCOWActionRights != null)
            {
                _availableCOWActionRights.Clear();
                _availableCOWActionRights = null;
            }

            // Commands are dropped so their lazy getters would build new ones; the messenger
            // registrations were already removed above.
            _navigatePurchaseBasketCommand = null;
            _navigateComponentDetailCommand = null;
            _changeResponsibilityCommand = null;
            _reOpenWorkOrderCommand = null;
            _editJobCommand = null;
            _mapJsaCommand = null;
            _unmapJsaCommand = null;
            _reportWorkDoneCommand = null;
            _completeWorkDoneCommand = null;
            _closeWorkCommand = null;
            _rescheduleWorkOrderCommand = null;
            _approveRescheduleWorkOrderCommand = null;
            _printWorkOrderDetailReportCommand = null;
            _planWorkOrderCommand = null;
            _deleteWorkOrderCommand = null;
            _postponeWorkOrderCommand = null;
            _rejectRWDCommand = null;
            _reportPerformanceRangeWOCommand = null;
            _processReportedPerformanceRangeWOCommand = null;

            // The base cleanup runs last, after this view's own state is released.
            base.Cleanup();
        }
        #endregion
    }
}
