/*
 * Holds the state and commands behind the defect manager start dashboard. Each bindable property
 * goes through Set, so bound views are notified only when a value actually changes. Commands and
 * the action menu group are built on first read and then reused. The refresh command can run only
 * once the filter view exists and the vessel defect list has rows, and RaiseCommandChanges makes
 * bound controls re-check that. GetVesselHeaderDetail swaps in a fresh cancellation token, loads
 * the vessel header while the busy indicator is shown, and copies the vessel's name onto the
 * selected vessel menu item.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using EvraTo.Framework.DefectManager.ViewModel.Start.PendingReviews;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Contracts.Custom.DefectManager;
using DefectDashboardResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.DefectManager.DefectDashboardResponseViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Start
{
    public partial class DefectManagerStartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Vessel id that the SelectedVesselDefect setter checks after a change. When it has a
        /// value, the row with that id wins over whatever was just picked. When it is null or
        /// empty, any non-null pick is cleared.
        /// </summary>
        private string _previousVesId;

        #region Fields

        DefectWorkBasketResquest _defectRequest;
        DefectDashboardRequest _headerStatisticsRequest;
        string _typeId;
        List<string> _voiIds;

        UserMenuItem _userMenuItem;
        SpecialisedObservableCollection<DaughterCraftDefectDashboardDetailsResponseViewModel> _allDaughterCraftDefectDetails;
        DaughterCraftDefectDashboardDetailsRequest _daughterCraftDefectRequest;

        private DefectManagerDashboardSideFilterViewModel _defectsFilterView;
        private UserMenuItem _selectedVessel;
        private string _selectedMenuItemText;
        private SpecialisedObservableCollection<DefectDashboardResponseViewModel> _vesselDefectDetails;
        private object _dashboardDetails;
        private DefectWorkOrderCollectionViewModel _defectDetails;
        private DefectRescheduleDetailsCollection _reschduleDetails;
        private DefectRescheduleDetailsCollection _orderDetails;
        private DefectDashboardResponseViewModel _selectedVesselDefect;
        private string _selectedValue;
        private int _selectedValueCount;
        private bool _isOutstandingOrder;

        string _damageFormLabel;

        private DefectPendingReviewsViewModel _pendingReviews;
        private bool _isRescheduledDefects;

        SpecialisedObservableCollection<DefectOverviewHeaderStatisticViewModel> _openDefectStatisticsList;
        SpecialisedObservableCollection<DefectOverviewHeaderStatisticViewModel> _daughterCraftDefectStatisticsList;
        SpecialisedObservableCollection<DefectOverviewHeaderStatisticViewModel> _approvalPendingStatisticsList;
        SpecialisedObservableCollection<DefectOverviewHeaderStatisticViewModel> _plannedForStatisticsList;
        SpecialisedObservableCollection<DefectOverviewHeaderStatisticViewModel> _openCocFlagStatisticsList;
        SpecialisedObservableCollection<DefectOverviewHeaderStatisticViewModel> _vOIStatisticsList;

        string _appliedFilterDescription;
        bool _isShowHeaderFilter;

        private MenuItemGroup _actionGroup;

        DefectWithOpenActionsScrollCollectionViewModel _defectOpenActionsScrollCollection;

        DaughterCraftDefectDetailsCollectionViewModel _daughterCraftDefectDetails;
        SpecialisedObservableCollection<DaughterCraftFilterViewModel> _daughterCraftDefectFilters;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Side filter view for the dashboard. While it is null, CanRefreshPageDetails returns
        /// false and the refresh command stays disabled.
        /// </summary>
        public DefectManagerDashboardSideFilterViewModel DefectsFilterView
        {
            get { return _defectsFilterView; }
            set { Set(() => DefectsFilterView, ref _defectsFilterView, value); }
        }

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        /// <summary>
        /// Has no setter, so writes to the field notify no binding unless RaisePropertyChanged is
        /// called for this property.
        /// </summary>
        public string SelectedMenuItemText
        {
            get => _selectedMenuItemText;
        }

        /// <summary>
        /// Per-vessel dashboard rows. The SelectedVesselDefect setter searches these rows by
        /// VesselId. CanRefreshPageDetails also needs this list to be non-null and non-empty.
        /// </summary>
        public SpecialisedObservableCollection<DefectDashboardResponseViewModel> VesselDefectDetails
        {
            get { return _vesselDefectDetails; }
            set { Set(() => VesselDefectDetails, ref _vesselDefectDetails, value); }
        }

        /// <summary>
        /// Typed as object, so a view binding to it must cope with whatever type is assigned.
        /// </summary>
        public object DashboradDetails
        {
            get { return _dashboardDetails; }
            set { Set(() => DashboradDetails, ref _dashboardDetails, value); }
        }

        public DefectWorkOrderCollectionViewModel DefectDetails
        {
            get { return _defectDetails; }
            set { Set(() => DefectDetails, ref _defectDetails, value); }
        }

        public DefectRescheduleDetailsCollection RescheduleDetails
        {
            get { return _reschduleDetails; }
            set { Set(() => RescheduleDetails, ref _reschduleDetails, value); }
        }

        public DefectRescheduleDetailsCollection OrderDetails
        {
            get { return _orderDetails; }
            set { Set(() => OrderDetails, ref _orderDetails, value); }
        }

        public DefectDashboardResponseViewModel SelectedVesselDefect
        {
            get { return _selectedVesselDefect; }
            set
            {
                // Set returns true only when the value differs from the current one. Re-assigning
                // the same row, or any change while VesselDefectDetails is null or empty, ends
                // here with no extra handling. Assigning null skips both inner branches.
                if (Set(() => SelectedVesselDefect, ref _selectedVesselDefect, value))
                {
                    if (VesselDefectDetails != null && VesselDefectDetails.Any())
                    {
                        // Pins the selection to the previous vessel. Example: rows exist for
                        // vessels A and B, _previousVesId is "A", and B is assigned. B's
                        // IsSelected is set to false, row A becomes the value with IsSelected
                        // true, and the change is raised again. If no row has id "A", B stays
                        // selected.
                        if (!string.IsNullOrEmpty(_previousVesId) && _selectedVesselDefect != null)
                        {
                            // FirstOrDefault takes the first matching row, so any duplicate vessel
                            // ids after it are never chosen.
                            var vesselDefect = VesselDefectDetails.FirstOrDefault(detail => detail.VesselId == _previousVesId);
                            if (vesselDefect != null)
                            {
                                _selectedVesselDefect.IsSelected = false;
                                // Writes the backing field directly rather than the property, so
                                // the setter is not re-entered. That is why the change
                                // notification must be raised by hand on the next lines.
                                _selectedVesselDefect = vesselDefect;
                                _selectedVesselDefect.IsSelected = true;
                                RaisePropertyChanged(() => SelectedVesselDefect);
                            }
                        }
                        else if (string.IsNullOrEmpty(_previousVesId) && _selectedVesselDefect != null)
                        {
                            _selectedVesselDefect.IsSelected = false;
                            _selectedVesselDefect = null;
                            RaisePropertyChanged(() => SelectedVesselDefect);
                        }
                    }
                }
            }
        }

        public string SelectedValue
        {
            get { return _selectedValue; }
            set { Set(() => SelectedValue, ref _selectedValue, value); }
        }

        public int SelectedValueCount
        {
            get { return _selectedValueCount; }
            set { Set(() => SelectedValueCount, ref _selectedValueCount, value); }
        }

        public bool IsOutstandingOrder
        {
            get { return _isOutstandingOrder; }
            set { Set(() => IsOutstandingOrder, ref _isOutstandingOrder, value); }
        }

        public string DamageFormLabel
        {
            get { return _damageFormLabel; }
            set { Set(() => DamageFormLabel, ref _damageFormLabel, value); }
        }

        public DefectPendingReviewsViewModel PendingReviews
        {
            get { return _pendingReviews; }
            // Set is called with this.PendingReviews, which names the same property as the other
            // setters do without the qualifier.
            set { Set(() => this.PendingReviews, ref _pendingReviews, value); }
        }

        /// <summary>
        /// Read-only. As with SelectedMenuItemText, writes to the field raise no change
        /// notification from here.
        /// </summary>
        public bool IsRescheduledDefects
        {
            get => _isRescheduledDefects;
        }

        /// <summary>
        /// Statistic collections for the dashboard header. Each setter replaces the whole
        /// collection and notifies only when the reference changes.
        /// </summary>
        public SpecialisedObservableCollection<DefectOverviewHeaderStatisticViewModel> OpenDefectStatisticsList
        {
            get { return _openDefectStatisticsList; }
            set { Set(() => OpenDefectStatisticsList, ref _openDefectStatisticsList, value); }
        }

        public SpecialisedObservableCollection<DefectOverviewHeaderStatisticViewModel> DaughterCraftDefectStatisticsList
        {
            get { return _daughterCraftDefectStatisticsList; }
            set { Set(() => DaughterCraftDefectStatisticsList, ref _daughterCraftDefectStatisticsList, value); }
        }

        public SpecialisedObservableCollection<DefectOverviewHeaderStatisticViewModel> ApprovalPendingStatisticsList
        {
            get { return _approvalPendingStatisticsList; }
            set { Set(() => ApprovalPendingStatisticsList, ref _approvalPendingStatisticsList, value); }
        }

        public SpecialisedObservableCollection<DefectOverviewHeaderStatisticViewModel> PlannedForStatisticsList
        {
            get { return _plannedForStatisticsList; }
            set { Set(() => PlannedForStatisticsList, ref _plannedForStatisticsList, value); }
        }

        public SpecialisedObservableCollection<DefectOverviewHeaderStatisticViewModel> OpenCocFlagStatisticsList
        {
            get { return _openCocFlagStatisticsList; }
            set { Set(() => OpenCocFlagStatisticsList, ref _openCocFlagStatisticsList, value); }
        }

        public SpecialisedObservableCollection<DefectOverviewHeaderStatisticViewModel> VOIStatisticsList
        {
            get { return _vOIStatisticsList; }
            set { Set(() => VOIStatisticsList, ref _vOIStatisticsList, value); }
        }

        public string AppliedFilterDescription
        {
            get { return _appliedFilterDescription; }
            set { Set(() => AppliedFilterDescription, ref _appliedFilterDescription, value); }
        }

        /// <summary>
        /// Whether the header filter area is shown; AppliedFilterDescription above holds the text
        /// for it.
        /// </summary>
        public bool IsShowHeaderFilter
        {
            get { return _isShowHeaderFilter; }
            set { Set(() => IsShowHeaderFilter, ref _isShowHeaderFilter, value); }
        }

        public MenuItemGroup ActionGroup
        {
            // Built on first read and cached, so the permission checks in CreateActionGroup run
            // once per instance. Permission changes after that are not reflected in the menu.
            get { return _actionGroup ?? (_actionGroup = CreateActionGroup()); }
        }

        public DefectWithOpenActionsScrollCollectionViewModel DefectOpenActionsScrollCollection
        {
            get { return _defectOpenActionsScrollCollection; }
            set { Set(() => DefectOpenActionsScrollCollection, ref _defectOpenActionsScrollCollection, value); }
        }

        public DaughterCraftDefectDetailsCollectionViewModel DaughterCraftDefectDetails
        {
            get => _daughterCraftDefectDetails;
            set => Set(() => DaughterCraftDefectDetails, ref _daughterCraftDefectDetails, value);
        }
        public SpecialisedObservableCollection<DaughterCraftFilterViewModel> DaughterCraftDefectFilters
        {
            get => _daughterCraftDefectFilters;
            set => Set(() => DaughterCraftDefectFilters, ref _daughterCraftDefectFilters, value);
        }

        #endregion Properties


        #region Command Definitions

        /// <summary>
        /// Backing fields for the lazily created commands. Each is null until its property is first
        /// read, which is why RaiseCommandChanges checks _refreshCommand for null.
        /// </summary>
        RelayCommand _refreshCommand;

        RelayCommand<string> _vesselDetailsCommand;

        RelayCommand<DefectDashboardResponseViewModel> _navigatePositionListCommand;
        RelayCommand<DefectDashboardResponseViewModel> _vesselDefectManagerCommand;
        RelayCommand<DefectWorkBasketResponseViewModel> _navigateDefectOrderCommand;
        RelayCommand<DefectWorkBasketResponseViewModel> _navigateWorkBasketCommand;
        RelayCommand<DaughterCraftDefectDashboardDetailsResponseViewModel> _navigateDaughterCraftWorkBasketCommand;
        RelayCommand<string> _headerStatisticsCommand;
        RelayCommand _viewDefectListWithOpenOrdersCommand;
        RelayCommand _viewDefectListWithOpenActionsCommand;
        RelayCommand<DaughterCraftFilterViewModel> _filterDaughterCraftDefectCommand;
        #endregion Command Definitions

        #region Command Constructors
        public RelayCommand RefreshCommand
        {
            // The only command in this list with a can-execute check. The others are always
            // executable once created.
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPageDetails, CanRefreshPageDetails)); }
        }
        public RelayCommand<string> VesselDetailsCommand
        {
            get
            {
                // Takes a string parameter and passes it to NavigateVesselDetails.
                return _vesselDetailsCommand ?? (_vesselDetailsCommand = new RelayCommand<string>(NavigateVesselDetails));
            }
        }


        public RelayCommand<DefectDashboardResponseViewModel> NavigatePositionListCommand
        {
            get
            {
                return _navigatePositionListCommand ?? (_navigatePositionListCommand = new RelayCommand<DefectDashboardResponseViewModel>(NavigatePositionList));
            }
        }

        public RelayCommand<DefectDashboardResponseViewModel> VesselDefectManagerCommand
        {
            get
            {
                return _vesselDefectManagerCommand ?? (_vesselDefectManagerCommand = new RelayCommand<DefectDashboardResponseViewModel>(NavigateVesselDefectManager));
            }
        }

        public RelayCommand<DefectWorkBasketResponseViewModel> NavigateDefectOrderCommand
        {
            get
            {
                return _navigateDefectOrderCommand ?? (_navigateDefectOrderCommand = new RelayCommand<DefectWorkBasketResponseViewModel>(NavigateDefectOrder));
            }
        }

        public RelayCommand<DefectWorkBasketResponseViewModel> NavigateWorkBasketCommand
        {
            get
            {
                return _navigateWorkBasketCommand ?? (_navigateWorkBasketCommand = new RelayCommand<DefectWorkBasketResponseViewModel>(NavigateDefectWorkBasket));
            }
        }
        public RelayCommand<DaughterCraftDefectDashboardDetailsResponseViewModel> NavigateDaughterCraftWorkBasketCommand
        {
            get
            {
                return _navigateDaughterCraftWorkBasketCommand ?? (_navigateDaughterCraftWorkBasketCommand = new RelayCommand<DaughterCraftDefectDashboardDetailsResponseViewModel>(NavigateDaughterCraftWorkBasket));
            }
        }

        public RelayCommand<string> HeaderStatisticsCommand
        {
            get
            {
                // The string parameter picks which header statistic the defect overview request is
                // built for, through SetDefectOverviewRequest.
                return _headerStatisticsCommand ?? (_headerStatisticsCommand = new RelayCommand<string>(SetDefectOverviewRequest));
            }
        }

        public RelayCommand ViewDefectListWithOpenOrdersCommand
        {
            get
            {
                return _viewDefectListWithOpenOrdersCommand ?? (_viewDefectListWithOpenOrdersCommand = new RelayCommand(ViewDefectListWithOpenOrders));
            }
        }

        public RelayCommand ViewDefectListWithOpenActionsCommand
        {
            get
            {
                return _viewDefectListWithOpenActionsCommand ?? (_viewDefectListWithOpenActionsCommand = new RelayCommand(ViewDefectListWithOpenActions));
            }
        }
        public RelayCommand<DaughterCraftFilterViewModel> FilterDaughterCraftDefectCommand
        {
            // Receives the clicked daughter craft filter as its parameter and passes it to
            // FilterDaughterCraftDefect.
            get => _filterDaughterCraftDefectCommand ?? (_filterDaughterCraftDefectCommand = new RelayCommand<DaughterCraftFilterViewModel>(FilterDaughterCraftDefect));
        }

        #endregion Command Constructors

        #region Constructor
        /// <summary>
        /// Passes the module's display strings and the DefectManagerGeometry icon resource to the
        /// navigation base. At runtime nothing else happens here. In a designer, dummy data is
        /// loaded so the view has content to show.
        /// </summary>
        public DefectManagerStartViewModel()
            : base("Defect Manager", "Defect Manager", new ResourceIcon("DefectManagerGeometry"))
        {
            if (IsInDesignMode)
            {
                GetDummyData();
            }
        }
        #endregion Constructor

        string _vesselId = null;

        #region Public Methodss
        /// <summary>
        /// Re-checks CanRefreshPageDetails for bound controls, then lets the base re-check its own
        /// commands. The null check avoids creating the command here just to notify about it.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_refreshCommand != null)
            {
                _refreshCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion Public Methods
        /// <summary>
        /// Refresh is added unconditionally. The two list views are added only when the module
        /// service reports Permission for their own security key under "DefectManager". The
        /// resulting order is therefore Refresh, then open actions, then open orders, each in the
        /// stacked top-bar display size.
        /// </summary>
        private MenuItemGroup CreateActionGroup()
        {
            var actionsGroup = new MenuItemGroup("Actions");
            actionsGroup.Items.Add(new MenuItem("Refresh", "Refresh", "RefreshGeometry", RefreshCommand) { DisplaySize = DisplaySize.ShowInTopBarStacked });

            // Reading ViewDefectListWithOpenActionsCommand here creates that command even though
            // it is only stored in the menu item.
            if (VMService.ModuleService.GetSecurityKey("DefectManager", "E44866A1-4C02-447A-8A99-30AC9F007E47").Permission)
            {
                actionsGroup.Items.Add(new MenuItem("Defects With Open Actions", "Defects With Open Actions", "NotesGeometry", ViewDefectListWithOpenActionsCommand) { DisplaySize = DisplaySize.ShowInTopBarStacked });
            }
            if (VMService.ModuleService.GetSecurityKey("DefectManager", "2065AAD6-AEC3-4070-9BAD-F0A64722CE92").Permission)
            {
                actionsGroup.Items.Add(new MenuItem("Defects with Open Orders", "Defects with Open Orders", "NotesGeometry", ViewDefectListWithOpenOrdersCommand) { DisplaySize = DisplaySize.ShowInTopBarStacked });
            }
            
            return actionsGroup;
        }
        #region Command Methods

        /// <summary>
        /// The task from RefreshAsync is discarded, so the command returns at once. It neither
        /// waits for the refresh nor observes its outcome.
        /// </summary>
        private void RefreshPageDetails()
        {
            _ = RefreshAsync(null);
        }

        /// <summary>
        /// Refresh is allowed only after the filter view is set and at least one vessel defect row
        /// is loaded. Changes to those values reach the UI only once RaiseCommandChanges is called.
        /// </summary>
        private bool CanRefreshPageDetails()
        {
            return DefectsFilterView != null && VesselDefectDetails != null && VesselDefectDetails.Any();
        }

        /// <summary>
        /// Loads the header for one vessel and shows its name on SelectedVessel. Nothing is updated
        /// if the call is cancelled, returns null, or no vessel is selected.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The current token is released before a new one is created, so this call runs with a
            // fresh token of its own.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            VesselPreview vesselDetail = null;
            // Paired with RemoveIsBusy in the finally block, so the busy state is balanced on
            // success, on cancellation and on any other exception.
            AddIsBusy();
            try
            {
                // A cancellation is swallowed and leaves vesselDetail null, so the update below is
                // skipped. Other exceptions leave the method once the finally block has run.
                vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(vesselId, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // SelectedVessel is read after the await, so the name goes to whichever menu item is
            // selected by then.
            if (vesselDetail != null && SelectedVessel != null)
            {
                SelectedVessel.DisplayText = vesselDetail.Name;
            }
        }

        #endregion Command Methods
    }
}
