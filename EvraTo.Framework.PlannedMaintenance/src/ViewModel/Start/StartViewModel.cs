/*
 * Drives the planned maintenance landing page. It loads a per-vessel dashboard listing with header
 * totals and the pending component and job counts. When a summary figure on a row is clicked, it
 * loads one detail list (work orders, reschedule history, orders, spares or daughter craft work
 * orders) and exposes it through DashboradDetails. RefreshAsync sets the month range and access
 * flags, then loads either the module's vessel (vessel view) or the side view's selection (fleet
 * view). Click handlers record the vessel in _vesselId and _previousVesId, clear old flags through
 * HandleVisibility, and keep the request they built so that a later row click can pass it to
 * navigation. Loads share a cancellation token from the base class that is released and recreated
 * on each reload, and Cleanup unregisters the messages and releases child collections.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using CommonServiceLocator;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.DashBoard;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using MaintenanceDashboardResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket.MaintenanceDashboardResponseViewModel;
using PMSHeaderDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket.PMSHeaderDetailViewModel;
using VesselOrderSearchResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel;
using VesselOrderSearchRequest = EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselOrderSearchRequest;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start
{
    /// <summary>
    /// Landing page view model. The same instance serves both vessel view and fleet view, and
    /// IsVesselView decides which path RefreshAsync and the id helpers take.
    /// </summary>
    public class StartViewModel : BaseNavigationViewModel
    {
        #region Member Declarations

        /// <summary>
        /// Work basket request built by the last work order or daughter craft figure.
        /// NavigateWorkBasket passes it on when a basket row is opened, and SetCriticalFlag edits
        /// it in place. It stays null until a figure has been clicked.
        /// </summary>
        private WorkBasketDetailRequest _request;
        /// <summary>
        /// Spares search built by the last spares figure. NavigateSpares does nothing while this is
        /// null, so a spares row can only open after a spares figure has loaded the list.
        /// </summary>
        private SearchSparePartRequest _spareRequest;
        /// <summary>
        /// Order search built by the last orders figure. Opening an order row adds the row's
        /// company and order number to this same object.
        /// </summary>
        private VesselOrderSearchRequest _vesselOrderRequest;
        /// <summary>
        /// Set by job type clicks in ShowMaintenanceTypeList and cleared by GetSummaryData. Its
        /// current value is handed to each new MaintenanceDetailsCollection.
        /// </summary>
        private string _commandName;
        /// <summary>
        /// Vessel whose figure is currently open, or null once a figure has been collapsed.
        /// Comparing it with _vesselId decides whether a click opens or closes, and
        /// SetSelectedMaintenanceDetails uses it to pick the highlighted row.
        /// </summary>
        private string _previousVesId = null;
        /// <summary>
        /// Vessel of the latest figure click, or of the module in vessel view. Every detail request
        /// and the refresh command's CanExecute read it.
        /// </summary>
        private string _vesselId = null;
        /// <summary>
        /// Pending job requests from GetPendingRequests. A cancelled call keeps the previous list,
        /// so the count can reflect an earlier load.
        /// </summary>
        private List<PendingJobResponse> _pendingJobRequest;
        /// <summary>
        /// Pending work order edit requests gathered page by page in GetPendingEditWORequests.
        /// </summary>
        private List<PendingJobResponse> _pendingEditWORequest;
        /// <summary>
        /// First and last day of the current month, set by SetStartEndDate at the start of every
        /// RefreshAsync and sent with the dashboard and summary report requests.
        /// </summary>
        private DateTime _startDate;
        private DateTime _endDate;
        /// <summary>
        /// Parameters parsed from a string navigation argument. RefreshDetails consumes
        /// SelectedVessel by setting the whole field to null once applied.
        /// </summary>
        private PMSNavigationParameter _navigationParam;
        /// <summary>
        /// Set to true when a navigation vessel id arrives, and no method here sets it back to
        /// false. It lets a later fleet-view refresh load that vessel's header.
        /// </summary>
        private bool _isCallVesselHeaderDetail;
        /// <summary>
        /// Snapshot of every loaded daughter craft row. FilterDaughterCraftWorkOrders refills
        /// DaughterCrafts from it.
        /// </summary>
        private SpecialisedObservableCollection<DaughterCraftWorkBasketDetailsResponseViewModel> _allDaughterCrafts;
        /// <summary>
        /// Job types cached after the first GetWorkOrderType call. A cancelled load leaves it null,
        /// so the next job type click without an id tries again.
        /// </summary>
        private List<Lookup> _jobTypeDetail;

        #endregion

        #region Properties

        /// <summary>
        /// Number of pending component requests. It is 0 when the request is cancelled or the list
        /// comes back empty.
        /// </summary>
        int _pendingComponentsCount;
        public int PendingComponentsCount
        {
            get
            {
                return _pendingComponentsCount;
            }
            set { Set(() => PendingComponentsCount, ref _pendingComponentsCount, value); }
        }

        /// <summary>
        /// Sum of pending job requests and pending edit requests, computed by GetPendingJobsCount.
        /// </summary>
        int _pendingJobsCount;
        public int PendingJobsCount
        {
            get
            {
                return _pendingJobsCount;
            }
            set { Set(() => PendingJobsCount, ref _pendingJobsCount, value); }
        }

        /// <summary>
        /// Vessel shown in the page header. RefreshDetails and GetVesselHeaderDetail assign it
        /// through the property, while the click handlers write _selectedVessel directly, which
        /// changes it without notifying the view.
        /// </summary>
        UserMenuItem _selectedVessel;
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        /// <summary>
        /// Fleet and vessel picker used outside vessel view. RefreshAsync creates it once and wires
        /// its ApplyFilterAction to RefreshDetails.
        /// </summary>
        PlannedMaintenanceDashboardVesselFilterViewModel _sideView;
        public PlannedMaintenanceDashboardVesselFilterViewModel SideView
        {
            get { return _sideView; }

            set { Set(() => SideView, ref _sideView, value); }
        }

        /// <summary>
        /// Next port position for the selected vessel. RemainingDaysStatus is derived from it, so
        /// changing it must go through the setter.
        /// </summary>
        VesselPostionViewModel _vesselNextPosition;
        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set
            {
                // Raises RemainingDaysStatus only when the position has actually changed.
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    RaisePropertyChanged(() => RemainingDaysStatus);
                }
            }
        }

        public string RemainingDaysStatus
        {
            get
            {
                // With no position or no entity the status is an empty string, so the view shows
                // nothing rather than "Arrived".
                if (VesselNextPosition != null && VesselNextPosition.Entity != null)
                {
                    // For example, 1 gives "1 Day to go", 3 gives "3 Days to go", and 0 or less
                    // gives "Arrived".
                    return VesselNextPosition.Entity.RemainingDaysforArrival > 0 ? (VesselNextPosition.Entity.RemainingDaysforArrival == 1 ? string.Format("{0} Day to go", VesselNextPosition.Entity.RemainingDaysforArrival) : string.Format("{0} Days to go", VesselNextPosition.Entity.RemainingDaysforArrival)) : "Arrived";

                }
                else
                    return "";

            }
        }

        /// <summary>
        /// One row per vessel from the last dashboard load. RefreshDetails cleans up and drops it
        /// before reloading, and GetVesselMaintenanceListing replaces it with a new collection
        /// rather than editing it.
        /// </summary>
        SpecialisedObservableCollection<MaintenanceDashboardResponseViewModel> _vesselMaintenanceDetails;
        public SpecialisedObservableCollection<MaintenanceDashboardResponseViewModel> VesselMaintenanceDetails
        {
            get { return _vesselMaintenanceDetails; }

            set { Set(() => VesselMaintenanceDetails, ref _vesselMaintenanceDetails, value); }
        }

        /// <summary>
        /// Pending reviews panel. It is rebuilt on each fleet-view refresh.
        /// </summary>
        PendingReviewsViewModel _pendingReviews;
        public PendingReviewsViewModel PendingReviews
        {
            get { return _pendingReviews; }
            set { Set(() => PendingReviews, ref _pendingReviews, value); }
        }

        /// <summary>
        /// Highlighted vessel row. Most code sets it through SetSelectedMaintenanceDetails, which
        /// writes the field and raises the change itself, so the snap-back logic in this setter
        /// runs only for assignments from the view or from the collapse paths.
        /// </summary>
        MaintenanceDashboardResponseViewModel _selectedVesselMaintenance;
        public MaintenanceDashboardResponseViewModel SelectedVesselMaintenance
        {
            get { return _selectedVesselMaintenance; }
            set
            {
                // When a new value is set, the selection snaps back to the row of _previousVesId.
                // With no previous vessel, it is cleared. This keeps the highlighted row tied to
                // the last clicked figure, not to the clicked row.
                if (Set(() => SelectedVesselMaintenance, ref _selectedVesselMaintenance, value))
                {
                    // With no rows there is nothing to snap to, so the assigned value stays as
                    // set.
                    if (VesselMaintenanceDetails != null && VesselMaintenanceDetails.Any())
                    {
                        if (!string.IsNullOrEmpty(_previousVesId) && SelectedVesselMaintenance != null)
                        {
                            // If no row matches _previousVesId, the newly assigned value is kept
                            // unchanged.
                            var vesselMaintenanceViewModel = VesselMaintenanceDetails.FirstOrDefault(detail => detail.VesselId == _previousVesId);
                            if (vesselMaintenanceViewModel != null)
                            {
                                // Clears the flag on the row the view just picked before moving
                                // the selection to the remembered row.
                                _selectedVesselMaintenance.IsSelected = false;
                                _selectedVesselMaintenance = vesselMaintenanceViewModel;
                                _selectedVesselMaintenance.IsSelected = true;
                                RaisePropertyChanged(() => SelectedVesselMaintenance);
                            }
                        }
                        else if (string.IsNullOrEmpty(_previousVesId) && SelectedVesselMaintenance != null)
                        {
                            // This branch runs only when no figure is open. A row picked in the
                            // view is deselected and the property goes back to null.
                            _selectedVesselMaintenance.IsSelected = false;
                            _selectedVesselMaintenance = null;
                            RaisePropertyChanged(() => SelectedVesselMaintenance);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Typed as object because it holds whichever detail collection the last figure loaded: a
        /// MaintenanceDetailsCollection, RescheduleDetailsCollection,
        /// VesselOrdersScrollCollectionViewModel, SparesDetailsScrollCollection or
        /// DaughterCraftWorkBasketDetailsCollection.
        /// </summary>
        object _dashboardDetails;
        public object DashboradDetails
        {
            get
            {
                return _dashboardDetails;
            }
            set
            {
                Set(() => DashboradDetails, ref _dashboardDetails, value);
            }
        }

        /// <summary>
        /// Work order list from the last work order figure. GetWorkOrders replaces it with a new
        /// collection on every click.
        /// </summary>
        MaintenanceDetailsCollection _maintenanceDetails;
        public MaintenanceDetailsCollection MaintenanceDetails
        {
            get
            {
                return _maintenanceDetails;
            }
            set
            {
                Set(() => MaintenanceDetails, ref _maintenanceDetails, value);
            }
        }

        /// <summary>
        /// Spares list from the last spares figure. GetSpares replaces it on every spares click.
        /// </summary>
        SparesDetailsScrollCollection _sparesDetails;
        public SparesDetailsScrollCollection SparesDetails
        {
            get
            {
                return _sparesDetails;
            }
            set
            {
                Set(() => SparesDetails, ref _sparesDetails, value);
            }
        }

        /// <summary>
        /// Orders list from the last orders figure. GetOrders replaces it on every orders click.
        /// </summary>
        VesselOrdersScrollCollectionViewModel _vesselOrdersDetails;
        public VesselOrdersScrollCollectionViewModel VesselOrdersDetails
        {
            get
            {
                return _vesselOrdersDetails;
            }
            set
            {
                Set(() => VesselOrdersDetails, ref _vesselOrdersDetails, value);
            }
        }

        /// <summary>
        /// True only while an office or vessel approval list is open. Daughter craft clicks leave
        /// it unchanged.
        /// </summary>
        bool _isReportedDateVisible;
        public bool IsReportedDateVisible
        {
            get
            {
                return _isReportedDateVisible;
            }
            set
            {
                Set(() => IsReportedDateVisible, ref _isReportedDateVisible, value);
            }
        }

        /// <summary>
        /// Reschedule or report-performance history. All three reschedule loaders share this
        /// property and differ only in the constructor flags.
        /// </summary>
        RescheduleDetailsCollection _workOrderRescheduleHistory;
        public RescheduleDetailsCollection WorkOrderRescheduleHistory
        {
            get
            {
                return _workOrderRescheduleHistory;
            }
            set
            {
                Set(() => WorkOrderRescheduleHistory, ref _workOrderRescheduleHistory, value);
            }
        }

        /// <summary>
        /// Month label such as "(Apr 2024)", rebuilt after every listing load that has reported-job
        /// dates.
        /// </summary>
        string _monthRange;
        public string MonthRange
        {
            get
            {
                return _monthRange;
            }
            set
            {
                Set(() => MonthRange, ref _monthRange, value);
            }
        }

        string _monthToolTip;
        public string MonthToolTip
        {
            get
            {
                return _monthToolTip;
            }
            set
            {
                Set(() => MonthToolTip, ref _monthToolTip, value);
            }
        }

        /// <summary>
        /// Header text of the open detail list. It is either an enum description or a fixed label
        /// such as "Overdue".
        /// </summary>
        string _selectedValue;
        public string SelectedValue
        {
            get
            {
                return _selectedValue;
            }
            set
            {
                Set(() => SelectedValue, ref _selectedValue, value);
            }
        }

        /// <summary>
        /// Item count shown next to SelectedValue. Loaders set it to 0 first and fill it in after
        /// their data arrives.
        /// </summary>
        int _selectedValueCount;
        public int SelectedValueCount
        {
            get
            {
                return _selectedValueCount;
            }
            set
            {
                Set(() => SelectedValueCount, ref _selectedValueCount, value);
            }
        }

        /// <summary>
        /// Copied from the clicked job type figure in SetMaintenanceDetails. It is not recalculated
        /// from the loaded list.
        /// </summary>
        int _insufficientSpareWOCount;
        public int InsufficientSpareWOCount
        {
            get
            {
                return _insufficientSpareWOCount;
            }
            set
            {
                Set(() => InsufficientSpareWOCount, ref _insufficientSpareWOCount, value);
            }
        }

        /// <summary>
        /// Copied from the clicked job type figure, like InsufficientSpareWOCount.
        /// </summary>
        int _criticalJobCount;
        public int CriticalJobCount
        {
            get
            {
                return _criticalJobCount;
            }
            set
            {
                Set(() => CriticalJobCount, ref _criticalJobCount, value);
            }
        }

        /// <summary>
        /// True only while a job type figure is open. HandleVisibility resets it on every new
        /// figure.
        /// </summary>
        bool _isWOTypeSelected;
        public bool IsWOTypeSelected
        {
            get
            {
                return _isWOTypeSelected;
            }

            set
            {
                Set(() => IsWOTypeSelected, ref _isWOTypeSelected, value);
            }
        }

        /// <summary>
        /// Chart values in the order due, overdue, done, rebuilt from
        /// PlannedMaintenanceHeaderDetail after each listing load.
        /// </summary>
        SpecialisedObservableCollection<int> _totalWODetail;
        public SpecialisedObservableCollection<int> TotalWODetail
        {
            get
            {
                return _totalWODetail;
            }
            set
            {
                Set(() => TotalWODetail, ref _totalWODetail, value);
            }
        }

        /// <summary>
        /// Same three positions as TotalWODetail, for work orders on critical components.
        /// </summary>
        SpecialisedObservableCollection<int> _totalCriticalWODetail;
        public SpecialisedObservableCollection<int> TotalCriticalWODetail
        {
            get
            {
                return _totalCriticalWODetail;
            }
            set
            {
                Set(() => TotalCriticalWODetail, ref _totalCriticalWODetail, value);
            }
        }

        /// <summary>
        /// Header totals from the last dashboard response that carried a header.
        /// </summary>
        PMSHeaderDetailViewModel _plannedMaintenanceHeaderDetail;
        public PMSHeaderDetailViewModel PlannedMaintenanceHeaderDetail
        {
            get
            {
                return _plannedMaintenanceHeaderDetail;
            }
            set
            {
                Set(() => PlannedMaintenanceHeaderDetail, ref _plannedMaintenanceHeaderDetail, value);
            }
        }

        /// <summary>
        /// Modules available to the user, loaded at the start of SetPMSDashboardSecurity.
        /// </summary>
        List<EvraTo.DataServices.Shared.Contracts.Common.Module> _moduleList;
        public List<EvraTo.DataServices.Shared.Contracts.Common.Module> ModuleList
        {
            get
            {
                return _moduleList;
            }
            set
            {
                Set(() => ModuleList, ref _moduleList, value);
            }
        }

        /// <summary>
        /// Read-only to the view. SetPMSDashboardSecurity writes the field and raises the change
        /// itself.
        /// </summary>
        bool _isPlannedMaintenanceAccess;
        public bool IsPlannedMaintenanceAccess
        {
            get { return _isPlannedMaintenanceAccess; }
        }

        /// <summary>
        /// Stays at its previous value (false at start) unless the work basket permission is found
        /// and granted.
        /// </summary>
        bool _isWorkBasketAccess;
        public bool IsWorkBasketAccess
        {
            get { return _isWorkBasketAccess; }
        }

        bool _isSpareAccess;
        public bool IsSpareAccess
        {
            get { return _isSpareAccess; }
        }

        bool _isRequisitionAndInventoryAccess;
        public bool IsRequisitionAndInventoryAccess
        {
            get { return _isRequisitionAndInventoryAccess; }
        }

        /// <summary>
        /// Summary menu. InitialiseSummaryActions fills it only when the security key grants
        /// permission.
        /// </summary>
        SpecialisedObservableCollection<MenuItem> _summaryAction;
        public SpecialisedObservableCollection<MenuItem> SummaryAction
        {
            get
            {
                return _summaryAction;
            }
            set
            {
                Set(() => SummaryAction, ref _summaryAction, value);
            }
        }

        MenuItem _reports;
        /// <summary>
        /// Built on first read and kept until Cleanup.
        /// </summary>
        public MenuItem Reports { get { return _reports ?? (_reports = CreateReportList()); } }

        private EvraTo.Framework.PlannedMaintenance.ViewModel.Data.DaughterCraftWorkBasketDetailsCollection _daughterCrafts;
        /// <summary>
        /// Daughter craft work orders for the last daughter craft figure. Filtering changes its
        /// contents in place, while a new figure click replaces the whole collection.
        /// </summary>
        public EvraTo.Framework.PlannedMaintenance.ViewModel.Data.DaughterCraftWorkBasketDetailsCollection DaughterCrafts
        {
            get { return _daughterCrafts; }
            set { Set(() => DaughterCrafts, ref _daughterCrafts, value); }
        }
          private SpecialisedObservableCollection<DaughterCraftFilterViewModel> _daughterCraftWorkOrderFilters;
        /// <summary>
        /// Filter chips for DaughterCrafts: "All" followed by one chip per craft vessel.
        /// </summary>
        public SpecialisedObservableCollection<DaughterCraftFilterViewModel> DaughterCraftWorkOrderFilters
        {
            get { return _daughterCraftWorkOrderFilters; }
            set { Set(() => DaughterCraftWorkOrderFilters, ref _daughterCraftWorkOrderFilters, value); }
        }
        
        

        #endregion

        #region Commands

        /// <summary>
        /// Each command is created on its first read and then reused. Cleanup sets most of the
        /// fields back to null, so a read after cleanup builds a new command.
        /// </summary>
        RelayCommand _pendingComponentsCommand;
        public RelayCommand PendingComponentsCommand
        {
            get
            {
                // CanPendingComponents always returns true, so the command is always enabled.
                return _pendingComponentsCommand ?? (_pendingComponentsCommand = new RelayCommand(PendingComponents, CanPendingComponents));
            }
        }

        RelayCommand _pendingJobsCommand;
        public RelayCommand PendingJobsCommand
        {
            get
            {
                return _pendingJobsCommand ?? (_pendingJobsCommand = new RelayCommand(PendingJobs, CanPendingJobs));
            }
        }

        RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                // CanExecute depends on loaded data, which is why RaiseCommandChanges re-queries
                // it after each listing load.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPageDetails, CanRefreshPageDetails));
            }
        }

        RelayCommand<string> _vesselDetailsCommand;
        public RelayCommand<string> VesselDetailsCommand
        {
            get
            {
                // Has no CanExecute; a blank id is ignored inside NavigateVesselDetails.
                return _vesselDetailsCommand ?? (_vesselDetailsCommand = new RelayCommand<string>(NavigateVesselDetails));
            }
        }

        RelayCommand<MaintenanceDashboardResponseViewModel> _navigatePositionListCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> NavigatePositionListCommand
        {
            get
            {
                // Has no CanExecute. A null row is ignored by NavigatePositionList.
                return _navigatePositionListCommand ?? (_navigatePositionListCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigatePositionList));
            }
        }

        RelayCommand<MaintenanceDashboardResponseViewModel> _workBasketCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> WorkBasketCommand
        {
            get
            {
                // CanNavigateWorkBasket applies the same rule as CanNavigate: blocked only when
                // rows exist and no row is given.
                return _workBasketCommand ?? (_workBasketCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigateWorkBasket, CanNavigateWorkBasket));
            }
        }

        RelayCommand<MaintenanceDashboardResponseViewModel> _jobsCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> JobsCommand
        {
            get
            {
                // Row action commands share CanNavigate and open another screen for the row's
                // vessel.
                return _jobsCommand ?? (_jobsCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigateJobs, CanNavigate));
            }
        }

        RelayCommand<MaintenanceDashboardResponseViewModel> _componentCounterCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> ComponentCounterCommand
        {
            get
            {
                return _componentCounterCommand ?? (_componentCounterCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigateComponentCounter, CanNavigate));
            }
        }

        RelayCommand<MaintenanceDashboardResponseViewModel> _componentCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> ComponentCommand
        {
            get
            {
                return _componentCommand ?? (_componentCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigateComponent, CanNavigate));
            }
        }

        RelayCommand<MaintenanceDashboardResponseViewModel> _sparesCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> SparesCommand
        {
            get
            {
                // The delegate type selects the NavigateSpares overload that takes a dashboard
                // row, not the one that takes an object.
                return _sparesCommand ?? (_sparesCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigateSpares, CanNavigate));
            }
        }

        RelayCommand<MaintenanceDashboardResponseViewModel> _ordersCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> OrdersCommand
        {
            get
            {
                return _ordersCommand ?? (_ordersCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigateOrders, CanNavigate));
            }
        }

        RelayCommand<MaintenanceDashboardResponseViewModel> _workHistoryCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> WorkHistoryCommand
        {
            get
            {
                return _workHistoryCommand ?? (_workHistoryCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigateWorkHistory, CanNavigate));
            }
        }

        RelayCommand<MaintenanceDashboardResponseViewModel> _componentRotationCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> ComponentRotationCommand
        {
            get
            {
                return _componentRotationCommand ?? (_componentRotationCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigateComponentRotation, CanNavigate));
            }
        }

        RelayCommand<MaintenanceDashboardResponseViewModel> _reportFormsCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> ReportFormsCommand
        {
            get
            {
                return _reportFormsCommand ?? (_reportFormsCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigateReportForms, CanNavigate));
            }
        }

        RelayCommand<object> _navigateRescheduleCommand;
        public RelayCommand<object> NavigateRescheduleCommand
        {
            get
            {
                // The object-typed commands receive a row of the open detail list and check its
                // exact runtime type before navigating.
                return _navigateRescheduleCommand ?? (_navigateRescheduleCommand = new RelayCommand<object>(NavigateReschedule));
            }
        }

        RelayCommand<object> _navigateSparesCommand;
        public RelayCommand<object> NavigateSparesCommand
        {
            get
            {
                // The delegate type selects the NavigateSpares(object) overload, which opens a
                // spare part row from the spares list.
                return _navigateSparesCommand ?? (_navigateSparesCommand = new RelayCommand<object>(NavigateSpares));
            }
        }

        RelayCommand<object> _navigateWorkBasketCommand;
        public RelayCommand<object> NavigateWorkBasketCommand
        {
            get
            {
                // Selects NavigateWorkBasket(object), which handles both work basket rows and
                // daughter craft rows.
                return _navigateWorkBasketCommand ?? (_navigateWorkBasketCommand = new RelayCommand<object>(NavigateWorkBasket));
            }
        }

        RelayCommand<object> _navigateOrdersCommand;
        public RelayCommand<object> NavigateOrdersCommand
        {
            get
            {
                // Selects NavigateOrders(object), which opens an order row using the stored order
                // request.
                return _navigateOrdersCommand ?? (_navigateOrdersCommand = new RelayCommand<object>(NavigateOrders));
            }
        }

        RelayCommand<object> _maintenanceCommonCommand;
        public RelayCommand<object> MaintenanceCommonCommand
        {
            get
            {
                // Expects a two-item list (clicked figure, command name); see
                // ShowMaintenanceTypeList.
                return _maintenanceCommonCommand ?? (_maintenanceCommonCommand = new RelayCommand<object>(ShowMaintenanceTypeList));
            }
        }

        RelayCommand<MaintenanceDashboardResponseViewModel> _spareForecastCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> SpareForecastCommand
        {
            get
            {
                // Its CanExecute delegates to CanNavigate, so it follows the same row rule.
                return _spareForecastCommand ?? (_spareForecastCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigateToSpareForecast, CanNavigateToSpareForecast));
            }
        }

        RelayCommand _printOverviewSummaryReportCommand;
        public RelayCommand PrintOverviewSummaryReportCommand
        {
            get
            {
                // Used as the action of the "Overview Summary Report" item built by
                // CreateReportList.
                return _printOverviewSummaryReportCommand ?? (_printOverviewSummaryReportCommand = new RelayCommand(PrintOverviewSummaryReport));
            }
        }

        private RelayCommand<LandingPageDetails> _viewInsufficientSparesWorkOrdersViewCommand;
        public RelayCommand<LandingPageDetails> ViewInsufficientSparesWorkOrdersViewCommand
        {
            get
            {
                // Opens the insufficient-spares work orders view for a job type figure.
                return _viewInsufficientSparesWorkOrdersViewCommand ?? (_viewInsufficientSparesWorkOrdersViewCommand = new RelayCommand<LandingPageDetails>(ViewInsufficientSparesWorkOrder));
            }
        }

        private RelayCommand<DaughterCraftFilterViewModel> _filterDaughterCraftWorkOrdersCommand;
        public RelayCommand<DaughterCraftFilterViewModel> FilterDaughterCraftWorkOrdersCommand
        {
            get
            {
                // Bound to the daughter craft filter chips.
                return _filterDaughterCraftWorkOrdersCommand ?? (_filterDaughterCraftWorkOrdersCommand = new RelayCommand<DaughterCraftFilterViewModel>(FilterDaughterCraftWorkOrders));
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// The base receives the page title, description and icon. The messenger registrations
        /// below run in design mode as well as at runtime.
        /// </summary>
        public StartViewModel() : base("Planned Maintenance", "Planned Maintenance Module", new ResourceIcon("PlannedMaintenanceGeometry"))
        {
            // The critical filter message changes the stored work basket request, and the refresh
            // message reloads the pending counts. Both are unregistered in Cleanup.
            Messenger.Default.Register<int>(this, "CriticalFilterFromPMSLandingPageToken", SetCriticalFlag);
            Messenger.Default.Register<bool>(this, "RefreshPendingCount", RefreshPendingCounts);
            // Design-time sample data only. At runtime none of this runs.
            if (IsInDesignMode)
            {
                // Fields are set directly here, so each change is raised explicitly, as in
                // SetPMSDashboardSecurity.
                _isWorkBasketAccess = false;
                RaisePropertyChanged(() => IsWorkBasketAccess);

                PendingReviews = new PendingReviewsViewModel();
                
                SelectedVessel = new UserMenuItem { DisplayText = "SAMPLE VESSEL" };

                // Gives the designer a non-null detail area. The command name is still null at
                // this point.
                DashboradDetails = new MaintenanceDetailsCollection(NavigationContext, null, _commandName);


                // Two sample responses that differ only in the OVH count (0 and 34), so the
                // designer shows both an empty and a filled job type bar.
                var designResponse = new MaintenanceDashboardResponse
                {
                    JobTypeDetail = new List<WorkOrderJobTypeDetail>
                    {
                        new WorkOrderJobTypeDetail{JobTypeShortCode="OVH",Count=0},
                        new WorkOrderJobTypeDetail{JobTypeShortCode="SER",Count=4},
                        new WorkOrderJobTypeDetail{JobTypeShortCode="INS",Count=299},
                        new WorkOrderJobTypeDetail{JobTypeShortCode="TST",Count=99},
                        new WorkOrderJobTypeDetail{JobTypeShortCode="OTH",Count=759}
                    },
                ReportedJobsDetail = new List<ReportedJobs>
                {
                    new ReportedJobs { Count= 5 , Date = DateTime.Now.Date},
                    new ReportedJobs { Count= 3 , Date =  DateTime.Now.Date.AddDays(1)},
                    new ReportedJobs { Count= 1 , Date =  DateTime.Now.Date.AddDays(2)},
                    new ReportedJobs { Count= 1 , Date =  DateTime.Now.Date.AddDays(3)},
                    new ReportedJobs { Count= 4 , Date =  DateTime.Now.Date.AddDays(4)},
                    new ReportedJobs { Count= 7 , Date =  DateTime.Now.Date.AddDays(5)},
                    new ReportedJobs { Count= 3 , Date =  DateTime.Now.Date.AddDays(6)}
                }
                };

               var secondDesign = new MaintenanceDashboardResponse
                {
                    JobTypeDetail = new List<WorkOrderJobTypeDetail>
                    {
                        new WorkOrderJobTypeDetail{JobTypeShortCode="OVH",Count=34},
                        new WorkOrderJobTypeDetail{JobTypeShortCode="SER",Count=4},
                        new WorkOrderJobTypeDetail{JobTypeShortCode="INS",Count=299},
                        new WorkOrderJobTypeDetail{JobTypeShortCode="TST",Count=99},
                        new WorkOrderJobTypeDetail{JobTypeShortCode="OTH",Count=759}
                    },
                ReportedJobsDetail = new List<ReportedJobs>
                {
                    new ReportedJobs { Count= 5 , Date = DateTime.Now.Date},
                    new ReportedJobs { Count= 3 , Date =  DateTime.Now.Date.AddDays(1)},
                    new ReportedJobs { Count= 1 , Date =  DateTime.Now.Date.AddDays(2)},
                    new ReportedJobs { Count= 1 , Date =  DateTime.Now.Date.AddDays(3)},
                    new ReportedJobs { Count= 4 , Date =  DateTime.Now.Date.AddDays(4)},
                    new ReportedJobs { Count= 7 , Date =  DateTime.Now.Date.AddDays(5)},
                    new ReportedJobs { Count= 3 , Date =  DateTime.Now.Date.AddDays(6)}
                }
                };

                // The second sample row splits JobDivision into three parts (due, overdue, earlier
                // overdue), with Overdue at 0 and OverduePeriod at 768.
                VesselMaintenanceDetails = new SpecialisedObservableCollection<MaintenanceDashboardResponseViewModel>
                {
                    new MaintenanceDashboardResponseViewModel(designResponse, NavigationContext.DesignContext())
                    {
                        VesselName = "SAMPLE VESSEL",
                        VesselDescription = "Bulk Carrier",
                        VesselAge = 9,
                        DueCount = 128,
                        OverdueCount = 768,
                        JobDivision = new List<int?> { 128, 768 },
                        Due = new LandingPageDetails { ValueData = 128 },
                        Overdue = new LandingPageDetails { ValueData = 768 },
                        TotalReliabilityIndicator = new LandingPageDetails { ValueData = 120 },
                        BelowPercent = new LandingPageDetails { ValueData = 10 },
                        FromPercent = new LandingPageDetails { ValueData = 15 }
                    },
                    new MaintenanceDashboardResponseViewModel(secondDesign, NavigationContext.DesignContext())
                    {
                        VesselName = "SAMPLE VESSEL",
                        VesselDescription = "Bulk Carrier",
                        VesselAge = 9,
                        DueCount = 128,
                        OverdueCount = 768,
                        JobDivision = new List<int?> { 128,0, 768 },
                        Due = new LandingPageDetails { ValueData = 128 },
                        Overdue = new LandingPageDetails { ValueData = 0},
                        OverduePeriod = new LandingPageDetails { ValueData =  768}
                    }

                };
                // Sample header totals so the designer draws both totals charts.
                PlannedMaintenanceHeaderDetail = new PMSHeaderDetailViewModel(new PMSHeaderDetail
                {
                    WorkOrderDueCount = 10,
                    WorkOrderOverdueCount = 20,
                    WorkOrderDoneCount = 30,
                    WorkOrderOverduePercentage = 50,
                    CriticalComponentWODueCount = 40,
                    CriticalComponentWOOverdueCount = 50,
                    CriticalComponentWODoneCount = 60,
                    CriticalComponentWOOverduePercentage = 70,
                    ShipsWorkOrderPlannedCount = 80,
                    ShipsWorkOrderDoneCount = 90
                }, NavigationContext.DesignContext());
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Entry point on each navigation or refresh. A string parameter is turned into navigation
        /// parameters; a non-empty VesselId in them makes a later fleet-view refresh load that
        /// vessel's header first. Security is loaded before the listing, because the access flags
        /// decide what the page shows.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            // RefreshPageDetails passes null, so a plain refresh keeps the _navigationParam from
            // the last navigation.
            if (parameter is string)
            {
                // Parsing is awaited before anything reads _navigationParam below or in
                // RefreshDetails.
                _navigationParam = await ViewModelLocator.ParameterTransform.Transform(parameter);

                if (_navigationParam != null && !string.IsNullOrWhiteSpace(_navigationParam.VesselId))
                {
                    _isCallVesselHeaderDetail = true;
                }
            }

            // The month is recomputed on each refresh, so a page left open past a month end moves
            // to the new month on its next refresh.
            SetStartEndDate();

            // Rebuilds the summary menu only when the user holds the key; otherwise the earlier
            // menu stays.
            InitialiseSummaryActions();

            // Cancels work still running from an earlier refresh before the token for this pass is
            // created.
            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();

            // Awaited before any loading, so the access flags are final when the listing appears.
            await SetPMSDashboardSecurity(cancelToken);

            if (IsVesselView)
            {
                // Without module vessel details the vessel-view branch loads nothing, but the
                // pending counts below still run.
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    // The backing field is assigned directly, so no change notification is raised.
                    // GetVesselHeaderDetail replaces SelectedVessel with a notifying assignment.
                    _selectedVessel = new UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                    AddIsBusy();
                    // The listing and the header are loaded in parallel under one busy marker.
                    try
                    {
                        // WhenAll waits for both tasks. The finally block removes the busy marker
                        // even if one of them throws.
                        await Task.WhenAll(GetVesselMaintenanceListing(cancelToken), GetVesselHeaderDetail(_vesselId, cancelToken));
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
            else
            {
                // The side view is created once. Its Initialise is expected to raise
                // ApplyFilterAction, which loads the listing through RefreshDetails. Later
                // refreshes call RefreshDetails directly.
                if (SideView == null)
                {
                    SideView = new PlannedMaintenanceDashboardVesselFilterViewModel(NavigationContext);
                    // The handler is attached before Initialise, so a filter applied during
                    // initialisation already reaches RefreshDetails.
                    SideView.ApplyFilterAction += RefreshDetails;
                    SideView.Initialise();
                }
                else
                {
                    // The header is loaded before RefreshDetails, so the vessel name copied below
                    // is the freshly loaded one.
                    if (_isCallVesselHeaderDetail && _navigationParam != null && !string.IsNullOrWhiteSpace(_navigationParam.VesselId))
                    {
                        // Here the busy marker wraps only the header load, with no try/finally
                        // around it.
                        AddIsBusy();
                        await GetVesselHeaderDetail(_navigationParam.VesselId, cancelToken);
                        RemoveIsBusy();

                        if (_navigationParam.SelectedVessel != null)
                        {
                            // Copies the loaded vessel name onto the navigation vessel, so
                            // RefreshDetails puts a named item into the side view.
                            _navigationParam.SelectedVessel.DisplayText = SelectedVessel != null ? SelectedVessel.DisplayText : null;
                        }
                    }
                    // On the first fleet-view refresh this call is skipped, because the new side
                    // view's Initialise is relied on to trigger RefreshDetails.
                    RefreshDetails();
                }

                // Pending reviews are rebuilt on each fleet-view refresh only. In vessel view the
                // property keeps its previous value.
                PendingReviews = new PendingReviewsViewModel(NavigationContext);
            }
            // Runs in both views, after the listing load has been started. The counts use the
            // token created above.
            RefreshPendingCounts(true);
        }

        /// <summary>
        /// Only the refresh command has a CanExecute that depends on loaded data. The other
        /// commands are re-queried by the base class.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_refreshCommand != null)
            {
                _refreshCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Handler for the "RefreshPendingCount" message and the last step of RefreshAsync. The
        /// flag is not used; every call reloads both counts.
        /// </summary>
        void RefreshPendingCounts(bool isRefresh)
        {
#pragma warning disable 4014
            // Runs without awaiting so the caller is not held up by the pending counts. Any
            // exception other than cancellation in the calls below is not observed here.
            GetPendingCounts();
#pragma warning restore 4014
        }

        /// <summary>
        /// Cancellation leaves vesselDetail null, so SelectedVessel is still replaced, but without
        /// a display name. Identifier always comes from the module's vessel details, not from the
        /// vesselId argument.
        /// </summary>
        async Task GetVesselHeaderDetail(string vesselId, CancellationToken cancelToken)
        {
            // Stays null if the call is cancelled, which selects the nameless branch below.
            VesselPreview vesselDetail = null;
            try
            {
                // The vesselId argument is used for the lookup only. The identifier written below
                // comes from the module's vessel details.
                vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(vesselId, cancelToken);
            }
            catch (OperationCanceledException e)
            {
            }

            // Both branches replace SelectedVessel through the property, so the header rebinds in
            // either case.
            if (vesselDetail != null)
            {
                SelectedVessel = new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    DisplayText = vesselDetail.Name,
                    Identifier = VMService.ModuleService.VesselDetails != null ? VMService.ModuleService.VesselDetails.VesselId : null
                };
            }
            else
            {
                SelectedVessel = new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    Identifier = VMService.ModuleService.VesselDetails != null ? VMService.ModuleService.VesselDetails.VesselId : null
                };
            }
        }

        /// <summary>
        /// Handler for the "CriticalFilterFromPMSLandingPageToken" message. It changes the stored
        /// work basket request only; nothing is reloaded here. It has no effect before the first
        /// request is built.
        /// </summary>
        void SetCriticalFlag(int criticalFlag)
        {
            // Criticality uses the same codes as SetMaintenanceDetails, and only the stored
            // request changes here.
            if (_request != null)
            {
                _request.Criticality = criticalFlag;
            }
        }

        /// <summary>
        /// Not awaited by RefreshPendingCounts, so RefreshAsync returns before these counts are
        /// known.
        /// </summary>
        async Task GetPendingCounts()
        {
            // This reads the current token rather than creating one. A later RefreshAsync or
            // RefreshDetails that releases the token also cancels these count requests.
            var token = GetCurrentCancellationToken();

            // Both counts share one token, so cancelling the current token stops both.
            await Task.WhenAll(GetPendingComponentCount(token), GetPendingJobsCount(token));
        }

        async Task GetPendingComponentCount(CancellationToken token)
        {
            // Each count call adds its own busy marker, so the page stays busy until both count
            // calls finish.
            AddIsBusy();

            List<PendingComponentResponse> componentRequest = null;

            // The request is built before the await, so it reflects the vessel selected at the
            // time of the call.
            PendingComponentRequest request = GetRequestParameter();
            try
            {
                // GetRequestParameter never returns null, so this check always passes.
                if (request != null)
                {
                    componentRequest = await VMService.DataService.VesselServiceCoreAPI.GetPendingComponentRequestList(request, token);
                }
            }
            catch (OperationCanceledException e)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // For example, 7 pending components give a count of 7, and a cancelled call gives 0
            // because componentRequest stays null.
            PendingComponentsCount = componentRequest != null && componentRequest.Any() ? componentRequest.Count() : 0;
        }

        async Task GetPendingJobsCount(CancellationToken token)
        {
            // Both lookups fill fields rather than return values, so the count is read only after
            // both have finished. A lookup that is cancelled leaves its field at its previous
            // value (or, for the edit list, at whatever pages arrived), and that value is counted.
            await Task.WhenAll(GetPendingRequests(token), GetPendingEditWORequests(token));

            // The total is the sum of pending job requests and pending work order edit requests.
            // For example, 3 job requests and 5 edit requests give 8; null or empty lists count as
            // 0.
            PendingJobsCount = _pendingJobRequest != null && _pendingJobRequest.Any() ? _pendingJobRequest.Count() : 0;
            // The edit requests are added to the job request count set on the previous line, so
            // the order of these two statements matters.
            PendingJobsCount += _pendingEditWORequest != null && _pendingEditWORequest.Any() ? _pendingEditWORequest.Count() : 0;
        }

        /// <summary>
        /// Fills _pendingJobRequest instead of returning a list. GetPendingJobsCount reads the
        /// field after awaiting this method.
        /// </summary>
        async Task GetPendingRequests(CancellationToken token)
        {
            AddIsBusy();

            var requestParameter = GetJobRequestParameter();

            try
            {
                if (requestParameter != null)
                {
                    // The field is written only on success, so a cancelled call keeps the previous
                    // list.
                    _pendingJobRequest = await VMService.DataService.SSMarinePMSJobAPI.GetPendingJobRequestList(requestParameter, token);
                }
            }
            catch (OperationCanceledException e)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Pages through every pending work order edit request for the current selection and
        /// accumulates the results in _pendingEditWORequest.
        /// </summary>
        async Task GetPendingEditWORequests(CancellationToken token)
        {
            AddIsBusy();

            var request = GetJobRequestParameter();
            // Null means the total is not known yet, so the first page is always fetched.
            int? totalPages = null;
            // Pages are numbered from 1.
            int pageNumber = 1;

            // The list is replaced before the first page arrives, so a cancelled or failed run
            // leaves a partial or empty list rather than the previous result. GetPendingJobsCount
            // adds whatever is in it.
            _pendingEditWORequest = new List<PendingJobResponse>();

            try
            {
                if (request != null)
                {
                    // Pages are fetched until the page count reported by the first response is
                    // passed or the token is cancelled. Only the first response sets totalPages,
                    // so a later change in the total is ignored. A null response or null Result
                    // sets totalPages to 0, which ends the loop after the current page.
                    while ((!totalPages.HasValue || pageNumber <= totalPages.Value) && !token.IsCancellationRequested)
                    {
                        // The same request object is reused for every page; only the page number
                        // changes.
                        request.PageNumber = pageNumber;
                        // Page size is fixed at 2000, so the number of round trips is the pending
                        // total divided by 2000, rounded up. For example, 4500 pending edits take
                        // 3 pages.
                        request.PageSize = 2000;

                        var result = await VMService.DataService.SSMarinePMSJobAPI.GetWorkOrderUpdatePendingList(request, token);

                        // A page that returns data but reports TotalPages of 0 still adds its
                        // rows, and the loop then stops after that page.
                        if (result != null && result.Result != null)
                        {
                            _pendingEditWORequest.AddRange(result.Result);

                            if (!totalPages.HasValue)
                            {
                                // Only the first response's total is kept, so later pages cannot
                                // extend or shorten the loop.
                                totalPages = result.TotalPages;
                            }
                        }
                        else
                        {
                            totalPages = 0;
                        }

                        // For example, with TotalPages 3 the loop fetches pages 1, 2 and 3 and
                        // stops when pageNumber reaches 4.
                        pageNumber++;
                    }
                }
            }
            catch (OperationCanceledException e)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// VesselId is sent only in vessel view. In fleet view it is null, so the pending requests
        /// are not limited to one vessel.
        /// </summary>
        private PendingComponentRequest GetRequestParameter()
        {
            // IsPendingRequest is always true, so only pending items are requested.
            return new PendingComponentRequest
            {
                IsPendingRequest = true,
                VesselId = base.IsVesselView && _selectedVessel != null ? _selectedVessel.Identifier : null
            };
        }

        /// <summary>
        /// Same vessel rule as GetRequestParameter. A new request object is built on every call, so
        /// the paging in GetPendingEditWORequests never changes the request used by
        /// GetPendingRequests.
        /// </summary>
        PendingJobRequest GetJobRequestParameter()
        {
            return new PendingJobRequest
            {
                IsPendingRequest = true,
                VesselId = base.IsVesselView && _selectedVessel != null ? _selectedVessel.Identifier : null
            };
        }

        /// <summary>
        /// Handles a click on a job type figure. The parameter must be a list holding the clicked
        /// LandingPageDetails at index 0 and the command name at index 1. A shorter list throws on
        /// indexing. ParametersData must contain "VesselId"; a missing key throws.
        /// </summary>
        void ShowMaintenanceTypeList(object obj)
        {
            // Any argument that is not a List<object> is ignored.
            var listObj = obj as List<object>;
            if (listObj != null)
            {
                // A non-LandingPageDetails first item, or an empty or missing command name at
                // index 1, makes the method do nothing after the cast.
                var selectedItem = listObj[0] as LandingPageDetails;
                _commandName = listObj[1] as string;
                if (selectedItem != null && !string.IsNullOrWhiteSpace(_commandName))
                {
                    // ToString throws if the "VesselId" value is null, while the Convert.ToString
                    // calls on the next line turn null into an empty string.
                    _vesselId = selectedItem.ParametersData["VesselId"].ToString();
                    // Writes the field directly, so SelectedVessel changes without notifying the
                    // view.
                    _selectedVessel = new UserMenuItem { DisplayText = Convert.ToString(selectedItem.ParametersData["VesselName"]), Identifier = Convert.ToString(selectedItem.ParametersData["VesselId"]), UserMenuItemType = UserMenuItemType.Vessel };
                    // A second click on the same vessel's figure while its arrow is shown closes
                    // the detail, and all row flags are cleared. Any other click opens the detail,
                    // with criticality 1 for job type figures.
                    if (_vesselId != _previousVesId || !selectedItem.ArrowFlag)
                    {
                        // Recorded before any loading, so HandleVisibility and
                        // SetSelectedMaintenanceDetails see this vessel as the open one.
                        _previousVesId = _vesselId;
                        // A null type still updates _previousVesId but opens nothing.
                        if (selectedItem.Type != null)
                        {
                            // The second argument 1 makes SetMaintenanceDetails request critical
                            // job types only, whereas the same figure reached through
                            // GetSummaryData uses -1 (all).
                            if (selectedItem.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.VesselMaintenance))
                            {
#pragma warning disable 4014
                                // Only VesselMaintenance figures load work orders here; other
                                // types only update the selected vessel.
                                SetMaintenanceDetails(selectedItem, 1);
#pragma warning restore 4014
                            }                            

                        }
                    }
                    else
                    {
                        // Assigning null runs the property setter with a null value, and neither
                        // of its branches acts on null, so the selection stays cleared.
                        SelectedVesselMaintenance = null;
                        // Cleared after the assignment above; with the order swapped the setter
                        // would see no previous vessel and the result would be the same.
                        _previousVesId = null;
                        selectedItem.ArrowFlag = false;
                        // ToList takes a snapshot of the rows before the flags are changed.
                        // VesselMaintenanceDetails must not be null here.
                        VesselMaintenanceDetails.ToList().ForEach(x =>
                        {
                            x.IsWOSelected = false;
                            x.ShowRescheduleArrowFlag = false;
                            x.ShowAwaitingApprovalArrowFlag = false;
                            x.ShowPartsBelowFlag = false;
                            x.ShowOpenOrdersFlag = false;
                            x.ShowDueOverdueWorkOrderFlag = false;
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Shows daughter craft work orders for the clicked figure. The shared work basket request
        /// is created or updated with the same due and overdue switches and open statuses, so that
        /// NavigateWorkBasket can pass them on when a craft row is opened.
        /// </summary>
        void GetDaughterCraftWorkBasketDetails(LandingPageDetails details)
        {
            // Clears all arrows first; GetDaughterCraftWorkBasketRequest then sets the arrow of
            // the clicked figure.
            HandleVisibility(null);

            DaughterCraftWorkBasketDetailsRequest dcWorkBasketRequest = GetDaughterCraftWorkBasketRequest(details);

            if (dcWorkBasketRequest != null)
            {
                // An existing request is updated, not replaced, so its dates, vessel, criticality
                // and job types from the previous figure remain until NavigateWorkBasket narrows
                // them.
                if (_request == null)
                {
                    _request = new WorkBasketDetailRequest();
                }
                // Copies all three switches, so those not set on the daughter craft request become
                // false on the work basket request.
                _request.ShowDue = dcWorkBasketRequest.ShowDue;
                _request.ShowCurrentMonthOverdue = dcWorkBasketRequest.ShowCurrentMonthOverdue;
                _request.ShowPreviousMonthsOverdue = dcWorkBasketRequest.ShowPreviousMonthsOverdue;
                // The same four open statuses as the work order figures in SetMaintenanceDetails.
                _request.WorkOrderStatusIds = new List<string> { EnumsHelper.GetKeyValue(JobStatus.Planned), EnumsHelper.GetKeyValue(JobStatus.InProcess), EnumsHelper.GetKeyValue(JobStatus.AwaitingOfficeApproval), EnumsHelper.GetKeyValue(JobStatus.AwaitingVesselApproval) };
            }
            // The collection is set even when the figure type is not a daughter craft type and the
            // request is null. The filters are built after the collection finishes loading,
            // through OnRefreshComplete.
            DaughterCrafts = new DaughterCraftWorkBasketDetailsCollection(NavigationContext, dcWorkBasketRequest)
            {
                 OnRefreshComplete = InitialiseDaughterCraftWorkOrderFilters
            };
            // DashboradDetails is set before loading completes, so the view binds to the
            // collection while it fills.
            DashboradDetails = DaughterCrafts;
            // Marks the row of _previousVesId as selected.
            SetSelectedMaintenanceDetails();
        }

        /// <summary>
        /// Rebuilds the filter chips from the loaded crafts: an "All" chip selected first, then one
        /// chip per distinct VesselId, in first-seen order. A snapshot of all crafts is kept,
        /// because filtering empties and refills DaughterCrafts.
        /// </summary>
        private void InitialiseDaughterCraftWorkOrderFilters()
        {
            // With no rows, the previous filters and snapshot stay in place.
            if (DaughterCrafts != null && DaughterCrafts.Any())
            {
                // A separate collection, so clearing DaughterCrafts during filtering does not
                // empty the snapshot.
                _allDaughterCrafts = new SpecialisedObservableCollection<DaughterCraftWorkBasketDetailsResponseViewModel>(NavigationContext);
                _allDaughterCrafts.AddRange(DaughterCrafts);
                DaughterCraftWorkOrderFilters = new SpecialisedObservableCollection<DaughterCraftFilterViewModel>(NavigationContext) { 
                    new DaughterCraftFilterViewModel(NavigationContext) { Identifier = "All", DisplayName = "All", IsSelected = true }
                };

                foreach (var item in DaughterCrafts)
                {
                    // Vessels are matched by VesselId, and the chip takes the VesselName of the
                    // first row seen for that vessel.
                    if (!DaughterCraftWorkOrderFilters.Any(x => x.Identifier == item.VesselId))
                    {
                        DaughterCraftWorkOrderFilters.Add(new DaughterCraftFilterViewModel(NavigationContext) { Identifier = item.VesselId, DisplayName = item.VesselName });
                    }
                }
                // Runs on the full, unfiltered list, so every chip gets its complete count.
                SetFilterCount();
            }
        }

        /// <summary>
        /// "All" gets the full count, and each vessel chip gets its own row count. For example, 5
        /// rows with 3 from one craft and 2 from another give All=5, 3 and 2. Counts are taken from
        /// DaughterCrafts as it is at the time of the call, so calling this after filtering would
        /// change "All".
        /// </summary>
        private void SetFilterCount()
        {
            if(DaughterCraftWorkOrderFilters != null && DaughterCraftWorkOrderFilters.Any())
            {
                foreach (var item in DaughterCraftWorkOrderFilters)
                {
                    if(item.Identifier == "All")
                    {
                        // "All" is matched by its fixed identifier; this check does not skip the
                        // vessel count check below.
                        item.Count = DaughterCrafts.Count;
                    }
                    // A chip whose vessel has no rows keeps the count it already had.
                    if(DaughterCrafts.Any(x => x.VesselId == item.Identifier))
                    {
                        item.Count = DaughterCrafts.Where(x => x.VesselId == item.Identifier).Count();
                    }
                }
            }
        }

        /// <summary>
        /// Filtering always starts from the snapshot, so switching between vessels never loses
        /// rows. It needs InitialiseDaughterCraftWorkOrderFilters to have run; before that, the
        /// filters and the snapshot are null.
        /// </summary>
        private void FilterDaughterCraftWorkOrders(DaughterCraftFilterViewModel selectedFilter)
        {
            // A null filter or a null collection leaves the list and the chip selection unchanged.
            if(selectedFilter != null && DaughterCrafts != null)
            {
                // Exactly one chip ends up selected: all are cleared, then the clicked one is set.
                DaughterCraftWorkOrderFilters.ForEach(x => x.IsSelected = false);
                selectedFilter.IsSelected = true;
                if (selectedFilter.Identifier == "All")
                {
                    // Clearing and refilling the existing collection keeps the view bound to the
                    // same DaughterCrafts instance.
                    DaughterCrafts.Clear();
                    DaughterCrafts.AddRange(_allDaughterCrafts);
                }
                else
                {
                    DaughterCrafts.Clear();
                    // For example, with 5 rows where 3 belong to craft A, choosing A leaves 3 rows
                    // and choosing "All" brings back all 5.
                    DaughterCrafts.AddRange(_allDaughterCrafts.Where(x => x.VesselId == selectedFilter.Identifier));
                }
            }
        }

        /// <summary>
        /// Maps each daughter craft figure to one switch: due, current-month overdue, or
        /// earlier-months overdue. It also sets the header text and count and marks the figure's
        /// arrow. Any other type returns null.
        /// </summary>
        private DaughterCraftWorkBasketDetailsRequest GetDaughterCraftWorkBasketRequest(LandingPageDetails details)
        {
            if (details != null && details.Type != null)
            {
                if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.DaughterDue))
                {
                    // The arrow is marked on the figure object itself, and HandleVisibility clears
                    // it on the next open.
                    details.ArrowFlag = true;
                    SelectedValue = EnumsHelper.GetDescription(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.DaughterDue);
                    // The count comes from the figure's own value, not from the loaded list.
                    SelectedValueCount = details.ValueData;
                    return new DaughterCraftWorkBasketDetailsRequest
                    {
                        VesselId = _vesselId,
                        ShowDue = true,
                    };
                }
                else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.DaughterOverdue))
                {
                    details.ArrowFlag = true;
                    SelectedValue = EnumsHelper.GetDescription(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.DaughterOverdue);
                    SelectedValueCount = details.ValueData;
                    return new DaughterCraftWorkBasketDetailsRequest
                    {
                        VesselId = _vesselId,
                        ShowCurrentMonthOverdue = true

                    };
                }
                else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.DaughterPriorOverdue))
                {
                    details.ArrowFlag = true;
                    SelectedValue = EnumsHelper.GetDescription(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.DaughterPriorOverdue);
                    SelectedValueCount = details.ValueData;
                    return new DaughterCraftWorkBasketDetailsRequest
                    {
                        VesselId = _vesselId,
                        ShowPreviousMonthsOverdue = true

                    };
                }

            }
            // A null figure, a null type or a non-daughter-craft type gives a null request, which
            // GetDaughterCraftWorkBasketDetails still passes to the collection.
            return null;
        }

        /// <summary>
        /// Refresh is allowed once a vessel is known or rows have been loaded.
        /// </summary>
        bool CanRefreshPageDetails()
        {
            return !string.IsNullOrWhiteSpace(_vesselId) || (VesselMaintenanceDetails != null && VesselMaintenanceDetails.Any());
        }

        bool CanPendingComponents()
        {
            // Always enabled, even before any counts have loaded.
            return true;
        }

        void PendingComponents()
        {
            // ID is this view model's identifier, passed on to the dialog.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigatePendingComponentDialog(NavigationContext, ID);
        }

        bool CanPendingJobs()
        {
            return true;
        }

        void PendingJobs()
        {
            // Opens the pending jobs dialog with the same navigation context and identifier as the
            // components dialog.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigatePendingJobDialog(NavigationContext, ID);
        }

        void RefreshPageDetails()
        {
#pragma warning disable 4014
            // Not awaited, because RelayCommand actions are synchronous. The null argument keeps
            // the stored navigation parameters.
            RefreshAsync(null);
#pragma warning restore 4014
        }

        /// <summary>
        /// Applies the side-view selection and reloads the listing. A pending navigation vessel
        /// takes precedence. It is consumed (set to null) once applied, so later refreshes keep
        /// the side-view selection.
        /// </summary>
        void RefreshDetails()
        {
            // In vessel view SideView is null, so the selection steps are skipped and only the
            // reload runs.
            if (SideView != null)
            {
                // Closes the vessel picker before the reload begins.
                SideView.IsVesselsOpen = false;
                if (SideView.SelectedMenuItem == null)
                {
                    if (_navigationParam != null && _navigationParam.SelectedVessel != null)
                    {
                        // Applying the navigation vessel and clearing _navigationParam together
                        // means it is applied only once.
                        SideView.SelectedMenuItem = _navigationParam.SelectedVessel;
                        _navigationParam = null;
                    }
                    else
                    {
                        // With no selection and no navigation vessel, the user's responsibilities
                        // entry is selected by default.
                        SideView.SelectedMenuItem = new UserMenuItem { DisplayText = Constant.ResponsibilitiesMenuItem, UserMenuItemType = UserMenuItemType.User };
                    }
                }
                else if (_navigationParam != null && _navigationParam.SelectedVessel != null)
                {
                    // A pending navigation vessel overrides an existing side-view selection.
                    SideView.SelectedMenuItem = _navigationParam.SelectedVessel;
                    _navigationParam = null;
                }
                // Assigned through the property, so the header shows the side view's choice.
                SelectedVessel = SideView.SelectedMenuItem;
            }
            // The old rows are cleaned up and dropped before the reload, and the previous token is
            // cancelled. A listing that is still loading for the old selection therefore cannot
            // overwrite the new one.
            CleanupVesselMaintenanceListing();
            ReleaseCurrentCancelationToken();
            // The new token is passed to the listing load, so a later reload can cancel this one.
            CancellationToken canceltoken = CreateCurrentCancelationToken();

#pragma warning disable 4014
            // Fire and forget, because this also runs as the side view's ApplyFilterAction, which
            // has no awaiting caller.
            GetVesselMaintenanceListing(canceltoken);
#pragma warning restore 4014
        }

        /// <summary>
        /// Cleans up the rows and drops the field directly, so no change notification is raised
        /// until the new collection is assigned.
        /// </summary>
        void CleanupVesselMaintenanceListing()
        {
            if (_vesselMaintenanceDetails != null)
            {
                _vesselMaintenanceDetails.Cleanup();
                _vesselMaintenanceDetails = null;
            }
        }

        /// <summary>
        /// A fleet or other non-vessel selection is sent as Identifier. A vessel selection is sent
        /// as VesselId by GetVesselId instead, so exactly one of the two is set for a non-null
        /// selection.
        /// </summary>
        string GetFleetId()
        {
            if (SideView != null && SideView.SelectedMenuItem != null && SideView.SelectedMenuItem.UserMenuItemType != UserMenuItemType.Vessel)
            {
                return SideView.SelectedMenuItem.Identifier;
            }
            else
                return null;
        }

        /// <summary>
        /// In vessel view VesselDetails is read without a null check. RefreshAsync checks it before
        /// calling in vessel view, but RefreshDetails does not.
        /// </summary>
        string GetVesselId()
        {
            if (base.IsVesselView)
            {
                return VMService.ModuleService.VesselDetails.VesselId;
            }
            else
            {
                if (SideView != null && SideView.SelectedMenuItem != null && SideView.SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel)
                {
                    return SideView.SelectedMenuItem.Identifier;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Loads the per-vessel rows and header totals, then the vessel scores. The awaits run in
        /// this order: dashboard, then scores.
        /// </summary>
        async Task GetVesselMaintenanceListing(CancellationToken canceltoken)
        {
            // Dashboard request for the current month from SetStartEndDate, with the reported-jobs
            // window fixed at 14 days to match the tooltip text below. The fleet and vessel ids
            // come from the side-view selection; in vessel view the vessel id comes from the
            // module service.
            MaintenanceDashboardRequest request = new MaintenanceDashboardRequest()
            {
                ReportedInLastNDays = 14,
                StartDate = _startDate,
                EndDate = _endDate,
                MenuType = GetVesselMenuType(),
                Identifier = GetFleetId(),
                VesselId = GetVesselId(),
                VesselRatings = new List<string>
                {
                   EnumsHelper.GetKeyValue(VesselRating.Critical),
                   EnumsHelper.GetKeyValue(VesselRating.Superyacht),
                   EnumsHelper.GetKeyValue(VesselRating.YachtMaster)
                }
            };

            // The busy marker covers only the dashboard call; GetVesselSentinelValue adds its own.
            AddIsBusy();

            PmsDashboardResponse response = null;
            try
            {
                // A cancelled call leaves response null, which selects the empty-collection branch
                // below.
                response = await VMService.DataService.SSMarineWorkBasketAPI.GetMaintenanceDashboardDetail(request, canceltoken);
            }
            catch (OperationCanceledException e)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // An empty vessel list still moves on to the header and month steps below, but
                // with the old rows.
                if (response.PlannedMaintenanceVesselResponse != null && response.PlannedMaintenanceVesselResponse.Any())
                {
                    // A new row collection is built, and each row's summary clicks are routed to
                    // GetSummaryData. The collection is replaced only when the response has at
                    // least one vessel; otherwise the previous collection stays in place.
                    VesselMaintenanceDetails = new SpecialisedObservableCollection<MaintenanceDashboardResponseViewModel>(NavigationContext, response.PlannedMaintenanceVesselResponse.Select(x => new MaintenanceDashboardResponseViewModel(x, NavigationContext) { ActionCommandMethod = (GetSummaryData) }));

                    // Ids keep the response order, though scores are matched by id, not by
                    // position.
                    var vesselIds = response.PlannedMaintenanceVesselResponse.Select(x => x.VesselId).ToList();
                    // Scores are loaded only after VesselMaintenanceDetails holds the new rows,
                    // because they are written onto those rows.
                    await GetVesselSentinelValue(vesselIds);
                }
                // When the response had no vessels, this marks the first row of the previous
                // collection.
                if (VesselMaintenanceDetails != null && VesselMaintenanceDetails.Any() && VesselMaintenanceDetails.FirstOrDefault() != null)
                {
                    // The first row is marked checked after every load that produces rows.
                    VesselMaintenanceDetails.FirstOrDefault().IsChecked = true;
                }
                if (response.PlannedMaintenanceHeaderDetail != null)
                {
                    // Replaced only when the response carries a header.
                    PlannedMaintenanceHeaderDetail = new PMSHeaderDetailViewModel(response.PlannedMaintenanceHeaderDetail, NavigationContext);
                }
                // This also runs when the response carries no header. In that case the totals are
                // rebuilt from the previous header, so the charts keep the earlier figures.
                if (PlannedMaintenanceHeaderDetail != null)
                {
                    // Order matters to the bound chart: due, overdue, done.
                    TotalWODetail = new SpecialisedObservableCollection<int>{
                        PlannedMaintenanceHeaderDetail.WorkOrderDueCount,
                        PlannedMaintenanceHeaderDetail.WorkOrderOverdueCount,
                        PlannedMaintenanceHeaderDetail.WorkOrderDoneCount,
                    };
                    TotalCriticalWODetail = new SpecialisedObservableCollection<int>
                    {
                        PlannedMaintenanceHeaderDetail.CriticalComponentWODueCount,
                        PlannedMaintenanceHeaderDetail.CriticalComponentWOOverdueCount,
                        PlannedMaintenanceHeaderDetail.CriticalComponentWODoneCount
                    };
                }
            }
            else
            {
                // A cancelled or failed call gives an empty collection rather than null, so later
                // Any() checks and CanRefreshPageDetails work on empty data.
                VesselMaintenanceDetails = new SpecialisedObservableCollection<MaintenanceDashboardResponseViewModel>(NavigationContext);
            }

            // The month label uses the first reported-jobs date of the first vessel. If that month
            // differs from the current one, a range is shown; for example, a first date in March
            // with today in April gives "(Mar-Apr 2024)". The year is always the current year.
            // Date.Value assumes the first entry has a date.
            if (VesselMaintenanceDetails != null && VesselMaintenanceDetails.FirstOrDefault() != null && VesselMaintenanceDetails.FirstOrDefault().ReportedJobs != null && VesselMaintenanceDetails.First().ReportedJobs.FirstOrDefault() != null)
            {
                // "MMM" gives the abbreviated month name in the current culture, so the label
                // follows the machine's language settings.
                string previousMonth = VesselMaintenanceDetails.First().ReportedJobs.First().Date.Value.ToString("MMM");
                // Equal month names give a single-month label, for example "(Apr 2024)".
                if (!previousMonth.Equals(DateTime.Now.ToString("MMM")))
                {
                    MonthRange = "(" + previousMonth + "-" + DateTime.Now.ToString("MMM") + " " + DateTime.Now.Year.ToString() + ")";
                }
                else
                {
                    MonthRange = "(" + DateTime.Now.ToString("MMM") + " " + DateTime.Now.Year.ToString() + ")";
                }
                // The tooltip wording matches the 14-day window sent in the request.
                MonthToolTip = "Work Order Reported in Last 14 days " + MonthRange;
            }
            // Re-evaluates the refresh command, whose CanExecute depends on the data just loaded.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads a score for each listed vessel and writes it onto the matching rows of
        /// VesselMaintenanceDetails.
        /// </summary>
        async Task GetVesselSentinelValue(List<string> vesselIds)
        {
            // Vessel view skips the score lookup, so VesselSentinelValue is left unset on every
            // row there.
            if (IsVesselView)
            {
                return;
            }
            AddIsBusy();

            // A new token is created here without releasing the current one. This replaces the
            // token that GetVesselMaintenanceListing received from its caller for later work.
            var cancellationToken = CreateCurrentCancelationToken();

            List<EvraTo.Framework.Common.Model.Sentinel.VesselSentinelScoreResponse> vesselSentinelValues = null;

            try
            {
                // An empty id list skips the call, and the rows keep no score.
                if (vesselIds != null && vesselIds.Any())
                {
                    vesselSentinelValues = await VMService.DataService.SSSentinelAPI.GetVesselSentinelScore(vesselIds, cancellationToken);
                }
            }
            catch (OperationCanceledException e)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled or empty result leaves every row as it was.
            if (vesselSentinelValues != null && vesselSentinelValues.Any())
            {
                if (VesselMaintenanceDetails != null && VesselMaintenanceDetails.Any())
                {
                    foreach (var vessel in VesselMaintenanceDetails)
                    {
                        // Scores are matched to rows by VesselId. A row with no matching score
                        // keeps its previous value, which is null for rows just built by
                        // GetVesselMaintenanceListing.
                        var vesselSentinelValue = vesselSentinelValues.FirstOrDefault(x => x.VesselId == vessel.VesselId);
                        if (vesselSentinelValue != null)
                        {
                            // A new view model is created for each matched row, replacing any
                            // score the row already had.
                            vessel.VesselSentinelValue = new Common.Module.ViewModel.SentinelDashboard.VesselSentinelScoreResponseViewModel(vesselSentinelValue, NavigationContext);
                        }
                    }
                }
            }
        }

        void NavigateVesselDetails(string vesselId)
        {
            // A null, empty or whitespace id is ignored.
            if (!string.IsNullOrWhiteSpace(vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesselId.ToString());
            }
        }

        void NavigatePositionList(MaintenanceDashboardResponseViewModel vesselMaintenance)
        {
            if (vesselMaintenance != null)
            {
                // Passes both the id and the name, so the target screen can show the vessel
                // without loading it again.
                VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(vesselMaintenance.VesselId, vesselMaintenance.VesselName);
            }
        }

        private UserMenuItem GetSelectedVesselMenuItem(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            if (selectedVessel != null)
            {
                // Builds a vessel-type menu item from the row. A null row gives null.
                return new UserMenuItem { DisplayText = selectedVessel.VesselName, Identifier = selectedVessel.VesselId, UserMenuItemType = UserMenuItemType.Vessel };
            }
            return null;
        }

        /// <summary>
        /// Blocks navigation only when rows exist and no row is given. With no rows, a null item
        /// passes, and the Navigate methods then throw on selectedVessel.IsActionsOpen.
        /// </summary>
        private bool CanNavigate(MaintenanceDashboardResponseViewModel item)
        {
            return VesselMaintenanceDetails == null || !VesselMaintenanceDetails.Any() || item != null;
        }

        /// <summary>
        /// Each action closes the row's action menu, then opens the target screen for that vessel.
        /// A null row throws here.
        /// </summary>
        void NavigateWorkBasket(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            // Closing the menu first means it is already closed when the target screen opens.
            selectedVessel.IsActionsOpen = false;
            UserMenuItem vessel = GetSelectedVesselMenuItem(selectedVessel);

            // All row actions follow this pattern and differ only in the navigation method they
            // call.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(vessel);
        }

        void NavigateJobs(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            selectedVessel.IsActionsOpen = false;
            UserMenuItem vessel = GetSelectedVesselMenuItem(selectedVessel);

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateJobs(vessel);
        }

        void NavigateComponentCounter(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            selectedVessel.IsActionsOpen = false;
            UserMenuItem vessel = GetSelectedVesselMenuItem(selectedVessel);

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateComponentCounter(vessel);
        }

        void NavigateComponent(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            selectedVessel.IsActionsOpen = false;
            UserMenuItem vessel = GetSelectedVesselMenuItem(selectedVessel);

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateComponent(vessel);
        }

        void NavigateSpares(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            selectedVessel.IsActionsOpen = false;
            UserMenuItem vessel = GetSelectedVesselMenuItem(selectedVessel);

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateSpares(vessel);
        }

        /// <summary>
        /// Follows the same pattern and opens the component group screen for the row's vessel.
        /// </summary>
        void NavigateComponentGroup(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            selectedVessel.IsActionsOpen = false;
            UserMenuItem vessel = GetSelectedVesselMenuItem(selectedVessel);

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateComponentGroup(vessel);
        }

        void NavigateOrders(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            selectedVessel.IsActionsOpen = false;
            UserMenuItem vessel = GetSelectedVesselMenuItem(selectedVessel);

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateVesselOrders(vessel);
        }

        private bool CanNavigate()
        {
            // Allows navigation only when rows are loaded. The row commands use the overload that
            // takes an item.
            return VesselMaintenanceDetails != null && VesselMaintenanceDetails.Any();
        }

        private bool CanNavigateWorkBasket(MaintenanceDashboardResponseViewModel item)
        {
            // Same rule as CanNavigate(item), kept under its own name for the work basket command.
            return VesselMaintenanceDetails == null || !VesselMaintenanceDetails.Any() || item != null;
        }

        void NavigateWorkHistory(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            selectedVessel.IsActionsOpen = false;
            UserMenuItem vessel = GetSelectedVesselMenuItem(selectedVessel);

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistory(vessel);
        }

        void NavigateComponentRotation(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            selectedVessel.IsActionsOpen = false;
            UserMenuItem vessel = GetSelectedVesselMenuItem(selectedVessel);

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateComponentRotation(vessel);
        }

        void NavigateReportForms(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            selectedVessel.IsActionsOpen = false;
            UserMenuItem vessel = GetSelectedVesselMenuItem(selectedVessel);

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateReportForms(vessel);
        }

        /// <summary>
        /// Dispatches a clicked summary figure to the matching detail loader. ParametersData is
        /// indexed before the null check, so a null details throws first. The toggle rule is the
        /// same as in ShowMaintenanceTypeList: the same vessel with the arrow shown collapses the
        /// detail.
        /// </summary>
        void GetSummaryData(LandingPageDetails details)
        {
            // Clears any command name from a job type click, so the work order list built next is
            // not tied to it.
            _commandName = null;
            _vesselId = details.ParametersData["VesselId"].ToString();
            if (details != null)
            {
                // This check comes after the vessel id lookup above, so it does not protect that
                // lookup.
                _selectedVessel = new UserMenuItem { DisplayText = Convert.ToString(details.ParametersData["VesselName"]), Identifier = Convert.ToString(details.ParametersData["VesselId"]), UserMenuItemType = UserMenuItemType.Vessel };
            }
            // Opens when a different vessel is clicked or the figure's arrow is off; otherwise it
            // collapses.
            if (_vesselId != _previousVesId || !details.ArrowFlag)
            {
                // Recorded before dispatch, so every loader below sees this vessel as the open
                // one.
                _previousVesId = _vesselId;
                if (details.Type != null)
                {
                    // Plain due and overdue figures and job type figures all load work orders with
                    // criticality -1 through SetMaintenanceDetails.
                    if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.RSOverdue) || details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CalendarJobsDue) || details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.VesselMaintenance) || details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.OverduePeriod))
                    {

                        IsReportedDateVisible = false;

#pragma warning disable 4014
                        // Uses the default criticality of -1. The due and overdue branches in
                        // SetMaintenanceDetails set their own criticality and ignore it, while the
                        // job type branch uses it.
                        SetMaintenanceDetails(details);
#pragma warning restore 4014
                    }
                    else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CriticalDue) || details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CriticalOverdue) || details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CriticalOverduePeriod) || details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.NonCriticalDue) || details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.NonCriticalOverdue) || details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.NonCriticalOverduePeriod))
                    {
                        IsReportedDateVisible = false;

#pragma warning disable 4014
                        SetMaintenanceDetails(details);
#pragma warning restore 4014
                    }
                    else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.OpenOrder) || details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.DeliveryOnTheWay) || details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.OutstandingAction))
                    {
                        IsReportedDateVisible = false;

#pragma warning disable 4014
                        // Orders replace DashboradDetails only when their collection reports the
                        // refresh as complete.
                        SetOrdersDetails(details);
#pragma warning restore 4014
                    }
                    else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.OfficeApproval) || details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.VesselApproval))
                    {
                        // Only the approval lists show the reported date column.
                        IsReportedDateVisible = true;

#pragma warning disable 4014
                        SetMaintenanceDetails(details);
#pragma warning restore 4014
                    }
                    else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CalendarJobReschedule))
                    {
                        IsReportedDateVisible = false;

#pragma warning disable 4014
                        // Calendar reschedules; the counter-based and report-performance cases
                        // below use the same history collection with other flags.
                        SetRescheduleDetails(details);
#pragma warning restore 4014
                    }
                    else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CounterJobReschedule))
                    {
                        IsReportedDateVisible = false;

#pragma warning disable 4014
                        // Counter-based reschedules use the same collection type with both report
                        // flags off.
                        SetRunningHoursRescheduleDetails(details);
#pragma warning restore 4014
                    }
                    else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.ReportPerformance))
                    {
                        IsReportedDateVisible = false;

#pragma warning disable 4014
                        // Report performance uses the same history collection with the range flag
                        // on.
                        SetRangeReportPerformanceDetails(details);
#pragma warning restore 4014
                    }
                    else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.DaughterDue) || details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.DaughterOverdue) || details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.DaughterPriorOverdue))
                    {
                            // Daughter craft figures do not change IsReportedDateVisible, so it
                            // keeps the value from the previous selection.
                            GetDaughterCraftWorkBasketDetails(details);
                    }
                    else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.TechnicalPartsBelowMinimum) || details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.OperationalPartsBelowMinimum) || details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.NotOrderedSpares))
                    {
                        IsReportedDateVisible = false;

#pragma warning disable 4014
                        // Spares figures build a spares search, which NavigateSpares later needs.
                        SetSparesDetails(details);
#pragma warning restore 4014
                    }
                }
            }
            else
            {
                // Collapse path: the open figure is closed and no detail list is loaded.
                SelectedVesselMaintenance = null;
                _previousVesId = null;
                // Only the clicked figure's arrow is cleared here.
                details.ArrowFlag = false;
                // Collapsing clears the per-row arrow flags, but not the ArrowFlag of each figure.
                // HandleVisibility resets those on the next open.
                VesselMaintenanceDetails.ToList().ForEach(x =>
                {
                    x.IsWOSelected = false;
                    x.ShowRescheduleArrowFlag = false;
                    x.ShowAwaitingApprovalArrowFlag = false;
                    x.ShowOpenOrdersFlag = false;
                    x.ShowPartsBelowFlag = false;
                    x.ShowDueOverdueWorkOrderFlag = false;
                });
            }
        }

        /// <summary>
        /// Calendar reschedules for this vessel, covering 30 days, with the scheduled-report flag
        /// on. The count shown is set from the loaded history.
        /// </summary>
        async Task SetRescheduleDetails(LandingPageDetails details)
        {
            // All three history loaders clear the flags first and then mark only the clicked
            // figure.
            HandleVisibility(null);
            details.ArrowFlag = true;
            // Reset so the header does not show the previous list's count while this one loads.
            SelectedValueCount = 0;
            SelectedValue = EnumsHelper.GetDescription(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CalendarJobReschedule);
            // Arguments: vessel, 30 days, scheduled report on.
            WorkOrderRescheduleHistory = new RescheduleDetailsCollection(NavigationContext, _vesselId, 30, true);
            await GetRescheduleHistory();
            // Checked after the await, by which time GetRescheduleHistory has pointed
            // _selectedVesselMaintenance at the row of _previousVesId.
            if (_selectedVesselMaintenance != null)
            {
                _selectedVesselMaintenance.ShowRescheduleArrowFlag = true;
            }
        }

        /// <summary>
        /// Counter-based reschedules. The same 30 days, with both report flags off.
        /// </summary>
        async Task SetRunningHoursRescheduleDetails(LandingPageDetails details)
        {
            HandleVisibility(null);
            details.ArrowFlag = true;
            SelectedValueCount = 0;
            SelectedValue = EnumsHelper.GetDescription(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CounterJobReschedule);
            // The positional false, false means neither scheduled nor range report.
            WorkOrderRescheduleHistory = new RescheduleDetailsCollection(NavigationContext, _vesselId, 30, false, false);
            await GetRescheduleHistory();
            if (_selectedVesselMaintenance != null)
            {
                _selectedVesselMaintenance.ShowRescheduleArrowFlag = true;
            }
        }

        async Task SetRangeReportPerformanceDetails(LandingPageDetails details)
        {
            HandleVisibility(null);
            details.ArrowFlag = true;
            // Same reset as the other history loaders.
            SelectedValueCount = 0;	
            SelectedValue = EnumsHelper.GetDescription(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.ReportPerformance);	
            // Range report performance, 30 days, with the range flag on.
            WorkOrderRescheduleHistory = new RescheduleDetailsCollection(NavigationContext, _vesselId, inLastDays: 30, isCalenderBased: false, isRange: true);	
            await GetRescheduleHistory();
            if (_selectedVesselMaintenance != null)
            {
                _selectedVesselMaintenance.ShowRescheduleArrowFlag = true;
            }
        }

        /// <summary>
        /// The count and DashboradDetails are set only after the history has loaded, so the view
        /// never binds to a half-filled collection.
        /// </summary>
        async Task GetRescheduleHistory()
        {
            // Always non-null after the three loaders above, which assign it just before calling.
            if (WorkOrderRescheduleHistory != null)
            {
                AddIsBusy();
                try
                {
                    // The finally block removes the busy marker even if the load throws.
                    await WorkOrderRescheduleHistory.GetRescheduleHistory();
                }
                finally
                {
                    RemoveIsBusy();
                }
                // ItemsCount is read after the load, so it matches what was fetched.
                SelectedValueCount = WorkOrderRescheduleHistory.ItemsCount;
                DashboradDetails = WorkOrderRescheduleHistory;
                // Runs after DashboradDetails is set, so the highlighted row and the list change
                // together.
                SetSelectedMaintenanceDetails();
            }
        }

        /// <summary>
        /// Builds the order search for the clicked figure. Each figure maps to a fixed set of
        /// purchase order statuses. The request is kept so that opening an order row can reuse it.
        /// </summary>
        async Task SetOrdersDetails(LandingPageDetails details)
        {
            HandleVisibility(null);
            details.ArrowFlag = true;
            SelectedValueCount = 0;

            // A new request on each click drops the company and order number added by an earlier
            // row.
            _vesselOrderRequest = new VesselOrderSearchRequest { VesselId = _vesselId };
            // Each branch awaits the order load before the row flag below is set.
            if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.OpenOrder))
            {
                _vesselOrderRequest.PurchaseOrderStatus = new List<EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus>
                {
                    EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.RaiseRequestsToVessels,
                    EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.RFQ_Sent,
                    EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.OrdersPlaced,
                    EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Ordered,
                    EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.UrgentPurchaseOrder,
                    EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.RFQIssue
                };
                // The order type is passed separately so the collection knows which figure it
                // serves.
                await GetOrders(_vesselId, Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.OpenOrder);
            }
            else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.DeliveryOnTheWay))
            {
                _vesselOrderRequest.PurchaseOrderStatus = new List<EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus>
                {
                    EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.DesignatedBeingProcessed,
                    EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.DeliveryNotesRequired,
                    EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.InTransit,
                    EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.AtForwarder
                };
                await GetOrders(_vesselId, Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.DeliveryOnTheWay);
            }
            else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.OutstandingAction))
            {
                _vesselOrderRequest.PurchaseOrderStatus = new List<EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus>
                {
                    EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.TendersReceived,
                    EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Pending,
                    EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.PartiallyReceived,
                    EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.QueryRaised
                };
                await GetOrders(_vesselId, Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.OutstandingAction);
            }

            // A figure type not matched above loads nothing but still sets the row flag.
            if (SelectedVesselMaintenance != null)
            {
                SelectedVesselMaintenance.ShowOpenOrdersFlag = true;
            }
        }

        /// <summary>
        /// The count and DashboradDetails are set in OnRefreshComplete, which is assigned after
        /// GetLandingPageDetails and before RefreshAsync. A later scroll load calls it again, so
        /// the count follows the loaded total.
        /// </summary>
        async Task GetOrders(string vesselId, Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType selectedOrderType)
        {
            // A new collection for each click. The previous one is not reused.
            VesselOrdersDetails = new VesselOrdersScrollCollectionViewModel(NavigationContext, true);
            VesselOrdersDetails.GetLandingPageDetails(vesselId, selectedOrderType);
            VesselOrdersDetails.OnRefreshComplete = () =>
            {
                SelectedValueCount = VesselOrdersDetails.ItemsCount;
                DashboradDetails = VesselOrdersDetails;
            };

            AddIsBusy();
            try
            {
                // The finally block removes the busy marker even if the load throws.
                await VesselOrdersDetails.RefreshAsync();
            }
            finally
            {
                RemoveIsBusy();
            }

            // Set after the load, so the header label changes together with the list.
            SelectedValue = EnumsHelper.GetDescription(selectedOrderType);
            SetSelectedMaintenanceDetails();
        }

        /// <summary>
        /// Technical parts: below minimum, critical (1). Operational parts: below operational
        /// minimum, criticality -1. Not-ordered parts: no ROB status filter, criticality -1. The
        /// same values go both into the request and to GetSpares.
        /// </summary>
        async Task SetSparesDetails(LandingPageDetails details)
        {
            HandleVisibility(null);
            details.ArrowFlag = true;
            SelectedValueCount = 0;
            // A new request on each click, keyed by the vessel with VesId.
            _spareRequest = new SearchSparePartRequest { VesId = _vesselId };
            if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.TechnicalPartsBelowMinimum))
            {
                // Each flag is 1 to turn that filter on.
                _spareRequest.ROBLessThanMin = 1;
                _spareRequest.Critical = 1;
                await GetSpares(_spareRequest, _vesselId, Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.TechnicalPartsBelowMinimum, Common.Module.ViewModel.Data.Enumerations.ROBStatus.BelowTechnicalMinimum, null, 1);
            }
            else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.OperationalPartsBelowMinimum))
            {
                _spareRequest.ROBLessThanOprMin = 1;
                _spareRequest.Critical = -1;
                await GetSpares(_spareRequest, _vesselId, Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.OperationalPartsBelowMinimum, Common.Module.ViewModel.Data.Enumerations.ROBStatus.BelowOperationalMinimum, null, -1);
            }
            else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.NotOrderedSpares))
            {

                // Critical is not set here, and the criticality passed to GetSpares is -1.
                _spareRequest.NotOrderedSpares = 1;
                await GetSpares(_spareRequest, _vesselId, Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.NotOrderedSpares, null, null, -1);
            }

            // Set after the awaited load, once SetSelectedMaintenanceDetails has chosen the row.
            if (SelectedVesselMaintenance != null)
            {
                SelectedVesselMaintenance.ShowPartsBelowFlag = true;
            }
        }

        async Task GetSpares(SearchSparePartRequest spareRequest, string vesselId, Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType selectedSpareType, Common.Module.ViewModel.Data.Enumerations.ROBStatus? selectedStatus, string vesselInventoryId, int criticality)
        {
            // The second constructor argument is null, and the search is supplied through
            // SparePartRequest instead.
            SparesDetails = new SparesDetailsScrollCollection(NavigationContext, null)
            {
                SparePartRequest = new SearchSparePartRequestViewModel(spareRequest, NavigationContext),
            };
            if (selectedSpareType == Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.NotOrderedSpares)
            {
                // The not-ordered flag is set on the collection as well as on the request.
                SparesDetails.NotOrderedSpares = 1;
            }
            // vesselInventoryId is null on every path in this class.
            SparesDetails.GetLandingPageDetails(vesselId, selectedStatus, vesselInventoryId, criticality);
            // OnRefreshComplete is assigned before RefreshAsync runs, so the first load already
            // updates the count and DashboradDetails.
            SparesDetails.OnRefreshComplete = () =>
            {
                SelectedValueCount = SparesDetails.ItemsCount;
                DashboradDetails = SparesDetails;
            };

            AddIsBusy();
            try
            {
                await SparesDetails.RefreshAsync();
            }
            finally
            {
                RemoveIsBusy();
            }

            // The header label is set after the load; the count comes from OnRefreshComplete.
            SelectedValue = EnumsHelper.GetDescription(selectedSpareType);
            SetSelectedMaintenanceDetails();
        }

        /// <summary>
        /// Builds the work basket request for the clicked figure, covering the current month. For
        /// example, on 15 Feb 2024 the range is 1 Feb 00:00 to 29 Feb 23:59:59. In the branches
        /// below, Criticality is -1 for all jobs, 1 for critical jobs and 0 for non-critical jobs.
        /// The open statuses are Planned, InProcess and the two awaiting-approval statuses. The
        /// request is kept so that opening a row can pass it on.
        /// </summary>
        async Task SetMaintenanceDetails(LandingPageDetails details, int criticality = -1)
        {
            // Reset first, so an unknown type leaves the count at 0.
            SelectedValueCount = 0;
            // Read once, so the start and end of the range always fall in the same month.
            DateTime todayDate = DateTime.Now;
            DateTime firstDayOfMonth = new DateTime(todayDate.Year, todayDate.Month, 1);
            DateTime lastDayOfMonth = firstDayOfMonth.AddMonths(1).AddDays(-1);
            // Replacing _request means a work basket row opened later uses this figure's filters.
            _request = new WorkBasketDetailRequest
            {
                VesselId = _vesselId,
                FromDate = firstDayOfMonth,
                ToDate = new DateTime(lastDayOfMonth.Year, lastDayOfMonth.Month, lastDayOfMonth.Day, 23, 59, 59),
            };
            // The clicked figure is passed to the collection under the "Details" key.
            Dictionary<string, object> parameter = new Dictionary<string, object>
            {
                {"Details",details}
            };
            // An unknown type still replaces _request and resets the count, but loads nothing.
            if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CalendarJobsDue))
            {
                HandleVisibility(null);
                details.ArrowFlag = true;
                if (_selectedVesselMaintenance != null)
                {
                    _selectedVesselMaintenance.ShowDueOverdueWorkOrderFlag = true;
                }
                // Only ShowDue is set; the two overdue switches keep their false default on this
                // new request.
                _request.ShowDue = true;
                _request.Criticality = -1;
                _request.WorkOrderStatusIds = new List<string> { EnumsHelper.GetKeyValue(JobStatus.Planned), EnumsHelper.GetKeyValue(JobStatus.InProcess), EnumsHelper.GetKeyValue(JobStatus.AwaitingOfficeApproval), EnumsHelper.GetKeyValue(JobStatus.AwaitingVesselApproval) };
                SelectedValue = EnumsHelper.GetDescription(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CalendarJobsDue);
                await GetWorkOrders(parameter);
            }
            else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.RSOverdue))
            {
                HandleVisibility(null);
                details.ArrowFlag = true;
                if (_selectedVesselMaintenance != null)
                {
                    _selectedVesselMaintenance.ShowDueOverdueWorkOrderFlag = true;
                }
                _request.ShowCurrentMonthOverdue = true;
                _request.Criticality = -1;
                _request.WorkOrderStatusIds = new List<string> { EnumsHelper.GetKeyValue(JobStatus.Planned), EnumsHelper.GetKeyValue(JobStatus.InProcess), EnumsHelper.GetKeyValue(JobStatus.AwaitingOfficeApproval), EnumsHelper.GetKeyValue(JobStatus.AwaitingVesselApproval) };
                // A fixed label rather than an enum description; the critical and non-critical
                // overdue branches use the same text.
                SelectedValue = "Overdue";
                await GetWorkOrders(parameter);
            }
            else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.OverduePeriod))
            {
                HandleVisibility(null);
                details.ArrowFlag = true;
                if (_selectedVesselMaintenance != null)
                {
                    _selectedVesselMaintenance.ShowDueOverdueWorkOrderFlag = true;
                }
                // Covers work orders overdue from earlier months, which is the "Overdue Period"
                // label.
                _request.ShowPreviousMonthsOverdue = true;
                _request.Criticality = -1;
                _request.WorkOrderStatusIds = new List<string> { EnumsHelper.GetKeyValue(JobStatus.Planned), EnumsHelper.GetKeyValue(JobStatus.InProcess), EnumsHelper.GetKeyValue(JobStatus.AwaitingOfficeApproval), EnumsHelper.GetKeyValue(JobStatus.AwaitingVesselApproval) };
                SelectedValue = "Overdue Period";
                await GetWorkOrders(parameter);
            }

            else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CriticalDue))
            {
                HandleVisibility(null);
                details.ArrowFlag = true;
                if (_selectedVesselMaintenance != null)
                {
                    _selectedVesselMaintenance.ShowDueOverdueWorkOrderFlag = true;
                }
                _request.ShowDue = true;
                // Criticality 1 limits the list to critical components.
                _request.Criticality = 1;
                _request.WorkOrderStatusIds = new List<string> { EnumsHelper.GetKeyValue(JobStatus.Planned), EnumsHelper.GetKeyValue(JobStatus.InProcess), EnumsHelper.GetKeyValue(JobStatus.AwaitingOfficeApproval), EnumsHelper.GetKeyValue(JobStatus.AwaitingVesselApproval) };
                SelectedValue = EnumsHelper.GetDescription(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CriticalDue);
                await GetWorkOrders(parameter);
            }
            else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CriticalOverdue))
            {
                HandleVisibility(null);
                details.ArrowFlag = true;
                if (_selectedVesselMaintenance != null)
                {
                    _selectedVesselMaintenance.ShowDueOverdueWorkOrderFlag = true;
                }
                _request.ShowCurrentMonthOverdue = true;
                _request.Criticality = 1;
                _request.WorkOrderStatusIds = new List<string> { EnumsHelper.GetKeyValue(JobStatus.Planned), EnumsHelper.GetKeyValue(JobStatus.InProcess), EnumsHelper.GetKeyValue(JobStatus.AwaitingOfficeApproval), EnumsHelper.GetKeyValue(JobStatus.AwaitingVesselApproval) };
                SelectedValue = "Overdue";
                await GetWorkOrders(parameter);
            }
            else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.CriticalOverduePeriod))
            {
                HandleVisibility(null);
                details.ArrowFlag = true;
                if (_selectedVesselMaintenance != null)
                {
                    _selectedVesselMaintenance.ShowDueOverdueWorkOrderFlag = true;
                }
                _request.ShowPreviousMonthsOverdue = true;
                _request.Criticality = 1;
                _request.WorkOrderStatusIds = new List<string> { EnumsHelper.GetKeyValue(JobStatus.Planned), EnumsHelper.GetKeyValue(JobStatus.InProcess), EnumsHelper.GetKeyValue(JobStatus.AwaitingOfficeApproval), EnumsHelper.GetKeyValue(JobStatus.AwaitingVesselApproval) };
                SelectedValue = "Overdue Period";
                await GetWorkOrders(parameter);
            }
            else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.NonCriticalDue))
            {
                HandleVisibility(null);
                details.ArrowFlag = true;
                if (_selectedVesselMaintenance != null)
                {
                    _selectedVesselMaintenance.ShowDueOverdueWorkOrderFlag = true;
                }
                _request.ShowDue = true;
                // Criticality 0 limits the list to non-critical components.
                _request.Criticality = 0;
                _request.WorkOrderStatusIds = new List<string> { EnumsHelper.GetKeyValue(JobStatus.Planned), EnumsHelper.GetKeyValue(JobStatus.InProcess), EnumsHelper.GetKeyValue(JobStatus.AwaitingOfficeApproval), EnumsHelper.GetKeyValue(JobStatus.AwaitingVesselApproval) };
                SelectedValue = EnumsHelper.GetDescription(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.NonCriticalDue);
                await GetWorkOrders(parameter);
            }
            else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.NonCriticalOverdue))
            {
                HandleVisibility(null);
                details.ArrowFlag = true;
                if (_selectedVesselMaintenance != null)
                {
                    _selectedVesselMaintenance.ShowDueOverdueWorkOrderFlag = true;
                }
                _request.ShowCurrentMonthOverdue = true;
                _request.Criticality = 0;
                _request.WorkOrderStatusIds = new List<string> { EnumsHelper.GetKeyValue(JobStatus.Planned), EnumsHelper.GetKeyValue(JobStatus.InProcess), EnumsHelper.GetKeyValue(JobStatus.AwaitingOfficeApproval), EnumsHelper.GetKeyValue(JobStatus.AwaitingVesselApproval) };
                SelectedValue = "Overdue";
                await GetWorkOrders(parameter);
            }
            else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.NonCriticalOverduePeriod))
            {
                HandleVisibility(null);
                details.ArrowFlag = true;
                if (_selectedVesselMaintenance != null)
                {
                    _selectedVesselMaintenance.ShowDueOverdueWorkOrderFlag = true;
                }
                _request.ShowPreviousMonthsOverdue = true;
                _request.Criticality = 0;
                _request.WorkOrderStatusIds = new List<string> { EnumsHelper.GetKeyValue(JobStatus.Planned), EnumsHelper.GetKeyValue(JobStatus.InProcess), EnumsHelper.GetKeyValue(JobStatus.AwaitingOfficeApproval), EnumsHelper.GetKeyValue(JobStatus.AwaitingVesselApproval) };
                SelectedValue = "Overdue Period";
                await GetWorkOrders(parameter);
            }
            else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.VesselMaintenance))
            {
                // A job type figure keeps the arrows of its own job type (details.Id), and only
                // its vessel row is marked. It uses all three periods and the criticality from the
                // caller.
                HandleVisibility(details.Id);
                details.ArrowFlag = true;
                IsWOTypeSelected = true;
                // Marks only the clicked vessel's row as having an open job type.
                VesselMaintenanceDetails.ToList().ForEach(x => x.IsWOSelected = _vesselId == x.VesselId);
                _request.ShowCurrentMonthOverdue = true;
                _request.ShowDue = true;
                _request.ShowPreviousMonthsOverdue = true;
                _request.Criticality = criticality;
                _request.WorkOrderStatusIds = new List<string> { EnumsHelper.GetKeyValue(JobStatus.Planned), EnumsHelper.GetKeyValue(JobStatus.InProcess), EnumsHelper.GetKeyValue(JobStatus.AwaitingOfficeApproval), EnumsHelper.GetKeyValue(JobStatus.AwaitingVesselApproval) };
                if (!string.IsNullOrWhiteSpace(details.Id))
                {
                    // A figure with an id filters on that one job type only.
                    _request.JobTypeIds = new List<string> { details.Id };
                }
                else
                {
                    // With no job type id, the job types are loaded once and cached. Those whose
                    // key matches a JobClassType value are excluded.
                    if (_jobTypeDetail == null)
                    {
                        // Awaited here, and it releases the current token, which cancels other
                        // loads still running on that token.
                        await GetWorkOrderType();
                    }
                    if (_jobTypeDetail != null && _jobTypeDetail.Any())
                    {
                        var excludedJobTypes = EnumsHelper.GetValues<EvraTo.DataServices.Shared.Enumerations.Vessel.JobClassType>().Select(x => EnumsHelper.GetKeyValue(x));
                        _request.JobTypeIds = new List<string>();
                        // For example, with job types A, B and C where B's key matches a
                        // JobClassType value, JobTypeIds becomes A and C.
                        _request.JobTypeIds.AddRange(_jobTypeDetail.Where(x => !excludedJobTypes.Contains(x.Identifier)).Select(x => x.Identifier));
                    }
                }
                // Job type figures use their own description as the header label.
                SelectedValue = details.Description;
                InsufficientSpareWOCount = details.InsufficientSpareWOCount;
                CriticalJobCount = details.CriticalJobCount;
                // With no cached job types, JobTypeIds stays unset and the request is sent without
                // a job type filter.
                await GetWorkOrders(parameter);
            }
            else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.VesselApproval))
            {
                HandleVisibility(null);
                details.ArrowFlag = true;
                // Fixed label; the status filter below is what selects the list.
                SelectedValue = "Awaiting Vessel Approval";
                _request.ShowCurrentMonthOverdue = true;
                _request.ShowDue = true;
                _request.ShowPreviousMonthsOverdue = true;
                _request.Criticality = -1;
                // The approval lists filter on the pending-approval statuses only, across all
                // periods.
                _request.WorkOrderStatusIds = new List<string> { EnumsHelper.GetKeyValue(JobStatus.PendingVesselApproval) };
                await GetWorkOrders(parameter);
                // Set after the load, once SetSelectedMaintenanceDetails has chosen the row.
                if (_selectedVesselMaintenance != null)
                {
                    _selectedVesselMaintenance.ShowAwaitingApprovalArrowFlag = true;
                }
            }
            else if (details.Type.Equals(Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.OfficeApproval))
            {
                HandleVisibility(null);
                details.ArrowFlag = true;
                SelectedValue = "Awaiting Office Approval";
                _request.ShowCurrentMonthOverdue = true;
                _request.ShowDue = true;
                _request.ShowPreviousMonthsOverdue = true;
                _request.Criticality = -1;
                // Same as the vessel approval case, but filtering on pending office approval.
                _request.WorkOrderStatusIds = new List<string> { EnumsHelper.GetKeyValue(JobStatus.PendingOfficeApproval) };
                await GetWorkOrders(parameter);
                if (_selectedVesselMaintenance != null)
                {
                    _selectedVesselMaintenance.ShowAwaitingApprovalArrowFlag = true;
                }
            }
        }

        /// <summary>
        /// The count and DashboradDetails are set after the load, so they match the loaded data.
        /// </summary>
        async Task GetWorkOrders(Dictionary<string, object> parameter)
        {
            // Built with the current command name and request, so both must be set before this
            // call.
            MaintenanceDetails = new MaintenanceDetailsCollection(NavigationContext, parameter, _commandName, _request);
            AddIsBusy();
            try
            {
                // The finally block removes the busy marker even if the load throws.
                await MaintenanceDetails.GetWorkBasketDetails();
            }
            finally
            {
                RemoveIsBusy();
            }

            // TotalWorkOrders is read after loading completes.
            SelectedValueCount = MaintenanceDetails != null ? MaintenanceDetails.TotalWorkOrders : 0;
            DashboradDetails = MaintenanceDetails;
            SetSelectedMaintenanceDetails();
        }

        /// <summary>
        /// Releases the current token before reading it, which cancels other work still running on
        /// that token, such as a listing or pending count load.
        /// </summary>
        async Task GetWorkOrderType()
        {
            ReleaseCurrentCancelationToken();
            // Reads the fresh token created by the release above.
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // A null filter argument is passed to the job type lookup.
                _jobTypeDetail = await VMService.DataService.VesselServiceCoreAPI.GetJobType(null, token);
            }
            catch (OperationCanceledException e)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Clears every arrow and row flag before a new figure opens. Only the job type arrows of
        /// the given id on the current vessel are kept, unless the same vessel is clicked again, in
        /// which case they are cleared too. VesselMaintenanceDetails must not be null.
        /// </summary>
        void HandleVisibility(string id)
        {
            // Every open-detail marker is reset before a new figure sets its own.
            IsWOTypeSelected = false;
            // A snapshot of the rows; VesselMaintenanceDetails must not be null.
            foreach (var item in VesselMaintenanceDetails.ToList())
            {
                item.IsWOSelected = false;
                item.ShowRescheduleArrowFlag = false;
                item.ShowAwaitingApprovalArrowFlag = false;
                item.ShowPartsBelowFlag = false;
                item.ShowOpenOrdersFlag = false;
                item.ShowDueOverdueWorkOrderFlag = false;

                if (item.CalendarJobReschedule != null)
                {
                    item.CalendarJobReschedule.ArrowFlag = false;
                }
                if (item.CounterJobReschedule != null)
                {
                    item.CounterJobReschedule.ArrowFlag = false;
                }
                if (item.RangeJobsReportPerformance != null)
                {
                    item.RangeJobsReportPerformance.ArrowFlag = false;
                }

                if (item.BeingProcessed != null)
                {
                    item.BeingProcessed.ArrowFlag = false;
                }
                if (item.Ordered != null)
                {
                    item.Ordered.ArrowFlag = false;
                }
                if (item.DeliveryOnTheWay != null)
                {
                    item.DeliveryOnTheWay.ArrowFlag = false;
                }

                if (item.Due != null)
                {
                    item.Due.ArrowFlag = false;
                }
                if (item.OverduePeriod != null)
                {
                    item.OverduePeriod.ArrowFlag = false;
                }
                if (item.Overdue != null)
                {
                    item.Overdue.ArrowFlag = false;
                }                
                if (item.DaughterDue != null)
                {
                    item.DaughterDue.ArrowFlag = false;
                }
                if (item.DaughterOverdue != null)
                {
                    item.DaughterOverdue.ArrowFlag = false;
                }
                if (item.DaughterPriorOverdue != null)
                {
                    item.DaughterPriorOverdue.ArrowFlag = false;
                }
                if (item.JobType != null)
                {
                    item.JobType.ArrowFlag = false;
                }

                if (item.OfficeApproval != null)
                {
                    item.OfficeApproval.ArrowFlag = false;
                }

                if (item.VesselApproval != null)
                {
                    item.VesselApproval.ArrowFlag = false;
                }

                if (item.TechnicalPartsBelowMinimum != null)
                {
                    item.TechnicalPartsBelowMinimum.ArrowFlag = false;
                }

                if (item.OperationalPartsBelowMinimum != null)
                {
                    item.OperationalPartsBelowMinimum.ArrowFlag = false;
                }

                if (item.TotalReliabilityIndicator != null)
                {
                    item.TotalReliabilityIndicator.ArrowFlag = false;
                }

                if (item.BelowPercent != null)
                {
                    item.BelowPercent.ArrowFlag = false;
                }

                if (item.FromPercent != null)
                {
                    item.FromPercent.ArrowFlag = false;
                }

                if (item.CriticalWorkOrderDue != null)
                {
                    item.CriticalWorkOrderDue.ArrowFlag = false;
                }

                if (item.CriticalWorkOrderCurrentMonthOverdue != null)
                {
                    item.CriticalWorkOrderCurrentMonthOverdue.ArrowFlag = false;
                }

                if (item.CriticalWorkOrderPriorMonthOverdue != null)
                {
                    item.CriticalWorkOrderPriorMonthOverdue.ArrowFlag = false;
                }

                if (item.NonCriticalWorkOrderDue != null)
                {
                    item.NonCriticalWorkOrderDue.ArrowFlag = false;
                }

                if (item.NonCriticalWorkOrderCurrentMonthOverdue != null)
                {
                    item.NonCriticalWorkOrderCurrentMonthOverdue.ArrowFlag = false;
                }

                if (item.NonCriticalWorkOrderPriorMonthOverdue != null)
                {
                    item.NonCriticalWorkOrderPriorMonthOverdue.ArrowFlag = false;
                }

                if (item.NotOrderedSpares != null)
                {
                    item.NotOrderedSpares.ArrowFlag = false;
                }

                if (item.JobTypesList != null && item.JobTypesList.Any())
                {
                    // Clears job type arrows on rows of the current vessel, except for the job
                    // type given by id.
                    var jobType = item.JobTypesList.Where(y => y.PjcId != id && y.VesId == _vesselId);
                    if (jobType != null && jobType.Any())
                    {
                        jobType.ToList().ForEach(z => z.JobType.ArrowFlag = false);
                    }
                    // Both click handlers set _previousVesId to _vesselId before any loader calls
                    // this method, so on those paths this branch runs and clears every job type
                    // arrow. The caller then sets the clicked figure's arrow again.
                    if (_previousVesId == _vesselId)
                    {
                        var previousJobType = item.JobTypesList.Where(y => y.PjcId != id && y.VesId == _previousVesId);
                        if (previousJobType != null && previousJobType.Any())
                        {
                            previousJobType.ToList().ForEach(z => z.JobType.ArrowFlag = false);
                        }
                        item.JobTypesList.ToList().ForEach(m => m.JobType.ArrowFlag = false);
                    }
                }
            }
        }

        /// <summary>
        /// Marks only the row of _previousVesId as selected. The backing field is set directly, so
        /// the setter's re-selection logic is skipped.
        /// </summary>
        void SetSelectedMaintenanceDetails()
        {
            // With no rows there is nothing to mark, and the selection is left as it is.
            if (VesselMaintenanceDetails != null && VesselMaintenanceDetails.Any())
            {
                // Every row is cleared first, so at most one row ends up selected.
                VesselMaintenanceDetails.ToList().ForEach(x => x.IsSelected = false);
                if (!string.IsNullOrWhiteSpace(_previousVesId))
                {
                    var vesselMaintenanceViewModel = VesselMaintenanceDetails.Where(x => x.VesselId == _previousVesId).FirstOrDefault();
                    if (vesselMaintenanceViewModel != null)
                    {
                        vesselMaintenanceViewModel.IsSelected = true;
                        // The field is written directly, so the setter's snap-back logic does not
                        // run.
                        _selectedVesselMaintenance = vesselMaintenanceViewModel;
                        RaisePropertyChanged(() => SelectedVesselMaintenance);
                    }
                }
                else
                {
                    // A collapsed figure leaves no row selected.
                    _selectedVesselMaintenance = null;
                    RaisePropertyChanged(() => SelectedVesselMaintenance);
                }
            }
        }

        void NavigateReschedule(object selectedItem)
        {
            // Exact type checks are used, so subclasses of these row types are not navigated.
            if (SelectedVessel != null && selectedItem != null && selectedItem.GetType() == typeof(WorkOrderResceduleDetailViewModel))
            {
                var workOrderDetail = selectedItem as WorkOrderResceduleDetailViewModel;
                if (workOrderDetail != null)
                {
                    // ParentId is this view model's identifier, and the ids come from the clicked
                    // history row.
                    var navigationParameter = new PMSNavigationParameter
                    {
                        WorkOrderId = workOrderDetail.PwoId,
                        ScheduleTaskId = workOrderDetail.PstId,
                        ComponentId = workOrderDetail.PtrId,
                        ParentId = ID,
                        ShowBlueRibbonActions = true
                    };
                    // The header vessel is passed with the parameters, and navigation is skipped
                    // while it is null.
                    navigationParameter.SelectedVessel = SelectedVessel;
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(navigationParameter);
                }
            }
        }

        void NavigateSpares(object selectedItem)
        {
            // Only an exact SearchSparePartResponseViewModel row is handled.
            if (selectedItem != null && selectedItem.GetType() == typeof(SearchSparePartResponseViewModel))
            {
                var spareItem = selectedItem as SearchSparePartResponseViewModel;
                // Needs a spares search from a spares figure and a row with a non-blank VivId.
                if (_spareRequest != null && spareItem != null && !string.IsNullOrWhiteSpace(spareItem.VivId))
                {
                    // Passes the spares search that produced the list, together with the row's
                    // inventory id.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateSpares(_selectedVessel, _spareRequest, spareItem.VivId);
                }
            }
        }

        /// <summary>
        /// Opens a work order from the list. Basket rows reuse the request of the figure that
        /// produced them. For daughter craft rows, the request is narrowed to that craft and to
        /// this month. Here ToDate is midnight of the last day, not 23:59:59.
        /// </summary>
        void NavigateWorkBasket(object selectedItem)
        {
            if (selectedItem != null && selectedItem.GetType() == typeof(WorkBasketDetailResponseViewModel))
            {
                var workOrderDetail = selectedItem as WorkBasketDetailResponseViewModel;
                // Needs a work basket request and a non-blank work order id; otherwise nothing
                // happens.
                if (_request != null && workOrderDetail != null && !string.IsNullOrWhiteSpace(workOrderDetail.WorkOrderId))
                {
                    // _selectedVessel is the vessel of the last figure click, not necessarily the
                    // row's vessel.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(_selectedVessel, _request, workOrderDetail.WorkOrderId);
                }
            }
            else if (selectedItem != null && selectedItem.GetType() == typeof(DaughterCraftWorkBasketDetailsResponseViewModel))
            {
                var crafts = selectedItem as DaughterCraftWorkBasketDetailsResponseViewModel;
                if (crafts != null && !string.IsNullOrWhiteSpace(crafts.WorkOrderId))
                {
                    // The menu item is built from the craft row and has no UserMenuItemType set.
                    var vessel = new UserMenuItem
                    {
                        Identifier = crafts.VesselId,
                        DisplayText = crafts.VesselName
                    };
                    var todayDate = DateTime.Now;
                    var firstDayOfMonth = new DateTime(todayDate.Year, todayDate.Month, 1);
                    // With no stored request, navigation still happens and a null request is
                    // passed.
                    if (_request != null)
                    {
                        _request.FromDate = firstDayOfMonth;
                        // For example, in April 2024 the range is 1 Apr to 30 Apr, with both ends
                        // at midnight.
                        _request.ToDate = firstDayOfMonth.AddMonths(1).AddDays(-1);
                        _request.VesselId = crafts.VesselId;
                        // Criticality -1 widens the request to all jobs for the craft.
                        _request.Criticality = -1;
                    }
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(vessel, _request, crafts.WorkOrderId);
                }
            }
        }

        /// <summary>
        /// The shared order request is modified here, so the next order row opened carries this
        /// row's company and order number until a new figure rebuilds it.
        /// </summary>
        void NavigateOrders(object selectedItem)
        {
            if (selectedItem != null && selectedItem.GetType() == typeof(VesselOrderSearchResponseViewModel))
            {
                var workOrderItem = selectedItem as VesselOrderSearchResponseViewModel;
                if (_vesselOrderRequest != null && workOrderItem != null)
                {
                    _vesselOrderRequest.CoyId = workOrderItem.CoyId;
                    _vesselOrderRequest.OrderNumber = workOrderItem.OrderNumber;
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateVesselOrders(_selectedVessel, _vesselOrderRequest);
                }
            }
        }

        /// <summary>
        /// Access flags are set only when the matching permission is found and granted; otherwise
        /// they keep their previous value. The fields are set directly, because the properties have
        /// no setters, so each change is raised explicitly.
        /// </summary>
        public async Task SetPMSDashboardSecurity(CancellationToken token)
        {
            // Loaded without the token, so cancelling a refresh does not stop this call.
            ModuleList = await VMService.ModuleService.GetModules();
            if (ModuleList != null && ModuleList.Any())
            {
                List<EvraTo.DataServices.Shared.Contracts.Common.ControlPermission> plannedMaintenancePermission = null;
                // Set to false when the module is missing, so this flag, unlike the others, can go
                // back to false.
                _isPlannedMaintenanceAccess = ModuleList.Any(x => x.ModuleName == "PlannedMaintenance");
                RaisePropertyChanged(() => IsPlannedMaintenanceAccess);
                if (IsPlannedMaintenanceAccess)
                {
                    // The data service is resolved through the service locator here instead of
                    // VMService.
                    plannedMaintenancePermission = await ServiceLocator.Current.GetInstance<IDataService>().SSSharedAPI.GetControlPermissionsByName("PlannedMaintenance", token);
                    // With no permissions returned, the three control flags keep their previous
                    // values.
                    if (plannedMaintenancePermission != null && plannedMaintenancePermission.Any())
                    {
                        // ControlId is compared in upper case against fixed control identifiers.
                        _isWorkBasketAccess = plannedMaintenancePermission.Any(x => x.ControlId.ToString().ToUpper() == "0399CE5B-96EC-480D-82CD-06C2EA3D3336" && x.Permission);
                        RaisePropertyChanged(() => IsWorkBasketAccess);

                        // Same pattern as the work basket flag, compared against another fixed
                        // control identifier.
                        _isSpareAccess = plannedMaintenancePermission.Any(x => x.ControlId.ToString().ToUpper() == "512A20C3-ED06-45A9-AAE5-E1E21A381991" && x.Permission);
                        RaisePropertyChanged(() => IsSpareAccess);

                        // Same pattern again for requisition and inventory access.
                        _isRequisitionAndInventoryAccess = plannedMaintenancePermission.Any(x => x.ControlId.ToString().ToUpper() == "50DF7E9F-2F29-43D8-AB06-4691BEDF4242" && x.Permission);
                        RaisePropertyChanged(() => IsRequisitionAndInventoryAccess);
                    }
                }
            }
        }

        /// <summary>
        /// Current calendar month. For example, a call on 31 Jan gives 1 Jan to 31 Jan, with the
        /// end at midnight.
        /// </summary>
        void SetStartEndDate()
        {
            var current = DateTime.Now;
            _startDate = new DateTime(current.Year, current.Month, 1);
            _endDate = _startDate.AddMonths(1).AddDays(-1);
        }

        private void ShowSummaryDetails()
        {
            // Empty strings, not nulls, are sent for a missing user, fleet or vessel. A vessel
            // selection fills @sVES_ID; any other selection fills @FLT_ID.
            Dictionary<string, object> parameters = new Dictionary<string, object> { { "@StartDate", _startDate }, { "@EndDate", _endDate }, { "@MENUTYPE", GetVesselMenuType() }, { "@USR_ID", VMService.ModuleService.VesselUserDetail != null ? VMService.ModuleService.VesselUserDetail.UsrId : "" }, { "@FLT_ID", SideView != null && SideView.SelectedMenuItem != null && SideView.SelectedMenuItem.UserMenuItemType != UserMenuItemType.Vessel ? SideView.SelectedMenuItem.Identifier ?? "" : "" }, { "@sVES_ID", SideView != null && SideView.SelectedMenuItem != null && SideView.SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel ? SideView.SelectedMenuItem.Identifier ?? "" : "" } };

            // The report is identified by the fixed key passed here, with the parameters built
            // above.
            VMService.ModuleNavigationService.Reports.NavigateToModuleSummary("MRAA00000128", parameters, NavigationContext);
        }

        private string GetVesselMenuType()
        {
            // The menu type is derived from whatever is selected in the side view.
            var userMenuItemType = FindSelectedItemType();
            // The enum is mapped to the string the dashboard and report requests expect.
            return SharedFunctions.GetSelectedUserMenuType(userMenuItemType);
        }

        /// <summary>
        /// A vessel or user selection gives its own type. Otherwise the type comes from the first
        /// top-level entry that is selected, then from an entry that has a selected child, then
        /// from the owner of a fleet that has a selected child. With no selection, Responsibility
        /// is used.
        /// </summary>
        private UserMenuItemType FindSelectedItemType()
        {
            if (SideView != null && SideView.SelectedMenuItem != null)
            {
                if (SideView.SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel || SideView.SelectedMenuItem.UserMenuItemType == UserMenuItemType.User)
                {
                    return SideView.SelectedMenuItem.UserMenuItemType;
                }
                else if (SideView.Vessels.Any(x => x.IsSelected))
                {
                    // Safe to call First, because Any has just confirmed that a selected entry
                    // exists.
                    return SideView.Vessels.Where(x => x.IsSelected).Select(x => x.Entity.UserMenuItemType).First();
                }
                else
                {
                    // Second level: a top-level entry with a selected child gives the top-level
                    // entry's type.
                    foreach (var fleet in SideView.Vessels)
                    {
                        if (fleet.Items.Any(x => x.IsSelected))
                        {
                            return fleet.Entity.UserMenuItemType;
                        }
                    }
                    // Third level: a selected grandchild gives the type of its top-level owner.
                    foreach (var owner in SideView.Vessels)
                    {
                        foreach (var fleet in owner.Items)
                        {
                            if (fleet.Items.Any(x => x.IsSelected))
                            {
                                return owner.Entity.UserMenuItemType;
                            }
                        }
                    }
                }
            }
            // Also the result when the side view is missing, as in vessel view.
            return UserMenuItemType.Responsibility;
        }

        void InitialiseSummaryActions()
        {
            // The summary action is added only with this security key. Without it, SummaryAction
            // keeps its previous value.
            if (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "ED0F9C5C-D7DC-4D5E-A0C9-D61E3A06A909").Permission)
            {
                var items = new List<MenuItem>();

                // A single large menu item whose command opens the maintenance analysis summary.
                items.Add(new MenuItem("Maintenance Analysis", "Maintenance Analysis", "ReportGeometry", (new RelayCommand(ShowSummaryDetails))) { DisplaySize = DisplaySize.LargeWithTextRight });

                // Replaced as a whole, so the view rebinds to the new menu.
                SummaryAction = new SpecialisedObservableCollection<MenuItem>(items);
            }
        }

        private bool CanNavigateToSpareForecast(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            // Uses the same row rule as the other row actions.
            return CanNavigate(selectedVessel);
        }

        private void NavigateToSpareForecast(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            // A null row throws here when reading VesselId.
            var parameter = new PMSNavigationParameter
            {
                VesselId = selectedVessel.VesselId,
                SelectedVessel = GetSelectedVesselMenuItem(selectedVessel)
            };
            // Passes both the id and a vessel menu item built from the row.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToSpareForecastView(parameter);
        }

        private MenuItem CreateReportList()
        {
            var reports = new MenuItem();
            // The menu item runs PrintOverviewSummaryReportCommand, which is created on first
            // read.
            var OverViewSummaryReport = new MenuItem("Overview Summary Report", "Overview Summary Report", "PrintGeometry", PrintOverviewSummaryReportCommand, null) { DisplaySize = DisplaySize.LargeWithTextRight };
            reports.Items.Add(OverViewSummaryReport);
            return reports;
        }

        private void PrintOverviewSummaryReport()
        {
            // In vessel view the id comes from the module; in fleet view it comes only from a
            // vessel selection.
            var parameter = new PMSNavigationParameter
            {
                VesselId = GetVesselIdForReports(),
                SelectedVessel = SelectedVessel != null ? SelectedVessel : null

            };

            // Passes the current header vessel along with the vessel id.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigatePmsOverviewReport(NavigationContext, parameter);
        }

        private string GetVesselIdForReports()
        {
            if (IsVesselView)
            {
                // Reads VesselDetails without a null check, like GetVesselId.
                return VMService.ModuleService.VesselDetails.VesselId;
            }
            else if (SideView != null && SideView.SelectedMenuItem != null && SideView.SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel)
            {
                // A fleet or user selection gives no vessel id.
                return SideView.SelectedMenuItem.Identifier;
            }
            else
                return null;
        }

        /// <summary>
        /// Fire and forget, because RelayCommand cannot await. A null item gives null job types and
        /// no vessel.
        /// </summary>
        private void ViewInsufficientSparesWorkOrder(LandingPageDetails selectedItem)
        {
#pragma warning disable 4014
            ViewInsufficientSparesWorkOrderAsync(selectedItem);
#pragma warning restore 4014
        }

        private async Task ViewInsufficientSparesWorkOrderAsync(LandingPageDetails selectedItem)
        {
            List<string> jobTypeIds = null;
            string vesselId = null;
            if (selectedItem != null)
            {
                jobTypeIds = new List<string>();
                // Throws if the figure has no "VesselId" entry or its value is null.
                vesselId = selectedItem.ParametersData["VesselId"].ToString();
                if (!string.IsNullOrWhiteSpace(selectedItem.Id))
                {
                    // A figure with a job type id sends only that id.
                    jobTypeIds.Add(selectedItem.Id);
                }
                else
                {
                    if (_jobTypeDetail == null)
                    {
                        // May release the current token, like the work order path.
                        await GetWorkOrderType();
                    }
                    if (_jobTypeDetail != null && _jobTypeDetail.Any())
                    {
                        var excludedJobTypes = EnumsHelper.GetValues<EvraTo.DataServices.Shared.Enumerations.Vessel.JobClassType>().Select(x => EnumsHelper.GetKeyValue(x));
                        // The same exclusion rule as in SetMaintenanceDetails.
                        jobTypeIds.AddRange(_jobTypeDetail.Where(x => !excludedJobTypes.Contains(x.Identifier)).Select(x => x.Identifier));
                    }
                }
            }

            var today = DateTime.Now;
            var firstDayOfMonth = new DateTime(today.Year, today.Month, 1);
            // Unlike SetMaintenanceDetails, ToDate here is midnight of the last day.
            var lastDayOfMonth = firstDayOfMonth.AddMonths(1).AddDays(-1);

            PMSNavigationParameter navigationParameter = new PMSNavigationParameter
            {
                VesselId = vesselId,
                FromDate = firstDayOfMonth,
                ToDate = lastDayOfMonth,
                StatusIds = new List<string> { EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.Planned), EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.InProcess), EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.AwaitingOfficeApproval), EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobStatus.AwaitingVesselApproval) },
                JobTypeIds = jobTypeIds
            };

            // Opens the view with the current month and the four open statuses.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateInsufficientSparesWorkOrderView(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Messenger handlers are unregistered first, so no message reaches the view model while it
        /// is being torn down.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<int>(this, "CriticalFilterFromPMSLandingPageToken", SetCriticalFlag);
            Messenger.Default.Unregister<bool>(this, "RefreshPendingCount", RefreshPendingCounts);
            if (_maintenanceCommonCommand != null)
            {
                // Command fields are dropped so the commands and their delegates are no longer
                // held by this instance.
                _maintenanceCommonCommand = null;
            }
            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }
            if (_sideView != null)
            {
                // The side view is cleaned up before it is dropped.
                _sideView.Cleanup();
                _sideView = null;
            }

            if (_vesselNextPosition != null)
            {
                _vesselNextPosition.Cleanup();
                _vesselNextPosition = null;
            }

            if (_vesselMaintenanceDetails != null)
            {
                _vesselMaintenanceDetails.Cleanup();
                // Dropped before SelectedVesselMaintenance is cleared below.
                _vesselMaintenanceDetails = null;
            }

            if (_pendingReviews != null)
            {
                _pendingReviews.Cleanup();
                _pendingReviews = null;
            }

            if (_vesselDetailsCommand != null)
            {
                _vesselDetailsCommand = null;
            }

            if (_navigatePositionListCommand != null)
            {
                _navigatePositionListCommand = null;
            }

            if (_workBasketCommand != null)
            {
                _workBasketCommand = null;
            }

            if (_jobsCommand != null)
            {
                _jobsCommand = null;
            }

            if (_componentCounterCommand != null)
            {
                _componentCounterCommand = null;
            }

            if (_componentCommand != null)
            {
                _componentCommand = null;
            }

            if (_sparesCommand != null)
            {
                _sparesCommand = null;
            }

            if (_ordersCommand != null)
            {
                _ordersCommand = null;
            }

            if (_workHistoryCommand != null)
            {
                _workHistoryCommand = null;
            }

            if (_reportFormsCommand != null)
            {
                _reportFormsCommand = null;
            }

            if (DashboradDetails != null)
            {
                // Set through the property, so the view receives a null detail area.
                DashboradDetails = null;
            }

            // _vesselMaintenanceDetails is already null at this point, so the setter's snap-back
            // finds no rows and the value stays null.
            if (SelectedVesselMaintenance != null)
            {
                SelectedVesselMaintenance.Cleanup();
                SelectedVesselMaintenance = null;
            }
            if (SparesDetails != null)
            {
                SparesDetails.Cleanup();
                // Each detail collection is cleaned up before its property is set to null.
                SparesDetails = null;
            }

            if (MaintenanceDetails != null)
            {
                MaintenanceDetails.Cleanup();
                MaintenanceDetails = null;
            }

            if (VesselOrdersDetails != null)
            {
                VesselOrdersDetails.Cleanup();
                VesselOrdersDetails = null;
            }

            if (_navigateRescheduleCommand != null)
            {
                _navigateRescheduleCommand = null;
            }

            if (_navigateSparesCommand != null)
            {
                _navigateSparesCommand = null;
            }

            if (_navigateWorkBasketCommand != null)
            {
                _navigateWorkBasketCommand = null;
            }

            if (_navigateOrdersCommand != null)
            {
                _navigateOrdersCommand = null;
            }

            if (_request != null)
            {
                // The stored request is dropped; the spares and order requests are left as they
                // are.
                _request = null;
            }

            if (WorkOrderRescheduleHistory != null)
            {
                WorkOrderRescheduleHistory.Cleanup();
                WorkOrderRescheduleHistory = null;
            }

            if (TotalWODetail != null)
            {
                TotalWODetail.Cleanup();
                TotalWODetail = null;
            }

            if (TotalCriticalWODetail != null)
            {
                TotalCriticalWODetail.Cleanup();
                TotalCriticalWODetail = null;
            }
            if (PlannedMaintenanceHeaderDetail != null)
            {
                PlannedMaintenanceHeaderDetail.Cleanup();
                PlannedMaintenanceHeaderDetail = null;
            }

            if (ModuleList != null)
            {
                // Cleared before being dropped.
                ModuleList.Clear();
                ModuleList = null;
            }
            _refreshCommand = null;
            _pendingComponentsCommand = null;
            _pendingJobsCommand = null;
            _spareForecastCommand = null;

            // The menu is cleaned up if it exists, and the property is always set to null.
            if (SummaryAction != null)
            {
                SummaryAction.Cleanup();
            }
            SummaryAction = null;

            // Reading Reports creates the menu if it was never built, so there is always something
            // to clean up here.
            if (this.Reports != null)
            {
                this.Reports.Cleanup();
            }
            // Dropped after Reports is cleaned up.
            _printOverviewSummaryReportCommand = null;

            if (_daughterCrafts != null)
            {
                // The craft collection is cleaned up; the snapshot and filters are left as they
                // are.
                _daughterCrafts.Cleanup();
                _daughterCrafts = null;
            }

            // Base cleanup runs last, after the collections owned here have been released.
            base.Cleanup();
        }

        #endregion
    }
}
