/*
 * Drives the planned maintenance dashboard. A vessel filter side view decides which vessels are
 * wanted, and a request to the marine work basket service fills VesselMaintenanceDetails with one
 * view model per vessel. Per-vessel commands then hand a menu item for that vessel to the module
 * navigation service. The filter's ApplyFilterAction handler is wired once in Refresh; it sets
 * SelectedVessel and starts the load, and the load ends by re-evaluating the commands' CanExecute,
 * because those predicates read the loaded collection. Cleanup releases commands, child view
 * models and messenger registrations.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.DashBoard
{
    /// <summary>
    /// Navigation view model titled Planned Maintenance with a resource icon. It has a runtime
    /// constructor that wires messages and builds the filter, and a parameterless one that only
    /// fills sample data in design mode.
    /// </summary>
    public class PlannedMaintenanceDashbordViewModel : BaseNavigationViewModel
    {
        #region Constructor

        public PlannedMaintenanceDashbordViewModel(INavigationContext context)
            : base(
                "Planned Maintenance",
                "Planned Maintenance",
                context,
                new ResourceIcon("PlannedMaintenanceGeometry"))
        {
            // The chosen-vessel message carries a dictionary keyed by VesselId and VesselName,
            // which ChoosedVesselChanged reads.
            Messenger.Default.Register<Dictionary<string, object>>(this, Constant.SelectedVesselToken, ChoosedVesselChanged);
            // Boolean results sent on this instance's own ID token, or on the reschedule token
            // below, go to RefreshReviewsList; both registrations are removed again in Cleanup.
            Messenger.Default.Register<bool>(this, this.ID, RefreshReviewsList);
            Messenger.Default.Register<bool>(this, "RescheduleWorkOrderToken", RefreshReviewsList);

            // Refresh builds the filter side view on its first call; passing null is fine because
            // the parameter is not read.
            Refresh(null);
        }

        public PlannedMaintenanceDashbordViewModel()
             : base("Planned Maintenance", "Planned Maintenance", NavigationContext.DesignContext(),
                new ResourceIcon("PlannedMaintenanceGeometry"))
        {
            // The sample data below is only created inside the designer, so outside it this
            // constructor yields an empty dashboard.
            if (this.IsInDesignMode)
            {
                this.VesselNextPosition = new VesselPostionViewModel(new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPosition
                {
                    VesId = "MUMB00008428",
                    VesName = "ATHENIAN PHOENIX",
                    CountryName = "Australia",
                    RemainingDaysforArrival = 14,
                    FromPort = "Port Walcott",
                    DateOfArrival = DateTime.Now,
                    Status = "ACT"

                }, NavigationContext);

                List<MaintenanceDashboardResponse> vesselMaintenanceDetails = new List<MaintenanceDashboardResponse>
                {
                    new MaintenanceDashboardResponse { VesselId = "GLAS00002488", VesselName = "HORIZON ARMONIA", VesselDescription = "Chemical Tanker(IMO III)" },
                    new MaintenanceDashboardResponse { VesselId = "GLAS00001500", VesselName = "BOMAR VALOUR", VesselDescription = "Container < 3500TEU" },
                    new MaintenanceDashboardResponse { VesselId = "GLAS00012377", VesselName = "DUTA PACIFIC", VesselDescription = "Floating Storage and Offloading facility" },
                    new MaintenanceDashboardResponse { VesselId = "GLAS00003232", VesselName = "SC LOTTA", VesselDescription = "Bulk Carrier > 140K" }
                };

                if (vesselMaintenanceDetails != null && vesselMaintenanceDetails.Any())
                {
                    // Each sample response is wrapped in its own view model with the design
                    // context, mirroring what GetVesselMaintenanceListing does with live data.
                    this.VesselMaintenanceDetails = new SpecialisedObservableCollection<MaintenanceDashboardResponseViewModel>(NavigationContext.DesignContext(), vesselMaintenanceDetails.Select(x => new MaintenanceDashboardResponseViewModel(x, NavigationContext.DesignContext())));
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Menu item describing what the dashboard currently shows. The filter handler in Refresh
        /// sets it either to a Responsibilities item or to a vessel item.
        /// </summary>
        private UserMenuItem _selectedVessel;
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        /// <summary>
        /// Filter panel created once in Refresh; its ApplyFilterAction drives every reload of the
        /// listing.
        /// </summary>
        private PlannedMaintenanceDashboardVesselFilterViewModel _sideView;
        public PlannedMaintenanceDashboardVesselFilterViewModel SideView
        {
            get { return _sideView; }
            set { Set(() => SideView, ref _sideView, value); }
        }

        /// <summary>
        /// Id and name of the vessel chosen elsewhere, filled from the messenger in
        /// ChoosedVesselChanged.
        /// </summary>
        private string _vesselId;
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        private string _vesselName;
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        private VesselPostionViewModel _vesselNextPosition;
        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set
            {
                // Set returns true only when the value actually changed, and only then is the
                // derived RemainingDaysStatus announced, since it has no backing field of its own.
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                    RaisePropertyChanged(() => RemainingDaysStatus);
            }
        }

        public string RemainingDaysStatus
        {
            get
            {
               // Example: 0 or -3 days give Arrived, 1 gives 1 Day to go, and 14 gives 14 Days to
               // go. A missing position or entity gives an empty string.
               if(VesselNextPosition?.Entity != null)
                {
                    return VesselNextPosition.Entity.RemainingDaysforArrival <= 0 ? "Arrived" :
                           (VesselNextPosition.Entity.RemainingDaysforArrival == 1) ? string.Format("{0} Day to go", VesselNextPosition.Entity.RemainingDaysforArrival) : string.Format("{0} Days to go", VesselNextPosition.Entity.RemainingDaysforArrival);
                }
                else
                return "";
            }
        }

        /// <summary>
        /// One entry per vessel returned by the dashboard service; whether it has any entries
        /// decides whether the per-vessel commands can execute.
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceDashboardResponseViewModel> _vesselMaintenanceDetails;
        public SpecialisedObservableCollection<MaintenanceDashboardResponseViewModel> VesselMaintenanceDetails
        {
            get { return _vesselMaintenanceDetails; }
            set { Set(() => VesselMaintenanceDetails, ref _vesselMaintenanceDetails, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Commands are created on first read and kept in their field, so the view binds to the
        /// same instance each time. RaiseCommandChanges only notifies fields that have already been
        /// created.
        /// </summary>
        private RelayCommand<object> _vesselDetailsCommand;
        public RelayCommand<object> VesselDetailsCommand
        {
            get
            {
                // The parameter is turned into a string id through ToString, so any object whose
                // text is the vessel id works.
                return _vesselDetailsCommand ?? (_vesselDetailsCommand = new RelayCommand<object>(NavigateVesselDetails));
            }
        }

        private RelayCommand<object> _navigatePositionListCommand;
        public RelayCommand<object> NavigatePositionListCommand
        {
            get
            {
                return _navigatePositionListCommand ?? (_navigatePositionListCommand = new RelayCommand<object>(NavigatePositionList));
            }
        }

        private RelayCommand<MaintenanceDashboardResponseViewModel> _workBasketCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> WorkBasketCommand
        {
            get
            {
                // The work basket command uses its own predicate, which makes the same test as
                // CanNavigate below.
                return _workBasketCommand ?? (_workBasketCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigateWorkBasket, CanNavigateWorkBasket));
            }
        }

        private RelayCommand<MaintenanceDashboardResponseViewModel> _jobsCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> JobsCommand
        {
            get
            {
                // The per-vessel navigation commands other than work basket share CanNavigate, so
                // they enable and disable together.
                return _jobsCommand ?? (_jobsCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigateJobs, CanNavigate));
            }
        }

        private RelayCommand<MaintenanceDashboardResponseViewModel> _componentCounterCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> ComponentCounterCommand
        {
            get
            {
                return _componentCounterCommand ?? (_componentCounterCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigateComponentCounter, CanNavigate));
            }
        }

        private RelayCommand<MaintenanceDashboardResponseViewModel> _componentCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> ComponentCommand
        {
            get
            {
                return _componentCommand ?? (_componentCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigateComponent, CanNavigate));
            }
        }

        private RelayCommand<MaintenanceDashboardResponseViewModel> _sparesCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> SparesCommand
        {
            get
            {
                return _sparesCommand ?? (_sparesCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigateSpares, CanNavigate));
            }
        }

        private RelayCommand<MaintenanceDashboardResponseViewModel> _componentGroupCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> ComponentGroupCommand
        {
            get
            {
                return _componentGroupCommand ?? (_componentGroupCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigateComponentGroup, CanNavigate));
            }
        }

        private RelayCommand<MaintenanceDashboardResponseViewModel> _ordersCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> OrdersCommand
        {
            get
            {
                return _ordersCommand ?? (_ordersCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigateOrders, CanNavigate));
            }
        }

        private RelayCommand<MaintenanceDashboardResponseViewModel> _workHistoryCommand;
        public RelayCommand<MaintenanceDashboardResponseViewModel> WorkHistoryCommand
        {
            get { return _workHistoryCommand ?? (_workHistoryCommand = new RelayCommand<MaintenanceDashboardResponseViewModel>(NavigateWorkHistory, CanNavigate)); }
        }

        #endregion

        #region Methods

        protected override void Refresh(object parameter)
        {
            // The filter and its handler are built only once; later refreshes leave the existing
            // filter and its selection in place.
            if (SideView == null)
            {
                // Create & Initialise Filter                
                SideView = new PlannedMaintenanceDashboardVesselFilterViewModel(this.NavigationContext);
                // Runs whenever the filter is applied; it decides what SelectedVessel becomes and
                // reloads the listing.
                SideView.ApplyFilterAction += () =>
                {
                    if (SideView != null)
                    {
                        // No entry picked in the vessel menu means the dashboard falls back to a
                        // Responsibilities item with no identifier before loading.
                        if (SideView.Vessels != null && SideView.Vessels.SelectedItem == null)
                        {
                            SelectedVessel = new UserMenuItem();

                            SelectedVessel.UserMenuItemType = UserMenuItemType.ResponsibilitesItem;
                            SelectedVessel.DisplayText = "Responsibilities";

                            // The task is kept only in a local and not awaited, so the handler
                            // returns at once and the listing fills in when the service answers.
                            Task RunSearch = GetVesselMaintenanceListing();
                        }

                        // Only a selection whose type is none of Responsibilities, Company or
                        // Vessel reaches this branch. A selection of one of those three types
                        // leaves SelectedVessel and the listing unchanged.
                        if (SideView.Vessels != null && SideView.Vessels.SelectedItem != null &&
                            SideView.Vessels.SelectedItem.Entity != null &&
                            !SideView.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.ResponsibilitesItem) &&
                            !SideView.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.CompanyItem) &&
                            !SideView.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.VesselItem))
                        {
                            // Closes the vessel menu once a usable choice has been made.
                            SideView.IsVesselsOpen = false;

                            // A vessel picked in the lookup takes precedence over the menu entry.
                            // Its display text joins the vessel name and accounting company id
                            // with a dash, so name N and company C give N - C.
                            if (SideView.VesselLookup.SelectedItem != null)
                            {
                                SelectedVessel = new UserMenuItem()
                                {
                                    DisplayText = SideView.VesselLookup.SelectedItem.Entity.VesselName + " - " + SideView.VesselLookup.SelectedItem.Entity.AccountingCompanyId,
                                    Identifier = SideView.VesselLookup.SelectedItem.Entity.VesselId,
                                    UserMenuItemType = UserMenuItemType.VesselWithReviewItem
                                };
                            }
                            else
                            {
                                SelectedVessel = SideView.Vessels.SelectedItem.Entity;
                            }

                            Task RunSearch = GetVesselMaintenanceListing();
                        }
                    }
                };
                // Initialise is called after the handler is attached, so any apply raised while
                // initialising already reaches it.
                SideView.Initialise();
            }
        }

        /// <summary>
        /// Called at the end of each load, because the CanExecute predicates read
        /// VesselMaintenanceDetails. The vessel details and position list commands have no
        /// predicate and are not listed.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_jobsCommand != null)
            {
                _jobsCommand.RaiseCanExecuteChanged();
            }
            if (_componentCommand != null)
            {
                _componentCommand.RaiseCanExecuteChanged();
            }
            if (_sparesCommand != null)
            {
                _sparesCommand.RaiseCanExecuteChanged();
            }
            if (_componentCounterCommand != null)
            {
                _componentCounterCommand.RaiseCanExecuteChanged();
            }
            if (_componentGroupCommand != null)
            {
                _componentGroupCommand.RaiseCanExecuteChanged();
            }
            if (_workBasketCommand != null)
            {
                _workBasketCommand.RaiseCanExecuteChanged();
            }
            if (_ordersCommand != null)
            {
                _ordersCommand.RaiseCanExecuteChanged();
            }
             if (_workHistoryCommand != null)
            {
                _workHistoryCommand.RaiseCanExecuteChanged();
            }
        }
        
        private void NavigateVesselDetails(object vesselId)
        {
            // A null or blank id is ignored, so a row without an id does nothing.
            if ((vesselId != null) && !string.IsNullOrWhiteSpace(vesselId.ToString()))
            {
                this.VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesselId.ToString());
            }
        }

        private void NavigatePositionList(object vesselMaintenance)
        {
            // The parameter arrives as object from the binding and is cast to the row view model;
            // an object of another type becomes null through as.
            var model = vesselMaintenance as MaintenanceDashboardResponseViewModel;
            if (vesselMaintenance != null)
            {
                this.VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(model.VesselId, model.VesselName);
            }
        }

        private void ChoosedVesselChanged(Dictionary<string, object> choosedVessel)
        {
            // Both keys must be present, because the dictionary indexer throws
            // KeyNotFoundException otherwise. A value that is not a string is stored as null.
            if (choosedVessel != null)
            {
                VesselId = choosedVessel["VesselId"] as string;
                VesselName = choosedVessel["VesselName"] as string;
            }
        }

        private async Task GetVesselMaintenanceListing()
        {
            // The request is sent with its default values.
            var request = new MaintenanceDashboardRequest();

            // The busy count goes up here and back down in the finally block, so the indicator
            // stays balanced whether the call completes, is cancelled or throws.
            AddIsBusy();
            // The previous token is released before a new one is created, so each load runs
            // against its own token.
            this.ReleaseCurrentCancelationToken();
            var canceltoken = this.CreateCurrentCancelationToken();
            PmsDashboardResponse response = null;

            // A cancelled call is swallowed and leaves response null, which the else branch turns
            // into an empty list. Other exceptions still propagate once the finally block has run.
            try
            {
                response = await this.VMService.DataService.SSMarineWorkBasketAPI.GetMaintenanceDashboardDetail(request, canceltoken);                                             
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // is object here is a null check on the response.
            if (response is object)
            {
                // A response with no vessels keeps whatever collection was shown before instead of
                // replacing it.
                if (response.PlannedMaintenanceVesselResponse != null && response.PlannedMaintenanceVesselResponse.Any())
                {
                    this.VesselMaintenanceDetails = new SpecialisedObservableCollection<MaintenanceDashboardResponseViewModel>(this.NavigationContext, response.PlannedMaintenanceVesselResponse.Select(x => new MaintenanceDashboardResponseViewModel(x, this.NavigationContext)));
                }

                // The first row of the collection, whether new or kept, is marked as checked, so a
                // dashboard with rows starts with one entry selected.
                if (VesselMaintenanceDetails != null && VesselMaintenanceDetails.Any() && VesselMaintenanceDetails.FirstOrDefault() != null)
                {
                    VesselMaintenanceDetails.FirstOrDefault().IsChecked = true;
                }
            }
            else
            {
                // A null response, including one after cancellation, clears the dashboard to an
                // empty collection, which disables the per-vessel commands.
                this.VesselMaintenanceDetails = new SpecialisedObservableCollection<MaintenanceDashboardResponseViewModel>(this.NavigationContext);
            }

            // Re-evaluates CanExecute now that the collection may have changed from empty to
            // filled or back.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Wraps a dashboard row as a VesselWithReviewItem menu item so target screens receive the
        /// vessel id and name; a null row gives null.
        /// </summary>
        private UserMenuItem GetSelectedVesselMenuItem(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            if(selectedVessel != null)
            {
                return new UserMenuItem()
                {
                    DisplayText = selectedVessel.VesselName,
                    Identifier = selectedVessel.VesselId,
                    UserMenuItemType = UserMenuItemType.VesselWithReviewItem,
                };
            }
            return null;
        }

        private bool CanNavigate(MaintenanceDashboardResponseViewModel item)
        {
            // True when the dashboard has any rows or a row was passed. For example, an empty
            // dashboard with a null parameter gives false, while a filled dashboard gives true
            // even for null.
            return (VesselMaintenanceDetails != null && VesselMaintenanceDetails.Any()) || item != null;
        }

        private void NavigateWorkBasket(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            // Closes the row's action menu before leaving. The row is dereferenced here, so the
            // command must be given a row; the other navigation methods below follow the same
            // pattern.
            selectedVessel.IsActionsOpen = false;
            var selectedVesselNavigationSource = GetSelectedVesselMenuItem(selectedVessel);
            // The second argument is passed as null here, as in the spares, orders and work
            // history navigations.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(selectedVesselNavigationSource, null);
        }

        private void NavigateJobs(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            selectedVessel.IsActionsOpen = false;
            var selectedVesselNavigationSource = GetSelectedVesselMenuItem(selectedVessel);
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateJobs(selectedVesselNavigationSource);
        }

        private void NavigateComponentCounter(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            selectedVessel.IsActionsOpen = false;
            var selectedVesselNavigationSource = GetSelectedVesselMenuItem(selectedVessel);
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateComponentCounter(selectedVesselNavigationSource);
        }

        private void NavigateComponent(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            selectedVessel.IsActionsOpen = false;
            var selectedVesselNavigationSource = GetSelectedVesselMenuItem(selectedVessel);
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateComponent(selectedVesselNavigationSource);
        }

        private void NavigateSpares(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            selectedVessel.IsActionsOpen = false;
            var selectedVesselNavigationSource = GetSelectedVesselMenuItem(selectedVessel);
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateSpares(selectedVesselNavigationSource, null);
        }

        private void NavigateComponentGroup(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            selectedVessel.IsActionsOpen = false;
            var selectedVesselNavigationSource = GetSelectedVesselMenuItem(selectedVessel);
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateComponentGroup(selectedVesselNavigationSource);
        }

        private void NavigateOrders(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            selectedVessel.IsActionsOpen = false;
            var selectedVesselNavigationSource = GetSelectedVesselMenuItem(selectedVessel);
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateVesselOrders(selectedVesselNavigationSource, null);
        }

        private bool CanNavigate()
        {
            // Same collection test as the predicates, without a row parameter.
            return VesselMaintenanceDetails != null && VesselMaintenanceDetails.Any();
        }

        private bool CanNavigateWorkBasket(MaintenanceDashboardResponseViewModel item)
        {
            return (VesselMaintenanceDetails != null && VesselMaintenanceDetails.Any()) || item != null;
        }

        private void RefreshReviewsList(bool isOperationSuccess)
        {
            if(isOperationSuccess)
            {
            }
        }

        /// <summary>
        /// Opens the work history screen for the row's vessel through the same menu-item conversion
        /// as the other navigations.
        /// </summary>
        private void NavigateWorkHistory(MaintenanceDashboardResponseViewModel selectedVessel)
        {
            selectedVessel.IsActionsOpen = false;
            var selectedVesselNavigationSource = GetSelectedVesselMenuItem(selectedVessel);
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistory(selectedVesselNavigationSource, null);
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Releases the lazily created command instances, child view models and messenger
        /// registrations, and calls the base class last.
        /// </summary>
        public override void Cleanup()
        {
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
            if (_componentGroupCommand != null)
            {
                _componentGroupCommand = null;
            }
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }
            if (SideView != null)
            {
                // Child view models are cleaned up before their references are dropped, so their
                // own resources are released too.
                SideView.Cleanup();
                SideView = null;
            }
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
            if (VesselMaintenanceDetails != null)
            {
                // Items are cleaned while still in the collection, then removed, then the
                // collection itself is cleaned; clearing first would leave no items to clean.
                VesselMaintenanceDetails.CleanupItems();
                VesselMaintenanceDetails.Clear();
                VesselMaintenanceDetails.Cleanup();
                VesselMaintenanceDetails = null;
            }
            if (_workHistoryCommand != null)
            {
                _workHistoryCommand = null;
            }

            // The same handler and tokens used in the constructor must be given for these
            // registrations to be removed.
            Messenger.Default.Unregister<bool>(this, this.ID, RefreshReviewsList);
            Messenger.Default.Unregister<bool>(this, "RescheduleWorkOrderToken", RefreshReviewsList);

            base.Cleanup();
        }

        #endregion
    }
}
