/*
 * Drives the HSEQ manager overview dashboard, a set of count tiles covering inspections, hazardous
 * occurrences, JSA, TORVALIX, MOC, certificates, crew, replication, Control of Work, work and
 * rest, and drills. A selection in the side list calls FilterVessels, which sets the shared scope
 * fields (_selectedId, _selectedParamType and the three management flags) and then starts
 * RefreshData. RefreshData runs the loaders, each of which writes its own cached counts and tile
 * list, and then snapshots those caches into Parameters and publishes them to the content region.
 * Tile commands build a fresh Parameters set with a tab and filter index and then publish a
 * navigation event. Detail views send their own parameter objects back through
 * RefreshContentRequestEvent, and RefreshDashboard completes those objects from the same shared
 * state.
 */
using Contracts.Custom;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.PubSubEvents;
using Sdcontracts.Custom.OfficeSafetyAnalysis;
using Sdcontracts.Enums.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Model.MOC;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.Events;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;
using UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview
{
    internal class OverviewViewModel : TileViewModel
    {
        #region private-fields
        /// <summary>
        /// View key of the detail view last targeted, set through SetViewKey by crew navigation and
        /// by content refreshes. RefreshData passes it back into RefreshDashboard, so a reload
        /// republishes parameters for that same view rather than for none.
        /// </summary>
        private string _viewKey;
        /// <summary>
        /// Set to true only by RefreshButton, which is reached through the refresh-all event. It
        /// marks the next parameter snapshot as coming from that request rather than from a
        /// selection change.
        /// </summary>
        private bool _isAutoRefresh;
        /// <summary>
        /// Raw per-group drill counts, kept after the tile is built because drill navigation and
        /// GetParameterData pass this list to the drills detail view as Data.
        /// </summary>
        private List<DrillsAndCampaignOverviewResponseDetails> _drillAndCampaignCount;
        /// <summary>
        /// Raw inspection response for the current scope. It stays null when the service returns
        /// nothing, and it is the default Data payload handed to detail views.
        /// </summary>
        private InspectionDashboardDetails _inspectionOverviewCount;
        /// <summary>
        /// Office-inspection overdue response. Only its Moco and Moto finding counts are read, to
        /// build the single overdue-findings tile.
        /// </summary>
        private OfficeInspectionOverdueCountResponse _officeInspectionOverviewCount;
        /// <summary>
        /// The three crew counts are written by separate loaders that run in parallel.
        /// GetSelectedCrews reads them together once all three have finished.
        /// </summary>
        private int _crewContractOverdue;
        private int _crewApprisalOverdue;
        private int _crewApprovalPending;
        /// <summary>
        /// Node type resolved by the last GetMenuItemType call, which means it is refreshed
        /// whenever the MOC or Control of Work loader builds a request.
        /// </summary>
        private UserMenuItemType _userMenuItemType;
        /// <summary>
        /// First item of the last MOC count response. It is forwarded to the MOC detail view
        /// through Parameters.DashboardMOCSummaryCount.
        /// </summary>
        private DashboardMocCountStatisticResponse _dashboardMOCSummaryCount;
        /// <summary>
        /// The request used for the last MOC count, kept so that the MOC detail view can query with
        /// the same menu type, identifiers and ratings.
        /// </summary>
        private VesselDetailForSelectedMenuTypeReq _vesselDetailForSelectedMenuTypeReq;
        /// <summary>
        /// Key-less copy of the Control of Work counts. It is set to all zeros when the service
        /// returns nothing, and it is forwarded as COWdashboardCount.
        /// </summary>
        private OverviewControlOfWorkViewModel _cowDashboardCount;
        /// <summary>
        /// Count of JSA jobs awaiting vessel approval. An empty or failed detail request leaves the
        /// previous value in place.
        /// </summary>
        private int _jsaVesselApprovals;
        /// <summary>
        /// Maps vessels to the management-change node they sit under, built by
        /// GetAddtionalNodeVessel. It is null until the side tree first initialises, and until then
        /// GetVesselMgmtType relies on the side-list type alone.
        /// </summary>
        private List<VesselInfo> _vesselTypeList;
        private DispatcherTimer _refreshTimer;
        /// <summary>
        /// Used for the refresh subscriptions, for navigation publishing and for content-refresh
        /// publishing. It is set once, in the constructor.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Hazardous-occurrence summary for the current scope. It is nulled before each fetch, so
        /// it holds either the latest result or null.
        /// </summary>
        private IncidentDashboardSummary _hazOccsData = null;
        private IList<OverviewHazOccViewModel> _selectedHazOccs;
        /// <summary>
        /// Fleet id passed to detail views as FltId. It is set from a site lookup, or from the node
        /// identifier when the selected type matches none of the named types.
        /// </summary>
        private string _selectedFleetId;
        /// <summary>
        /// Query scope used for the lost-time-injury figure, the drills request and the parameters.
        /// It starts as Fleet in InitialiseSideList and is then remapped on every selection.
        /// </summary>
        private QueryParameterType _selectedParamType;
        /// <summary>
        /// Identifier of the selected side-list node, or null before the first selection. Most
        /// loaders send it together with the type id from GetTypeIdInput.
        /// </summary>
        private string _selectedId;
        /// <summary>
        /// Count of overdue findings for the third office-inspection category. It starts at 0 and
        /// only changes when the extra tiles are hidden and the detail request returns rows.
        /// </summary>
        private int _cyvoFenOverdueFindingCount = 0;
        /// <summary>
        /// The three management flags are computed by GetVesselMgmtType and sent with most count
        /// requests. At most one of them is true at a time.
        /// </summary>
        private bool _isEnteringMgmt;
        private bool _isLeftMgmt;
        private bool _isLeavingMgmt;
        /// <summary>
        /// Accounting company id read from a selected vessel's "CoyId" identifier. It is passed to
        /// detail views as CoyId.
        /// </summary>
        private string _accountingCompanyId;
        /// <summary>
        /// Guard for the work-and-rest request, cleared in a finally block once that request
        /// completes or fails.
        /// </summary>
        private bool _isDataCallInitiated = false;
        #endregion

        #region public-properties
        /// <summary>
        /// Tile header text, taken from the selected node's display text when that node has an
        /// identifier.
        /// </summary>
        private string _header;
        public string Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }

        /// <summary>
        /// Time at which the last RefreshData finished. It is set after the parameters have been
        /// republished.
        /// </summary>
        private DateTime _refreshed;
        public DateTime Refreshed
        {
            get { return _refreshed; }
            set { Set(() => Refreshed, ref _refreshed, value); }
        }

        /// <summary>
        /// Twelve inspection-category tiles, rebuilt on each load. The list is replaced rather than
        /// modified, so bindings see a new collection.
        /// </summary>
        private List<OverviewInspectionsViewModel> _selectedInspections;
        public List<OverviewInspectionsViewModel> SelectedInspections
        {
            get { return _selectedInspections; }
            set { Set(() => SelectedInspections, ref _selectedInspections, value); }
        }

        /// <summary>
        /// A single overdue-findings tile that holds the Moco, Moto and CyvoFen counts side by
        /// side.
        /// </summary>
        private List<OverviewOfficeInspectionsODViewModel> _selectedOfficeInspectionsOD;
        public List<OverviewOfficeInspectionsODViewModel> SelectedOfficeInspectionsOD
        {
            get { return _selectedOfficeInspectionsOD; }
            set { Set(() => SelectedOfficeInspectionsOD, ref _selectedOfficeInspectionsOD, value); }
        }

        /// <summary>
        /// The extra office-inspection tiles are shown only when the group currency is USD. An
        /// unset or blank currency counts as USD, and the setting is compared upper-cased, so "usd"
        /// also matches.
        /// </summary>
        public bool IsMotoMocoVisible 
        {
            get
            {
                string groupCurrency = (VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency)) ? VMService.ModuleService.GlobalSettings.GroupCurrency.ToUpper() : EnumsHelper.GetKeyValue(CurrencyConstants.Usd);
                return groupCurrency == EnumsHelper.GetKeyValue(CurrencyConstants.Usd);
            }
        }

        

        /// <summary>
        /// Four tiles: unsafe act, near miss, accident and incident, with filter indexes 0 to 3.
        /// Only the unsafe-act tile carries mobile observations.
        /// </summary>
        public IList<OverviewHazOccViewModel> SelectedHazOccs
        {
            get { return _selectedHazOccs; }
            set { Set(() => SelectedHazOccs, ref _selectedHazOccs, value); }
        }

        /// <summary>
        /// A single active-JSA tile. Its High count combines three residual-risk levels.
        /// </summary>
        private IList<OverviewJSAViewModel> _selectedJSAs;
        public IList<OverviewJSAViewModel> SelectedJSAs
        {
            get { return _selectedJSAs; }
            set { Set(() => SelectedJSAs, ref _selectedJSAs, value); }
        }

        /// <summary>
        /// A single active-TORVALIX tile holding the summed high-risk and awaiting-approval counts.
        /// </summary>
        private IList<OverviewTORVALIXViewModel> _selectedOSAs;
        public IList<OverviewTORVALIXViewModel> SelectedOSAs
        {
            get { return _selectedOSAs; }
            set { Set(() => SelectedOSAs, ref _selectedOSAs, value); }
        }

        /// <summary>
        /// A single MOC tile built from the first item of the MOC count response.
        /// </summary>
        private IList<OverviewMocViewModel> _selectedMOCs;
        public IList<OverviewMocViewModel> SelectedMOCs
        {
            get { return _selectedMOCs; }
            set { Set(() => SelectedMOCs, ref _selectedMOCs, value); }
        }

        /// <summary>
        /// One tile per certificate type returned by the service, numbered in arrival order.
        /// </summary>
        private List<OverviewCertificatesViewModel> _selectedCertificates;
        public List<OverviewCertificatesViewModel> SelectedCertificates
        {
            get { return _selectedCertificates; }
            set { Set(() => SelectedCertificates, ref _selectedCertificates, value); }
        }

        /// <summary>
        /// Three crew tiles, each with its own content key so that NavigateCrewExecute can choose a
        /// different detail view for each.
        /// </summary>
        private List<OverviewCrewViewModel> _selectedCrew;
        public List<OverviewCrewViewModel> SelectedCrew
        {
            get { return _selectedCrew; }
            set { Set(() => SelectedCrew, ref _selectedCrew, value); }
        }

        /// <summary>
        /// Two replication tiles when data arrives, and an empty list when the service returns
        /// null.
        /// </summary>
        private List<OverviewVesselViewModel> _selectedVesselReplication;
        public List<OverviewVesselViewModel> SelectedVesselReplication
        {
            get { return _selectedVesselReplication; }
            set { Set(() => SelectedVesselReplication, ref _selectedVesselReplication, value); }
        }

        /// <summary>
        /// A single planned-jobs tile holding summed risk and approval counts.
        /// </summary>
        private List<OverviewControlOfWorkViewModel> _selectedControlOfWork;
        public List<OverviewControlOfWorkViewModel> SelectedControlOfWork
        {
            get { return _selectedControlOfWork; }
            set { Set(() => SelectedControlOfWork, ref _selectedControlOfWork, value); }
        }

        /// <summary>
        /// A single violations tile, rebuilt after every work-and-rest request, including failed
        /// ones.
        /// </summary>
        private List<OverviewWorkAndRestViewModel> _workAndRestSummary;
        public List<OverviewWorkAndRestViewModel> WorkAndRestSummary
        {
            get { return _workAndRestSummary; }
            set { Set(() => WorkAndRestSummary, ref _workAndRestSummary, value); }
        }

        /// <summary>
        /// Parameter snapshot handed to detail views. Each navigation and each RefreshData replaces
        /// it with a new object, and RefreshDashboard(param) copies tab, filter and cached counts
        /// out of it.
        /// </summary>
        private DashboardContentParameters _parameters;
        public DashboardContentParameters Parameters
        {
            get { return _parameters; }
            set { Set(() => Parameters, ref _parameters, value); }
        }

        /// <summary>
        /// Side-list filter created in InitialiseSideList. Its SelectedVesselFilter is the source
        /// of the type id, identifiers and management type for every load.
        /// </summary>
        private SideListFilterViewModel _dashboardSideView;
        public SideListFilterViewModel DashboardSideView
        {
            get { return _dashboardSideView; }
            set { Set(() => DashboardSideView, ref _dashboardSideView, value); }
        }

        /// <summary>
        /// A single drills tile holding the "All" group totals.
        /// </summary>
        private List<OverviewDrillAndCampaignViewModel> _drillAndCampaignCountSummary;
        public List<OverviewDrillAndCampaignViewModel> DrillAndCampaignCountSummary
        {
            get { return _drillAndCampaignCountSummary; }
            set { Set(() => DrillAndCampaignCountSummary, ref _drillAndCampaignCountSummary, value); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Subscriptions registered under "OverviewViewModel" are cleared before subscribing, so a
        /// newly created instance does not leave the earlier handlers attached. The tokens are
        /// recorded under the same name. All failures during construction are swallowed.
        /// </summary>
        public OverviewViewModel(IEventAggregator eventAggregator) : base(eventAggregator, "OverviewView", true)
        {
            try
            {
                // Must be assigned before the subscriptions below, because their handlers and
                // NavigateDashboard publish through it.
                _eventAggregator = eventAggregator;
                // Navigation contexts sent with the "Context" token are handed on to HookContext.
                Messenger.Default.Register<INavigationContext>(this, "Context", HookUpNavigationContext);

                _eventAggregator.GetEvent<RefreshAllRequestEvent>().ClearAllSubscriptions("OverviewViewModel");
                // A refresh-all request sets the auto-refresh flag and reloads every tile for the
                // current selection.
                SubscriptionToken refreshAllRequestEvent = _eventAggregator.GetEvent<RefreshAllRequestEvent>().Subscribe(o =>
                {
                    RefreshButton();
                });
                // Records the token under the event name and the same owner name that the clear
                // call above uses.
                AddEventAggregatorDetails("RefreshAllRequestEvent", "OverviewViewModel", refreshAllRequestEvent);

                _eventAggregator.GetEvent<RefreshContentRequestEvent>().ClearAllSubscription("OverviewViewModel");
                // Detail views raise this event with their own parameter object. RefreshDashboard
                // fills that object in from this view model and then republishes it.
                SubscriptionToken refreshContentRequestEvent = _eventAggregator.GetEvent<RefreshContentRequestEvent>().Subscribe(o =>
                {
                    RefreshDashboard(o);
                });
                AddEventAggregatorDetails("RefreshContentRequestEvent", "OverviewViewModel", refreshContentRequestEvent);


                // Work-and-rest tile messages with no token start navigation to the matching
                // detail view.
                Messenger.Default.Register<OverviewWorkAndRestViewModel>(this, NavigateToWorkAndRestViewDetails);

                // The timer is started before the side list. Building the side list also sends the
                // fleet-level lost-time-injury request.
                InitialiseTimer();
                InitialiseSideList();
            }
            catch (Exception) { }
        }
        #endregion

        #region Commands
        #region General

        /// <summary>
        /// Each command is built on first read and cached in its field. This one passes its object
        /// parameter to NavigateReplicationExecute, which expects a two-item list.
        /// </summary>
        private RelayCommand<object> _navigateReplicationCommand;
        public RelayCommand<object> NavigateReplicationCommand
        {
            get
            {
                return _navigateReplicationCommand ?? (_navigateReplicationCommand = new RelayCommand<object>(
                (o) =>
                {
                    NavigateReplicationExecute(o);
                }));
            }
        }

        /// <summary>
        /// Opens the tile's detail view on the default tab 0, using the tile's own filter index.
        /// </summary>
        private RelayCommand<BaseOverviewViewModel> _navigateOpenInspectionsCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateOpenInspectionsCommand
        {
            get
            {
                return _navigateOpenInspectionsCommand ?? (_navigateOpenInspectionsCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o);
                }));
            }
        }

        /// <summary>
        /// Tab 1 of the inspections detail view. The next commands use tabs 2 to 5 in the same way.
        /// </summary>
        private RelayCommand<BaseOverviewViewModel> _navigateOverdueInspectionsCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateOverdueInspectionsCommand
        {
            get
            {
                return _navigateOverdueInspectionsCommand ?? (_navigateOverdueInspectionsCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 1);
                }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateOpenFindingsCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateOpenFindingsCommand
        {
            get
            {
                return _navigateOpenFindingsCommand ?? (_navigateOpenFindingsCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 2);
                }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateOverdueFindingsCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateOverdueFindingsCommand
        {
            get
            {
                return _navigateOverdueFindingsCommand ?? (_navigateOverdueFindingsCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 3);
                }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateNeverDoneInspectionCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateNeverDoneInspectionCommand
        {
            get
            {
                return _navigateNeverDoneInspectionCommand ?? (_navigateNeverDoneInspectionCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 4);
                }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateDueInspectionCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateDueInspectionCommand
        {
            get
            {
                return _navigateDueInspectionCommand ?? (_navigateDueInspectionCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 5);
                }));
            }
        }

        /// <summary>
        /// Tab 0 of the hazardous-occurrence view, with the filter index taken from the tile, which
        /// is 0 to 3 by category.
        /// </summary>
        private RelayCommand<BaseOverviewViewModel> _navigateOpenHazOcsCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateOpenHazOcsCommand
        {
            get
            {
                return _navigateOpenHazOcsCommand ?? (_navigateOpenHazOcsCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o);
                }));
            }
        }
        private RelayCommand<BaseOverviewViewModel> _navigateMobileObservationsHazOcsCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateMobileObservationsHazOcsCommand
        {
            get
            {
                return _navigateMobileObservationsHazOcsCommand ?? (_navigateMobileObservationsHazOcsCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    // The mobile-observation count opens tab 3 of the hazardous-occurrence view.
                    // Open and closed use tabs 1 and 2.
                    NavigateTileExecute(o,3);
                }));
            }
        }

        /// <summary>
        /// Tab 1 of the hazardous-occurrence view. The open-count command above uses tab 0 and the
        /// closed command below uses tab 2.
        /// </summary>
        private RelayCommand<BaseOverviewViewModel> _navigateHazOcsCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateHazOcsCommand
        {
            get
            {
                return _navigateHazOcsCommand ?? (_navigateHazOcsCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o,1);
                }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateClosedHazOcsCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateClosedHazOcsCommand
        {
            get
            {
                return _navigateClosedHazOcsCommand ?? (_navigateClosedHazOcsCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o,2);
                }));
            }
        }

        /// <summary>
        /// Crew tiles use their own navigation, which picks the detail view from the tile's content
        /// key instead of using the tile's view key.
        /// </summary>
        private RelayCommand<object> _navigateCrewCommand;
        public RelayCommand<object> NavigateCrewCommand
        {
            get
            {
                return _navigateCrewCommand ?? (_navigateCrewCommand = new RelayCommand<object>(
                (o) =>
                {
                    NavigateCrewExecute(o);
                }));
            }
        }

        /// <summary>
        /// JSA tile counts open tabs 0 to 4 of the JSA view: all, approval, vessel approval,
        /// reopened and reduced risk.
        /// </summary>
        private RelayCommand<BaseOverviewViewModel> _navigateAllJsaCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateAllJsaCommand
        {
            get
            {
                return _navigateAllJsaCommand ?? (_navigateAllJsaCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o);
                }));
            }
        }

        /// <summary>
        /// The TORVALIX tile opens tab 0 of its view.
        /// </summary>
        private RelayCommand<BaseOverviewViewModel> _navigateAllTorvalixCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateAllTorvalixCommand
        {
            get
            {
                return _navigateAllTorvalixCommand ?? (_navigateAllTorvalixCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o);
                }));
            }
        }


        /// <summary>
        /// The field is named for JSA and holds the approval command, which opens tab 1 of the JSA
        /// view.
        /// </summary>
        private RelayCommand<BaseOverviewViewModel> _navigateApprovalJsaCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateApprovalCommand
        {
            get
            {
                return _navigateApprovalJsaCommand ?? (_navigateApprovalJsaCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 1);
                }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateVesselApprovalCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateVesselApprovalCommand
        {
            get
            {
                return _navigateVesselApprovalCommand ?? (_navigateVesselApprovalCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 2);
                }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateReopenedCountCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateReopenedCountCommand
        {
            get
            {
                return _navigateReopenedCountCommand ?? (_navigateReopenedCountCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 3);
                }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateReducedRiskCountCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateReducedRiskCountCommand
        {
            get
            {
                return _navigateReducedRiskCountCommand ?? (_navigateReducedRiskCountCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 4);
                }));
            }
        }

        /// <summary>
        /// Moto overdue findings open tab 1 of the office-inspection detail view.
        /// </summary>
        private RelayCommand<BaseOverviewViewModel> _navigateMotoOfficeInspections;
        public RelayCommand<BaseOverviewViewModel> NavigateMotoOfficeInspections
        {
            get
            {
                return _navigateMotoOfficeInspections ?? (_navigateMotoOfficeInspections = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o,1);
                }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateMocoOfficeInspections;
        public RelayCommand<BaseOverviewViewModel> NavigateMocoOfficeInspections
        {
            get
            {
                return _navigateMocoOfficeInspections ?? (_navigateMocoOfficeInspections = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    // Tab indices follow the order of the office-inspection detail tabs: 0, then
                    // 1, then 2 for the third count.
                    NavigateTileExecute(o,0);
                }));
            }
        }

        /// <summary>
        /// CyvoFen overdue findings open tab 2 of the office-inspection detail view.
        /// </summary>
        private RelayCommand<BaseOverviewViewModel> _navigateCyvoFenOfficeInspections;
        public RelayCommand<BaseOverviewViewModel> NavigateCyvoFenOfficeInspections
        {
            get
            {
                return _navigateCyvoFenOfficeInspections ?? (_navigateCyvoFenOfficeInspections = new RelayCommand<BaseOverviewViewModel>(
               (o) =>
               {
                   NavigateTileExecute(o, 2);
               }));
            }
        }


        /// <summary>
        /// Overdue certificates open tab 0 and due certificates open tab 1, each filtered by the
        /// tile's certificate index.
        /// </summary>
        private RelayCommand<BaseOverviewViewModel> _navigateOverdueCertificatesCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateOverdueCertificatesCommand
        {
            get
            {
                return _navigateOverdueCertificatesCommand ?? (_navigateOverdueCertificatesCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o);
                }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateDueCertificatesCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateDueCertificatesCommand
        {
            get
            {
                return _navigateDueCertificatesCommand ?? (_navigateDueCertificatesCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 1);
                }));
            }
        }

        /// <summary>
        /// Crew overdue opens tab 0 and crew due opens tab 1, using the generic tile navigation
        /// rather than NavigateCrewExecute.
        /// </summary>
        private RelayCommand<BaseOverviewViewModel> _navigateOverdueCrewCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateOverdueCrewCommand
        {
            get
            {
                return _navigateOverdueCrewCommand ?? (_navigateOverdueCrewCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o);
                }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateDueCrewCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateDueCrewCommand
        {
            get
            {
                return _navigateDueCrewCommand ?? (_navigateDueCrewCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 1);
                }));
            }
        }

        /// <summary>
        /// All three replication windows open the same tab 2 and rely on the tile's own filter
        /// index.
        /// </summary>
        private RelayCommand<BaseOverviewViewModel> _navigateVesselReplicationFiveCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateVesselReplicationFiveCommand
        {
            get
            {
                return _navigateVesselReplicationFiveCommand ?? (_navigateVesselReplicationFiveCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 2);
                }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateVesselReplicationTwoCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateVesselReplicationTwoCommand
        {
            get
            {
                return _navigateVesselReplicationTwoCommand ?? (_navigateVesselReplicationTwoCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 2);
                }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateVesselReplicationOneCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateVesselReplicationOneCommand
        {
            get
            {
                return _navigateVesselReplicationOneCommand ?? (_navigateVesselReplicationOneCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 2);
                }));
            }
        }
           
        /// <summary>
        /// MOC counts open tabs 0, 1 and 2 for approval pending, request for change and final
        /// approval.
        /// </summary>
        private RelayCommand<BaseOverviewViewModel> _navigateMOCApprovalPending;
        public RelayCommand<BaseOverviewViewModel> NavigateMOCApprovalPending
        {
            get
            {
                return _navigateMOCApprovalPending ?? (_navigateMOCApprovalPending = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o);
                }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateMOCRequestForChange;
        public RelayCommand<BaseOverviewViewModel> NavigateMOCRequestForChange
        {
            get
            {
                return _navigateMOCRequestForChange ?? (_navigateMOCRequestForChange = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 1);
                }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateMOCFinalApproval;
        public RelayCommand<BaseOverviewViewModel> NavigateMOCFinalApproval
        {
            get
            {
                return _navigateMOCFinalApproval ?? (_navigateMOCFinalApproval = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 2);
                }));
            }
        }

        /// <summary>
        /// Control of Work risk counts open tabs 0 to 2 for high, medium and low risk. Awaiting
        /// approval opens tab 3.
        /// </summary>
        private RelayCommand<BaseOverviewViewModel> _navigateCOWHighRiskCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateCOWHighRiskCommand
        {
            get
            {
                return _navigateCOWHighRiskCommand ?? (_navigateCOWHighRiskCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o);
                }));
            }
        }
        private RelayCommand<BaseOverviewViewModel> _navigateCOWMediumRiskCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateCOWMediumRiskCommand
        {
            get
            {
                return _navigateCOWMediumRiskCommand ?? (_navigateCOWMediumRiskCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 1);
                }));
            }
        }
        private RelayCommand<BaseOverviewViewModel> _navigateCOWLowRiskCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateCOWLowRiskCommand
        {
            get
            {
                return _navigateCOWLowRiskCommand ?? (_navigateCOWLowRiskCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 2);
                }));
            }
        }
        private RelayCommand<BaseOverviewViewModel> _navigateCOWAwaitingApprovalCommand;
        public RelayCommand<BaseOverviewViewModel> NavigateCOWAwaitingApprovalCommand
        {
            get
            {
                return _navigateCOWAwaitingApprovalCommand ?? (_navigateCOWAwaitingApprovalCommand = new RelayCommand<BaseOverviewViewModel>(
                (o) =>
                {
                    NavigateTileExecute(o, 3);
                }));
            }
        }

        #endregion

        #region Navigation

        /// <summary>
        /// The module commands below leave the dashboard for a module's own start page through the
        /// module navigation service. They do not build Parameters.
        /// </summary>
        private RelayCommand _navigateToProcurementModuleCommand;
        public RelayCommand NavigateToProcurementModuleCommand
        {
            get
            {
                return _navigateToProcurementModuleCommand ?? (_navigateToProcurementModuleCommand = new RelayCommand(
                    NavigateToProcurementModule));
            }
        }

        private RelayCommand _navigateToHazOccModuleCommand;
        public RelayCommand NavigateToHazOccModuleCommand
        {
            get
            {
                return _navigateToHazOccModuleCommand ?? (_navigateToHazOccModuleCommand = new RelayCommand(
                    NavigateToHazOccModule));
            }
        }

        private RelayCommand _navigateToJSAModuleCommand;
        public RelayCommand NavigateToJSAModuleCommand
        {
            get
            {
                return _navigateToJSAModuleCommand ?? (_navigateToJSAModuleCommand = new RelayCommand(
                    NavigateToJSAModule));
            }
        }

        private RelayCommand _navigateToTORVALIXModuleCommand;
        public RelayCommand NavigateToTORVALIXModuleCommand
        {
            get
            {
                return _navigateToTORVALIXModuleCommand ?? (_navigateToTORVALIXModuleCommand = new RelayCommand(
                    NavigateToTORVALIXModule));
            }
        }

        private RelayCommand _navigateToVesselCertificatesModuleCommand;
        public RelayCommand NavigateToVesselCertificatesModuleCommand
        {
            get
            {
                return _navigateToVesselCertificatesModuleCommand ?? (_navigateToVesselCertificatesModuleCommand = new RelayCommand(
                    NavigateToVesselCertificatesModule));
            }
        }

        private RelayCommand _navigateToCrewModuleCommand;
        public RelayCommand NavigateToCrewModuleCommand
        {
            get
            {
                return _navigateToCrewModuleCommand ?? (_navigateToCrewModuleCommand = new RelayCommand(
                    NavigateToCrewModule));
            }
        }

        /// <summary>
        /// The only module command with a can-execute check, and that check returns true.
        /// </summary>
        private RelayCommand _navigateToInspectionsModuleCommand;
        public RelayCommand NavigateToInspectionsModuleCommand
        {
            get
            {
                return _navigateToInspectionsModuleCommand ?? (_navigateToInspectionsModuleCommand = new RelayCommand(
                    NavigateToInspectionsModule, CanNavigateToInspectionsModule));
            }
        }

        private RelayCommand _navigateToVesselReplicationCommand;
        public RelayCommand NavigateToVesselReplicationCommand
        {
            get
            {
                return _navigateToVesselReplicationCommand ?? (_navigateToVesselReplicationCommand = new RelayCommand(
                    NavigateToVesselReplication));
            }
        }

        /// <summary>
        /// Takes the work-and-rest tile itself, so that its filter index and selected date travel
        /// to the detail view.
        /// </summary>
        private RelayCommand<OverviewWorkAndRestViewModel> _navigateToWorkAndRestCommand;
        public RelayCommand<OverviewWorkAndRestViewModel> NavigateToWorkAndRestCommand
        {
            get
            {
                return _navigateToWorkAndRestCommand ?? (_navigateToWorkAndRestCommand = new RelayCommand<OverviewWorkAndRestViewModel>(
                    (o) =>
                    {
                        NavigateToWorkAndRestExecute(o);
                    }));
            }
        }

        /// <summary>
        /// Opens the work-and-rest admin view rather than a dashboard detail view.
        /// </summary>
        private RelayCommand _navigateToWorkAndRestModuleCommand;
        public RelayCommand NavigateToWorkAndRestModuleCommand
        {
            get
            {
                return _navigateToWorkAndRestModuleCommand ?? (_navigateToWorkAndRestModuleCommand = new RelayCommand(
                    NavigateToWorkAndRestView));
            }
        }

        /// <summary>
        /// The drill commands open tabs 0 to 3 of the drills view: not planned, due, overdue and
        /// reschedule requested.
        /// </summary>
        private RelayCommand<object> _navigateToNotPlannedDrillsCampaignCommand;
        public RelayCommand<object> NavigateToNotPlannedDrillsCampaignCommand
        {
            get
            {
                return _navigateToNotPlannedDrillsCampaignCommand ?? (_navigateToNotPlannedDrillsCampaignCommand = new RelayCommand<object>(
                     (obj) =>
                     {
                         NavigateToDrillsAndCampaign(obj);
                     }));
            }
        }

        private RelayCommand<object> _navigateToDueDrillsCampaignCommand;
        public RelayCommand<object> NavigateToDueDrillsCampaignCommand
        {
            get
            {
                return _navigateToDueDrillsCampaignCommand ?? (_navigateToDueDrillsCampaignCommand = new RelayCommand<object>(
                     (obj) =>
                     {
                         NavigateToDrillsAndCampaign(obj, 1);
                     }));
            }
        }

        private RelayCommand<object> _navigateToOverdueDrillsCampaignCommand;
        public RelayCommand<object> NavigateToOverdueDrillsCampaignCommand
        {
            get
            {
                return _navigateToOverdueDrillsCampaignCommand ?? (_navigateToOverdueDrillsCampaignCommand = new RelayCommand<object>(
                     (obj) =>
                     {
                         NavigateToDrillsAndCampaign(obj, 2);
                     }));
            }
        }

        private RelayCommand _navigateToDrillAndCampignModuleCommand;
        public RelayCommand NavigateToDrillAndCampignModuleCommand
        {
            get
            {
                return _navigateToDrillAndCampignModuleCommand ?? (_navigateToDrillAndCampignModuleCommand = new RelayCommand(
                    NavigateDrillAndCampignModule));
            }
        }

        private RelayCommand _navigateToMOCModuleCommand;
        public RelayCommand NavigateToMocModuleCommand
        {
            get
            {
                return _navigateToMOCModuleCommand ?? (_navigateToMOCModuleCommand = new RelayCommand(
                    NavigateMOCModule));
            }
        }


        private RelayCommand _navigateToOfficeInspectionModuleCommand;
        public RelayCommand NavigateToOfficeInspectionModuleCommand
        {
            get
            {
                return _navigateToOfficeInspectionModuleCommand ?? (_navigateToOfficeInspectionModuleCommand = new RelayCommand(
                    NavigateOfficeInspectionModule));
            }
        }

        private RelayCommand _navigateToControlOfWorkModuleCommand;
        public RelayCommand NavigateToControlOfWorkModuleCommand
        {
            get
            {
                return _navigateToControlOfWorkModuleCommand ?? (_navigateToControlOfWorkModuleCommand = new RelayCommand(
                    NavigateControlOfWorkOverviewModule));
            }
        }

        private RelayCommand<object> _navigateToRescheduleDrillsCampaignCommand;
        public RelayCommand<object> NavigateToRescheduleDrillsCampaignCommand
        {
            get
            {
                return _navigateToRescheduleDrillsCampaignCommand ?? (_navigateToRescheduleDrillsCampaignCommand = new RelayCommand<object>(
                     (obj) =>
                     {
                         NavigateToDrillsAndCampaign(obj, 3);
                     }));
            }
        }

        #endregion
        #endregion

        #region Private-Methods

        /// <summary>
        /// Forwards the context delivered through the messenger to the base class's HookContext.
        /// </summary>
        private void HookUpNavigationContext(INavigationContext context)
        {
            HookContext(context);
        }

        /// <summary>
        /// Creates the side list with FilterVessels as its selection callback. Loading starts from
        /// the tree-initialised event, not from here. The lost-time-injury figure is requested at
        /// fleet level right away.
        /// </summary>
        private async void InitialiseSideList()
        {
            // Passing FilterVessels as the callback means that each selection in the side list
            // reloads the scope and every tile.
            DashboardSideView = new SideListFilterViewModel(NavigationContext, true, FilterVessels);
            // Attached before any load, so the first full RefreshData is started from
            // GetAddtionalNodeVessel once the tree exists.
            DashboardSideView.OnVesselTreeInitialised += GetAdditionalNodes;
            if (DashboardSideView != null && DashboardSideView.VesselLookup != null)
            {
                // Starts the side list without restricting it to vessels currently in management.
                DashboardSideView.VesselLookup.IsVesselsCurrentlyInManagement = false;
            }
            // Fleet scope with _selectedId still null. The fleet branch of RefreshLTI ignores the
            // identifier in any case.
            _selectedParamType = QueryParameterType.Fleet;
            RefreshLTI(_selectedId, _selectedParamType);
        }

        /// <summary>
        /// Runs once the side tree is built, and only for the entering, leaving and left management
        /// nodes. It does not await the lookup.
        /// </summary>
        private void GetAdditionalNodes()
        {
            // Only top-level nodes of the entering, leaving and left types are expanded. The two
            // rest types are not.
            var data = DashboardSideView.Vessels.Where(x => x.Entity.UserMenuItemType == UserMenuItemType.MyManagementEntering|| x.Entity.UserMenuItemType == UserMenuItemType.MyManagementLeaving
                                                         || x.Entity.UserMenuItemType == UserMenuItemType.MyManagementLeft).ToList();
            var additionalNodes = data.Select(x => x.Entity).ToList();
            // The lookup runs on its own and ends by calling RefreshData, so the first load
            // follows the tree initialisation.
            var currNavigationList = GetAddtionalNodeVessel(additionalNodes);
        }

        /// <summary>
        /// Expands each management-change node one level to learn which vessels sit under it.
        /// GetVesselMgmtType later uses that list to override the node type of a selected vessel.
        /// </summary>
        private async Task GetAddtionalNodeVessel(List<UserMenuItem> additionalNodes)
        {
            var additionalNodesWithVessel = new List<UserMenuItem>();
            // The list is reset before the requests, so it stays empty until the node answers have
            // been collected below.
            _vesselTypeList = new List<VesselInfo>();
            foreach (var item in additionalNodes)
            {
                // A fresh token per node request releases the one used for the previous node.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // Each request carries one management node with ShowVessels set to false. The
                // answer's Children are read below as that node's vessels.
                var req = new EvraTo.Framework.Common.Model.VesselSharedService.GetNavigationTreeLevelRequest()
                {
                    Item = item,
                    ShowVessels = false,
                };

                var res = await VMService.DataService.VesselServiceCoreAPI.GetNavigationTreeLevel(req, token);
                // A failed request answers null; it is skipped so the other nodes still load.
                if (res != null)
                {
                    additionalNodesWithVessel.Add(res);
                }
            }
            if (additionalNodesWithVessel != null && additionalNodesWithVessel.Any())
            {
                // Each child becomes one entry tagged with its node's type. For example, a Leaving
                // node with children V1 (other identifier c1) and V2 (no identifiers) gives (V1,
                // Leaving, c1) and (V2, Leaving, "").
                foreach (var data in additionalNodesWithVessel) 
                {
                    foreach (var item in data.Children)
                    {
                        _vesselTypeList.Add(new VesselInfo()
                        {
                            VesselId = item.Identifier,
                            MgmtType = data.UserMenuItemType,
                            CoyId = (item.OtherIdentifiers != null && item.OtherIdentifiers.Any() ? Convert.ToString(item.OtherIdentifiers.FirstOrDefault().Value) : string.Empty)
                        });
                    }
                }
            }
           
            // The first full load waits until the vessel list exists, so the management flags are
            // correct from the start.
            RefreshData();
        }

        /// <summary>
        /// Called from the refresh-all subscription without being awaited. The flag is set first so
        /// that the next parameter snapshot carries it.
        /// </summary>
        private async Task RefreshButton()
        {
            _isAutoRefresh = true;
            RefreshData();
        }
        /// <summary>
        /// Fetches the days-without-lost-time-injury figure for the current scope and broadcasts it
        /// on the "HSEQManagerLTIToken" channel. Fleet scope always sends an empty identifier.
        /// Parameter types other than the four handled here broadcast 0.
        /// </summary>
        protected async void RefreshLTI(string identifier, QueryParameterType parameterType)
        {
            int LTI = 0;
            // The four handled branches differ only in the scope passed. Company, Vessel and
            // MyVessel forward the identifier unchanged.
            if (parameterType == QueryParameterType.Fleet)
            {
                LTI = await VMService.DataService.SuperintendentDashboardService.GetLTIDaysValueByParameterType(QueryParameterType.Fleet, "");
            }
            else if(parameterType == QueryParameterType.Company)
            {
                LTI = await VMService.DataService.SuperintendentDashboardService.GetLTIDaysValueByParameterType(QueryParameterType.Company, identifier);
            }
            else if(parameterType == QueryParameterType.Vessel)
            {
                LTI = await VMService.DataService.SuperintendentDashboardService.GetLTIDaysValueByParameterType(QueryParameterType.Vessel, identifier);
            }
            else if(parameterType == QueryParameterType.MyVessel)
            {
                LTI = await VMService.DataService.SuperintendentDashboardService.GetLTIDaysValueByParameterType(QueryParameterType.MyVessel, identifier);
            }

            // Sent even for an unhandled scope, so listeners on this token get a value for each
            // call.
            Messenger.Default.Send(LTI, "HSEQManagerLTIToken");
        }

        /// <summary>
        /// The parameter is a two-item list: a title, then the replication type. "Manual
        /// Replication" gives filter 1, "Auto Replication" gives 2, and anything else gives 0. The
        /// detail view opens on tab 2.
        /// </summary>
        private async Task NavigateReplicationExecute(object parameter)
        {
            if(parameter != null)
            {
                // The parameter must be a List<object>. Item 0 is read as the title and item 1 as
                // the replication type.
                var items = (List<Object>)parameter;
                int filterIndex = 0;
                string title = string.Empty;
                if (items != null)
                {
                    title = items[0] as string;
                    string type = items[1] as string;
                    if (!string.IsNullOrWhiteSpace(type) && type.Equals("Manual Replication"))
                    {
                        filterIndex = 1;
                    }
                    else if (!string.IsNullOrWhiteSpace(type) && type.Equals("Auto Replication"))
                    {
                        filterIndex = 2;
                    }
                }
                // For ["T", "Auto Replication"] this builds Parameters with tab 2, filter 2, the
                // VesselStatusMaxView key and "T" as the additional property, and then publishes
                // the navigation.
                RefreshDashboard(2, filterIndex, "VesselStatusMaxView", title);
                await NavigateDashboard("TargetsContentKey", "VesselStatusMaxView");
            }
        }


        /// <summary>
        /// Builds the twelve inspection-category tiles. The third constructor argument is the
        /// filter index the detail view opens with, so the indices do not follow display order:
        /// Flag uses 2 but is shown fifth, and 11 is not used.
        /// </summary>
        private async Task GetInspectionsOverview(CancellationToken token)
        {
            // The type id comes from the side-list selection and is -1 when nothing is selected.
            var typeId = GetTypeIdInput();
            try
            {
                // The only loader given the RefreshData token. The management flags and identifier
                // narrow the counts to the selected scope.
                _inspectionOverviewCount = await VMService.DataService.SuperintendentDashboardService.GetHseqManagerInspectionCountV3(typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId, token);
                if (_inspectionOverviewCount != null)
                {
                    // Each count falls back to 0 when the service leaves it null. The Flag, PSC,
                    // OMV and CDI tiles set InspectionNeverDone to null instead, while the
                    // zero-filled fallback below sets it to 0 for all twelve tiles.
                    SelectedInspections = new List<OverviewInspectionsViewModel>()
                {
                    new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 0)
                    {
                        // A label sent by the service replaces the built-in title. The built-in
                        // title is used when the label is empty.
                        Title = !string.IsNullOrEmpty(_inspectionOverviewCount.InternalAuditsLabel) ? _inspectionOverviewCount.InternalAuditsLabel : "Internal Audits",
                        OpenInspections = _inspectionOverviewCount.InternalAuditsRecent ?? 0,
                        OverdueInspections = _inspectionOverviewCount.InternalAuditsOverdue ?? 0,
                        OpenFindings = _inspectionOverviewCount.InternalAuditsOpenFindings ?? 0,
                        OverdueFindings = _inspectionOverviewCount.InternalAuditsOverdueFindings ?? 0,
                        InspectionNeverDone = _inspectionOverviewCount.InternalAuditsNeverDone ?? 0,
                        DueInspections = _inspectionOverviewCount.InternalAuditsDue ?? 0,
                    },
                    new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 1)
                    {
                        Title = !string.IsNullOrEmpty(_inspectionOverviewCount.ExternalAuditsLabel) ? _inspectionOverviewCount.ExternalAuditsLabel : "External Audits",
                       OpenInspections = _inspectionOverviewCount.ExternalAuditsRecent ?? 0,
                        OverdueInspections = _inspectionOverviewCount.ExternalAuditsOverdue ?? 0,
                        OpenFindings = _inspectionOverviewCount.ExternalAuditsOpenFindings ?? 0,
                        OverdueFindings = _inspectionOverviewCount.ExternalAuditsOverdueFindings ?? 0,
                        InspectionNeverDone = _inspectionOverviewCount.ExternalAuditsNeverDone ?? 0,
                        DueInspections = _inspectionOverviewCount.ExternalAuditsDue ?? 0,
                    },
                    new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 3)
                    {
                        Title = !string.IsNullOrEmpty(_inspectionOverviewCount.EnvComplianceLabel) ? _inspectionOverviewCount.EnvComplianceLabel : "Env. Compliance",                       
                        OpenInspections = _inspectionOverviewCount.EnvironmentalComplianceRecent ?? 0,
                        OverdueInspections = _inspectionOverviewCount.EnvironmentalComplianceOverdue ?? 0,
                        OpenFindings = _inspectionOverviewCount.EnvironmentalComplianceOpenFindings ?? 0,
                        OverdueFindings = _inspectionOverviewCount.EnvironmentalComplianceOverdueFindings ?? 0,
                        InspectionNeverDone = _inspectionOverviewCount.EnvironmentalComplianceNeverDone ?? 0,
                        DueInspections = _inspectionOverviewCount.EnvironmentalComplianceDue ?? 0,
                    },
                    new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 4)
                    {
                        Title = !string.IsNullOrEmpty(_inspectionOverviewCount.NavigationLabel) ? _inspectionOverviewCount.NavigationLabel : "Navigation",                      
                        OpenInspections = _inspectionOverviewCount.NavigationAuditRecent ?? 0,
                        OverdueInspections = _inspectionOverviewCount.NavigationAuditOverdue ?? 0,
                        OpenFindings = _inspectionOverviewCount.NavigationAuditOpenFindings ?? 0,
                        OverdueFindings = _inspectionOverviewCount.NavigationAuditOverdueFindings ?? 0,
                        InspectionNeverDone = _inspectionOverviewCount.NavigationAuditNeverDone ?? 0,
                        DueInspections = _inspectionOverviewCount.NavigationAuditDue ?? 0,
                    },
                    new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 2)
                    {
                        Title = !string.IsNullOrEmpty(_inspectionOverviewCount.FlagLabel) ? _inspectionOverviewCount.FlagLabel : "Flag",                       
                        OpenInspections= _inspectionOverviewCount.FlagRecent ?? 0,
                        OverdueInspections = _inspectionOverviewCount.FlagOverdue ?? 0,
                        OpenFindings = _inspectionOverviewCount.FlagOpenFindings ?? 0,
                        OverdueFindings = _inspectionOverviewCount.FlagOverdueFindings ?? 0,
                        InspectionNeverDone = null,
                        DueInspections = _inspectionOverviewCount.FlagDue ?? 0,
                    },
                    new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 5)
                    {
                        Title = !string.IsNullOrEmpty(_inspectionOverviewCount.PortStateCallLabel) ? _inspectionOverviewCount.PortStateCallLabel : "PSC",                       
                        OpenInspections = _inspectionOverviewCount.PortStateControlRecent ?? 0,
                        OverdueInspections = _inspectionOverviewCount.PortStateControlOverdue ?? 0,
                        OpenFindings = _inspectionOverviewCount.PortStateControlOpenFindings ?? 0,
                        OverdueFindings = _inspectionOverviewCount.PortStateControlOverdueFindings ?? 0,
                        InspectionNeverDone = null,
                        DueInspections = _inspectionOverviewCount.PortStateControlDue ?? 0,
                    },
                    new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 6)
                    {
                        Title = !string.IsNullOrEmpty(_inspectionOverviewCount.OilMajorvettingLabel) ? _inspectionOverviewCount.OilMajorvettingLabel : "OMV",                       
                        OpenInspections = _inspectionOverviewCount.OilMajorVettingRecent ?? 0,
                        OverdueInspections = _inspectionOverviewCount.OilMajorVettingOverdue ?? 0,
                        OpenFindings = _inspectionOverviewCount.OilMajorVettingOpenFindings ?? 0,
                        OverdueFindings = _inspectionOverviewCount.OilMajorVettingOverdueFindings ?? 0,
                        InspectionNeverDone = null,
                        DueInspections = _inspectionOverviewCount.OilMajorVettingDue ?? 0,
                    },
                    new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 7)
                    {
                        Title = !string.IsNullOrEmpty(_inspectionOverviewCount.CDIInspectionLabel) ? _inspectionOverviewCount.CDIInspectionLabel : "CDI",                       
                        OpenInspections = _inspectionOverviewCount.CDIRecent ?? 0,
                        OverdueInspections =_inspectionOverviewCount.CDIOverdue ?? 0,
                        OpenFindings = _inspectionOverviewCount.CDIOpenFindings ?? 0,
                        OverdueFindings = _inspectionOverviewCount.CDIOverdueFindings ?? 0,
                        InspectionNeverDone = null,
                        DueInspections = _inspectionOverviewCount.CDIDue ?? 0,
                    },
                    new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 8)
                    {
                        Title = !string.IsNullOrEmpty(_inspectionOverviewCount.CoCLabel) ? _inspectionOverviewCount.CoCLabel : "CoC",                       
                        OpenInspections= _inspectionOverviewCount.COCRecent ?? 0,
                        OverdueInspections = _inspectionOverviewCount.COCOverdue ?? 0,
                        OpenFindings = _inspectionOverviewCount.COCOpenFindings ?? 0,
                        OverdueFindings = _inspectionOverviewCount.COCOverdueFindings ?? 0,
                        InspectionNeverDone = _inspectionOverviewCount.COCNeverDone ?? 0,
                        DueInspections = _inspectionOverviewCount.COCDue ?? 0,
                    },
                    new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 9)
                    {
                        Title = !string.IsNullOrEmpty(_inspectionOverviewCount.CargoAuditLabel) ? _inspectionOverviewCount.CargoAuditLabel : "Cargo Audit",                       
                        OpenInspections = _inspectionOverviewCount.CargoAuditsRecent ?? 0,
                        OverdueInspections = _inspectionOverviewCount.CargoAuditsOverdue ?? 0,
                        OpenFindings = _inspectionOverviewCount.CargoAuditsOpenFindings ?? 0,
                        OverdueFindings = _inspectionOverviewCount.CargoAuditsOverdueFindings ?? 0,
                        InspectionNeverDone = _inspectionOverviewCount.CargoAuditsNeverDone ?? 0,
                        DueInspections = _inspectionOverviewCount.CargoAuditsDue ?? 0,
                    },
                    new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 10)
                    {                       
                        Title = !string.IsNullOrEmpty(_inspectionOverviewCount.CyberSecurityLabel) ? _inspectionOverviewCount.CyberSecurityLabel : "Cyber Security",
                        OpenInspections =_inspectionOverviewCount.CyberSecurityAuditRecent ?? 0,
                        OverdueInspections = _inspectionOverviewCount.CyberSecurityAuditOverdue ?? 0,
                        OpenFindings = _inspectionOverviewCount.CyberSecurityAuditOpenFindings ?? 0,
                        OverdueFindings = _inspectionOverviewCount.CyberSecurityAuditOverdueFindings ?? 0,
                        InspectionNeverDone = _inspectionOverviewCount.CyberSecurityAuditNeverDone ?? 0,
                        DueInspections = _inspectionOverviewCount.CyberSecurityAuditDue ?? 0,
                    },
                    new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 12)
                    {
                        Title = "Other",                       
                        OpenInspections =_inspectionOverviewCount.OtherRecent ?? 0,
                        OverdueInspections = _inspectionOverviewCount.OtherOverdue ?? 0,
                        OpenFindings = _inspectionOverviewCount.OtherOpenFindings ?? 0,
                        OverdueFindings = _inspectionOverviewCount.OtherOverdueFindings ?? 0,
                        InspectionNeverDone = _inspectionOverviewCount.OtherNeverDone ?? 0,
                        DueInspections = _inspectionOverviewCount.OtherDue ?? 0,
                    }
                };
                } else
                    SelectedInspections = new List<OverviewInspectionsViewModel>()
                    {
                        new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 0)
                        {
                            // With no response there are no labels, so the fallback tiles use only
                            // the built-in titles, with the same order and filter indexes as
                            // above.
                            Title = "Internal Audits",
                            OpenFindings = 0,
                            OpenInspections = 0,
                            OverdueFindings = 0,
                            OverdueInspections = 0,
                            InspectionNeverDone = 0,
                            DueInspections = 0,
                        },
                        new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 1)
                        {
                            Title = "External Audits",
                            OpenFindings = 0,
                            OpenInspections = 0,
                            OverdueFindings = 0,
                            OverdueInspections = 0,
                            InspectionNeverDone = 0,
                            DueInspections = 0,
                        },
                        new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 3)
                        {
                            Title = "Env. Compliance",
                            OpenFindings = 0,
                            OpenInspections = 0,
                            OverdueFindings = 0,
                            OverdueInspections = 0,
                            InspectionNeverDone = 0,
                            DueInspections = 0,
                        },
                        new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 4)
                        {
                            Title = "Navigation",
                            OpenFindings = 0,
                            OpenInspections = 0,
                            OverdueFindings = 0,
                            OverdueInspections = 0,
                            InspectionNeverDone = 0,
                            DueInspections = 0,
                        },
                        new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 2)
                        {
                            Title = "Flag",
                            OpenFindings = 0,
                            OpenInspections = 0,
                            OverdueFindings = 0,
                            OverdueInspections = 0,
                            InspectionNeverDone = 0,
                            DueInspections = 0,
                        },
                        new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 5)
                        {
                            Title = "PSC",
                            OpenFindings = 0,
                            OpenInspections = 0,
                            OverdueFindings = 0,
                            OverdueInspections = 0,
                            InspectionNeverDone = 0,
                            DueInspections = 0,
                        },
                        new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 6)
                        {
                            Title = "OMV",
                            OpenFindings = 0,
                            OpenInspections = 0,
                            OverdueFindings = 0,
                            OverdueInspections = 0,
                            InspectionNeverDone = 0,
                            DueInspections = 0,
                        },
                        new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 7)
                        {
                            Title = "CDI",
                            OpenFindings = 0,
                            OpenInspections = 0,
                            OverdueFindings = 0,
                            OverdueInspections = 0,
                            InspectionNeverDone = 0,
                            DueInspections = 0,
                        },
                        new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 8)
                        {
                            Title = "CoC",
                            OpenFindings = 0,
                            OpenInspections = 0,
                            OverdueFindings = 0,
                            OverdueInspections = 0,
                            InspectionNeverDone = 0,
                            DueInspections = 0,
                        },
                        new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 9)
                        {
                            Title = "Cargo Audit",
                            OpenInspections =0,
                            OverdueInspections = 0,
                            OpenFindings = 0,
                            OverdueFindings = 0,
                            InspectionNeverDone = 0,
                            DueInspections = 0,
                        },
                        new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 10)
                        {
                            Title = "Cyber Security",
                            OpenInspections =0,
                            OverdueInspections = 0,
                            OpenFindings = 0,
                            OverdueFindings = 0,
                            InspectionNeverDone = 0,
                            DueInspections = 0,
                        },
                        new OverviewInspectionsViewModel("TargetsContentKey", "HSEQManagerActivitiesView", 12)
                        {
                            Title = "Other",
                            OpenInspections = 0,
                            OverdueInspections = 0,
                            OpenFindings = 0,
                            OverdueFindings = 0,
                            InspectionNeverDone = 0,
                            DueInspections = 0,
                        }

                };
            }
            catch
            {

            }
        }

        /// <summary>
        /// The overdue-finding counts for office inspections. The third count is only fetched when
        /// the extra office tiles are hidden.
        /// </summary>
        private async Task GetOfficeInspectionsOD()
        {
           
            try
            {
                // Requested without the selection, type id or management flags.
                _officeInspectionOverviewCount = await VMService.DataService.SuperintendentDashboardService.GetOfficeInspectionsOverdueCount();
                // IsMotoMocoVisible is checked again on each load, so a change in the group
                // currency takes effect at the next refresh.
                if (!IsMotoMocoVisible)
                {
                    await GetCyvoFenInspectionsOverdue();
                }

                // For example, Moco 3 and Moto 1 with a CyvoFen count still at 0 give one tile
                // showing 3, 1 and 0.
                if (_officeInspectionOverviewCount != null)
                    SelectedOfficeInspectionsOD = new List<OverviewOfficeInspectionsODViewModel>()
                { 
                    new OverviewOfficeInspectionsODViewModel("OfficeInspectionsODContentKey", "OfficeInspectionsODMaxView", 0)
                    {
                        Title = "Overdue Findings",
                        MocoOverdueFindingsCount = _officeInspectionOverviewCount.MocoOverdueFindingsCount,
                        MotoOverdueFindingsCount = _officeInspectionOverviewCount.MotoOverdueFindingsCount,
                        CyvoFenOverdueFindingsCount = _cyvoFenOverdueFindingCount
                    }
                };
                else
                    SelectedOfficeInspectionsOD = new List<OverviewOfficeInspectionsODViewModel>()
                { 
                    new OverviewOfficeInspectionsODViewModel("OfficeInspectionsODContentKey", "OfficeInspectionsODMaxView", 0)
                    {
                        // The null case zeroes all three counts, including CyvoFen, although
                        // _cyvoFenOverdueFindingCount itself keeps its value.
                        Title = "Overdue Findings",
                        MotoOverdueFindingsCount = 0,
                        MocoOverdueFindingsCount = 0,
                        CyvoFenOverdueFindingsCount = 0
                    }
                };
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The count is the number of detail rows returned. On an empty or failed result the count
        /// keeps its previous value.
        /// </summary>
        private async Task GetCyvoFenInspectionsOverdue()
        {
            try
            {
                // The request passes a fixed identifier string, so the count does not depend on
                // the side-list selection.
                var table = await VMService.DataService.SuperintendentDashboardService.GetOfficeInspectionOverdueDetailsResponse("RSAA00000007");
                if (table != null && table.Any())
                {
                    // The count is the number of returned rows. For example, 7 detail rows give 7.
                    _cyvoFenOverdueFindingCount = table.Count;
                }
            }
            catch (Exception) { }
        }


        /// <summary>
        /// The counts are cleared before the call, so a failed call shows the zero tiles and does
        /// not pass stale data to detail views.
        /// </summary>
        private async Task GetHazOcsOverview()
        {
            var typeId = GetTypeIdInput();
            _hazOccsData = null;
            try
            {
                // No cancellation token is passed, so a newer refresh does not stop this call.
                _hazOccsData = await VMService.DataService.SuperintendentDashboardService.GetHazOcsSummaryForMinViewNew(typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);
            }
            catch (Exception) { }

            // Filter indexes 0 to 3 follow the tile order and are used as the filter when a count
            // opens the detail view.
            if (_hazOccsData != null)
                SelectedHazOccs = new List<OverviewHazOccViewModel>()
                { 
                    new OverviewHazOccViewModel("HazardousOccurrencesContentKey", "HSEQManagerHazardousOccurencesMaxView", 0)
                    {
                        Title = "Unsafe Act",
                        New = _hazOccsData.ObservationNew,
                        Open = _hazOccsData.ObservationOpen,
                        Closed = _hazOccsData.ObservationClosed,
                        MobileObservations = _hazOccsData.MobileObservationNew
                    },
                    new OverviewHazOccViewModel("HazardousOccurrencesContentKey", "HSEQManagerHazardousOccurencesMaxView", 1)
                    {
                        Title = "Near Miss",
                        New = _hazOccsData.NearMissNew,
                        Open = _hazOccsData.NearMissOpen,
                        Closed = _hazOccsData.NearMissClosed,
                    },
                    new OverviewHazOccViewModel("HazardousOccurrencesContentKey", "HSEQManagerHazardousOccurencesMaxView", 2)
                    {
                        Title = "Accident",
                        New= _hazOccsData.AccidentNew,
                        Open = _hazOccsData.AccidentOpen,
                        Closed = _hazOccsData.AccidentClosed,
                    },
                    new OverviewHazOccViewModel("HazardousOccurrencesContentKey", "HSEQManagerHazardousOccurencesMaxView", 3)
                    {
                        Title = "Incident",
                        New = _hazOccsData.IncidentNew,
                        Open = _hazOccsData.IncidentOpen,
                        Closed = _hazOccsData.IncidentClosed,
                    }
                };
            else
                SelectedHazOccs = new List<OverviewHazOccViewModel>()
                {
                       new OverviewHazOccViewModel("HazardousOccurrencesContentKey", "HSEQManagerHazardousOccurencesMaxView", 0)
                    {
                        // The fallback tiles leave MobileObservations unset.
                        Title = "Unsafe Act",
                        New= 0,
                        Open = 0,
                        Closed = 0
                    },
                    new OverviewHazOccViewModel("HazardousOccurrencesContentKey", "HSEQManagerHazardousOccurencesMaxView", 1)
                    {
                        Title = "Near Miss",
                        New= 0,
                        Open = 0,
                        Closed = 0
                    },
                    new OverviewHazOccViewModel("HazardousOccurrencesContentKey", "HSEQManagerHazardousOccurencesMaxView", 2)
                    {
                        Title = "Accident",
                        New= 0,
                        Open = 0,
                        Closed = 0
                    },
                    new OverviewHazOccViewModel("HazardousOccurrencesContentKey", "HSEQManagerHazardousOccurencesMaxView", 3)
                    {
                        Title = "Incident",
                        New= 0,
                        Open = 0,
                        Closed = 0
                    }
                };
        }

        /// <summary>
        /// Awaits the vessel-approval count first, so that the tile is built with the current
        /// figure.
        /// </summary>
        private async Task GetJSAOverview()
        {
            var typeId = GetTypeIdInput();

            try
            {
                // Sends the base class's current cancellation token, with the same type id, flags
                // and identifier as the other loaders.
                var data = await VMService.DataService.SuperintendentDashboardService.GetJobSafetyDashboardCountV2HSEQManager(GetCurrentCancellationToken(), typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);

                // Awaited before the tile is built, so VesselApproval reads the count this call
                // has just computed.
                await GetJSAVesselApprovals();
                // High adds the significant, high and very-high counts across all rows. For
                // example, rows (1, 2, 0) and (0, 1, 1) give 5.
                if (data != null)
                    SelectedJSAs = new List<OverviewJSAViewModel>()
                {
                    new OverviewJSAViewModel("TargetsContentKey", "JobSafetyAnalysisMaxView", 0)
                    {
                        Title = "Active JSA",
                        High = (data.Sum(x=>x.ResidualRiskSignificantCount) + data.Sum(x => x.ResidualRiskHighCount) + data.Sum(x => x.ResidualRiskVeryHighCount)),
                        Approval = data.Sum(x=>x.PendingOfficeApprovalCount),
                        VesselApproval = _jsaVesselApprovals,
                        ReOpenedCount = data.Sum(x=>x.ReopenedCount),
                        ReducedRiskCount = data.Sum(x=>x.ReducedRiskCount)
                    },
                };
                else
                    SelectedJSAs = new List<OverviewJSAViewModel>()
                {
                    new OverviewJSAViewModel("TargetsContentKey", "JobSafetyAnalysisMaxView", 0)
                    {
                        // The fallback zeroes VesselApproval in the tile, while
                        // _jsaVesselApprovals keeps its value.
                        Title = "Active JSA",
                        High = 0,
                        Approval = 0,
                        VesselApproval = 0,
                        ReducedRiskCount = 0,
                        ReOpenedCount = 0,
                    },
                };
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Counts the jobs whose status text is exactly "Approval Pending". On an empty or failed
        /// result the previous count stays.
        /// </summary>
        private async Task GetJSAVesselApprovals()
        {
            var typeId = GetTypeIdInput();
            List<Contracts.Custom.JobSafetyAnalysis.JSAJobDetail> data = null;
            try
            {
                // The detail request takes the same scope arguments as the count request, plus a
                // fixed 0 in second position.
                data = await VMService.DataService.SuperintendentDashboardService.GetJobSafetyDashboardOverviewDetails(typeId, 0, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);
            }
            catch (Exception)
            {
            }

            if (data != null && data.Any())
            {
                // Matches the status text exactly and with case, so "approval pending" would not
                // be counted.
                _jsaVesselApprovals = data.Count(x => x.Status == "Approval Pending");
            }
        }

        private async Task GetTORVALIXOverview()
        {
            var typeId = GetTypeIdInput();

            try
            {
                // TORVALIX counts use the same type id, flags and identifier as the other loaders.
                var data = await VMService.DataService.SuperintendentDashboardService.GetOfficeSafetyDashboardCountHSEQ(typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);

                // Sums run over all returned rows. An empty list gives 0 for both counts.
                if (data != null)
                    SelectedOSAs = new List<OverviewTORVALIXViewModel>()
                {
                    new OverviewTORVALIXViewModel("TargetsContentKey", "OfficeSafetyAnalysisMaxView", 0)
                    {
                        Title = "Active TORVALIX",
                        High = data.Sum(x=>x.HighRiskTorvalixCount),
                        Approval = data.Sum(x=>x.AwaitingApprovalTorvalixCount),
                    },
                };
                else
                    SelectedOSAs = new List<OverviewTORVALIXViewModel>()
                {
                    new OverviewTORVALIXViewModel("TargetsContentKey", "OfficeSafetyAnalysisMaxView", 0)
                    {
                        Title = "Active TORVALIX",
                        High = 0,
                        Approval = 0,
                    },
                };
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Builds the MOC request from the side-list selection and keeps it, so detail views
        /// receive the same request.
        /// </summary>
        private async Task GetVesselMocCount()
        {
            // The previous token is released before the base class's current token is read for
            // this request.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            var response = new List<DashboardMocCountStatisticResponse>();
            // Busy is raised for the request and lowered in the finally block, even when the call
            // fails.
            AddIsBusy();
            try
            {
                // GetFleetId and GetVesselId are mutually exclusive, so exactly one of identifier
                // and vesselId is set whenever a node is selected.
                var request = new VesselDetailForSelectedMenuTypeReq()
                {
                    menuType = GetMenuItemType(),
                    identifier = GetFleetId(),
                    vesselId = GetVesselId(),
                    showRatingIds = GetVesselRatings()
                };
                _vesselDetailForSelectedMenuTypeReq = request;
                response = await VMService.DataService.MocAPI.GetVesselMocCount(request, token);
                // Counts are read from the first response item, and null counts become 0 through
                // GetValueOrDefault.
                if (response != null)
                    SelectedMOCs = new List<OverviewMocViewModel>()
                {
                    new OverviewMocViewModel("ManagementOfChangeContentKey", "Dashboard.HSEQManager.HSEQManagementOfChangeRegion", 0)
                    {
                        Title = "MOC",
                        ApprovalPendingCount = response.FirstOrDefault().approvalPendingCount.GetValueOrDefault(),
                        RequestForChangeCount=response.FirstOrDefault().requestForChangeCount.GetValueOrDefault(),
                        FinalApprovalPending=response.FirstOrDefault().finalApprovalPending.GetValueOrDefault()
                    },

                };
                else
                    SelectedMOCs = new List<OverviewMocViewModel>()
                {
                    new OverviewMocViewModel("ManagementOfChangeContentKey", "Dashboard.HSEQManager.HSEQManagementOfChangeRegion", 0)
                    {
                        Title = "MOC",
                        ApprovalPendingCount = 0,
                        RequestForChangeCount = 0,
                        FinalApprovalPending = 0
                    },

                };
            }
            catch (Exception) { }
            finally
            {
                RemoveIsBusy();
            }
            // Reached after a caught failure as well. response then holds either the service
            // result or the empty list created above.
            if (response != null)
            {
                // Stored separately from the tile so that it can be passed to the MOC detail view.
                _dashboardMOCSummaryCount = response.FirstOrDefault();
            }
        }

        /// <summary>
        /// Shows one tile per certificate type returned, numbered in arrival order as the filter
        /// index. A null result gives one tile with null values.
        /// </summary>
        private async Task GetCertificatesOverview()
        {
            var typeId = GetTypeIdInput();

            try
            {
                var data = await VMService.DataService.SuperintendentDashboardService.GetCertificatesDashboardHSEQManager(typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);

                List<OverviewCertificatesViewModel> tempData = new List<OverviewCertificatesViewModel>();
                int i = 0;
                // An empty list passes this check and produces no tiles at all, unlike null, which
                // produces one null tile.
                if (data != null)
                {
                    foreach (var item in data)
                    {
                        // For types returned as A then B, the tiles get filter indexes 0 and 1,
                        // which the certificate commands pass on as the filter.
                        tempData.Add(new OverviewCertificatesViewModel("TargetsContentKey", "CertificatesMaxView", i)
                        {
                            Title = item.Type,
                            Overdue = item.Overdue,
                            Due = item.Due,
                        });
                        ++i;
                    }
                }
                else
                {
                    tempData.Add(new OverviewCertificatesViewModel("TargetsContentKey", "CertificatesMaxView", i)
                    {
                        Title = null,
                        Overdue = null,
                        Due = null,
                    });
                }
                // Replaces the list only when the request succeeded. A failure leaves the previous
                // tiles.
                SelectedCertificates = tempData;                
            }
            catch (Exception)
            {

            }
        }

        private async Task GetCrewingOverview()
        {
            AddIsBusy();
            // The count goes straight into the contract-overdue field and appears once
            // GetSelectedCrews runs.
            int count = await VMService.DataService.SuperintendentDashboardService.GetActivitiesOverviewCountCrew(GetTypeIdInput(), _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);
            _crewContractOverdue = count;
            RemoveIsBusy();
        }

        private async Task GetCrewAppraisalSummary()
        {
            int count = 0;
            // The company id is sent only when a vessel is selected, and is read from its "CoyId"
            // identifier.
            var coyId = DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null && DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyVessel ? Convert.ToString(DashboardSideView.SelectedVesselFilter.OtherIdentifiers["CoyId"]) : null;
            AddIsBusy();
            try
            {
                // Only cancellation is caught here. The busy count is lowered in every case
                // through finally.
                count = await VMService.DataService.SuperintendentDashboardService.GetCrewAppraisalCountSummary(GetTypeIdInput(), _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId, coyId);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled request leaves the count at 0, not at its previous value.
            _crewApprisalOverdue = count;
        }

        private async Task GetCrewPendingApprovalSummary()
        {
            int count = 0;
            // Uses the same rule as the appraisal count: a company id only for a selected vessel,
            // read from "CoyId".
            var coyId = DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null && DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyVessel ? Convert.ToString(DashboardSideView.SelectedVesselFilter.OtherIdentifiers["CoyId"]) : null;
            AddIsBusy();
            try
            {
                CrewPendingApprovalRequest request = new CrewPendingApprovalRequest()
                {
                    TypeId = GetTypeIdInput(),
                    Identifier = _selectedId,
                    CoyId = coyId,
                    IsEnteringMgmt = _isEnteringMgmt,
                    IsLeftMgmt = _isLeftMgmt,
                    IsLeavingMgmt = _isLeavingMgmt
                };
                // Sent with the base class's current cancellation token. A cancelled request
                // leaves count at 0.
                count = await VMService.DataService.SuperintendentDashboardService.GetCrewPendingApprovalCount(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            _crewApprovalPending = count;
        }

        /// <summary>
        /// Assembles the crew tiles from three counts loaded separately. Each tile's content key
        /// decides which detail view it opens in GetViewFromContentKey.
        /// </summary>
        private void GetSelectedCrews()
        {
            // Each Value is the count as text, so a count of 4 shows "4".
            SelectedCrew = new List<OverviewCrewViewModel>()
            {
                new OverviewCrewViewModel("VesselStatusContentKey", "CrewMaxView", 0)
                {
                    Title = "Contract Overdue",
                    Value = _crewContractOverdue.ToString(),
                    Tooltip = "No of Crew with Overdue contracts"
                },
                new OverviewCrewViewModel("CrewAppraisalContentKey", "CrewMaxView", 1)
                {
                    Title = "Pending Appraisal",
                    Value = _crewApprisalOverdue.ToString(),
                    Tooltip = "No of Crew with pending appraisals"
                },
                new OverviewCrewViewModel("CrewPendingApprovalContentKey", "CrewMaxView", 2)
                {
                    Title = "Pending Approval",
                    Value = _crewApprovalPending.ToString(),
                     Tooltip = "No of Crew with pending approval"
                },
            };
        }

        /// <summary>
        /// Satellite transfers feed the Manual Replication tile and internet transfers feed the
        /// Auto Replication tile. A missing time bucket shows "0". A null result gives an empty
        /// list.
        /// </summary>
        private async Task GetVesselReplicationOverview()
        {
            List<OverviewVesselViewModel> result = new List<OverviewVesselViewModel>();
            try
            {
                // Resolves the vessel ids for the current scope first, and then asks replication
                // only about those vessels.
                var vesselIds = await VMService.DataService.SuperintendentDashboardService.GetDashboardVessel(GetTypeIdInput(), _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);
                var data = await VMService.DataService.ReplicationCoreAPI.GetReplicationDetailsForDashboardSummary(new Contracts.Custom.Replication.ReplicationDetailsForDashboardRequest() { VesselIDs = vesselIds }, CreateCurrentCancelationToken());
                if (data != null)
                {
                    // For example, satellite rows for 24 hours = 3 and 48 hours = 5 with no
                    // 120-hour row give "3", "5" and "0".
                    result.Add(new OverviewVesselViewModel("TargetsContentKey", "VesselStatusMaxView", 0)
                    {
                        In24Hrs = data.FirstOrDefault(x => x.TranportType == VesselTransportType.Satellite && x.DayFilter == DashboardReplDayFilter.ForLast24HoursOnly)?.TotalCount.ToString() ?? 0.ToString(),
                        In48Hrs = data.FirstOrDefault(x => x.TranportType == VesselTransportType.Satellite && x.DayFilter == DashboardReplDayFilter.Within48Hours)?.TotalCount.ToString() ?? 0.ToString(),
                        In120Hrs = data.FirstOrDefault(x => x.TranportType == VesselTransportType.Satellite && x.DayFilter == DashboardReplDayFilter.Within120Hours)?.TotalCount.ToString() ?? 0.ToString(),
                        Title = "Manual Replication"
                    });
                    result.Add(new OverviewVesselViewModel("TargetsContentKey", "VesselStatusMaxView", 1)
                    {
                        In24Hrs = data.FirstOrDefault(x => x.TranportType == VesselTransportType.Internet && x.DayFilter == DashboardReplDayFilter.ForLast24HoursOnly)?.TotalCount.ToString() ?? 0.ToString(),
                        In48Hrs = data.FirstOrDefault(x => x.TranportType == VesselTransportType.Internet && x.DayFilter == DashboardReplDayFilter.Within48Hours)?.TotalCount.ToString() ?? 0.ToString(),
                        In120Hrs = data.FirstOrDefault(x => x.TranportType == VesselTransportType.Internet && x.DayFilter == DashboardReplDayFilter.Within120Hours)?.TotalCount.ToString() ?? 0.ToString(),
                        Title = "Auto Replication"
                    });
                }

                // On an exception this assignment is skipped, so the previous tiles stay in place.
                SelectedVesselReplication = result;
            }
            catch (Exception)
            {
            }
        }

        private async Task GetControlOfWorkOverview()
        {
            // Swaps in a new token for this request, releasing the one held before.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            List<OverviewControlOfWorkViewModel> result = new List<OverviewControlOfWorkViewModel>();
            List<WorkPlanningDashboardResponse> responses = null;
            AddIsBusy();
            try
            {
                // Start and end are both the current moment. The counts cover the jobs open now.
                var request = new WorkPlanningDashboardRequest()
                {
                    StartDate = DateTime.Now,
                    EndDate = DateTime.Now,
                    MenuType = GetMenuItemType(),
                    Identifier = GetFleetId(),
                    VesselId = GetVesselId(),
                    VesselRatings = GetVesselRatingList()
                };
                responses = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningDashboardDetails(request, token);
            }
            catch (Exception)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty response list is handled like null, giving zero counts in both the tile and
            // the cached copy.
            if (responses != null && responses.Any())
            {
                // Each count is the sum over all returned rows. For example, high-risk counts 2
                // and 3 give 5.
                result.Add(new OverviewControlOfWorkViewModel("ControlOfWorkContentKey", "Dashboard.HSEQManager.HSEQCowDashboardDetailsRegion", 0)
                {
                    Title = "Planned jobs",
                    HighCount = responses.Sum(x => x.OpenJobsHighRiskCount),
                    LowCount = responses.Sum(x => x.OpenJobsLowRiskCount),
                    MediumCount = responses.Sum(x => x.OpenJobsMediumRiskCount),
                    AwaitingApprovalCount = responses.Sum(x => x.PendingOfficeApprovalCount),

                });
                // A copy of the counts without keys, passed to the Control of Work detail view.
                _cowDashboardCount = new OverviewControlOfWorkViewModel()
                {
                    HighCount = responses.Sum(x => x.OpenJobsHighRiskCount),
                    LowCount = responses.Sum(x => x.OpenJobsLowRiskCount),
                    MediumCount = responses.Sum(x => x.OpenJobsMediumRiskCount),
                    AwaitingApprovalCount = responses.Sum(x => x.PendingOfficeApprovalCount),
                };
            }
            else
            {

                result.Add(new OverviewControlOfWorkViewModel("ControlOfWorkContentKey", "Dashboard.HSEQManager.HSEQCowDashboardDetailsRegion", 0)
                {
                    Title = "Planned jobs",
                    HighCount = 0,
                    LowCount = 0,
                    MediumCount = 0,
                    AwaitingApprovalCount = 0,

                });
                _cowDashboardCount = new OverviewControlOfWorkViewModel()
                {
                    HighCount = 0,
                    LowCount = 0,
                    MediumCount = 0,
                    AwaitingApprovalCount = 0,
                };
            }
            // Assigned in every path after the request, so the tile is rebuilt even when the call
            // failed.
            SelectedControlOfWork = result;
        }

        /// <summary>
        /// The flag stops a second overlapping call from hitting the service. That call shows 0
        /// violations.
        /// </summary>
        private async Task GetWorkAndRestOverview()
        {
            int t = 0;
            try
            {
                // A call that finds the flag set skips the request, and t stays 0.
                if (!_isDataCallInitiated)
                {
                    _isDataCallInitiated = true;
                    // Uses GetTypeId, which maps node types the same way as GetTypeIdInput.
                    t = await VMService.DataService.SuperintendentDashboardService.GetWorkRestViolationCount(GetTypeId(), _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);
                }
            }
            catch (Exception e) { }
            finally
            {
                _isDataCallInitiated = false;
            }

            // Rebuilt after every call, with t left at 0 when the request was skipped or failed.
            WorkAndRestSummary = new List<OverviewWorkAndRestViewModel>()
            {
                new OverviewWorkAndRestViewModel("TargetsContentKey", "WorkAndRestDetailsView", 0)
                {
                    Title = "Violations",
                    TotalCount = t as int? ?? 0,
                }
            };
        }

        /// <summary>
        /// Works out whether the selected node is a vessel entering, leaving or already out of
        /// management. The loaders pass these flags so that their counts cover the right set of
        /// vessels.
        /// </summary>
        private void GetVesselMgmtType()
        {
            // With no selection the type defaults to MyVessel, which sets none of the three flags.
            var _userMenuItemType = DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null ? DashboardSideView.SelectedVesselFilter.UserMenuItemType : UserMenuItemType.MyVessel;
            // The parent company id is the value of the selection's first other identifier, or
            // empty when it has none.
            var _vesselParentCoyId = DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null && DashboardSideView.SelectedVesselFilter.OtherIdentifiers != null && DashboardSideView.SelectedVesselFilter.OtherIdentifiers.Any() ? Convert.ToString(DashboardSideView.SelectedVesselFilter.OtherIdentifiers.FirstOrDefault().Value) : string.Empty;
            var vesselId = DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null ? DashboardSideView.SelectedVesselFilter.Identifier : string.Empty;
            // A vessel listed under one of the management-change nodes takes that node's type
            // instead of the side list's own type.
            if (_vesselTypeList != null && !string.IsNullOrWhiteSpace(vesselId) && _vesselTypeList.Any(x=>x.VesselId.Equals(vesselId)))
            {
                // When the selection carries a parent company id, the match must be on both the
                // vessel and that company. The same vessel can appear under more than one company.
                if (!string.IsNullOrWhiteSpace(_vesselParentCoyId) && _vesselTypeList.Any(x => x.VesselId.Equals(vesselId) && _vesselParentCoyId.Equals(x.CoyId)))
                {
                    // For example, selecting V1 with company c1 while the list holds (V1, Leaving,
                    // c1) turns the type into Leaving, so only _isLeavingMgmt becomes true.
                    _userMenuItemType = _vesselTypeList.FirstOrDefault(x => x.VesselId.Equals(vesselId) && _vesselParentCoyId.Equals(x.CoyId)).MgmtType;
                }
                else if (string.IsNullOrWhiteSpace(_vesselParentCoyId))
                {
                    // With no company id on the selection, the first entry for the vessel wins,
                    // whichever company it was listed under.
                    _userMenuItemType = _vesselTypeList.FirstOrDefault(x => x.VesselId.Equals(vesselId)).MgmtType ;
                }
            }
           
            // "Rest" types count as entering, and "RestLeft" counts as left. Leaving has no rest
            // variant.
            _isEnteringMgmt = _userMenuItemType == UserMenuItemType.MyManagementEntering || _userMenuItemType == UserMenuItemType.MyManagementRest;
            // A selected vessel that has a company id but matches no entry for that company keeps
            // its side-list type, so all three flags stay false for MyVessel.
            _isLeftMgmt = _userMenuItemType == UserMenuItemType.MyManagementLeft || _userMenuItemType == UserMenuItemType.MyManagementRestLeft;
            _isLeavingMgmt = _userMenuItemType == UserMenuItemType.MyManagementLeaving;
        }

        /// <summary>
        /// Same mapping as GetTypeIdInput. The work-and-rest violation count uses this one.
        /// </summary>
        private int GetTypeId()
        {
            // For example, a Manager node gives 4 and MyManagementLeft gives 8.
            if (DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null)
                return DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyCompany ? 0 :   //Fleet
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyVessel ? 1 : //Vessel;
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyManagement ? 2: //Company
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MySite ? 3: //Site
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Manager ? 4 : //Manager
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyManagementEntering ? 5 :
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyManagementRest ? 6 :
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyManagementLeaving ? 7 :
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyManagementLeft ? 8 :
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyManagementRestLeft ? 9 :
                -1;
            else
                return -1;
        }
        /// <summary>
        /// Maps the side-list node type to the numeric type id the dashboard service expects.
        /// MyCompany gives 0, MyVessel 1, MyManagement 2, MySite 3, Manager 4, and the five
        /// management-change types give 5 to 9. Any other type, or no selection, gives -1.
        /// </summary>
        private int GetTypeIdInput()
        {
            // For example, MySite gives 3 and MyManagementRest gives 6. The value is sent as the
            // type id by most loaders.
            if (DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null)
                return DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyCompany ? 0 :   //Fleet
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyVessel ? 1 : //Vessel;
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyManagement ? 2 : //Company
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MySite ? 3 : //Site
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Manager ? 4 : //Manager
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyManagementEntering ? 5 :
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyManagementRest ? 6 :
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyManagementLeaving ? 7 :
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyManagementLeft ? 8 :
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyManagementRestLeft ? 9 :
                -1;
            else
                return -1;
        }


        /// <summary>
        /// Finds the node type for MOC and Control of Work requests. A selected vessel wins.
        /// Otherwise a selected top-level node is used, and an empty tree means MyCompany.
        /// Otherwise it uses the top-level parent of the first selected child, then of the first
        /// selected grandchild. With nothing selected it returns None.
        /// </summary>
        private UserMenuItemType GetVesselMenuItemType()
        {
            UserMenuItemType nodeType;

            // Reads SelectedVesselFilter with no null check, so a selection must exist before the
            // MOC or Control of Work loaders run.
            if (DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyVessel)
            {
                nodeType = DashboardSideView.SelectedVesselFilter.UserMenuItemType;
            }
            else if (DashboardSideView.Vessels.Any(x => x.IsSelected) ||
                DashboardSideView.Vessels.Count == 0)
            {
                if (DashboardSideView.Vessels.Count == 0)
                {
                    nodeType = UserMenuItemType.MyCompany;
                }
                else
                {
                    // Takes the type of the first selected top-level node.
                    nodeType = DashboardSideView.Vessels.Where(x => x.IsSelected).Select(x => x.Entity.UserMenuItemType).First();
                }
            }
            else
            {
                // No top-level node is selected, so this looks for a selected child and returns
                // its top-level parent's type.
                foreach (var item in DashboardSideView.Vessels)
                {
                    if (item.Items.Any(x => x.IsSelected))
                    {
                        nodeType = item.Entity.UserMenuItemType;
                        return nodeType;
                    }
                }
                // Then it looks one level deeper, returning the top-level type of the first parent
                // whose grandchild is selected.
                foreach (var item in DashboardSideView.Vessels)
                {
                    foreach (var chilItem in item.Items)
                    {
                        if (chilItem.Items != null && chilItem.Items.Any(x => x.IsSelected))
                        {
                            nodeType = item.Entity.UserMenuItemType;
                            return nodeType;
                        }
                    }
                }
                nodeType = UserMenuItemType.None;
            }

            return nodeType;
        }


        /// <summary>
        /// Translates the node type into the short menu code the MOC and work-planning APIs take.
        /// For example, Manager and ManagementCompany both give "C", MyCompany gives "R" and
        /// MyManagementEntering gives "EM". Unmapped types give an empty string. The type is also
        /// kept in _userMenuItemType.
        /// </summary>
        private string GetMenuItemType()
        {
            // For example, a selected MySite node gives "O", and a selected child under a MyFleet
            // node gives "F".
            UserMenuItemType itemType = GetVesselMenuItemType();
            _userMenuItemType = itemType;
            switch (itemType)
            {
                case UserMenuItemType.ManagementCompany:
                case UserMenuItemType.Manager:    
                    return "C";
                case UserMenuItemType.Office:
                case UserMenuItemType.MySite:
                    return "O";
                case UserMenuItemType.MyFleet:
                    return "F";
                case UserMenuItemType.Unknown:
                    return "U";
                case UserMenuItemType.MyCompany:
                    return "R";
                case UserMenuItemType.MyManagementLeaving:
                    return "L";
                case UserMenuItemType.MyManagementEntering:
                    return "EM";
                case UserMenuItemType.MyManagementRest:
                    return "RE";
                case UserMenuItemType.MyManagementLeft:
                    return "LM";
                case UserMenuItemType.MyManagementRestLeft:
                    return "RL";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns the node identifier for every selection except a vessel. GetVesselId covers
        /// exactly the opposite case, so a request gets one of the two and the other stays null.
        /// </summary>
        public string GetFleetId()
        {
            // For example, a site node with identifier S1 gives "S1" here, while GetVesselId
            // returns null.
            if (DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null && DashboardSideView.SelectedVesselFilter.UserMenuItemType != UserMenuItemType.MyVessel)
            {
                return DashboardSideView.SelectedVesselFilter.Identifier;
            }
            return null;
        }
        public string GetVesselId()
        {
            if (DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null && DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyVessel)
            {return DashboardSideView.SelectedVesselFilter.Identifier;}
            return null;
        }

        /// <summary>
        /// Always asks for all three ratings, as one comma-separated string for the MOC request.
        /// </summary>
        public string GetVesselRatings()
        {
            // Joins the key values of the three ratings with commas, in the order critical,
            // essential, non-critical.
            return String.Join(",", new List<string>() { EnumsHelper.GetKeyValue(VesselRating.Critical),
                                                         EnumsHelper.GetKeyValue(VesselRating.Essential),
                                                         EnumsHelper.GetKeyValue(VesselRating.NonCritical) });
        }

        /// <summary>
        /// Same three ratings as a list, which is the form the work-planning request takes.
        /// </summary>
        private List<string> GetVesselRatingList()
        {
            return new List<string>() { EnumsHelper.GetKeyValue(VesselRating.Critical),
                                                         EnumsHelper.GetKeyValue(VesselRating.Essential),
                                                         EnumsHelper.GetKeyValue(VesselRating.NonCritical) };
        }

        /// <summary>
        /// The month runs from the first to the last day of the current month. For example, in
        /// February 2024 it is 1 Feb to 29 Feb.
        /// </summary>
        private async Task GetDrillAndCampaignOverview()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // fromDate is day 1 of the current month, and toDate is the day before the first of
            // the next month. A 30-day month gives day 1 to day 30.
            DateTime fromDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            DateTime toDate = fromDate.AddMonths(1).AddDays(-1);

            // MyCompany is sent without an identifier, and every other type with the node
            // identifier.
            UserMenuItem selectedVessel = new UserMenuItem()
            {
                Identifier = DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.MyCompany ? null : DashboardSideView.SelectedVesselFilter.Identifier,
                UserMenuItemType = DashboardSideView.SelectedVesselFilter.UserMenuItemType
            };
            // The request carries the query scope, node identifier, type id and the three
            // management flags for the current selection.
            var request = new DrillAndCampaignDetailsRequestParameter()
            {
                ParameterType = _selectedParamType,
                Identifier = _selectedId,
                TypeId = GetTypeIdInput(),
                IsEnteringMgmt = _isEnteringMgmt,
                IsLeavingMgmt = _isLeavingMgmt,
                IsLeftMgmt = _isLeftMgmt
            };
            AddIsBusy();
            try
            {
                // Sent without the token created above, so only the catch for cancellation guards
                // it.
                _drillAndCampaignCount = await VMService.DataService.SuperintendentDashboardService.GetDrillAndCampaignOverViewCount(request);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (_drillAndCampaignCount != null && _drillAndCampaignCount.Any())
            {
                // A null TotalIsDue in the "All" group shows 0 through GetValueOrDefault. Groups
                // other than "All" stay in _drillAndCampaignCount for the detail view.
                DrillAndCampaignCountSummary = new List<OverviewDrillAndCampaignViewModel>()
                {                    
                new OverviewDrillAndCampaignViewModel("TargetsContentKey", "HSEQMgrDrillsAndCampaignActivityView", 0)
                {
                    // The tile shows the totals of the "All" group. Each count is 0 when that
                    // group is missing.
                    NotPlannedCount = _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All")!=null ? _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All").TotalIsNotPlanned.GetValueOrDefault() : 0,
                    DueCount = _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All")!=null ? _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All").TotalIsDue.GetValueOrDefault() : 0,
                    OverdueCount = _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All")!=null ? _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All").TotalIsOverdue.GetValueOrDefault() : 0,
                    RescheduleRequestedCount = _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All")!=null ? _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All").TotalIsReschedule.GetValueOrDefault() : 0

                }};
            }
            else
            {
                // An empty or null result gives one zero tile. The raw list keeps whatever the
                // service returned.
                DrillAndCampaignCountSummary = new List<OverviewDrillAndCampaignViewModel>()
                {
                    new OverviewDrillAndCampaignViewModel("TargetsContentKey", "HSEQMgrDrillsAndCampaignActivityView", 0)
                {
                    NotPlannedCount = 0,
                    DueCount = 0,
                    OverdueCount = 0,
                    RescheduleRequestedCount = 0
                }
                };
            }
        }

        /// <summary>
        /// Builds the parameters before publishing the navigation, so that the detail view opens
        /// with the tile's tab, filter and cached counts.
        /// </summary>
        private async Task NavigateTileExecute(BaseOverviewViewModel parameter, int tabIndex = 0)
        {
            // A null tile does nothing, so a command bound without a parameter leaves Parameters
            // unchanged.
            if (parameter != null)
            {
                // For example, the overdue-inspections count on the Flag tile gives tab 1, filter
                // 2 and view key HSEQManagerActivitiesView.
                RefreshDashboard(tabIndex, parameter.FilterIndex, parameter.ViewKey);
                await NavigateDashboard(parameter.ContentKey, parameter.ViewKey);
            }
        }

        /// <summary>
        /// Month text from the last work-and-rest message. It is only set while that navigation is
        /// running.
        /// </summary>
        string _selectedMonth;
        /// <summary>
        /// The selected month is held only while the navigation runs.
        /// </summary>
        private async void NavigateToWorkAndRestViewDetails(OverviewWorkAndRestViewModel parameter)
        {
            // The parameter is read here before any null check, so messages on this channel must
            // carry a tile.
            _selectedMonth = parameter.SelectedMonth;

            await NavigateToWorkAndRestExecute(parameter);
            _selectedMonth = null;
        }

        private async Task NavigateToWorkAndRestExecute(OverviewWorkAndRestViewModel parameter)
        {
            if (parameter != null)
            {
                // Work and rest always opens tab 0, passing the selected date as text in the
                // additional property.
                RefreshDashboard(0, parameter.FilterIndex, parameter.ViewKey, parameter.SelectedDateTime.ToString());
                await NavigateDashboard(parameter.ContentKey, parameter.ViewKey);
            }
        }

        private void NavigateToWorkAndRestView()
        {
            VMService.ModuleNavigationService.WorkAndRest.WorkAndRestAdminView();
        }

        /// <summary>
        /// Refreshes for the drills view and then replaces the inspection data placed in Data with
        /// the drill counts.
        /// </summary>
        private async Task NavigateToDrillsAndCampaign(object parameter, int tabIndex = 0)
        {
            // Parameters that are not overview tiles are ignored, and no navigation happens for
            // them.
            var selected = parameter as BaseOverviewViewModel;
            if (selected != null)
            {
                // The filter is fixed at 0 and only the tab varies, from 0 to 3, according to the
                // command used.
                RefreshDashboard(tabIndex, 0, "HSEQMgrDrillsAndCampaignActivityView");
                if (Parameters != null)
                {
                    // Overwrites the inspection counts that RefreshDashboard just placed in Data,
                    // so the drills view gets the drill list.
                    Parameters.Data = _drillAndCampaignCount;
                }
                await NavigateDashboard(selected.ContentKey, "HSEQMgrDrillsAndCampaignActivityView");
            }            
        }

        /// <summary>
        /// Announces the crew-approval tab first, then opens tab 1 in the view that matches the
        /// tile's content key.
        /// </summary>
        private async Task NavigateCrewExecute(object parameter)
        {
            // Sent before the tile check, so the tab message goes out even when the parameter is
            // not a tile.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(true, "SetTabForCrewApproval");

            var selected = parameter as BaseOverviewViewModel;
            if (selected != null)
            {
                string viewKey = GetViewFromContentKey(selected.ContentKey);
                RefreshDashboard(1, selected.FilterIndex, viewKey);
                // Stored so that the next RefreshData republishes parameters for this crew view.
                SetViewKey(viewKey);
                // Published with no view key. The chosen view travels in Parameters.ViewKey
                // instead.
                await NavigateDashboard(selected.ContentKey);
            }
        }

        /// <summary>
        /// Unknown content keys map to an empty view key.
        /// </summary>
        private string GetViewFromContentKey(string contentKey)
        {
            // For example, "CrewAppraisalContentKey" gives "HSEQFSCrewAppraisalDetailsView".
            switch (contentKey)
            {
                case "VesselStatusContentKey":
                    return "VesselStatusMaxView";
                case "CrewAppraisalContentKey":
                    return "HSEQFSCrewAppraisalDetailsView";
                case "CrewPendingApprovalContentKey":
                    return "HSEQCrewPendingApprovalDetailsView";
                default:
                    return string.Empty;
            }
        }

        private async Task NavigateDashboard(string contentKey, string viewKey = "")
        {
            // Publishes the request for the content region. The view model does no view switching
            // of its own.
            _eventAggregator.GetEvent<NavigateToDashboardContentEvent>().Publish(new NavigateToDashboardContent() { ContentKey = contentKey, ViewKey = viewKey });
        }

        private void NavigateToProcurementModule()
        {
            VMService.ModuleNavigationService.Purchasing.PurchasingProcurementOverviewView();
        }

        private void NavigateToHazOccModule()
        {
            VMService.ModuleNavigationService.HazOcs.NavigateLandingPage();
        }

        private void NavigateToJSAModule()
        {
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateLandingPage();
        }

        private void NavigateToTORVALIXModule()
        {
            VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToTORVALIXStartView();
        }

        private void NavigateToVesselCertificatesModule()
        {
            VMService.ModuleNavigationService.Certificates.NavigatetoLandingPage();
        }

        private void NavigateToCrewModule()
        {
            VMService.ModuleNavigationService.Crew.CrewListStartView();
        }

        public void NavigateToVesselReplication()
        {
            VMService.ModuleNavigationService.Vessel.VesselNavigateStart();
        }

        private void NavigateToInspectionsModule()
        {
            VMService.ModuleNavigationService.Inspection.NavigateInspectionDashboard();
        }

        private void NavigateDrillAndCampignModule()
        {
            // The drills module is the only one given the current navigation context.
            VMService.ModuleNavigationService.DrillsAndCampaigns.NavigateToDrillAndCampignOverviewPage(NavigationContext);
        }

        private void NavigateMOCModule()
        {
            VMService.ModuleNavigationService.ManagementOfChange.NavigateStart();
        }

        private void NavigateOfficeInspectionModule()
        {
            VMService.ModuleNavigationService.OfficeInspection.NavigateInspectionDashboard();
        }

        private void NavigateControlOfWorkOverviewModule()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateControlOfWorkDashboardOverview();
        }

        #region Event Triggers

        public bool CanNavigateToInspectionsModule()
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Snapshots everything a detail view needs into a new parameter object. A detail view
        /// opened from a tile receives the counts the tile showed instead of fetching them again.
        /// </summary>
        private void RefreshDashboard(int? tab, int? filter, string viewKey = null, string property = null)
        {
            // A new object each time, so a view still holding the previous Parameters does not see
            // these values.
            Parameters = new DashboardContentParameters();

            // Carries the fleet id resolved in FilterVessels. It is null until a site or an
            // unlisted node type sets it.
            Parameters.FltId = _selectedFleetId;
            Parameters.TabIndex = tab;
            Parameters.FilterIndex = filter;
            Parameters.ViewKey = viewKey;
            Parameters.AdditionalProperty = property;
            Parameters.ParameterType = _selectedParamType;
            Parameters.CoyId = _accountingCompanyId;
            // Data defaults to the inspection counts. Drill navigation replaces it afterwards.
            Parameters.Data = _inspectionOverviewCount;
            Parameters.HazOccsData = _hazOccsData;
            // The auto-refresh flag is copied and then cleared at once, so it travels with exactly
            // one parameter set. Only the refresh button sets it.
            Parameters.IsAutoRefresh = _isAutoRefresh;
            // The identifier of the current side-list node, or null when nothing is selected.
            Parameters.SelectedIdenetifier = DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null ? DashboardSideView.SelectedVesselFilter.Identifier : null;
            // Cleared right after the copy so that later snapshots report false.
            _isAutoRefresh = false;
            // These cached values come from the last load. Values the last load did not replace
            // are passed on as they were.
            Parameters.DashboardMOCSummaryCount = _dashboardMOCSummaryCount;
            Parameters.VesselDetailForSelected = _vesselDetailForSelectedMenuTypeReq;
            Parameters.CyvoFenInspectionsOverdueFindingsCount = _cyvoFenOverdueFindingCount;
            Parameters.COWdashboardCount = _cowDashboardCount;
            Parameters.SideListFilter = DashboardSideView;
        }

        /// <summary>
        /// Completes a parameter object sent by a detail view with the current selection,
        /// management flags and cached counts, then publishes it as the content refresh.
        /// </summary>
        private async Task RefreshDashboard(DashboardContentParameters param)
        {
            await DelayAsync(); //to wait till locks released, since UI update parallel is working

            // Recomputes the management flags, because the side-list selection may have changed
            // since the last load.
            GetVesselMgmtType();
            // A parameter without a context gets this view model's context.
            if (param.NavigationContext == null)
            {
                param.NavigationContext = NavigationContext;
            }
            // Without a snapshot (before any navigation, or after Cleanup) the parameter is
            // published with only its context filled in.
            if (Parameters != null)
            {
                // Scope, identifier, tab and filter come from the current state and snapshot,
                // overriding whatever the sender put in them.
                param.FltId = _selectedFleetId;
                param.ParameterType = _selectedParamType;
                param.SelectedIdenetifier = Parameters.SelectedIdenetifier;
                param.TabIndex = Parameters.TabIndex;
                param.FilterIndex = Parameters.FilterIndex;
                // The extra property, such as a title or date, only applies to the view it was set
                // for. It is dropped when the request is for another view.
                if (param.ViewKey == Parameters.ViewKey)
                {
                    param.AdditionalProperty = Parameters.AdditionalProperty;
                }
                param.IsEnteringMgmt = _isEnteringMgmt;
                param.IsLeavingMgmt = _isLeavingMgmt;
                param.IsLeftMgmt = _isLeftMgmt;
                // Type id and flags reflect the selection as it is now, because GetVesselMgmtType
                // ran just above.
                param.TypeId = GetTypeIdInput();

                // The Data slot is shared. The drills view gets the drill counts, and every other
                // view gets the inspection counts.
                param.Data = GetParameterData(param.ViewKey);
                // Taken from the live field rather than the snapshot, so it holds the latest
                // hazardous-occurrence counts.
                param.HazOccsData = _hazOccsData;
                param.DashboardMOCSummaryCount = Parameters.DashboardMOCSummaryCount;
                param.VesselDetailForSelected = Parameters.VesselDetailForSelected;
                param.CyvoFenInspectionsOverdueFindingsCount = Parameters.CyvoFenInspectionsOverdueFindingsCount;
                param.COWdashboardCount = Parameters.COWdashboardCount;
                param.SideListFilter = Parameters.SideListFilter;

                // Records the requested view so that the next RefreshData snapshot keeps targeting
                // it.
                SetViewKey(param.ViewKey);
            }

            // Published whether or not a snapshot existed.
            _eventAggregator.GetEvent<RefreshDashboardContentEvent>().Publish(param);
        }

        private void SetViewKey(string viewKey)
        {
            _viewKey = viewKey;
        }
        /// <summary>
        /// Any view key other than the drills view falls back to the inspection counts, including
        /// null or empty.
        /// </summary>
        private object GetParameterData(string viewKey)
        {
            // For example, "HSEQMgrDrillsAndCampaignActivityView" gives the drill list and
            // "CrewMaxView" gives the inspection counts.
            switch (viewKey)
            {
                case "HSEQMgrDrillsAndCampaignActivityView":
                    return _drillAndCampaignCount;
                default:
                    return _inspectionOverviewCount;
                
            }

            
        }

        private async Task DelayAsync()
        {
            // Waits 250 milliseconds before the content refresh goes on.
            await Task.Delay(250);
        }

        private async void DispatcherTimer_Tick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The timer is created only once and ticks every hour.
        /// </summary>
        private void InitialiseTimer()
        {
            if (_refreshTimer == null)
            {
                _refreshTimer = new DispatcherTimer();
                // TimeSpan(1, 0, 0) is one hour, zero minutes and zero seconds.
                _refreshTimer.Tick += DispatcherTimer_Tick;
                _refreshTimer.Interval = new TimeSpan(1, 0, 0);
                _refreshTimer.Start();
            }
        }

        /// <summary>
        /// Loads every tile, then republishes the parameters. Inspections, JSA and MOC are awaited
        /// one after another. The inspection counts must be in place first because RefreshDashboard
        /// copies _inspectionOverviewCount into Parameters.Data. The rest run together, and the
        /// crew tiles and parameters are only rebuilt after all of them finish.
        /// </summary>
        private async Task RefreshData()
        {
            // Releases the previous token so that an earlier refresh still in flight sees its own
            // token cancelled when a new one starts.
            ReleaseCurrentCancelationToken();
            // The new token is passed only to the inspections loader. Several other loaders manage
            // their own tokens.
            CancellationToken token = CreateCurrentCancelationToken();
            // Awaited first, so that _inspectionOverviewCount holds this load's value before any
            // parameter snapshot is taken.
            await GetInspectionsOverview(token);
            await GetJSAOverview();
            // MOC is awaited before the parallel group because its request and response are cached
            // for the parameters built at the end.
            await GetVesselMocCount();
            // These loaders each write their own fields and tile lists, so they do not depend on
            // one another's results.
            await Task.WhenAll(
                GetHazOcsOverview(),
                GetOfficeInspectionsOD(),
                GetDrillAndCampaignOverview(),
                GetCertificatesOverview(),
                GetVesselReplicationOverview(),
                GetWorkAndRestOverview(),
                GetCrewingOverview(),
                GetCrewAppraisalSummary(),
                GetCrewPendingApprovalSummary(),
                GetControlOfWorkOverview(),
                GetTORVALIXOverview());
            // Must run after the three crew loaders, because it only copies the counts they left
            // in the fields.
            GetSelectedCrews();
            // Rebuilds Parameters from the fresh fields and keeps the view key of the last opened
            // detail view. The next line then pushes them to the content region.
            RefreshDashboard(null, null, _viewKey);
            await RefreshDashboard(Parameters);
            // Stamped only after the parameters have been republished, so the time marks a
            // complete load.
            Refreshed = DateTime.Now;
        }

        /// <summary>
        /// Runs whenever the side-list selection changes. It sets the query scope, the identifier
        /// and the header, then reloads the figure and all tiles.
        /// </summary>
        public async void FilterVessels()
        {
            // The busy count covers only the scope setup, because RefreshData below is not awaited
            // and each loader raises busy for itself.
            AddIsBusy();
            try
            {
                if (DashboardSideView != null)
                {
                    // A null selection makes the reads below throw, and the catch ends the method
                    // without a reload.
                    var selectedFilter = DashboardSideView.SelectedVesselFilter;
                    // These first branches may be overwritten by SetParameterType below, which
                    // applies the same mapping for these types.
                    if (selectedFilter.UserMenuItemType == UserMenuItemType.MyCompany)
                    {
                        _selectedParamType = QueryParameterType.Fleet;
                    }
                    else if (selectedFilter.UserMenuItemType == UserMenuItemType.MyVessel)
                    {
                        // A vessel carries its accounting company under the "CoyId" key. It is
                        // passed on to detail views as CoyId.
                        _accountingCompanyId = selectedFilter.OtherIdentifiers != null && selectedFilter.OtherIdentifiers.Any() ? (string)selectedFilter.OtherIdentifiers["CoyId"] : null;
                        // A vessel selection queries at company scope.
                        _selectedParamType = QueryParameterType.Company;
                    }
                    else if (selectedFilter.UserMenuItemType == UserMenuItemType.MyManagement)
                    {
                        // A management node queries at vessel scope.
                        _selectedParamType = QueryParameterType.Vessel;
                    }

                    if (selectedFilter.UserMenuItemType == UserMenuItemType.MySite)
                    {
                        // Site scope is MyVessel. The fleet id is looked up here and sent to
                        // detail views as FltId.
                        _selectedParamType = QueryParameterType.MyVessel;
                        // A site selection needs its fleet id, looked up from the site id, for the
                        // detail views.
                        _selectedFleetId = await VMService.DataService.SuperintendentDashboardService.GetFleetIdBySiteId(selectedFilter.Identifier.ToString());
                    }
                    else if (selectedFilter.UserMenuItemType == UserMenuItemType.Manager)
                    {
                        // Manager nodes keep their own scope.
                        _selectedParamType = QueryParameterType.Manager;
                    }
                    else if (selectedFilter.UserMenuItemType == UserMenuItemType.MyManagementEntering
                          || selectedFilter.UserMenuItemType == UserMenuItemType.MyManagementRest
                          || selectedFilter.UserMenuItemType == UserMenuItemType.MyManagementLeaving
                          || selectedFilter.UserMenuItemType == UserMenuItemType.MyManagementLeft
                          || selectedFilter.UserMenuItemType == UserMenuItemType.MyManagementRestLeft)
                    {
                        // The five management-change types query at company scope.
                        // SetParameterType leaves these types unchanged.
                        _selectedParamType = QueryParameterType.Company;
                    }
                    else if (selectedFilter.Identifier != null)
                    {
                        // Any other type that has an identifier uses it as both the selected id
                        // and the fleet id.
                        _selectedId = _selectedFleetId = selectedFilter.Identifier;
                    }

                    // The selected id is always the node identifier, whichever branch ran above.
                    _selectedId = selectedFilter.Identifier;
                    // A node without an identifier leaves the header unchanged.
                    if (selectedFilter.Identifier != null)
                    {
                        Header = selectedFilter.DisplayText;
                    }
                    // Applied after the branches above. For the five types it maps, it repeats
                    // their scope, so a change to either place must be made in both.
                    SetParameterType();
                    // Computes the management flags before the reload, so every loader sends the
                    // new flags.
                    GetVesselMgmtType();
                    // Fetches the lost-time-injury figure for the new scope while the tiles
                    // reload.
                    RefreshLTI(_selectedId, _selectedParamType);
                    // Not awaited, so the busy count is lowered before the tiles finish loading.
                    RefreshData();
                }
            }
            catch (Exception) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Maps node type to query scope: site gives MyVessel, MyCompany gives Fleet, MyManagement
        /// gives Vessel, MyVessel gives Company and Manager gives Manager. Any other type leaves
        /// the current scope unchanged.
        /// </summary>
        private void SetParameterType()
        {
            // For example, MyManagementLeaving matches no branch, so the Company scope set in
            // FilterVessels stays.
            var itemType = DashboardSideView.SelectedVesselFilter.UserMenuItemType;
            if (itemType == UserMenuItemType.MySite)
            {
                _selectedParamType = QueryParameterType.MyVessel;
            }
            else if (itemType == UserMenuItemType.MyCompany)
            {
                _selectedParamType = QueryParameterType.Fleet;
            }
            else if (itemType == UserMenuItemType.MyManagement)
            {
                _selectedParamType = QueryParameterType.Vessel;
            }
            else if (itemType == UserMenuItemType.MyVessel)
            {
                _selectedParamType = QueryParameterType.Company;
            }
            else if (itemType == UserMenuItemType.Manager)
            {
                _selectedParamType = QueryParameterType.Manager;
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Unregisters messages, stops the timer, detaches the tree event and drops the tile lists
        /// and cached counts before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Removes both messenger registrations, so no context or work-and-rest message reaches
            // this instance afterwards.
            Messenger.Default.Unregister<INavigationContext>(this, "Context", HookUpNavigationContext);
            Messenger.Default.Unregister<OverviewWorkAndRestViewModel>(this, NavigateToWorkAndRestViewDetails);

            // Stops the timer and detaches its handler before releasing it.
            if (_refreshTimer != null)
            {
                _refreshTimer.Stop();
                _refreshTimer.Tick -= DispatcherTimer_Tick;
                _refreshTimer = null;
            }

            // These three lists are cleared through their fields, so no change notification is
            // raised. The lists below go through their properties and notify the view.
            if (_workAndRestSummary != null)
            {
                _workAndRestSummary.Clear();
                _workAndRestSummary = null;
            }
            if (_drillAndCampaignCountSummary != null)
            {
                _drillAndCampaignCountSummary.Clear();
                _drillAndCampaignCountSummary = null;
            }
            if (_vesselTypeList != null)
            {
                _vesselTypeList.Clear();
                _vesselTypeList = null;
            }
            if (_selectedHazOccs != null)
            {
                _selectedHazOccs.Clear();
                _selectedHazOccs = null;
            }
            if (SelectedInspections != null)
            {
                SelectedInspections.Clear();
                SelectedInspections = null;
            }
            if (SelectedOfficeInspectionsOD != null)
            {
                SelectedOfficeInspectionsOD.Clear();
                SelectedOfficeInspectionsOD = null;
            }
            if (SelectedJSAs != null)
            {
                SelectedJSAs.Clear();
                SelectedJSAs = null;
            }
            if (SelectedOSAs != null)
            {
                SelectedOSAs.Clear();
                SelectedOSAs = null;
            }
            if (SelectedCertificates != null)
            {
                SelectedCertificates.Clear();
                SelectedCertificates = null;
            }
            if (SelectedCrew != null)
            {
                SelectedCrew.Clear();
                SelectedCrew = null;
            }
            if (SelectedVesselReplication != null)
            {
                SelectedVesselReplication.Clear();
                SelectedVesselReplication = null;
            }
            if (SelectedMOCs != null)
            {
                SelectedMOCs.Clear();
                SelectedMOCs = null;
            }
            if (SelectedControlOfWork != null)
            {
                SelectedControlOfWork.Clear();
                SelectedControlOfWork = null;
            }
            // The tree event is detached before the side list's own cleanup, so a late
            // initialisation cannot start GetAdditionalNodes.
            if (DashboardSideView != null)
            {
                DashboardSideView.OnVesselTreeInitialised -= GetAdditionalNodes;
                DashboardSideView.Cleanup();
                DashboardSideView = null;
            }

            // Dropping the cached counts means a content refresh after cleanup gets no snapshot to
            // copy from.
            _inspectionOverviewCount = null;
            _hazOccsData = null;
            Parameters = null;
            // Nulls every cached command so that the instance drops the command objects.
            CleanupCommands();

            _eventAggregator.GetEvent<RefreshAllRequestEvent>().Unsubscribe(o =>
            {
                RefreshButton();
            });
            _eventAggregator.GetEvent<RefreshContentRequestEvent>().Unsubscribe(o =>
            {
                RefreshDashboard(o);
            });

            // The base cleanup runs last, after this class's own references have been released.
            base.Cleanup();
        }

        /// <summary>
        /// Nulling a field means that a later read of its property would create a new command.
        /// </summary>
        private void CleanupCommands()
        {
            _navigateMobileObservationsHazOcsCommand = null;
            _navigateToWorkAndRestModuleCommand = null;
            _navigateToWorkAndRestCommand = null;
            _navigateToNotPlannedDrillsCampaignCommand = null;
            _navigateToOverdueDrillsCampaignCommand = null;
            _navigateToDueDrillsCampaignCommand = null;
            _navigateToDrillAndCampignModuleCommand = null;
            _navigateNeverDoneInspectionCommand = null;
            _navigateDueInspectionCommand = null;
            _navigateAllTorvalixCommand = null;
            _navigateToTORVALIXModuleCommand = null;
            _navigateOpenInspectionsCommand = null;
            _navigateOverdueInspectionsCommand = null;
            _navigateOpenFindingsCommand = null;
            _navigateOverdueFindingsCommand = null;
            _navigateOpenHazOcsCommand = null;
            _navigateHazOcsCommand = null;
            _navigateClosedHazOcsCommand = null;
            _navigateAllJsaCommand = null;
            _navigateApprovalJsaCommand = null;
            _navigateOverdueCertificatesCommand = null;
            _navigateDueCertificatesCommand = null;
            _navigateOverdueCrewCommand = null;
            _navigateDueCrewCommand = null;
            _navigateVesselReplicationFiveCommand = null;
            _navigateVesselReplicationTwoCommand = null;
            _navigateVesselReplicationOneCommand = null;
            _navigateToProcurementModuleCommand = null;
            _navigateToHazOccModuleCommand = null;
            _navigateToJSAModuleCommand = null;
            _navigateToVesselCertificatesModuleCommand = null;
            _navigateToCrewModuleCommand = null;
            _navigateToInspectionsModuleCommand = null;
            _navigateToVesselReplicationCommand = null;
            _navigateToOfficeInspectionModuleCommand = null;
            _navigateMotoOfficeInspections = null;
            _navigateMocoOfficeInspections = null;
            _navigateCrewCommand = null;
            _navigateMOCApprovalPending = null;
            _navigateMOCRequestForChange = null;
            _navigateMOCFinalApproval = null;
            _navigateToMOCModuleCommand = null;
            _navigateToRescheduleDrillsCampaignCommand = null;
            _navigateCyvoFenOfficeInspections = null;
            _navigateCOWAwaitingApprovalCommand = null;
            _navigateCOWHighRiskCommand = null;
            _navigateCOWLowRiskCommand = null;
            _navigateCOWMediumRiskCommand = null;
            _navigateToControlOfWorkModuleCommand = null;
            _navigateVesselApprovalCommand = null;
            _navigateReopenedCountCommand = null;
            _navigateReducedRiskCountCommand = null;
        }
        #endregion
    }
}
