/*
 * Builds the technical manager dashboard's overview tiles, which are collections of vessel counts
 * grouped by topic, and turns a tile click into a navigation message. A load for all offices
 * starts in the constructor. A new load runs whenever the default messenger delivers a vessel or
 * office filter change or a refresh request. Each load first reads the user id, then runs six
 * count loaders at the same time for one office id, and then restores the selection. The fields
 * _currentSelectedItem, _refreshSelectedNode, _previousSelectedView and _isRefreshed carry the
 * selected tile and the last navigated view across loads, because every load replaces the tile
 * instances. Cleanup unregisters the messenger handlers and releases the collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonContracts = EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Enums;
using EvraTo.DataServices.Shared.Enumerations;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.PubSubEvents;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Marine;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.TechnicalManager.Enumerations;
using EvraTo.Framework.Dashboard.TechnicalManager.Model;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;
using EvraTo.Framework.Common.Module.ViewModel.Filters;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel.Overview
{
    public partial class OverviewViewModel : TileViewModel
    {
        #region Properties
        /// <summary>
        /// Tile that was selected last, either by the user or by a reload. Its IsSelected is
        /// cleared before any new selection. After a reload it can still be an instance from the
        /// collections that were replaced.
        /// </summary>
        private BaseSummaryViewModel _currentSelectedItem;
        /// <summary>
        /// Tile in the newly loaded collections whose KeyValue matched _currentSelectedItem.
        /// GenerateFilters lights it, and the first user selection after that reload unlights it
        /// and drops it.
        /// </summary>
        private BaseSummaryViewModel _refreshSelectedNode;
        /// <summary>
        /// Set by OnRefresh and GetData, and reset at the end of every SelectRightSideSection call.
        /// While it is true, SelectRightSideSection leaves _refreshSelectedNode lit. This lets the
        /// reselection made during a reload keep the real tile highlighted.
        /// </summary>
        private bool _isRefreshed;

        /// <summary>
        /// Each command below is created on the first read of its property and then cached. Cleanup
        /// nulls the navigation command fields, so a read after that creates a new command.
        /// </summary>
        private RelayCommand _navigateToHazOccModuleCommand;
        public RelayCommand NavigateToHazOccModuleCommand
        {
            get
            {
                return _navigateToHazOccModuleCommand
                    ?? (_navigateToHazOccModuleCommand = new RelayCommand(NavigateToHazOccModule));
            }
        }

        private RelayCommand _navigateToCertificateModuleCommand;
        public RelayCommand NavigateToCertificateModuleCommand
        {
            get
            {
                return _navigateToCertificateModuleCommand
                    ?? (_navigateToCertificateModuleCommand = new RelayCommand(NavigateToCertificateModule));
            }
        }

        private RelayCommand _navigateToInspectionModuleCommand;
        public RelayCommand NavigateToInspectionModuleCommand
        {
            get
            {
                return _navigateToInspectionModuleCommand
                    ?? (_navigateToInspectionModuleCommand = new RelayCommand(NavigateToInspectionModule));
            }
        }

        private RelayCommand _navigateToPMSModuleCommand;
        public RelayCommand NavigateToPMSModuleCommand
        {
            get
            {
                return _navigateToPMSModuleCommand
                    ?? (_navigateToPMSModuleCommand = new RelayCommand(NavigateToPMSModule));
            }
        }

        private RelayCommand<object> _navigateToVesselNumberCommand;
        public RelayCommand<object> NavigateToVesselNumberCommand
        {
            get
            {
                return _navigateToVesselNumberCommand
                    ?? (_navigateToVesselNumberCommand = new RelayCommand<object>(NavigateToVesselNumber));
            }
        }

        /// <summary>
        /// The clicked tile is the command parameter. CanSelectRightSide disables the command for
        /// anything that is not a tile with at least one vessel.
        /// </summary>
        private RelayCommand<object> _selectRightSideSectionCommand;
        public RelayCommand<object> SelectRightSideSectionCommand
        {
            get
            {
                return _selectRightSideSectionCommand
                    ?? (_selectRightSideSectionCommand = new RelayCommand<object>(SelectRightSideSection, CanSelectRightSide));
            }
        }

        /// <summary>
        /// Rows from the general vessel count call only. GenerateFilters replaces it with a new
        /// list at the start of every load, and only GetTechnicalManagerVesselCountList appends to
        /// it.
        /// </summary>
        private List<BaseSummaryViewModel> _data;
        private string _selectedFleetId;

        /// <summary>
        /// Text shown above the tiles: "All Offices" for the root or the first load, otherwise the
        /// display text of the chosen filter entity.
        /// </summary>
        private string _header;
        public string Header
        {
            get { return _header; }
            set
            {
                Set(() => Header, ref _header, value);
            }
        }

        /// <summary>
        /// Side filter panel. GetData closes its vessel list after each filter change, and
        /// FilterVessels refreshes only when the panel is set.
        /// </summary>
        private SideListFilterViewModel _dashboardSideView;
        public SideListFilterViewModel DashboardSideView
        {
            get { return _dashboardSideView; }
            set
            {
                Set(() => DashboardSideView, ref _dashboardSideView, value);
            }
        }

        /// <summary>
        /// Last tile that sent a navigation message. After every load, RefreshViewOnOfficeSelection
        /// finds a tile with the same view name and DisplayText in the new collections. It selects
        /// that tile again so the detail view gets the new counts.
        /// </summary>
        private BaseSummaryViewModel _previousSelectedView;

        private List<CommonContracts.UserFleet> _officeList;
        public List<CommonContracts.UserFleet> OfficeList
        {
            get { return _officeList; }
            set
            {
                Set(() => OfficeList, ref _officeList, value);
            }
        }

        /// <summary>
        /// Its Identifier is the office id used whenever a tile has no OfficeId of its own. Within
        /// this class it is set only by GetOfficesData, to the all-offices item.
        /// </summary>
        private UserMenuItem _selectedOffice;
        public UserMenuItem SelectedOffice
        {
            get { return _selectedOffice; }
            set
            {
                Set(() => SelectedOffice, ref _selectedOffice, value);
            }
        }

        private DummyDataContract _overviewDetails;

        public DummyDataContract OverviewDetails
        {
            get { return _overviewDetails; }
            set
            {
                Set(() => OverviewDetails, ref _overviewDetails, value);
            }
        }

        /// <summary>
        /// Hazard tiles for the Incident and Accident counts, in that order.
        /// GetTechnicalManagerVesselCountList rebuilds them only when its call returns rows.
        /// </summary>
        private SpecialisedObservableCollection<BaseSummaryViewModel> _hazocsFilters;

        public SpecialisedObservableCollection<BaseSummaryViewModel> HazocsFilter
        {
            get { return _hazocsFilters; }
            set
            {
                Set(() => HazocsFilter, ref _hazocsFilters, value);
            }
        }

        /// <summary>
        /// Holds at most one tile, for overdue certificates, rebuilt together with HazocsFilter.
        /// </summary>
        private SpecialisedObservableCollection<BaseSummaryViewModel> _certificatesFilters;
        public SpecialisedObservableCollection<BaseSummaryViewModel> CertificatesFilter
        {
            get { return _certificatesFilters; }
            set
            {
                Set(() => CertificatesFilter, ref _certificatesFilters, value);
            }
        }

        /// <summary>
        /// One tile per row of the inspection and vetting call. A completed call replaces it even
        /// when it returns no rows.
        /// </summary>
        private SpecialisedObservableCollection<BaseSummaryViewModel> _inspectionAndVettingFilters;
        public SpecialisedObservableCollection<BaseSummaryViewModel> InspectionAndVettingFilters
        {
            get { return _inspectionAndVettingFilters; }
            set
            {
                Set(() => InspectionAndVettingFilters, ref _inspectionAndVettingFilters, value);
            }
        }

        /// <summary>
        /// Condition tiles, dry-dock tiles and overdue defect tiles from the PMS and technical
        /// call. A completed call replaces the collection.
        /// </summary>
        private SpecialisedObservableCollection<BaseSummaryViewModel> _pmsAndTechnicalFilters;
        public SpecialisedObservableCollection<BaseSummaryViewModel> PMSAndTechnicalFilters
        {
            get { return _pmsAndTechnicalFilters; }
            set
            {
                Set(() => PMSAndTechnicalFilters, ref _pmsAndTechnicalFilters, value);
            }
        }

        /// <summary>
        /// Off-hire, charter underperformance and technical management tiles from the commercial
        /// and business call. A null or empty response leaves the previous collection in place.
        /// </summary>
        private SpecialisedObservableCollection<BaseSummaryViewModel> _portStateControlFilters;
        public SpecialisedObservableCollection<BaseSummaryViewModel> PortStateControlFilters
        {
            get { return _portStateControlFilters; }
            set
            {
                Set(() => PortStateControlFilters, ref _portStateControlFilters, value);
            }
        }

        /// <summary>
        /// Holds at most one environmental training compliance tile. It is replaced after every
        /// call, including a cancelled one.
        /// </summary>
        private SpecialisedObservableCollection<BaseSummaryViewModel> _staffPerformanceNodeFilters;
        public SpecialisedObservableCollection<BaseSummaryViewModel> StaffPerformanceNodeFilters
        {
            get { return _staffPerformanceNodeFilters; }
            set
            {
                Set(() => StaffPerformanceNodeFilters, ref _staffPerformanceNodeFilters, value);
            }
        }

        /// <summary>
        /// Holds the single seafarer declaration compliance tile built by
        /// GetCrewPerformanceNodeCountList.
        /// </summary>
        private SpecialisedObservableCollection<BaseSummaryViewModel> _crewPerformanceNodeFilters;
        public SpecialisedObservableCollection<BaseSummaryViewModel> CrewPerformanceNodeFilters
        {
            get { return _crewPerformanceNodeFilters; }
            set
            {
                Set(() => CrewPerformanceNodeFilters, ref _crewPerformanceNodeFilters, value);
            }
        }

        /// <summary>
        /// Last vessel filter item received through GetData. OnRefresh replays it to repeat the
        /// same load, and falls back to an all-offices load when it is null.
        /// </summary>
        private VesselFilterItem _selectedData;
        public VesselFilterItem SelectedData
        {
            get { return _selectedData; }
            set
            {
                Set(() => SelectedData, ref _selectedData, value);
            }
        }

        /// <summary>
        /// User id that GetUserData reads at the start of every GenerateFilters run. It is sent
        /// with each count request and in the LTI lookup message.
        /// </summary>
        private string _userId;
        #endregion

        #region Constructor
        public OverviewViewModel(IEventAggregator eventAggregator) :
            base(null, string.Empty, true)
        {
            _data = new List<BaseSummaryViewModel>();
            // GetData receives every EntityChangedMessage of VesselFilterItem on the default
            // messenger. Cleanup unregisters this handler and the refresh handler.
            Messenger.Default.Register<EntityChangedMessage<VesselFilterItem>>(this, GetData);
            // Only bool messages sent with the "DashboardTechnicalManagerOnRefresh" token reach
            // OnRefresh, and the bool value itself is ignored.
            Messenger.Default.Register<bool>(this, "DashboardTechnicalManagerOnRefresh", OnRefresh);
            // Starts the all-offices load without awaiting it, so the constructor returns before
            // any tile exists.
            GetOfficeAndUserData();
        }
        #endregion

        private void OnRefresh(bool value)
        {
            // GetData sets this flag again. Setting it here also covers the all-offices branch,
            // where GetData is not called.
            _isRefreshed = true;
            // When a filter choice exists, it is replayed as a RefreshGrid change so GetData
            // reloads the same office. The third argument is NavigationContext.ID, or an empty
            // string when there is no context. When no choice has been made yet, the all-offices
            // load runs again.
            if (SelectedData != null)
                GetData(new EntityChangedMessage<VesselFilterItem>(SelectedData, ChangeTypes.RefreshGrid, NavigationContext == null ? string.Empty : NavigationContext.ID));
            else
                GetOfficeAndUserData();
        }

        /// <summary>
        /// Declared async void so the constructor and OnRefresh can start it without awaiting it.
        /// Cancellation is swallowed, and the busy marker is always removed in finally.
        /// </summary>
        private async void GetOfficeAndUserData()
        {
            AddIsBusy();
            try
            {
                // Token checked once by GetOfficesData before loading. GenerateFilters later
                // fetches its own token for the count calls.
                var token = GetCurrentCancellationToken();
                await GetOfficesData(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// First load, before the side filter has chosen an office: the tiles show all offices,
        /// sent as the " " office id as GetData does for the root node.
        /// </summary>
        private async Task GetOfficesData(CancellationToken token)
        {
            SelectedOffice = new UserMenuItem { Identifier = " ", DisplayText = "All Offices" };
            Header = SelectedOffice.DisplayText;
            // If cancellation was requested by this point, the load is skipped. The exception is
            // swallowed by GetOfficeAndUserData.
            token.ThrowIfCancellationRequested();
            await GenerateFilters(SelectedOffice.Identifier);
        }

        /// <summary>
        /// Awaited first in every GenerateFilters run, so the user id is read again for each load
        /// rather than cached. All six loaders read _userId only after this finishes. Its busy
        /// marker nests inside the one held by GenerateFilters.
        /// </summary>
        private async Task GetUserData()
        {
            AddIsBusy();
            try
            {
                var user = await VMService.UserSessionData.GetCurrentUser();
                // Other exceptions are not caught here. Because GenerateFilters awaits this call
                // inside its own try, they reach its general catch.
                _userId = user.UserId;
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Handles a change of the vessel or office filter. It records the new choice, starts
        /// loading the tiles and awaits them after closing the vessel list. Busy state,
        /// cancellation and load errors are handled inside GenerateFilters.
        /// </summary>
        private async void GetData(EntityChangedMessage<VesselFilterItem> selectedData)
        {
            // Marks this as a reload. The SelectRightSideSection call made later by
            // RefreshViewOnOfficeSelection then keeps _refreshSelectedNode lit.
            _isRefreshed = true;
            // Stored even when it is null or has no Entity. In that case nothing loads, and
            // OnRefresh falls back to all offices only when SelectedData itself is null.
            SelectedData = selectedData.Entity;
            if (SelectedData != null && SelectedData.Entity != null)
            {
                var officeId = SelectedData.Entity.Identifier;
                // Example: an entity shown as "Offices" gives Header "All Offices" and office id "
                // ". An entity shown as any other text gives that text as Header and its
                // Identifier as the office id. An entity shown as "All Offices" also takes the " "
                // path.
                Header = SelectedData.Entity.DisplayText.Equals("Offices") ? "All Offices" : SelectedData.Entity.DisplayText;
                // The load task starts before the side list is closed, so the list closes while
                // the counts are still loading. The await keeps this handler running until the
                // load and the selection restore finish.
                Task T;
                if(Header.Equals("All Offices"))
                {
                   T = GenerateFilters(" ");
                }
                else
                {
                   T = GenerateFilters(SelectedData.Entity.Identifier);
                }
                DashboardSideView.IsVesselsOpen = false;
                await T;
            }
        }

        private void SelectRightSideSection(object viewToMaximize)
        {
            // A non-tile argument, including null, only clears the old selection and resets
            // _isRefreshed.
            var baseView = viewToMaximize as BaseSummaryViewModel;

            if (_currentSelectedItem != null)
            {
                // The previous selection is unlit before anything else, whether or not the new
                // argument is a tile.
                _currentSelectedItem.IsSelected = false;
            }

            if (baseView != null)
            {
                // After a reload, the lit tile in the new collections is _refreshSelectedNode, not
                // _currentSelectedItem. On the first user selection after that reload
                // (_isRefreshed false), the tile is unlit and forgotten. During the reload's own
                // reselection (_isRefreshed true), it stays lit.
                if (!_isRefreshed && _refreshSelectedNode != null)
                {
                    _refreshSelectedNode.IsSelected = false;
                    _refreshSelectedNode = null;
                }
                _currentSelectedItem = baseView;
                _currentSelectedItem.IsSelected = true;

                // A tile with no view name is selected but sends nothing. Only tiles that name a
                // view become _previousSelectedView and produce a
                // TechnicalManagerNavigationParameter.
                if (baseView.ViewToNavigate != null)
                {
                    _previousSelectedView = baseView;
                    // The message copies the tile's view name, text, count and key. A tile without
                    // an OfficeId uses SelectedOffice.Identifier instead.
                    Messenger.Default.Send(new Model.TechnicalManagerNavigationParameter()
                    {
                        ViewName = baseView.ViewToNavigate,
                        DisplayText = baseView.DisplayText,
                        VesselCount = baseView.VesselCount,
                        OfficeId = baseView.OfficeId == null ? SelectedOffice.Identifier : baseView.OfficeId,
                        KeyValue = baseView.KeyValue,
                    });
                }
            }

            // Reset on every call, so only the first selection after a load counts as part of that
            // reload.
            _isRefreshed = false;
        }

        /// <summary>
        /// Returns true only for a BaseSummaryViewModel whose VesselCount is above zero. A tile
        /// with 0 vessels, null or any other object disables the command.
        /// RefreshViewOnOfficeSelection calls SelectRightSideSection directly and skips this check.
        /// </summary>
        private bool CanSelectRightSide(object viewToMaximize)
        {
            if (viewToMaximize is BaseSummaryViewModel)
            {
                var item = viewToMaximize as BaseSummaryViewModel;
                if (item != null)
                {
                    if (item.VesselCount > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void NavigateToVesselNumber(object parameter)
        {
        }

        private void GetDetails()
        {
            OverviewDetails = new DummyDataContract()
            {
                SeriousIncident = 0,
                HazoccPortStateControlDetention = 0,
                CertificatesOverdue = 0,
                ConditionOfClass = 0,
                InspectionsOverdue = 0,
                EnvironmentalInspectionsOverdue = 0,
                SuptInspectionwithFindings = 0,
                OverdueFindingsforDefects = 0,
                VettingWithFindings = 0,
                VettingRejection = 5,
                OnTechnicalHold = 0,
                OverdueMaintenance = 0,
                OverdueCriricalMaintenance = 0,
                DrydockinnextMonths = 0,
                OverDueDefects = 0,
                BusinessPortStateControlDetention = 0,
                UnplannedOffHire = 0,
                DownloadAtSeaTechnical = 0,
                DownloadAtSeaCommercial = 0,
                DowntimeInPortTechnical = 0,
                DowntimeInPortCommercial = 0,
                CharterUnderperformanceSpeed = 0,
                CharterUnderperformanceFuel = 0,
                OffCharter = 0,
                NewBusiness = 0,
                InTechnicalManagement = 0,
                EnteringTechnicalManagement = 0,
                LeavingTechnicalManagement = 0,
                OpexBudget = 0,
                POsRequiringManagementApproval = 0,
                SuptELearningLMSNotCompleted = 0,
                SuptNotEnteringPMSDays = 0,
                EnvironmentalTrainingCompliance = 0,
                SeafarerDeclarationCompliance = 0,
            };
        }

        private void NavigateToHazOccModule()
        {
            VMService.ModuleNavigationService.HazOcs.NavigateLandingPage();
        }

        private void NavigateToCertificateModule()
        {
            VMService.ModuleNavigationService.Certificates.NavigatetoLandingPage();
        }

        private void NavigateToInspectionModule()
        {
            var InspectionFilterData = new InspectionsStartParameters();
            VMService.ModuleNavigationService.Inspection.NavigateInspectionDashboard(InspectionFilterData);
        }

        private void NavigateToPMSModule()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateStart();
        }

        public async void FilterVessels()
        {
            AddIsBusy();

            // Refresh runs only when the side filter panel is set. Busy markers wrap it either
            // way.
            if (DashboardSideView != null)
            {
                Refresh();
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Re-sends the last navigation after a load. It copies the matching tile from the new
        /// collections into a detached item and passes that item to SelectRightSideSection, so the
        /// open detail view gets the new count and office id.
        /// </summary>
        private void RefreshViewOnOfficeSelection()
        {
            // Stays empty if no new tile has the same DisplayText, or if the view name has no case
            // below, such as "PMSTechnicalDryDockView" or "PMSTechAndInspOverdueDefectsView".
            // SelectRightSideSection then selects the empty item and sends no message.
            var item = new BaseSummaryViewModel();

            if (_previousSelectedView != null)
            {
                // Each view name is looked up only in the collection that produces it.
                // OffHireView, CharterUnderPerformanceView, TechnicalManagementView and
                // OperationalExpenditureView all search PortStateControlFilters.
                switch (_previousSelectedView.ViewToNavigate)
                {
                    case "HazocView":
                        var hazocview = HazocsFilter.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (hazocview != null)
                        {
                            item.ViewToNavigate = "HazocView";
                            item.DisplayText = _previousSelectedView.DisplayText;
                            item.VesselCount = hazocview.VesselCount;
                            item.OfficeId = hazocview.OfficeId == null ? SelectedOffice.Identifier : hazocview.OfficeId;
                            item.KeyValue = hazocview.KeyValue;
                            // SelectRightSideSection overwrites this copied flag with true.
                            item.IsSelected = hazocview.IsSelected;
                        }
                        break;

                    case "CertificateOverdueView":
                        var certOverdueView = CertificatesFilter.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (certOverdueView != null)
                        {
                            item.ViewToNavigate = "CertificateOverdueView";
                            item.DisplayText = _previousSelectedView.DisplayText;
                            item.VesselCount = certOverdueView.VesselCount;
                            item.OfficeId = certOverdueView.OfficeId == null ? SelectedOffice.Identifier : certOverdueView.OfficeId;
                            item.KeyValue = certOverdueView.KeyValue;
                            item.IsSelected = certOverdueView.IsSelected;
                        }
                        break;

                    case "InspectionAndVettingView":
                        var insAndVettView = InspectionAndVettingFilters.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (insAndVettView != null)
                        {
                            item.ViewToNavigate = "InspectionAndVettingView";
                            item.DisplayText = _previousSelectedView.DisplayText;
                            item.VesselCount = insAndVettView.VesselCount;
                            item.OfficeId = insAndVettView.OfficeId == null ? SelectedOffice.Identifier : insAndVettView.OfficeId;
                            item.KeyValue = insAndVettView.KeyValue;
                            item.IsSelected = insAndVettView.IsSelected;
                        }
                        break;

                    case "PMSTechnicalView":
                        var pmsTechView = PMSAndTechnicalFilters.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (pmsTechView != null)
                        {
                            item.ViewToNavigate = "PMSTechnicalView";
                            item.DisplayText = _previousSelectedView.DisplayText;
                            item.VesselCount = pmsTechView.VesselCount;
                            item.OfficeId = pmsTechView.OfficeId == null ? SelectedOffice.Identifier : pmsTechView.OfficeId;
                            item.KeyValue = pmsTechView.KeyValue;
                            item.IsSelected = pmsTechView.IsSelected;
                        }
                        break;

                    // OffHireView tiles come from both the OffHireTechnical and OffHire rows.
                    // Matching is by DisplayText, so the first tile with the previous text wins.
                    case "OffHireView":
                        var offHireView = PortStateControlFilters.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (offHireView != null)
                        {
                            item.ViewToNavigate = "OffHireView";
                            item.DisplayText = _previousSelectedView.DisplayText;
                            item.VesselCount = offHireView.VesselCount;
                            item.OfficeId = offHireView.OfficeId == null ? SelectedOffice.Identifier : offHireView.OfficeId;
                            item.KeyValue = offHireView.KeyValue;
                            item.IsSelected = offHireView.IsSelected;
                        }
                        break;

                    case "CharterUnderPerformanceView":
                        var charterPerfView = PortStateControlFilters.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (charterPerfView != null)
                        {
                            item.ViewToNavigate = "CharterUnderPerformanceView";
                            item.DisplayText = _previousSelectedView.DisplayText;
                            item.VesselCount = charterPerfView.VesselCount;
                            item.OfficeId = charterPerfView.OfficeId == null ? SelectedOffice.Identifier : charterPerfView.OfficeId;
                            item.KeyValue = charterPerfView.KeyValue;
                            item.IsSelected = charterPerfView.IsSelected;
                        }
                        break;

                    case "TechnicalManagementView":
                        var technView = PortStateControlFilters.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (technView != null)
                        {
                            item.ViewToNavigate = "TechnicalManagementView";
                            item.DisplayText = _previousSelectedView.DisplayText;
                            item.VesselCount = technView.VesselCount;
                            item.OfficeId = technView.OfficeId == null ? SelectedOffice.Identifier : technView.OfficeId;
                            item.KeyValue = technView.KeyValue;
                            item.IsSelected = technView.IsSelected;
                        }
                        break;

                    case "OperationalExpenditureView":
                        var opExView = PortStateControlFilters.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (opExView != null)
                        {
                            item.ViewToNavigate = "OperationalExpenditureView";
                            item.DisplayText = _previousSelectedView.DisplayText;
                            item.VesselCount = opExView.VesselCount;
                            item.OfficeId = opExView.OfficeId == null ? SelectedOffice.Identifier : opExView.OfficeId;
                            item.KeyValue = opExView.KeyValue;
                            item.IsSelected = opExView.IsSelected;
                        }
                        break;

                    case "EnvironmentalTrainingComplianceView":
                        var envView = StaffPerformanceNodeFilters.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (envView != null)
                        {
                            item.ViewToNavigate = "EnvironmentalTrainingComplianceView";
                            item.DisplayText = _previousSelectedView.DisplayText;
                            item.VesselCount = envView.VesselCount;
                            item.OfficeId = envView.OfficeId == null ? SelectedOffice.Identifier : envView.OfficeId;
                            item.KeyValue = envView.KeyValue;
                            item.IsSelected = envView.IsSelected;
                        }
                        break;

                    case "SeafarerDeclarationComplianceDetailsView":
                        var staffView = CrewPerformanceNodeFilters.Where(x => x.DisplayText.Equals(_previousSelectedView.DisplayText)).FirstOrDefault();
                        if (staffView != null)
                        {
                            item.ViewToNavigate = "SeafarerDeclarationComplianceDetailsView";
                            item.DisplayText = _previousSelectedView.DisplayText;
                            item.VesselCount = staffView.VesselCount;
                            item.OfficeId = staffView.OfficeId == null ? SelectedOffice.Identifier : staffView.OfficeId;
                            item.KeyValue = staffView.KeyValue;
                            item.IsSelected = staffView.IsSelected;
                        }
                        break;
                }

                // Called directly, so a matched tile whose count dropped to 0 still sends a
                // navigation message. _isRefreshed is normally still true here from GetData or
                // OnRefresh, so the lit _refreshSelectedNode is kept.
                SelectRightSideSection(item);
            }
        }

        /// <summary>
        /// Loads every tile collection for one office id, where " " means all offices, then
        /// restores the selection. The busy marker covers only the load. The restore steps after
        /// the try block run even when the load was cancelled or threw.
        /// </summary>
        private async Task GenerateFilters(string officeId)
        {
            AddIsBusy();
            try
            {
                // Must finish before the loaders start, because each request carries _userId.
                await GetUserData();

                var token = GetCurrentCancellationToken();
                // A new list for each load, so rows from the previous office are not mixed in.
                // Only the general vessel count loader appends to it.
                _data = new List<BaseSummaryViewModel>();

                // The six loaders run at the same time, and each replaces a different tile
                // collection. Each catches only cancellation, so any other exception surfaces here
                // through WhenAll. That exception goes to the general catch and skips the LTI
                // message.
                await Task.WhenAll(GetTechnicalManagerVesselCountList(officeId, _userId, token),
                                  GetTechnicalManagerBAndCVesselCountList(officeId, _userId, token),
                                  GetTechnicalManagerInspectionAndVettingVesselCountList(officeId, _userId, token),
                                  GetTechnicalManagerPMSAndTechnicalVesselCountList(officeId, _userId, token),
                                  GetStaffPerformanceNodeCountList(officeId, _userId, token),
                                  GetCrewPerformanceNodeCountList(officeId, _userId, token));
                // Sent only after all counts have loaded. Identifier carries the user id and
                // LookupCode the office id, on the "DashboardTechnicalManagerFetchLTI" token.
                var lti = new EvraTo.DataServices.Shared.Contracts.Common.Lookup() { Identifier =  _userId,LookupCode = officeId };
                Messenger.Default.Send<EvraTo.DataServices.Shared.Contracts.Common.Lookup>(lti, "DashboardTechnicalManagerFetchLTI");
            }
            catch (OperationCanceledException) { }
            catch (Exception ex)
            {
                // A failed count load is logged; the tiles already loaded and the saved selection
                // below are still restored.
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
            finally
            {
                RemoveIsBusy();
            }

            // The collections were rebuilt, so the previously selected tile is a stale instance.
            // It is found again by KeyValue among all new tiles.
            if (_currentSelectedItem != null)
            {
                SpecialisedObservableCollection<BaseSummaryViewModel> allNodesList = new SpecialisedObservableCollection<BaseSummaryViewModel>();
                if (HazocsFilter != null && HazocsFilter.Any())
                {
                    allNodesList.AddRange(HazocsFilter);
                }
                if (PortStateControlFilters != null && PortStateControlFilters.Any())
                {
                    allNodesList.AddRange(PortStateControlFilters);
                }
                if (InspectionAndVettingFilters != null && InspectionAndVettingFilters.Any())
                {
                    allNodesList.AddRange(InspectionAndVettingFilters);
                }
                if (PMSAndTechnicalFilters != null && PMSAndTechnicalFilters.Any())
                {
                    allNodesList.AddRange(PMSAndTechnicalFilters);
                }
                if (StaffPerformanceNodeFilters != null)
                {
                    allNodesList.AddRange(StaffPerformanceNodeFilters);
                }
                if (CertificatesFilter != null && CertificatesFilter.Any())
                {
                    allNodesList.AddRange(CertificatesFilter);
                }
                if (CrewPerformanceNodeFilters != null)
                {
                    allNodesList.AddRange(CrewPerformanceNodeFilters);
                }
                // Example: the old selection has the Accident key and the new office reports 3
                // vessels for it, so the new Accident tile is lit. If the new office reports 0, or
                // has no such tile, both the new and the old tile are unlit, cleaned up and
                // dropped, and no selection survives.
                _refreshSelectedNode = allNodesList.Where(
                    x => x.KeyValue == _currentSelectedItem.KeyValue)
                    .FirstOrDefault();
                if (_refreshSelectedNode != null && _refreshSelectedNode.VesselCount > 0)
                {
                    _refreshSelectedNode.IsSelected = true;
                }
                else
                {
                    if (_refreshSelectedNode != null)
                    {
                        _refreshSelectedNode.IsSelected = false;
                        _refreshSelectedNode.Cleanup();
                        _refreshSelectedNode = null;
                    }
                    if (_currentSelectedItem != null)
                    {
                        _currentSelectedItem.IsSelected = false;
                        _currentSelectedItem.Cleanup();
                        _currentSelectedItem = null;
                    }
                }
            }
            // Runs after the reselection. Its own SelectRightSideSection call then sees
            // _refreshSelectedNode already set.
            if (_previousSelectedView != null)
            {
                RefreshViewOnOfficeSelection();
            }
        }

        /// <summary>
        /// Turns the general vessel count rows into hazard and certificate tiles. Rows are stored
        /// in _data, stamped with the requested office id, and then picked by key. Here a key is
        /// compared with the enum member's name through Convert.ToString, so a row keyed "Incident"
        /// becomes the Incident tile. Only the first row for each key becomes a tile. A null or
        /// empty response leaves HazocsFilter and CertificatesFilter unchanged.
        /// </summary>
        private async Task GetTechnicalManagerVesselCountList(string officeId, string userId, CancellationToken token)
        {
            try
            {
                // The busy marker is added inside the try, and the finally removes it on every
                // path, including cancellation.
                AddIsBusy();
                var listOfVesselCount = await VMService.DataService.VesselServiceCoreAPI.GetTechnicalManagerVesselCountList(new TechnicalManagerVesselCountListRequest()
                {
                    OfficeId = officeId,
                    UserId = _userId,
                }, token);

                if (listOfVesselCount != null && listOfVesselCount.Any())
                {
                    // Each tile copies this OfficeId, so a later navigation carries the office the
                    // counts were loaded for.
                    _data.AddRange(listOfVesselCount.Select(r => new BaseSummaryViewModel()
                    {
                        DisplayText = r.DisplayText,
                        VesselCount = r.VesselCount,
                        KeyValue = r.KeyValue,
                        OfficeId = officeId
                    }).ToList());

                    if (_data != null)
                    {
                        if (_data != null && _data.Any())
                        {
                            // HazocsFilter and CertificatesFilter are replaced only on this path.
                            // The Incident tile is added before the Accident tile.
                            HazocsFilter = new SpecialisedObservableCollection<BaseSummaryViewModel>();

                            var hazoccFilter = _data.Where(x => x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.Incident))).ToList();
                            if (hazoccFilter != null && hazoccFilter.Any())
                            {
                                HazocsFilter.Add(new BaseSummaryViewModel()
                                {
                                    DisplayText = hazoccFilter.FirstOrDefault().DisplayText,
                                    VesselCount = hazoccFilter.FirstOrDefault().VesselCount,
                                    ViewToNavigate = "HazocView",
                                    OfficeId = hazoccFilter.FirstOrDefault().OfficeId,
                                    KeyValue = hazoccFilter.FirstOrDefault().KeyValue
                                });
                            }

                            hazoccFilter = _data.Where(x => x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.Accident))).ToList();
                            if (hazoccFilter != null && hazoccFilter.Any())
                            {
                                HazocsFilter.Add(new BaseSummaryViewModel()
                                {
                                    DisplayText = hazoccFilter.FirstOrDefault().DisplayText,
                                    VesselCount = hazoccFilter.FirstOrDefault().VesselCount,
                                    ViewToNavigate = "HazocView",
                                    OfficeId = hazoccFilter.FirstOrDefault().OfficeId,
                                    KeyValue = hazoccFilter.FirstOrDefault().KeyValue
                                });
                            }

                            CertificatesFilter = new SpecialisedObservableCollection<BaseSummaryViewModel>();

                            var certificateFilter = _data.Where(x => x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.CertificatesOverdue))).ToList();
                            if (certificateFilter != null && certificateFilter.Any())
                            {
                                // The tile text comes from the enum description, not from the
                                // server row. The text stays the same across loads for the
                                // DisplayText match in RefreshViewOnOfficeSelection.
                                CertificatesFilter.Add(new BaseSummaryViewModel()
                                {
                                    DisplayText = Enumeration.TechnicalManagerVesselCount.CertificatesOverdue.GetDescription(),
                                    VesselCount = certificateFilter.FirstOrDefault().VesselCount,
                                    ViewToNavigate = "CertificateOverdueView",
                                    OfficeId = certificateFilter.FirstOrDefault().OfficeId,
                                    KeyValue = certificateFilter.FirstOrDefault().KeyValue
                                });
                            }
                        }
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Unlike the other loaders, this one matches keys against the enum member's GetDescription
        /// text, so the server KeyValue must equal that description. Tiles are added in the fixed
        /// order of the six keys below, regardless of the order the server returns them in. Only
        /// the first row per key is used. The parameter _userId hides the field of the same name,
        /// and the request sends the parameter value.
        /// </summary>
        private async Task GetTechnicalManagerBAndCVesselCountList(string officeId, string _userId, CancellationToken token)
        {
            try
            {
                AddIsBusy();
                var listOfVesselCount = await VMService.DataService.VesselServiceCoreAPI.GetTMDBVesselCountCommercialAndBusiness(new TMDBCommercialAndBusinessVesselCountRequest()
                {
                    OfficeId = officeId,
                    UserId = _userId,
                }, token);

                if (listOfVesselCount == null)
                {
                    // A null response becomes an empty list, which fails the check below and
                    // leaves PortStateControlFilters as it was.
                    listOfVesselCount = new List<BaseSummaryViewModel>();
                }

                if (listOfVesselCount != null && listOfVesselCount.Any())
                {
                    PortStateControlFilters = new SpecialisedObservableCollection<BaseSummaryViewModel>();

                    // Both off-hire rows open OffHireView, both charter rows open
                    // CharterUnderPerformanceView, and both management rows open
                    // TechnicalManagementView.
                    var businessAndCommercialNode = listOfVesselCount.Where(x => x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.OffHireTechnical.GetDescription()))).ToList();
                    if (businessAndCommercialNode != null && businessAndCommercialNode.Any())
                    {
                        var item = businessAndCommercialNode.FirstOrDefault();
                        PortStateControlFilters.Add(new BaseSummaryViewModel()
                        {
                            DisplayText = item.DisplayText,
                            VesselCount = item.VesselCount,
                            ViewToNavigate = "OffHireView",
                            OfficeId = officeId,
                            KeyValue = item.KeyValue,
                        });
                    }
                    businessAndCommercialNode = listOfVesselCount.Where(x => x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.OffHire.GetDescription()))).ToList();
                    if (businessAndCommercialNode != null && businessAndCommercialNode.Any())
                    {
                        var item = businessAndCommercialNode.FirstOrDefault();
                        PortStateControlFilters.Add(new BaseSummaryViewModel()
                        {
                            DisplayText = item.DisplayText,
                            VesselCount = item.VesselCount,
                            ViewToNavigate = "OffHireView",
                            OfficeId = officeId,
                            KeyValue = item.KeyValue,
                        });
                    }
                    businessAndCommercialNode = listOfVesselCount.Where(x => x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.CharterUnderperformanceSpeed.GetDescription()))).ToList();
                    if (businessAndCommercialNode != null && businessAndCommercialNode.Any())
                    {
                        var item = businessAndCommercialNode.FirstOrDefault();
                        PortStateControlFilters.Add(new BaseSummaryViewModel()
                        {
                            DisplayText = item.DisplayText,
                            VesselCount = item.VesselCount,
                            ViewToNavigate = "CharterUnderPerformanceView",
                            OfficeId = officeId,
                            KeyValue = item.KeyValue,
                        });
                    }
                    businessAndCommercialNode = listOfVesselCount.Where(x => x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.CharterUnderperformanceFuel.GetDescription()))).ToList();
                    if (businessAndCommercialNode != null && businessAndCommercialNode.Any())
                    {
                        var item = businessAndCommercialNode.FirstOrDefault();
                        PortStateControlFilters.Add(new BaseSummaryViewModel()
                        {
                            DisplayText = item.DisplayText,
                            VesselCount = item.VesselCount,
                            ViewToNavigate = "CharterUnderPerformanceView",
                            OfficeId = officeId,
                            KeyValue = item.KeyValue,
                        });
                    }
                    businessAndCommercialNode = listOfVesselCount.Where(x => x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.InTechnicalManagement.GetDescription()))).ToList();
                    if (businessAndCommercialNode != null && businessAndCommercialNode.Any())
                    {
                        var item = businessAndCommercialNode.FirstOrDefault();
                        // Of these six tiles, only the InTechnicalManagement tile sets IsCritical.
                        PortStateControlFilters.Add(new BaseSummaryViewModel()
                        {
                            DisplayText = item.DisplayText,
                            VesselCount = item.VesselCount,
                            ViewToNavigate = "TechnicalManagementView",
                            OfficeId = officeId,
                            IsCritical = true,
                            KeyValue = item.KeyValue,
                        });
                    }
                    businessAndCommercialNode = listOfVesselCount.Where(x => x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.LeftTechnicalManagement.GetDescription()))).ToList();
                    if (businessAndCommercialNode != null && businessAndCommercialNode.Any())
                    {
                        var item = businessAndCommercialNode.FirstOrDefault();
                        PortStateControlFilters.Add(new BaseSummaryViewModel()
                        {
                            DisplayText = item.DisplayText,
                            VesselCount = item.VesselCount,
                            ViewToNavigate = "TechnicalManagementView",
                            OfficeId = officeId,
                            KeyValue = item.KeyValue,
                        });
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Every returned row becomes an InspectionAndVettingView tile, in server order, with no
        /// key filtering.
        /// </summary>
        private async Task GetTechnicalManagerInspectionAndVettingVesselCountList(string officeId, string userId, CancellationToken token)
        {
            try
            {
                AddIsBusy();
                var listOfVesselCount = await VMService.DataService.VesselServiceCoreAPI.GetTMDBVesselCountInspectionAndVetting(new TMDBInspectionAndVettingVesselCountRequest()
                {
                    OfficeId = officeId,
                    UserId = _userId,
                }, token);

                // Replaced as soon as the call returns, so an empty response clears the tiles. A
                // cancelled call throws before this line and leaves the old collection.
                InspectionAndVettingFilters = new SpecialisedObservableCollection<BaseSummaryViewModel>();

                if (listOfVesselCount != null && listOfVesselCount.Any())
                {
                    InspectionAndVettingFilters.AddRange(listOfVesselCount.Select(x => new BaseSummaryViewModel()
                    {
                        DisplayText = x.DisplayText,
                        VesselCount = x.VesselCount,
                        ViewToNavigate = "InspectionAndVettingView",
                        OfficeId = officeId,
                        KeyValue = x.KeyValue,
                    }).ToList());
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }
        /// <summary>
        /// Condition rows keyed OCMG4P or OCM all become PMSTechnicalView tiles, in server order.
        /// After them come the first DD6M row as a dry-dock tile and the first ODF row as an
        /// overdue defects tile. Rows with any other key are ignored.
        /// </summary>
        private async Task GetTechnicalManagerPMSAndTechnicalVesselCountList(string officeId, string userId, CancellationToken token)
        {
            try
            {
                AddIsBusy();
                var listOfVesselCount = await VMService.DataService.VesselServiceCoreAPI.GetTMDBVesselCountPMSAndTechnical(new TMDBPMSAndTechnicalVesselCountRequest()
                {
                    OfficeId = officeId,
                    UserId = _userId,
                }, token);

                // Replaced once the call returns, so an empty response clears the PMS tiles. A
                // cancelled call leaves the previous collection.
                PMSAndTechnicalFilters = new SpecialisedObservableCollection<BaseSummaryViewModel>();
                if (listOfVesselCount != null && listOfVesselCount.Any())
                {
                    var pmsandTechnical = listOfVesselCount.Where(x => x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.OCMG4P)) || x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.OCM))).ToList();
                    if (pmsandTechnical != null && pmsandTechnical.Any())
                    {
                        PMSAndTechnicalFilters.AddRange(pmsandTechnical.Select(x => new BaseSummaryViewModel()
                        {
                            DisplayText = x.DisplayText,
                            VesselCount = x.VesselCount,
                            ViewToNavigate = "PMSTechnicalView",
                            OfficeId = officeId,
                            KeyValue = x.KeyValue,
                        }).ToList());
                    }
                    pmsandTechnical = listOfVesselCount.Where(x => x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.DD6M))).ToList();
                    if (pmsandTechnical != null && pmsandTechnical.Any())
                    {
                        PMSAndTechnicalFilters.Add(new BaseSummaryViewModel()
                        {
                            DisplayText = pmsandTechnical.FirstOrDefault().DisplayText,
                            VesselCount = pmsandTechnical.FirstOrDefault().VesselCount,
                            ViewToNavigate = "PMSTechnicalDryDockView",
                            OfficeId = officeId,
                            KeyValue = pmsandTechnical.FirstOrDefault().KeyValue
                        });
                    }
                    pmsandTechnical = listOfVesselCount.Where(x => x.KeyValue.Equals(Convert.ToString(Enumeration.TechnicalManagerVesselCount.ODF))).ToList();
                    if (pmsandTechnical != null && pmsandTechnical.Any())
                    {
                        PMSAndTechnicalFilters.Add(new BaseSummaryViewModel()
                        {
                            DisplayText = pmsandTechnical.FirstOrDefault().DisplayText,
                            VesselCount = pmsandTechnical.FirstOrDefault().VesselCount,
                            ViewToNavigate = "PMSTechAndInspOverdueDefectsView",
                            OfficeId = officeId,
                            KeyValue = pmsandTechnical.FirstOrDefault().KeyValue
                        });
                    }
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }
        /// <summary>
        /// Builds the environmental training compliance tile from the crewing service. The busy
        /// marker and the try cover only the service call, and the collection is rebuilt after it.
        /// </summary>
        private async Task GetStaffPerformanceNodeCountList(string officeId, string userId, CancellationToken token)
        {
            List<BaseSummaryViewModel> listOfvesseCount = null;
            AddIsBusy();
            try
            {
                listOfvesseCount = await VMService.DataService.CrewingDataserviceAPI.GetTMDBVesselCountEnviromentalCompliance(new EnvironmentalTrainingComplianceRequest()
                {
                    OfficeId = officeId,
                    UserId = userId,
                }, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Rebuilt even after a cancelled call. In that case the list is still null, so the
            // result is an empty collection rather than the old tile.
            StaffPerformanceNodeFilters = new SpecialisedObservableCollection<BaseSummaryViewModel>();
            if (listOfvesseCount != null && listOfvesseCount.Any())
            {
                // Only the first row's VesselCount is used. The text and key come from the enum,
                // so the KeyValue match in GenerateFilters depends on GetKeyValue.
                StaffPerformanceNodeFilters.Add(new BaseSummaryViewModel()
                {
                    DisplayText = Enumeration.TechnicalManagerVesselCount.EnvironmentalTrainingCompliance.GetDescription(),
                    VesselCount = listOfvesseCount.FirstOrDefault().VesselCount,
                    ViewToNavigate = "EnvironmentalTrainingComplianceView",
                    OfficeId = officeId,
                    KeyValue = Enumeration.TechnicalManagerVesselCount.EnvironmentalTrainingCompliance.GetKeyValue()
                });
            }
        }
        private async Task GetCrewPerformanceNodeCountList(string officeId, string userId, CancellationToken token)
        {
            CrewPerformanceNodeFilters = new SpecialisedObservableCollection<BaseSummaryViewModel>();

            CrewPerformanceNodeFilters.Add(new BaseSummaryViewModel()
            {
                DisplayText = Enumeration.TechnicalManagerVesselCount.SeafarerDeclarationCompliance.GetDescription(),
                VesselCount = 2,
                ViewToNavigate = "SeafarerDeclarationComplianceDetailsView",
                OfficeId = officeId,
                KeyValue = Enumeration.TechnicalManagerVesselCount.SeafarerDeclarationCompliance.GetKeyValue()
            });
        }

       
        public override void Cleanup()
        {
            // The messenger handlers are unregistered first, so deliveries stop before the
            // collections are released.
            Messenger.Default.Unregister<EntityChangedMessage<VesselFilterItem>>(this, GetData);
            Messenger.Default.Unregister<bool>(this, "DashboardTechnicalManagerOnRefresh", OnRefresh);

            if (_officeList != null)
            {
                _officeList.Clear();
                _officeList = null;
            }

            // Each tile collection has Cleanup called on it and is then nulled.
            if (_hazocsFilters != null)
            {
                _hazocsFilters.Cleanup();
                _hazocsFilters = null;
            }
            if (_certificatesFilters != null)
            {
                _certificatesFilters.Cleanup();
                _certificatesFilters = null;
            }

            if (_inspectionAndVettingFilters != null)
            {
                _inspectionAndVettingFilters.Cleanup();
                _inspectionAndVettingFilters = null;
            }

            if (_pmsAndTechnicalFilters != null)
            {
                _pmsAndTechnicalFilters.Cleanup();
                _pmsAndTechnicalFilters = null;
            }

            if (_portStateControlFilters != null)
            {
                _portStateControlFilters.Cleanup();
                _portStateControlFilters = null;
            }

            if (_refreshSelectedNode != null)
            {
                _refreshSelectedNode.Cleanup();
                _refreshSelectedNode = null;
            }

            _currentSelectedItem = null;
            _navigateToVesselNumberCommand = null;
            _navigateToPMSModuleCommand = null;
            _navigateToInspectionModuleCommand = null;
            _navigateToCertificateModuleCommand = null;
            _navigateToHazOccModuleCommand = null;

            if (_data != null)
            {
                // Emptied and nulled, so the rows of the last load are released along with the
                // tiles.
                _data.Clear();
                _data = null;
            }
            // Base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
    }
}
