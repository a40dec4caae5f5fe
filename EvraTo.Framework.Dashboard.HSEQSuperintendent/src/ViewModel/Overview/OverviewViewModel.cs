/*
 * Drives an overview dashboard. A side-list filter selects a fleet, vessel, site, company or
 * management node, and each selection reloads a set of summary tiles from the dashboard services:
 * inspections, hazardous occurrences, JSA, TORVALIX, crew, MOC, control of work, drills,
 * performance, work/rest and certificates. The selection lives in private fields (_selectedId,
 * _selectedParamType and three management flags). Every loader reads them, most through
 * GetTypeIdInput, so FilterVessels and GetVesselMgmtType must set them before RefreshData runs.
 * RefreshData loads inspections, then JSA, then the rest in parallel, and ends by rebuilding
 * Parameters and publishing it so an open detail view reloads. Tile commands build the same
 * Parameters snapshot with a tab and filter index and publish a content key to navigate; module
 * commands open the full module instead. Start-up runs from the constructor through
 * InitialiseSideList, the tree-loaded event and GetAddtionalNodeVessel to the first RefreshData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Telerik.Windows.Controls.TreeView;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using EvraTo.Framework.Common.Model.MOC;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Constants;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Events;
using Sdcontracts.Enums.Common;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using System.Threading.Tasks;
using System.Windows.Threading;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Model.Marine.Common;
using Microsoft.Practices.Prism.PubSubEvents;
using Contracts.Custom;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview
{
    internal class OverviewViewModel : TileViewModel
    {
        /// <summary>
        /// Raw performance counts from the server. The performance tiles read them by position, and
        /// the list is also copied into every Parameters snapshot as PerformanceData.
        /// </summary>
        private List<PerformanceCountSummary> _performanceData;
        /// <summary>
        /// Per-row JSA counts from the last successful JSA load. The JSA tile sums across the rows,
        /// and the unsummed list is passed to detail views in Parameters.JsaData.
        /// </summary>
        private List<EvraTo.Framework.Common.Model.Dashboards.HSEQManager.JobSafetyAnalysisCountResponse> _jsaData;

        /// <summary>
        /// Hazardous occurrence summary for the current selection. It is set to null at the start
        /// of each haz-occ load, so a snapshot built while that load runs carries null, and it
        /// stays null if the service returns nothing.
        /// </summary>
        private IncidentDashboardSummary _hazOccsData = null;
        /// <summary>
        /// View key of the detail view last opened or refreshed. RefreshData rebuilds Parameters
        /// with it, so a refresh reloads the same detail view instead of a default one.
        /// </summary>
        private string _viewKey;
        /// <summary>
        /// Set only by a refresh-all request and copied into the next Parameters snapshot as
        /// IsAutoRefresh; a receiver can use it to reload even when the selected filter id has not
        /// changed.
        /// </summary>
        private bool _isAutoRefresh;
        /// <summary>
        /// True only while a work/rest violation request is in flight; GetWorkAndRestOverview reads
        /// and resets it.
        /// </summary>
        private bool _isDataCallInitiated = false;
        /// <summary>
        /// Last inspection summary. Besides feeding the inspection tiles, it is the default Data
        /// value of every Parameters snapshot; only the drills detail view gets other data.
        /// </summary>
        private InspectionDashboardDetails _inspectionOverviewCount = null;
        /// <summary>
        /// These three crew counts are written by their own loaders and turned into tile text by
        /// GetSelectedCrews, so the tiles show whatever values the fields hold when that method
        /// runs.
        /// </summary>
        private int _crewContractOverdue = 0;
        private int _crewApprisalOverdue = 0;
        private int _crewApprovalPending = 0;
        /// <summary>
        /// Menu type resolved by the most recent GetMenuItemType call, stored alongside the short
        /// code that call returns.
        /// </summary>
        private UserMenuItemType _userMenuItemType;
        /// <summary>
        /// First element of the last MOC count response, passed to detail views through
        /// Parameters.DashboardMOCSummaryCount; null when the response was empty or the request
        /// failed.
        /// </summary>
        private DashboardMocCountStatisticResponse _dashboardMOCSummaryCount;
        /// <summary>
        /// The MOC request last built by GetVesselMocCount, kept so detail views receive the same
        /// menu type, ids and ratings through Parameters.VesselDetailForSelected.
        /// </summary>
        private VesselDetailForSelectedMenuTypeReq _vesselDetailForSelectedMenuTypeReq;
        /// <summary>
        /// Control-of-work totals without a title or content key, passed to detail views as
        /// COWdashboardCount; set to all zeros when the load fails or returns nothing.
        /// </summary>
        private OverviewControlOfWorkViewModel _cowDashboardCount;
        /// <summary>
        /// Number of vessel jobs whose status is "Approval Pending". It keeps its value between
        /// refreshes and feeds the VesselApproval count of the JSA tile.
        /// </summary>
        private int _jsaVesselApprovals = 0;
        /// <summary>
        /// Drill and campaign counts for every group returned by the server. The tile uses only the
        /// "All" group, while the drills detail view receives the whole list.
        /// </summary>
        private List<DrillsAndCampaignOverviewResponseDetails> _drillAndCampaignCount = null;
        /// <summary>
        /// One entry per vessel found under the management nodes, holding the vessel id, its CoyId
        /// and the management type of the node it came from. GetVesselMgmtType looks the selected
        /// vessel up here.
        /// </summary>
        private List<VesselInfo> _vesselTypeList;
        private DispatcherTimer _refreshTimer;
        /// <summary>
        /// Kept for publishing navigation and dashboard refresh events and for subscribing in the
        /// constructor.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Backing field of SelectedHazOccs; the property is declared further down with the other
        /// tile lists.
        /// </summary>
        private IList<OverviewHazOccViewModel> _selectedHazOccs;
        /// <summary>
        /// Query kind for the current selection (fleet, vessel, management, site or company).
        /// FilterVessels sets it; it feeds the LTI request, the drills request and every Parameters
        /// snapshot.
        /// </summary>
        private QueryParameterType _selectedParamType;
        /// <summary>
        /// Identifier of the selected side-list node. It is null until the first selection and is
        /// sent with most count requests as the scope identifier.
        /// </summary>
        private string _selectedId;
        /// <summary>
        /// CoyId of a selected vessel node, read from its OtherIdentifiers; null for any other node
        /// type. It becomes Parameters.CoyId.
        /// </summary>
        private string _accountingCompanyId;
        /// <summary>
        /// Fleet id sent to detail views as FltId. For most node types it is the node's own
        /// identifier; for a site it is looked up from the service.
        /// </summary>
        private string _selectedFleetId;
        


        /// <summary>
        /// Set only by GetVesselMgmtType. At most one of the three can be true, because each
        /// management type maps to exactly one flag, and all three are false for nodes outside
        /// management.
        /// </summary>
        private bool _isEnteringMgmt;
        private bool _isLeftMgmt;
        private bool _isLeavingMgmt;

        /// <summary>
        /// The passed name is used to clear subscriptions that earlier instances of this view model
        /// left behind, before subscribing again. Without this, one event would trigger several
        /// refreshes.
        /// </summary>
        public OverviewViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, "OverviewView", true)
        {
            // Kept in a field because navigation and refresh methods publish events on the same
            // aggregator after construction.
            _eventAggregator = eventAggregator;

            _eventAggregator.GetEvent<RefreshAllRequestEvent>().ClearAllSubscriptions("OverviewViewModel");
            // Each refresh-all request reloads every tile through RefreshButton. The returned Task
            // is not awaited inside the handler.
            var refreshAllEventSubscriptionToken = _eventAggregator.GetEvent<RefreshAllRequestEvent>().Subscribe(o =>
            {
                RefreshButton();
            });
            AddEventAggregatorDetails("RefreshAllRequestEvent", "OverviewViewModel", refreshAllEventSubscriptionToken);

            _eventAggregator.GetEvent<RefreshContentRequestEvent>().ClearAllSubscriptions("OverviewViewModel");
            // A content refresh request carries a parameter object; RefreshDashboard fills it from
            // this view model's current state and republishes it as a
            // RefreshDashboardContentEvent.
            var refreshContentEventSubscriptionToken = _eventAggregator.GetEvent<RefreshContentRequestEvent>().Subscribe(o =>
            {
                RefreshDashboard(o);
            });
            AddEventAggregatorDetails("RefreshContentRequestEvent", "OverviewViewModel", refreshContentEventSubscriptionToken);


            // A work/rest tile can request navigation through the messenger as well as through its
            // command.
            Messenger.Default.Register<OverviewWorkAndRestViewModel>(this, NavigateToWorkAndRestViewDetails);
            // Receives, on the "RefreshPendingApprovalCountToken" channel, how many records an
            // approval removed, so the crew tile can update without a service call.
            Messenger.Default.Register<int>(this, "RefreshPendingApprovalCountToken", RefreshPendingApprovalCount);
            // Creating the side list starts the load chain: the first data load happens after the
            // vessel tree and the management nodes have loaded, not here.
            InitialiseSideList();
        }

        /// <summary>
        /// A refresh-all request sets the flag before reloading. RefreshData later builds a
        /// snapshot through RefreshDashboard, which then clears the flag again.
        /// </summary>
        private async Task RefreshButton()
        {
            _isAutoRefresh = true;
            // RefreshData is started without being awaited, so this method returns before any tile
            // has been reloaded.
            RefreshData();
        }

        private async void NavigateToWorkAndRestViewDetails(OverviewWorkAndRestViewModel parameter)
        {
            // Work/rest tiles sent through the messenger take the same path as the work/rest tile
            // command.
            await NavigateToWorkAndRestExecute(parameter);
        }

        /// <summary>
        /// An approval in the pending approval list removes the approved record and the records it
        /// cancelled, and sends how many went; the crew tiles then show the count left.
        /// </summary>
        private void RefreshPendingApprovalCount(int removedCount)
        {
            // Example: 5 pending with 2 removed leaves 3. Nothing holds the result at zero, so a
            // removed count larger than the current one gives a negative value on the tile.
            _crewApprovalPending -= removedCount;
            // Rebuilds the crew tiles from the stored fields so the new pending count appears at
            // once; no service call is made.
            var crewTask = GetSelectedCrews();
        }

        /// <summary>
        /// Loads the MOC, work/rest, crew and certificate tiles in parallel; each loader sets its
        /// own tile property and none depends on another.
        /// </summary>
        private async Task LoadData()
        {
            // Resets the busy counter before the parallel loads add and remove their own marks.
            ClearIsBusy();
            await Task.WhenAll
                (
                    GetVesselMocCount(),
                    GetWorkAndRestOverview(),
                    GetSelectedCrews(),
                    GetCertificatesOverview()
                );
        }

        /// <summary>
        /// The token is created by RefreshData so that a newer refresh cancels this request. Any
        /// failure, including cancellation, leaves the previous tiles in place.
        /// </summary>
        private async Task GetInspectionsOverview(CancellationToken token)
        {
            // The type id, the three management flags and _selectedId together scope the
            // inspection query to the current side-list selection.
            var typeId = GetTypeIdInput();
            AddIsBusy();
            try
            {
              
                 // If the request throws, the field keeps its previous value, so the next
                 // Parameters snapshot still carries the last good inspection summary.
                 _inspectionOverviewCount =  await VMService.DataService.SuperintendentDashboardService.GetHseqManagerInspectionCountV3(typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId, token);
                // A label sent by the server replaces the default title. The filter index given in
                // each constructor is what the detail view uses to pick the inspection type, so
                // the tile order on screen does not need to match those indexes.
                if (_inspectionOverviewCount != null)
                {
                    InspectionDashboardDetails result = _inspectionOverviewCount;
                    // Flag, PSC, OMV and CDI set InspectionNeverDone to null rather than 0, so
                    // those four tiles carry no never-done value at all. The Other tile always
                    // uses its fixed title, because no label for it is read from the server.
                    var selectedList = new List<OverviewInspectionsViewModel>
                    {
                        new OverviewInspectionsViewModel("ActivitiesContentKey", 0)
                        {
                            // Example: a null or empty InternalAuditsLabel gives the title
                            // "Internal Audits", and a null InternalAuditsOverdue gives 0 on the
                            // tile.
                            Title = !string.IsNullOrEmpty(result.InternalAuditsLabel) ? result.InternalAuditsLabel : "Internal Audits",
                            OverdueInspections = result.InternalAuditsOverdue ?? 0,
                            OpenFindings = result.InternalAuditsOpenFindings ?? 0,
                            OverdueFindings = result.InternalAuditsOverdueFindings ?? 0,
                            InspectionNeverDone = result.InternalAuditsNeverDone ?? 0,
                            DueInspections = result.InternalAuditsDue ?? 0
                        },
                        new OverviewInspectionsViewModel("ActivitiesContentKey", 1)
                        {
                            Title = !string.IsNullOrEmpty(result.ExternalAuditsLabel) ? result.ExternalAuditsLabel : "External Audits",
                            OverdueInspections = result.ExternalAuditsOverdue ?? 0,
                            OpenFindings = result.ExternalAuditsOpenFindings ?? 0,
                            OverdueFindings = result.ExternalAuditsOverdueFindings ?? 0,
                            InspectionNeverDone = result.ExternalAuditsNeverDone ?? 0,
                            DueInspections = result.ExternalAuditsDue ?? 0
                        },
                        new OverviewInspectionsViewModel("ActivitiesContentKey", 3)
                        {
                            Title = !string.IsNullOrEmpty(result.EnvComplianceLabel) ? result.EnvComplianceLabel : "Env. Compliance",
                            OverdueInspections = result.EnvironmentalComplianceOverdue ?? 0,
                            OpenFindings = result.EnvironmentalComplianceOpenFindings ?? 0,
                            OverdueFindings = result.EnvironmentalComplianceOverdueFindings ?? 0,
                            InspectionNeverDone = result.EnvironmentalComplianceNeverDone ?? 0,
                            DueInspections = result.EnvironmentalComplianceDue ?? 0
                        },
                        new OverviewInspectionsViewModel("ActivitiesContentKey", 4)
                        {
                            Title = !string.IsNullOrEmpty(result.NavigationLabel) ? result.NavigationLabel : "Navigation",
                            OverdueInspections = result.NavigationAuditOverdue ?? 0,
                            OpenFindings = result.NavigationAuditOpenFindings ?? 0,
                            OverdueFindings = result.NavigationAuditOverdueFindings ?? 0,
                            InspectionNeverDone = result.NavigationAuditNeverDone ?? 0,
                            DueInspections = result.NavigationAuditDue ?? 0
                        },
                        new OverviewInspectionsViewModel("ActivitiesContentKey", 2)
                        {
                            Title = !string.IsNullOrEmpty(result.FlagLabel) ? result.FlagLabel : "Flag",
                            OverdueInspections = result.FlagOverdue ?? 0,
                            OpenFindings = result.FlagOpenFindings ?? 0,
                            OverdueFindings = result.FlagOverdueFindings ?? 0,
                            InspectionNeverDone = null,
                            DueInspections = result.FlagDue ?? 0
                        },
                        new OverviewInspectionsViewModel("ActivitiesContentKey", 5)
                        {
                            Title = !string.IsNullOrEmpty(result.PortStateCallLabel) ? result.PortStateCallLabel : "PSC" ,
                            OverdueInspections = result.PortStateControlOverdue ?? 0,
                            OpenFindings = result.PortStateControlOpenFindings ?? 0,
                            OverdueFindings = result.PortStateControlOverdueFindings ?? 0,
                            InspectionNeverDone = null,
                            DueInspections = result.PortStateControlDue ?? 0
                        },
                        new OverviewInspectionsViewModel("ActivitiesContentKey", 6)
                        {
                             Title = !string.IsNullOrEmpty(result.OilMajorvettingLabel) ? result.OilMajorvettingLabel : "OMV" ,
                            OverdueInspections = result.OilMajorVettingOverdue ?? 0,
                            OpenFindings = result.OilMajorVettingOpenFindings ?? 0,
                            OverdueFindings = result.OilMajorVettingOverdueFindings ?? 0,
                            InspectionNeverDone = null,
                            DueInspections = result.OilMajorVettingDue ?? 0
                        },
                        new OverviewInspectionsViewModel("ActivitiesContentKey", 7)
                        {
                            Title = !string.IsNullOrEmpty(result.CDIInspectionLabel) ? result.CDIInspectionLabel : "CDI" ,
                            OverdueInspections = result.CDIOverdue ?? 0,
                            OpenFindings = result.CDIOpenFindings ?? 0,
                            OverdueFindings = result.CDIOverdueFindings ?? 0,
                            InspectionNeverDone = null,
                            DueInspections = result.CDIDue ?? 0
                        },
                        new OverviewInspectionsViewModel("ActivitiesContentKey", 8)
                        {
                             Title = !string.IsNullOrEmpty(result.CoCLabel) ? result.CoCLabel : "CoC" ,
                            OverdueInspections = result.COCOverdue ?? 0,
                            OpenFindings = result.COCOpenFindings ?? 0,
                            OverdueFindings = result.COCOverdueFindings ?? 0,
                            InspectionNeverDone = result.COCNeverDone ?? 0,
                            DueInspections = result.COCDue ?? 0
                        },
                        new OverviewInspectionsViewModel("ActivitiesContentKey", 9)
                        {
                            Title = !string.IsNullOrEmpty(result.CargoAuditLabel) ? result.CargoAuditLabel : "Cargo Audit" ,
                            OverdueInspections = result.CargoAuditsOverdue ?? 0,
                            OpenFindings = result.CargoAuditsOpenFindings ?? 0,
                            OverdueFindings = result.CargoAuditsOverdueFindings ?? 0,
                            InspectionNeverDone = result.CargoAuditsNeverDone ?? 0,
                            DueInspections = result.CargoAuditsDue ?? 0
                        },
                        new OverviewInspectionsViewModel("ActivitiesContentKey", 10)
                        {
                             Title = !string.IsNullOrEmpty(result.CyberSecurityLabel) ? result.CyberSecurityLabel : "Cyber Security" ,
                            OverdueInspections = result.CyberSecurityAuditOverdue ?? 0,
                            OpenFindings = result.CyberSecurityAuditOpenFindings ?? 0,
                            OverdueFindings = result.CyberSecurityAuditOverdueFindings ?? 0,
                            InspectionNeverDone = result.CyberSecurityAuditNeverDone ?? 0,
                            DueInspections = result.CyberSecurityAuditDue ?? 0
                        },
                        new OverviewInspectionsViewModel("ActivitiesContentKey", 12)
                        {
                            Title = "Other",
                            OverdueInspections = result.OtherOverdue ?? 0,
                            OpenFindings = result.OtherOpenFindings ?? 0,
                            OverdueFindings = result.OtherOverdueFindings ?? 0,
                            InspectionNeverDone = result.OtherNeverDone ?? 0,
                            DueInspections = result.OtherDue ?? 0
                        }
                    };
                    // A new list is assigned instead of changing the old one, because the property
                    // change is raised only when a different list instance is set.
                    SelectedInspections = selectedList;
                }
                   
            }
            catch
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The tiles are cleared before the request, so while it runs the view shows nothing rather
        /// than the previous selection's counts.
        /// </summary>
        private async Task GetHazOcsOverview()
        {
            // The type id is read before the request starts, so a selection change during the
            // request does not alter the query already sent.
            var typeId = GetTypeIdInput();

            // reset the data so if another call the unsafe act doesn't show old data
            _hazOccsData =  null;
            SelectedHazOccs = null;

            AddIsBusy();
            try
            {
                // This request takes no cancellation token, so it runs to completion even when a
                // newer refresh has started.
                _hazOccsData = await VMService.DataService.SuperintendentDashboardService.GetHazOcsSummaryForMinViewNew(typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);

                // A null summary produces tiles with null counts rather than zeros. The view can
                // then tell "no data" apart from a real zero.
                if (_hazOccsData != null)
                {
                    // Each tile's filter index (0 Unsafe Act, 1 Near Miss, 2 Accident, 3 Incident)
                    // is what the haz-occ detail view receives as FilterIndex when the tile is
                    // clicked.
                    var selectedList = new List<OverviewHazOccViewModel>
                    {
                        new OverviewHazOccViewModel("HazardousOccurrencesContentKey", 0)
                        {
                            // Only the Unsafe Act tile carries the mobile observation count; the
                            // other three categories have no such value.
                            Title = "Unsafe Act", New = _hazOccsData.ObservationNew,
                            Open = _hazOccsData.ObservationOpen, Closed = _hazOccsData.ObservationClosed,MobileObservations=_hazOccsData.MobileObservationNew
                        },
                        new OverviewHazOccViewModel("HazardousOccurrencesContentKey", 1)
                        {
                            Title = "Near Miss", New = _hazOccsData.NearMissNew, Open = _hazOccsData.NearMissOpen,
                            Closed = _hazOccsData.NearMissClosed
                        },
                        new OverviewHazOccViewModel("HazardousOccurrencesContentKey", 2)
                        {
                            Title = "Accident", New = _hazOccsData.AccidentNew, Open = _hazOccsData.AccidentOpen,
                            Closed = _hazOccsData.AccidentClosed
                        },
                        new OverviewHazOccViewModel("HazardousOccurrencesContentKey", 3) {
                            Title = "Incident", New = _hazOccsData.IncidentNew, Open = _hazOccsData.IncidentOpen,
                            Closed = _hazOccsData.IncidentClosed
                        }
                    };
                    SelectedHazOccs = selectedList;
                }
                else
                {
                    // If the request throws, neither branch runs and SelectedHazOccs stays null
                    // after the reset above, so the view shows no tiles at all.
                    var selectedList = new List<OverviewHazOccViewModel>
                    {
                        new OverviewHazOccViewModel("HazardousOccurrencesContentKey", 0)
                        {
                            Title = "Unsafe Act", New = null,
                            Open = null, Closed = null,MobileObservations=null
                        },
                        new OverviewHazOccViewModel("HazardousOccurrencesContentKey", 1)
                        {
                            Title = "Near Miss", New = null, Open = null,
                            Closed = null
                        },
                        new OverviewHazOccViewModel("HazardousOccurrencesContentKey", 2)
                        {
                            Title = "Accident", New = null, Open = null,
                            Closed = null
                        },
                        new OverviewHazOccViewModel("HazardousOccurrencesContentKey", 3) {
                            Title = "Incident", New = null, Open = null,
                            Closed = null
                        }
                    };
                    SelectedHazOccs = selectedList;
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Vessel approvals are loaded inside this method, before the JSA tile is built. The tile
        /// always uses the vessel approval count from the same refresh, or the previous value if
        /// that lookup failed or came back empty.
        /// </summary>
        private async Task GetJSAOverview()
        {
            // Read before any request, so the JSA counts and the vessel approvals below are
            // requested for the same selection.
            var typeId = GetTypeIdInput();

            AddIsBusy();
            try
            {
                // If this request throws, _jsaData keeps its previous value and the vessel
                // approvals are not reloaded, because the catch skips the rest of the try block.
                _jsaData = await VMService.DataService.SuperintendentDashboardService.GetJobSafetyDashboardCountV2HSEQManager(this.GetCurrentCancellationToken(),typeId,
                    _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);
                await GetJSAVesselApprovals();
                if (_jsaData != null)
                {
                    // All, Approval, ReOpenedCount and ReducedRiskCount are each a plain sum of
                    // one column over all rows. An empty list gives a tile of zeros, while a null
                    // list leaves the previous tile in place.
                    var selectedList = new List<OverviewJSAViewModel>
                    {
                        new OverviewJSAViewModel("JobSafetyAnalysisContentKey", 0)
                        {
                            // High risk is the sum of the significant, high and very-high residual
                            // risk counts across all rows. For example, 2 + 1 + 0 gives 3.
                            Title = "Active JSA", 
                            High = _jsaData.Sum(x => x.ResidualRiskSignificantCount) + _jsaData.Sum(x =>x.ResidualRiskHighCount) + _jsaData.Sum(x => x.ResidualRiskVeryHighCount),
                            Approval = _jsaData.Sum(x => x.PendingOfficeApprovalCount),
                            VesselApproval = _jsaVesselApprovals,
                            All = _jsaData.Sum(x => x.OpenCount),
                            ReOpenedCount = _jsaData.Sum(x => x.ReopenedCount),
                            ReducedRiskCount = _jsaData.Sum(x => x.ReducedRiskCount)
                        }
                    };
                    // Assigned only when data was returned, so a null response keeps the previous
                    // JSA tile.
                    SelectedJSAs = selectedList;
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetJSAVesselApprovals()
        {
            // Uses the same scope as the JSA count request, so both values describe one selection.
            var typeId = GetTypeIdInput();
            List<JSAJobDetail> jobList = null;
            try
            {
                // Any exception is swallowed and jobList stays null, which the check below treats
                // like an empty list.
                jobList = await VMService.DataService.SuperintendentDashboardService.GetJobSafetyDashboardOverviewDetails(typeId, 0, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);
            }
            catch (Exception)
            {
               // ignored
            }
            
            // When the list is empty or null the previous _jsaVesselApprovals value stays, so the
            // tile can show a stale count.
            if (jobList != null && jobList.Any())
            {
                // Counts jobs whose status text is exactly "Approval Pending". Any other spelling
                // or casing is not counted.
                _jsaVesselApprovals = jobList.Count(x => x.Status == "Approval Pending");
            }
        }

        /// <summary>
        /// This call has no try/catch, so a service failure here fails the whole WhenAll in
        /// RefreshData.
        /// </summary>
        private async Task GetCrewingOverview()
        {
            AddIsBusy();

            // The single returned count becomes the Contract Overdue value; the tile is rebuilt
            // later by GetSelectedCrews, not here.
            var count = await VMService.DataService.SuperintendentDashboardService.GetActivitiesOverviewCountCrew(GetTypeIdInput(), _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);
            _crewContractOverdue = count;

            RemoveIsBusy();
        }

        /// <summary>
        /// The company id is sent only for a single-vessel selection. That requires
        /// OtherIdentifiers to contain "CoyId", otherwise the indexer throws before the try block.
        /// </summary>
        private async Task GetCrewAppraisalSummary()
        {
            // Stays 0 when the request is cancelled, so a cancelled load shows zero pending
            // appraisals rather than the previous count.
            var crewInfo = 0;
            var coyId = SideListFilter != null && SideListFilter.SelectedVesselFilter != null &&
                        SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel
                ? Convert.ToString(SideListFilter.SelectedVesselFilter.OtherIdentifiers["CoyId"])
                : null;
            AddIsBusy();
            try
            {
                // The company id is the last argument; it is null unless a single vessel is
                // selected.
                crewInfo = await VMService.DataService.SuperintendentDashboardService.GetCrewAppraisalCountSummary(GetTypeIdInput(), _isEnteringMgmt,
                    _isLeftMgmt, _isLeavingMgmt, _selectedId, coyId);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
      
           
                // Only cancellation is caught. Any other service error escapes from this method.
                _crewApprisalOverdue = crewInfo;
           
        }

        private async Task GetCrewPendingApprovalSummary()
        {
            var crewPendingApproval = 0;
            // Same company-id rule as the appraisal summary: when a vessel is selected, its
            // OtherIdentifiers must hold "CoyId".
            var coyId = SideListFilter != null && SideListFilter.SelectedVesselFilter != null &&
                        SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel
                ? Convert.ToString(SideListFilter.SelectedVesselFilter.OtherIdentifiers["CoyId"])
                : null;
            AddIsBusy();

            try
            {
                // The request bundles the same scope values that the other loaders pass as
                // separate arguments.
                var request = new CrewPendingApprovalRequest()
                {
                    TypeId = GetTypeIdInput(),
                    Identifier = _selectedId,
                    CoyId = coyId,
                    IsEnteringMgmt = _isEnteringMgmt,
                    IsLeftMgmt = _isLeftMgmt,
                    IsLeavingMgmt = _isLeavingMgmt
                };
                
                // Cancellation leaves crewPendingApproval at 0, so a cancelled request shows zero
                // rather than the previous count.
                crewPendingApproval = await VMService.DataService.SuperintendentDashboardService.GetCrewPendingApprovalCount(request, this.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

           
            // Overwrites any decrement made earlier by RefreshPendingApprovalCount with the
            // server's current count.
            _crewApprovalPending = crewPendingApproval;
        }

        /// <summary>
        /// Builds the crew tiles from fields set earlier in RefreshData. It must run after those
        /// three loads, otherwise the tiles show the previous counts.
        /// </summary>
        private async Task GetSelectedCrews()
        {
            // This resets the busy counter while other tile loads may still be running. It can
            // therefore hide their busy indicator early.
            ClearIsBusy();
             // Each tile's content key decides its detail view: GetViewFromContentKey maps the
             // three keys used here when the crew command runs.
             SelectedCrews =  new List<OverviewCrewViewModel>
            {
                new OverviewCrewViewModel("VesselStatusContentKey",0)
                {
                    // Counts are shown as text, so a 0 appears as "0" rather than a blank tile.
                    Title = "Contract Overdue", Value = _crewContractOverdue.ToString(),Tooltip = "No of Crew with Overdue contracts"
                },
                new OverviewCrewViewModel("CrewAppraisalContentKey",1)
                {
                    Title = "Pending Appraisal", Value = _crewApprisalOverdue.ToString(),Tooltip = "No of Crew with pending appraisals"
                },
                new OverviewCrewViewModel("CrewPendingApprovalContentKey",2)
                {
                    Title = "Pending Approval", Value = _crewApprovalPending.ToString(),Tooltip = "No of Crew with pending approval"
                }
            };
        }

        private async Task GetTORVALIXOverview()
        {
            var typeId = GetTypeIdInput();

            AddIsBusy();
            try
            {
                // Each returned row carries high-risk, awaiting-approval and total counts; the
                // single tile sums each column over all rows.
                List<Sdcontracts.Custom.OfficeSafetyAnalysis.TORVALIXDetailCount> result = await VMService.DataService.SuperintendentDashboardService.GetOfficeSafetyDashboardCountHSEQ(typeId, _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);

                List<OverviewTORVALIXViewModel> selectedList;
                // A null result gives a tile of zeros, while an exception leaves SelectedOSAs as
                // it was.
                if (result != null)
                    selectedList = new List<OverviewTORVALIXViewModel>
                    {
                        new OverviewTORVALIXViewModel("OfficeSafetyAnalysisContentKey", 0)
                        {
                            // Example: rows with high-risk counts 1 and 2 give High 3; Approval
                            // and All are summed the same way.
                            Title = "Active TORVALIX", High = result.Sum(x =>x.HighRiskTorvalixCount), Approval = result.Sum(x => x.AwaitingApprovalTorvalixCount), All = result.Sum(x => x.AllTorvalixCount)
                        }
                    };
                else
                    selectedList = new List<OverviewTORVALIXViewModel>
                    {
                        new OverviewTORVALIXViewModel("OfficeSafetyAnalysisContentKey", 0)
                        {
                            Title = "Active TORVALIX", High = 0, Approval = 0, All = 0
                        }
                    };

                SelectedOSAs = selectedList;
            }
            catch (Exception ex)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Cancels whatever token is current and takes a new one. Any request still running on the
        /// old token is abandoned.
        /// </summary>
        private async Task GetVesselMocCount()
        {
            ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();
            // Starts as an empty list, not null. If the request throws, the block after the try
            // still runs and stores null, because FirstOrDefault of an empty list is null.
            var response = new List<DashboardMocCountStatisticResponse>();
            AddIsBusy();
            try
            {
                // The MOC request describes the side-list selection: a short menu-type code, the
                // fleet id or the vessel id (never both), and the comma-joined rating keys.
                var request = new VesselDetailForSelectedMenuTypeReq()
                {
                    menuType = this.GetMenuItemType(),
                    identifier = this.GetFleetId(),
                    vesselId = this.GetVesselId(),
                    showRatingIds = this.GetVesselRatings()
                };
                // Stored before the call, so detail views get this request even when the call
                // fails.
                _vesselDetailForSelectedMenuTypeReq = request;
                // Uses the token created just above, so a later refresh that replaces the token
                // can cancel this call.
                response = await VMService.DataService.MocAPI.GetVesselMocCount(request, token);

                List<OverviewMocViewModel> selectedList;
                if (response != null)
                    selectedList = new List<OverviewMocViewModel>
                    {
                        new OverviewMocViewModel("ManagementOfChangeContentKey", "Dashboard.HSEQSuperintendent.HSEQSuperintendentManagementOfChangeRegion",0)
                        {
                            // This assumes that a non-null response has at least one element. An
                            // empty list makes FirstOrDefault return null, the exception is
                            // swallowed, and the MOC tiles keep their old values.
                            Title = "MOC", ApprovalPendingCount = response.FirstOrDefault().approvalPendingCount.GetValueOrDefault(), RequestForChangeCount = response.FirstOrDefault().requestForChangeCount.GetValueOrDefault(), FinalApprovalPending = response.FirstOrDefault().finalApprovalPending.GetValueOrDefault()
                        }
                    };
                else
                    selectedList = new List<OverviewMocViewModel>
                    {
                        new OverviewMocViewModel("ManagementOfChangeContentKey", "Dashboard.HSEQSuperintendent.HSEQSuperintendentManagementOfChangeRegion",0)
                        {
                            // A null response gives a tile of zeros; only a thrown exception
                            // leaves the previous MOC tile in place.
                            Title = "MOC", ApprovalPendingCount = 0, RequestForChangeCount = 0, FinalApprovalPending = 0
                        }
                    };
                // Set only when no exception was thrown.
                SelectedMOCs = selectedList;
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // This is kept outside the try so the summary count is still stored when building the
            // tiles failed. An empty response stores null.
            if (response != null)
            {

                _dashboardMOCSummaryCount = response.FirstOrDefault();
            }
        }

        /// <summary>
        /// Resolves a menu type even when no filter node is explicitly Vessel. The order is: a
        /// vessel node marked selected, then the parent of a selected child, then the parent of a
        /// selected grandchild, and finally None.
        /// </summary>
        private UserMenuItemType GetVesselMenuItemType()
        {
            UserMenuItemType menustype;
            // This reads SelectedVesselFilter without a null check. Call it only after a side-list
            // node has been selected.
            if (SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel)
            {
                // A vessel node is returned as Vessel, which GetMenuItemType turns into an empty
                // code.
                menustype = SideListFilter.SelectedVesselFilter.UserMenuItemType;
            }
            else if (SideListFilter.Vessels.Any(x => x.IsSelected) || SideListFilter.Vessels.Count == 0)
            {
                
                // An empty vessel tree is treated as the all-vessel view.
                if (SideListFilter.Vessels.Count == 0)
                    menustype = UserMenuItemType.AllVesselViewPermission;
                else
                    menustype = SideListFilter.Vessels.Where(x => x.IsSelected).Select(x => x.Entity.UserMenuItemType).First();
            }
            else
            {
                // Next checks the direct children of each top-level node; the first top-level node
                // with a selected child decides the type.
                foreach (var vessel in SideListFilter.Vessels)
                {
                    if (vessel.Items.Any(x => x.IsSelected))
                    {
                        menustype = vessel.Entity.UserMenuItemType;
                        return menustype;
                    }
                }

                // Then checks grandchildren, in the same node order, and again returns the type of
                // the top-level node that contains them.
                foreach (var vessel in SideListFilter.Vessels)
                {
                
                    foreach (var items in vessel.Items)
                    {
                        // A child's Items can be null, so it is tested before searching.
                        if (items.Items != null && items.Items.Any(x=>x.IsSelected))
                        {
                            menustype = vessel.Entity.UserMenuItemType;
                            return menustype;
                        }
                    }
                }
                // Reached when nothing in the tree is selected; None maps to an empty code in
                // GetMenuItemType.
                menustype = UserMenuItemType.None;

            }

            return menustype;
        }

        /// <summary>
        /// Converts the menu type to the short code the MOC and work-planning services take. It
        /// also stores that type in _userMenuItemType. Any type not listed gives an empty string.
        /// </summary>
        private string GetMenuItemType()
        {
            var menuType = this.GetVesselMenuItemType();
            _userMenuItemType = menuType;
            // Several types share a code: Company and SuperUser both give "C", and Ship and
            // AllVesselNonAdminUser both give "O". The management types each have their own code.
            switch (menuType)
            {
                case UserMenuItemType.Company:
                case UserMenuItemType.SuperUser:
                    return "C";

                case UserMenuItemType.Ship:
                case UserMenuItemType.AllVesselNonAdminUser:
                    return "O";

                case UserMenuItemType.Fleet:
                    return "F";

                case UserMenuItemType.Administration:
                    return "U";
                
                case UserMenuItemType.AllVesselViewPermission:
                    return "R";

                case UserMenuItemType.ManagementLeaving:
                    return "L";

                case UserMenuItemType.ManagementEntry:
                    return "EM";

                case UserMenuItemType.ReManagementEntry:
                    return "RE";

                case UserMenuItemType.Management:
                    return "LM";

                case UserMenuItemType.ReLeftManagement:
                    return "RL";
                // Vessel is not listed, so a selected vessel node gives an empty menu code; its id
                // travels in the separate vessel id field instead.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Fleet id and vessel id are mutually exclusive. Exactly one of them is non-null when
        /// there is a selection, and both are null when there is none.
        /// </summary>
        public string GetFleetId()
        {
            if (SideListFilter != null && SideListFilter.SelectedVesselFilter != null &&
                !(SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel))
            {
                // Any non-vessel node returns its identifier as the fleet id, including company,
                // site and management nodes.
                return SideListFilter.SelectedVesselFilter.Identifier;
            }

            return null;
        }

        public string GetVesselId()
        {
            if (SideListFilter != null && SideListFilter.SelectedVesselFilter != null &&
                SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel)
            {
                // The same Identifier as in GetFleetId, returned only when the node is a vessel.
                return SideListFilter.SelectedVesselFilter.Identifier;
            }

            return null;
        }

        /// <summary>
        /// The comma-joined form of the three ratings is used for the MOC request; the list form
        /// below is used for work planning. Keep the two in the same order and with the same
        /// members.
        /// </summary>
        public string GetVesselRatings()
        {
            // The three keys are joined with commas and no spaces, in the order Completed,
            // Overdue, Open.
            return String.Join(",", new List<string>()
                {VesselRating.Completed.GetKeyValue(), VesselRating.Overdue.GetKeyValue(), VesselRating.Open.GetKeyValue()});
        }

        private List<string> GetVesselRatingList()
        {
            // The same three keys in the same order, as a list for the work-planning request.
            return new List<string>()
                {VesselRating.Completed.GetKeyValue(), VesselRating.Overdue.GetKeyValue(), VesselRating.Open.GetKeyValue()};
        }

        /// <summary>
        /// A new cancellation token is created here too. Because this method runs inside the
        /// WhenAll of RefreshData, it can cancel a token that another call in the same refresh is
        /// still using.
        /// </summary>
        private async Task GetControlOfWorkOverview()
        {
            ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            var selectedList = new List<OverviewControlOfWorkViewModel>();
            // Stays null if the request throws, which sends the tile to the zero branch below.
            List<WorkPlanningDashboardResponse> details = null;

            AddIsBusy();
            try
            {
                // StartDate and EndDate each read DateTime.Now separately, so EndDate can be a few
                // ticks later than StartDate.
                var workPlanningDashboardRequest = new WorkPlanningDashboardRequest()
                {
                     StartDate = DateTime.Now,
                    EndDate = DateTime.Now,
                    MenuType = this.GetMenuItemType(),
                    Identifier = this.GetFleetId(),
                    VesselId = this.GetVesselId(),
                    VesselRatings = this.GetVesselRatingList()
                };

                // Uses the token created above; the request fails into the catch if that token is
                // cancelled.
                details = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningDashboardDetails(workPlanningDashboardRequest, token);
                        
                 
            }
            catch (Exception)
            {
               
            }
            finally
            {
                RemoveIsBusy();
            }

            // On failure or an empty result the tile shows zeros, not the last value. The zero
            // copy in _cowDashboardCount is what detail views receive.
            if (details != null && details.Any())
            {
                // Each count is a column sum over the returned rows. Example: high-risk counts 2
                // and 3 give HighCount 5.
                selectedList.Add(new OverviewControlOfWorkViewModel("ControlOfWorkContentKey", "Dashboard.HSEQSuperintendent.HSEQSuperintendentCowRegion",0)
                    {
                        Title = "Planned jobs",
                        HighCount = details.Sum(x=>x.OpenJobsHighRiskCount),
                        LowCount = details.Sum(x=>x.OpenJobsLowRiskCount),
                        MediumCount = details.Sum(x=>x.OpenJobsMediumRiskCount),
                        AwaitingApprovalCount = details.Sum(x=>x.PendingOfficeApprovalCount)
                    }
                );
                // A second object with the same sums but no title or key, used only as the count
                // passed to detail views.
                _cowDashboardCount = new OverviewControlOfWorkViewModel
                {
                    HighCount = details.Sum(x => x.OpenJobsHighRiskCount),
                    LowCount = details.Sum(x => x.OpenJobsLowRiskCount),
                    MediumCount = details.Sum(x => x.OpenJobsMediumRiskCount),
                    AwaitingApprovalCount = details.Sum(x => x.PendingOfficeApprovalCount)
                };
            }
            else
            {
                selectedList.Add(new OverviewControlOfWorkViewModel("ControlOfWorkContentKey", "Dashboard.HSEQSuperintendent.HSEQSuperintendentCowRegion",0)
                {
                    Title = "Planned jobs",
                    HighCount = 0,
                    LowCount = 0,
                    MediumCount = 0,
                    AwaitingApprovalCount = 0
                }
                );
                _cowDashboardCount = new OverviewControlOfWorkViewModel {
                        HighCount = 0,
                        LowCount = 0,
                        MediumCount = 0,
                        AwaitingApprovalCount = 0
                    };
            }

            // Always assigned, on success and on failure, because both branches add exactly one
            // tile.
            SelectedControlOfWork = selectedList;
        }

        /// <summary>
        /// Each certificate type returned becomes one tile, with the filter index taken from its
        /// position. A null result gives a single tile with null values.
        /// </summary>
        private async Task GetCertificatesOverview()
        {
            var typeId = GetTypeIdInput();

            try
            {
               // No busy mark is added for this load, so it does not affect the busy indicator.
               var result = await VMService.DataService.SuperintendentDashboardService.GetCertificatesDashboardHSEQManager(typeId, _isEnteringMgmt, _isLeftMgmt,
                                _isLeavingMgmt, _selectedId);
                // The list is built from scratch, so types missing from a new response disappear
                // from the tiles.
                var selectedList = new List<OverviewCertificatesViewModel>();
                var index = 0;
                if (result != null)
                    foreach (var item in result)
                    {
                        selectedList.Add(new OverviewCertificatesViewModel("HSEQCertificatesContentKey", "MarineCertificatesMaxView", index)
                        {
                            Title = item.Type, Overdue = item.Overdue,Due =item.Due
                        });
                        index++;
                    }
                else
                {
                    // With a null result the index is still 0, so the placeholder tile has filter
                    // index 0 and no title or counts.
                    selectedList.Add(
                        new OverviewCertificatesViewModel("HSEQCertificatesContentKey", "MarineCertificatesMaxView", index)
                        {
                            Title = null, Overdue = null, Due = null
                        });
                }

                // An exception skips this line, so the previous certificate tiles stay.
                SelectedCertificates = selectedList;

            }
            catch (Exception ex)
            {
            }
        }



        #region Methods

        /// <summary>
        /// The filter index copied from the tile selects the inspection type. The tab index selects
        /// the count column: 1 overdue, 2 open findings, 3 overdue findings, 4 never done, 5 due.
        /// </summary>
        private async Task NavigateInspectionsExecute(object parameter,int tabIndex = 0)
        {
            // A parameter that is not a tile makes the cast give null, and the method then does
            // nothing.
            var selected = parameter as BaseOverviewViewModel;
            if (selected != null)
            {
                // Parameters is rebuilt before the navigation event is published, so the detail
                // view finds the tab and filter index when it opens.
                RefreshDashboard(tabIndex, selected.FilterIndex, "ActivitiesView");
                await NavigateDashboard(selected.ContentKey);
            }
        }

        private async Task NavigateHazOcsExecute(object parameter, int tabIndex = 0)
        {
            var selected = parameter as BaseOverviewViewModel;
            if (selected != null)
            {
                
                // The tab comes from the command: 0 for open, 1 for the general haz-occ command, 2
                // for closed and 3 for mobile observations. The filter index picks the category
                // tile.
                RefreshDashboard(tabIndex, selected.FilterIndex, "MarineSuperintendentHazardousOccurencesMaxView");
                await NavigateDashboard(selected.ContentKey);

            }
        }

        private async Task NavigateJsaExecute(object parameter, int tabIndex = 0)
        {
            var selected = parameter as BaseOverviewViewModel;
            if (selected != null)
            {
                // The JSA commands pass tab 0 for high risk, 1 for office approval, 2 for all and
                // 3 for vessel approval.
                RefreshDashboard(tabIndex, selected.FilterIndex, "IXMETORJobSafetyAnalysisMaxView");
                await NavigateDashboard(selected.ContentKey);
            }
        }

        private async Task NavigateTorvalixExecute(object parameter, int tabIndex = 0)
        {
            var selected = parameter as BaseOverviewViewModel;
            if (selected != null)
            {
                // The TORVALIX commands pass tab 0 for high risk, 1 for approval and 2 for all.
                RefreshDashboard(tabIndex, selected.FilterIndex, "IXMETOROfficeSafetyAnalysisMaxView");
                await NavigateDashboard(selected.ContentKey);
            }
        }

        private async Task NavigateTileExecute(BaseOverviewViewModel parameter, int tabIndex = 0)
        {
            if (parameter != null)
            {
                // Used by tiles that carry their own view key, such as the MOC and certificate
                // tiles; the view key comes from the tile rather than a fixed string.
                RefreshDashboard(tabIndex, parameter.FilterIndex, parameter.ViewKey);
                await NavigateDashboard(parameter.ContentKey, parameter.ViewKey);
            }
        }

        /// <summary>
        /// The filter index is always 0 here. The full drill list is attached as data after
        /// Parameters is rebuilt, because RefreshDashboard puts the inspection counts there by
        /// default.
        /// </summary>
        private async Task NavigateToDrillsAndCampaign(object parameter, int tabIndex = 0)
        {
            var selected = parameter as BaseOverviewViewModel;
            if (selected != null)
            {
                RefreshDashboard(tabIndex, 0, "HSEQDrillsAndCampaignActivitiesView");
                if (Parameters != null)
                {
                    Parameters.Data = _drillAndCampaignCount;
                }
                await NavigateDashboard(selected.ContentKey);
            }
        }

        /// <summary>
        /// The tab is set to crew approval before navigating. Tab index 1 and the view key come
        /// from the tile's content key.
        /// </summary>
        private async Task NavigateCrewExecute(object parameter)
        {
            // Sent before the null check, so the tab message goes out even when the parameter is
            // not a tile.
            Messenger.Default.Send<bool>(true, "MarineSetTabForCrewApproval");
            var selected = parameter as BaseOverviewViewModel;
            if (selected != null)
            {
                var viewKey = GetViewFromContentKey(selected.ContentKey);
                RefreshDashboard(1, selected.FilterIndex, viewKey);
                // Recording the view key makes later refreshes rebuild Parameters for this same
                // crew detail view.
                SetViewKey(viewKey);
                await NavigateDashboard(selected.ContentKey);
            }
        }

        /// <summary>
        /// An unknown content key gives an empty view key.
        /// </summary>
        private string GetViewFromContentKey(string contentKey)
        {
            switch (contentKey)
            {
                case "VesselStatusContentKey":
                    // Contract Overdue opens the vessel status view, Pending Appraisal the
                    // appraisal view and Pending Approval the pending approval view.
                    return "MarineSuperintendentVesselStatusMaxView";
                case "CrewAppraisalContentKey":
                    return "FSCrewAppraisalDetailsView";
                case "CrewPendingApprovalContentKey":
                    return "CrewPendingApprovalDetailsView";
            }
            return String.Empty;
        }

        private async Task NavigateToCOWExecute(object parameter, int tabIndex = 0)
        {
            var selected = parameter as BaseOverviewViewModel;
            if (selected != null)
            {
                RefreshDashboard(tabIndex, selected.FilterIndex, "MarineControlOfWorkDashboardMaxView");
                // Recorded so later refreshes rebuild Parameters for the control-of-work view; the
                // tab (0 high, 1 medium, 2 low, 3 awaiting approval) tells it which list to show.
                SetViewKey("MarineControlOfWorkDashboardMaxView");
                await NavigateDashboard(selected.ContentKey);
            }
        }

        private async Task NavigateDashboard(string key)
        {
            // Navigation works by publishing the content key; the event's subscribers decide what
            // to show for that key.
            _eventAggregator.GetEvent<NavigateToDashboardContentEvent>().Publish(key);
        }

        /// <summary>
        /// This and the following module navigations leave the dashboard for a full module and
        /// build no Parameters snapshot.
        /// </summary>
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
            VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToTORVALIXStartView(null);
        }

        private void NavigateToCrewModule()
        {
            VMService.ModuleNavigationService.Crew.CrewListStartView();
        }

        private void NavigateToInspectionsModule()
        {
            VMService.ModuleNavigationService.Inspection.NavigateInspectionDashboard();
        }

        private void NavigateControlOfWorkOverviewModule()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateControlOfWorkDashboardOverview();
        }

        private void NavigateDrillAndCampignModule()
        {
            // The drills module receives this view model's NavigationContext.
            VMService.ModuleNavigationService.DrillsAndCampaigns.NavigateToDrillAndCampignOverviewPage(NavigationContext);
        }

        public bool CanNavigateToInspectionsModule()
        {
            // Always true, so the inspections module command is always enabled.
            return true;
        }

        /// <summary>
        /// Builds the parameter snapshot that detail views read: the current selection plus every
        /// count loaded so far. It also clears _isAutoRefresh, so only the first snapshot taken
        /// after a refresh-all request is marked as an auto refresh.
        /// </summary>
        private void RefreshDashboard(int? tab, int? filter, string viewKey = null, string property = null,
            string coyId = null)
        {
            // Each snapshot is a new object; a detail view holding an earlier snapshot keeps its
            // old values until it receives the new one.
            Parameters = new DashboardContentParameters()
            {
                SelectedFilterId = _selectedId,
                FltId = _selectedFleetId,
                ParameterType = _selectedParamType,
                TabIndex = tab,
                FilterIndex = filter,
                ViewKey = viewKey,
                AdditionalProperty = property,
                CoyId = _accountingCompanyId,
                IsAutoRefresh = _isAutoRefresh,
                Data = _inspectionOverviewCount,
                HazOccsData = _hazOccsData,
                JsaData = _jsaData,
                PerformanceData = _performanceData,
                DashboardMOCSummaryCount = _dashboardMOCSummaryCount,
                COWdashboardCount = _cowDashboardCount,
                VesselDetailForSelected = _vesselDetailForSelectedMenuTypeReq,
                SideListFilter = SideListFilter
            };
            _isAutoRefresh = false;
        }

        /// <summary>
        /// Fills a parameter that comes either from a content refresh request or from RefreshData,
        /// then republishes it.
        /// </summary>
        private async Task RefreshDashboard(DashboardContentParameters param)
        {
            // The 250 ms delay runs before the management flags and Parameters are read. This
            // gives a selection change that is still in progress time to update those fields
            // first.
            await DelayAsync();
            // Recomputes the management flags from the current selection before they are copied
            // into the parameter.
            GetVesselMgmtType();
            // If no snapshot exists yet, the parameter is published as it arrived, with nothing
            // filled in.
            if (Parameters != null)
            {
                param.SelectedFilterId = _selectedId;
                param.ParameterType = _selectedParamType;
                param.FltId = _selectedFleetId;
                param.AdditionalProperty = Parameters.AdditionalProperty;
                param.TabIndex = Parameters.TabIndex;
                // A receiver such as the hazardous occurrences tile reloads only when this flag is
                // true and either the filter id has changed or IsAutoRefresh is set.
                param.IsAlwaysRefresh = true;
                param.FilterIndex = Parameters.FilterIndex;
                // This test only matters for param.AdditionalProperty. Both branches copy the same
                // value, so the result does not depend on the view key matching.
                if (param.ViewKey == Parameters.ViewKey)
                {
                    param.AdditionalProperty = Parameters.AdditionalProperty;
                }
                param.CoyId = Parameters.CoyId;
                // The flags come from the fields just recomputed, not from the snapshot.
                param.IsEnteringMgmt = _isEnteringMgmt;
                param.IsLeavingMgmt = _isLeavingMgmt;
                param.IsLeftMgmt = _isLeftMgmt;
                // Drills-and-campaign detail views get the drill counts. Every other view key gets
                // the inspection counts.
                param.Data = GetParameterData(param.ViewKey);
                param.HazOccsData = _hazOccsData;
                param.JsaData = _jsaData;
                param.PerformanceData = _performanceData;
                // Receivers such as the hazardous occurrences tile read this type id back when
                // they load their own data.
                param.TypeId = GetTypeIdInput();
                // MOC, control-of-work and vessel request values come from the snapshot rather
                // than from the fields, so a content request gets what the last snapshot held.
                param.DashboardMOCSummaryCount = Parameters.DashboardMOCSummaryCount;
                param.COWdashboardCount = Parameters.COWdashboardCount;
                param.VesselDetailForSelected = Parameters.VesselDetailForSelected;
                param.SideListFilter = Parameters.SideListFilter;

                // The published view key becomes the one RefreshData uses for its next snapshot.
                SetViewKey(param.ViewKey);

            }

            // Subscribers receive the same object that was passed in, now filled.
            _eventAggregator.GetEvent<RefreshDashboardContentEvent>().Publish(param);
        }

        private void SetViewKey(string viewKey)
        {
            _viewKey = viewKey;
        }

        private object GetParameterData(string viewKey)
        {
            switch (viewKey)
            {
                case "HSEQDrillsAndCampaignActivitiesView":
                    return _drillAndCampaignCount;
                default:
                    return _inspectionOverviewCount;
            }
        }

        private async Task DelayAsync()
        {
            await Task.Delay(250);
        }

        private async void DispatcherTimer_Tick(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Hourly timer. Its tick handler is empty, so starting it does not refresh anything.
        /// </summary>
        private void InitialiseTimer()
        {
            // Created at most once; later calls do nothing while _refreshTimer is set.
            if (_refreshTimer == null)
            {
                _refreshTimer = new DispatcherTimer();
                _refreshTimer.Tick += DispatcherTimer_Tick;
                _refreshTimer.Interval = new TimeSpan(1, 0, 0);
                _refreshTimer.Start();
            }
        }

        /// <summary>
        /// Refresh order: inspections first, then JSA, then the remaining counts in parallel. Each
        /// step only adds or replaces tile data and leaves the others alone. Any call that must
        /// finish before another starts has to be awaited on its own line above the WhenAll.
        /// </summary>
        private async Task RefreshData()
        {
            // Cancels the token of an earlier refresh so requests still holding it can be
            // cancelled, then creates a fresh token for this run.
            ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            // Awaited on its own so _inspectionOverviewCount is loaded before the JSA load and
            // before the snapshot is built.
            await GetInspectionsOverview(token);
          
            // Also awaited on its own; the JSA load starts only after the inspections load has
            // finished.
            await GetJSAOverview();

            // If any is sorted above then it can be awaited and will run in sync else all will qurey in async.

            await Task.WhenAll
            (
                GetHazOcsOverview(),
                GetDrillAndCampaignOverview(),
                GetPerformanceOverview(),
                GetCrewAppraisalSummary(),
                GetCrewPendingApprovalSummary(),
                GetControlOfWorkOverview(),
                GetCrewingOverview(),
                GetTORVALIXOverview()
            );

              // LoadData is not awaited, so the MOC, work/rest, crew and certificate tiles may
              // still be loading when Parameters is rebuilt below. That means Parameters can hold
              // the MOC count from the previous refresh.
              LoadData();

            // Parameters is rebuilt from the fields just loaded and keeps the current view key.
            // The async overload then copies these values onto the same object and publishes it,
            // so the open detail view reloads with the new selection.
            RefreshDashboard(null, null, _viewKey);
            await RefreshDashboard(Parameters);
            // Set only after the snapshot is published, so it marks the end of a full refresh; if
            // an earlier step throws, the previous time stays.
            Refreshed = DateTime.Now;
        }

        private void NavigateToWorkAndRestView()
        {
            VMService.ModuleNavigationService.WorkAndRest.WorkAndRestAdminView();
        }

        private void NavigateToMOCView()
        {
            VMService.ModuleNavigationService.ManagementOfChange.NavigateStart();
        }

        private async Task NavigateToWorkAndRestExecute(BaseOverviewViewModel parameter)
        {
            if (parameter != null)
            {
                // The selected date, if one was picked, is sent as text in AdditionalProperty for
                // the work/rest detail view.
                var selectedDate = (parameter as OverviewWorkAndRestViewModel)?.SelectedDateTime;
                // The tab is always 0 here. The selected date is turned into text with the default
                // DateTime formatting.
                RefreshDashboard(0, parameter.FilterIndex, parameter.ViewKey, selectedDate.HasValue ? selectedDate.ToString() : null);
                await NavigateDashboard(parameter.ContentKey, parameter.ViewKey);

            }
        }

        private void NavigateToVesselCertificatesModule()
        {
            VMService.ModuleNavigationService.Certificates.NavigatetoLandingPage();
        }

        /// <summary>
        /// The view key is accepted but only the content key is published. The detail view reads
        /// its view key from Parameters.
        /// </summary>
        private async Task NavigateDashboard(string contentKey, string viewKey = "")
        {
            _eventAggregator.GetEvent<NavigateToDashboardContentEvent>().Publish(contentKey);
        }

        /// <summary>
        /// Skipped entirely when nothing is selected. In that case _performanceData and the tiles
        /// keep the values from the previous selection.
        /// </summary>
        private async Task GetPerformanceOverview()
        {
            if (SideListFilter != null && SideListFilter.SelectedVesselFilter != null)
            {
                  List<PerformanceCountSummary> performanceSummary = null;
                AddIsBusy();
                try
                {
                    // Sends the selected node's own identifier; it equals _selectedId once
                    // FilterVessels has run.
                    _performanceData = await VMService.DataService.SuperintendentDashboardService.GetCountForPerformanceOverview(GetTypeIdInput(), _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, SideListFilter.SelectedVesselFilter.Identifier);
                }
                catch (Exception ex)
                {
                   //ignore
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The server list is read by position: index 0 is technical off-hire, 1 is other
                // off-hire, 2 is speed, 3 is fuel. A list with fewer than four items throws
                // outside the try block.
                if (_performanceData != null && _performanceData.Any())
                {
                    PerformanceCountSummary = new List<OverviewPerformanceViewModel>

                            {
                                new OverviewPerformanceViewModel("HSEQPerformanceContentKey",0)
                                {
                                    // Each count goes through Convert.ToInt32, which gives 0 for a
                                    // null value. All four tiles store their count in
                                    // OffHireCount, including Speed and Fuel.
                                    Title = "Off-Hire Technical Breakdown", OffHireCount = Convert.ToInt32(_performanceData[0].TotalCount)
                                },

                                new OverviewPerformanceViewModel("HSEQPerformanceContentKey", 1)
                                {
                                    Title = "Off-Hire Others", OffHireCount = Convert.ToInt32(_performanceData[1].TotalCount)
                                },

                                new OverviewPerformanceViewModel("HSEQPerformanceContentKey", 2)
                                {
                                    Title = "Speed", OffHireCount = Convert.ToInt32(_performanceData[2].TotalCount)
                                },

                                new OverviewPerformanceViewModel("HSEQPerformanceContentKey", 3)
                                {
                                    Title = "Fuel", OffHireCount = Convert.ToInt32(_performanceData[3].TotalCount)
                                }
                            };
                }
            }
        }
        /// <summary>
        /// Works out whether the selected vessel is entering, leaving or has left management. Most
        /// count queries are filtered by these three flags.
        /// </summary>
        private void GetVesselMgmtType()
        {
            // With no selection the default is Vessel, which sets all three flags to false.
            var managementType = SideListFilter != null && SideListFilter.SelectedVesselFilter != null ? SideListFilter.SelectedVesselFilter.UserMenuItemType : UserMenuItemType.Vessel;
            // parentCoyId is the first OtherIdentifiers value, whatever its key. A missing or
            // empty dictionary gives an empty string, which means match by vessel only.
            var parentCoyId = SideListFilter != null && SideListFilter.SelectedVesselFilter != null && SideListFilter.SelectedVesselFilter.OtherIdentifiers != null && SideListFilter.SelectedVesselFilter.OtherIdentifiers.Any()
                                ? Convert.ToString(SideListFilter.SelectedVesselFilter.OtherIdentifiers.FirstOrDefault().Value)
                                : string.Empty;
            // An empty vesselId skips the lookup below, so the node's own type is used.
            var vesselId = SideListFilter != null && SideListFilter.SelectedVesselFilter != null
                                ? SideListFilter.SelectedVesselFilter.Identifier
                                : string.Empty;
            // The node type is overridden by the type found in _vesselTypeList, which is filled
            // from the management nodes. A vessel can appear under more than one company. When a
            // CoyId is present, the match must include it.
            if (_vesselTypeList != null && !string.IsNullOrWhiteSpace(vesselId)
                && _vesselTypeList.Any(x => x.VesselId.Equals(vesselId)))
            {
                // This checks that one entry matches both the vessel and the CoyId before reading
                // MgmtType.
                if (!string.IsNullOrWhiteSpace(parentCoyId) && _vesselTypeList.Any(x => x.VesselId.Equals(vesselId) && parentCoyId.Equals(x.CoyId)))
                {
                    managementType = _vesselTypeList.FirstOrDefault(x => x.VesselId.Equals(vesselId) && parentCoyId.Equals(x.CoyId)).MgmtType;
                }
                else if (string.IsNullOrWhiteSpace(parentCoyId))
                {
                    managementType = _vesselTypeList.FirstOrDefault(x => x.VesselId.Equals(vesselId)).MgmtType;
                }
            }
            // The mapping is: ManagementEntry and ReManagementEntry mean entering; Management and
            // ReLeftManagement mean left; ManagementLeaving means leaving. All other types leave
            // all three flags false.
            _isEnteringMgmt = managementType == UserMenuItemType.ManagementEntry || managementType == UserMenuItemType.ReManagementEntry;

            _isLeftMgmt = managementType == UserMenuItemType.Management || managementType == UserMenuItemType.ReLeftManagement;

            _isLeavingMgmt = managementType == UserMenuItemType.ManagementLeaving;
        }

        /// <summary>
        /// DynamicsTypeEnum :
        /// 0 - Fleet
        /// 1 - Vessel
        /// 2 - Management
        /// 3 - Site
        /// 4 - Company
        /// 5 - Entering Management
        /// 6 - ReEntering Management
        /// 7 - Leaving Management
        /// 8 - Left Management
        /// 9 - ReLeft Management
        /// <returns></returns>
        private int GetTypeIdInput()
        {
            // Maps the selected node type to the numeric type id the service expects; the table in
            // the summary above lists the ids. Any node type not in that table, and a missing
            // selection, both give -1.
            if (SideListFilter != null && SideListFilter.SelectedVesselFilter != null)
            {
                // In code terms: AllVesselViewPermission gives 0, Vessel 1, Group 2, Ship 3,
                // Company 4, and the five management types give 5 to 9 in the order written.
                // Example: a Company node gives 4.
                return (SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.AllVesselViewPermission ?
                                    0
                                : SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel ?
                                    1
                                    : SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Group ?
                                        2
                                        : SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Ship ?
                                            3
                                            : SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Company ?
                                                4
                                                : SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.ManagementEntry ?
                                                    5
                                                    : SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.ReManagementEntry ?
                                                        6
                                                        : SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.ManagementLeaving ?
                                                            7
                                                            : SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Management ?
                                                                8
                                                                : SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.ReLeftManagement ?
                                                                    9 : -1);
            }
            else
            {
                return -1;
            }
        }

        private async void NavigateToPerformanceExecute(object obj)
        {
            if (obj != null)
            {
                var selected = obj as BaseOverviewViewModel;
                // This assumes a selection exists. For a vessel it reads "CoyId" only when the
                // first identifier value is non-null. The tile's filter index is passed as the
                // tab.
                var coyId = SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel
                            && SideListFilter.SelectedVesselFilter.OtherIdentifiers.FirstOrDefault().Value != null
                    ? SideListFilter.SelectedVesselFilter.OtherIdentifiers["CoyId"].ToString()
                    : null;
                // The coyId computed above is accepted by RefreshDashboard but not used; CoyId
                // comes from _accountingCompanyId.
                RefreshDashboard(selected.FilterIndex, null, "HSEQPerformanceSummaryDetailsView", null, coyId);
                // Navigation happens after Parameters is rebuilt, so the performance detail view
                // opens with the tile's index as its tab.
                await NavigateDashboard(selected.ContentKey);
            }
        }

        /// <summary>
        /// Creates the side filter with FilterVessels as its selection callback. After the tree
        /// loads, the extra management nodes are fetched, and that step starts the first data
        /// refresh.
        /// </summary>
        private async void InitialiseSideList()
        {
            // The third argument is the callback the filter calls on selection; FilterVessels then
            // sets up the scope and reloads.
            SideListFilter = new SideListFilterViewModel(NavigationContext, true, FilterVessels);
            // The tree-loaded event starts the management-node load; Cleanup detaches this
            // handler.
            SideListFilter.OnVesselTreeInitialised += GetAdditionalNodes;
            if (SideListFilter != null && SideListFilter.VesselLookup != null)
            {
                SideListFilter.VesselLookup.IsVesselsCurrentlyInManagement = false;
            }
            // Fleet is the default query kind until the first selection is made.
            _selectedParamType = QueryParameterType.Fleet;
            // _selectedId is still null at this point, so the fleet-wide lost-time-injury value is
            // requested.
            RefreshLTI(_selectedId, _selectedParamType);
        }

        private void GetAdditionalNodes()
        {
            // Only ManagementEntry, ManagementLeaving and Management nodes are expanded here;
            // ReManagementEntry and ReLeftManagement nodes are not fetched.
            var additionalNodes = SideListFilter.Vessels.Where(x => x.Entity.UserMenuItemType == UserMenuItemType.ManagementEntry
                                                                  || x.Entity.UserMenuItemType == UserMenuItemType.ManagementLeaving
                                                                  || x.Entity.UserMenuItemType == UserMenuItemType.Management).ToList();
            var menuItems = additionalNodes.Select(x => x.Entity).ToList();
            // Started without being awaited; that load ends with the first RefreshData.
            var loadTask = GetAddtionalNodeVessel(menuItems);
        }

        /// <summary>
        /// Each management node is requested one after another, and each request replaces the
        /// current cancellation token. A vessel with no CoyId gets an empty string, which
        /// GetVesselMgmtType treats as "match by vessel only".
        /// </summary>
        private async Task GetAddtionalNodeVessel(List<UserMenuItem> additionalNodes)
        {
            var additionalNodesWithVessel = new List<UserMenuItem>();
            // Replaced before the requests, so while they run GetVesselMgmtType sees an empty list
            // and falls back to the node's own type.
            _vesselTypeList = new List<VesselInfo>();
            foreach (var item in additionalNodes)
            {
                ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                var node = await VMService.DataService.VesselServiceCoreAPI.GetNavigationTreeLevel(new GetNavigationTreeLevelRequest()
                {
                    Item = item,
                    ShowVessels = false
                }, token);
                // A failed request answers null; it is skipped so the other nodes still load.
                if (node != null)
                {
                    additionalNodesWithVessel.Add(node);
                }
            }

            // Example: one Management node with two vessel children adds two entries, both with
            // MgmtType Management.
            if (additionalNodesWithVessel != null && additionalNodesWithVessel.Any())
            {
                foreach (var data in additionalNodesWithVessel)
                {
                    foreach (var child in data.Children)
                    {
                        // VesselId comes from the child's Identifier, which is what
                        // SelectedVesselFilter.Identifier holds when that vessel is picked.
                        _vesselTypeList.Add(new VesselInfo
                        {
                            VesselId = child.Identifier,
                            MgmtType = data.UserMenuItemType,
                            CoyId = child.OtherIdentifiers != null && child.OtherIdentifiers.Any()
                                ? Convert.ToString(child.OtherIdentifiers.FirstOrDefault().Value)
                                : string.Empty
                        });
                    }
                }
            }

            // This is the first full load. It runs only after _vesselTypeList is ready, so the
            // management flags can be resolved.
            RefreshData();
        }

        /// <summary>
        /// Runs on each selection change. It sets the parameter type and fleet id for the chosen
        /// node type, then the management flags, then reloads the LTI value and all counts.
        /// </summary>
        public async void FilterVessels()
        {
            // The busy mark covers only the scope setup; RefreshData is not awaited, so the mark
            // is removed before the tiles finish loading.
            AddIsBusy();
            // Cleared first so only a vessel selection carries a CoyId into the next snapshot.
            _accountingCompanyId = null;
            if (SideListFilter != null && SideListFilter.SelectedVesselFilter != null)
            {
                // Defaults the fleet id to the node's own identifier; only the site branch below
                // replaces it.
                _selectedFleetId = SideListFilter.SelectedVesselFilter.Identifier;
                if (SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.AllVesselViewPermission)
                {
                    _selectedParamType = QueryParameterType.Fleet;
                }
                else if (SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel)
                {
                    // When OtherIdentifiers is non-empty, "CoyId" must be one of its keys and its
                    // value a string or null for this cast.
                    _accountingCompanyId = SideListFilter.SelectedVesselFilter.OtherIdentifiers != null && SideListFilter.SelectedVesselFilter.OtherIdentifiers.Any()
                        ? (string)SideListFilter.SelectedVesselFilter.OtherIdentifiers["CoyId"]
                        : null;
                    _selectedParamType = QueryParameterType.Vessel;
                    _selectedFleetId = SideListFilter.SelectedVesselFilter.Identifier;
                }
                else if (SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Group)
                {
                    // Group nodes are queried as management.
                    _selectedParamType = QueryParameterType.Management;
                    _selectedFleetId = SideListFilter.SelectedVesselFilter.Identifier;
                }
                else if (SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Ship)
                {
                    // For a site, the fleet id is looked up from the service before the parameter
                    // type is set.
                    _selectedFleetId = await VMService.DataService.SuperintendentDashboardService.GetFleetIdBySiteId(SideListFilter.SelectedVesselFilter.Identifier.ToString());
                    _selectedParamType = QueryParameterType.Site;
                }
                else if (SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Company)
                {
                    // Company keeps the node identifier, set above, as its fleet id.
                    _selectedParamType = QueryParameterType.Company;
                }
                else if (SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.ManagementEntry
                         || SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.ReManagementEntry
                         || SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.ManagementLeaving
                         || SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Management
                         || SideListFilter.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.ReLeftManagement)
                {
                    // All management nodes are queried as vessel-type parameters. The exact state
                    // is carried separately by the management flags.
                    _selectedParamType = QueryParameterType.Vessel;
                }
                else
                {
                    // Any other node type keeps the previous _selectedParamType and only updates
                    // the fleet id.
                    _selectedFleetId = SideListFilter.SelectedVesselFilter.Identifier;
                }

                _selectedId = SideListFilter.SelectedVesselFilter.Identifier;
                // Must run after _selectedId is set and before RefreshData, because every loader
                // reads the management flags.
                GetVesselMgmtType();
                RefreshLTI(_selectedId, _selectedParamType);
                // The LTI value and the data refresh start together; neither call is awaited.
                RefreshData();
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Only fleet, vessel, management and site are requested. Company and other types send 0.
        /// The value is broadcast on the "IxmetorLTIToken" channel.
        /// </summary>
        protected async void RefreshLTI(string identifier, QueryParameterType parameterType)
        {
            var lostTimeInjuryDays = 0;
            if (parameterType == QueryParameterType.Fleet)
            {
                // Fleet always asks with a null identifier, whatever identifier was passed.
                lostTimeInjuryDays = await VMService.DataService.SuperintendentDashboardService.GetLTIDaysValueByParameterType(QueryParameterType.Fleet, null);
            }
            else if (parameterType == QueryParameterType.Vessel
                     || parameterType == QueryParameterType.Management
                     || parameterType == QueryParameterType.Site)
            {
                lostTimeInjuryDays = await VMService.DataService.SuperintendentDashboardService.GetLTIDaysValueByParameterType(parameterType, identifier);
            }
            // Sent once per call, after any request finishes, so listeners always get a value.
            Messenger.Default.Send<int>(lostTimeInjuryDays, "IxmetorLTIToken");
        }

        /// <summary>
        /// The guard flag stops an overlapping call from making a second request. That skipped call
        /// still publishes a zero violation count.
        /// </summary>
        private async Task GetWorkAndRestOverview()
        {
            // Stays 0 when the guard skips the request or the request fails.
            var violationCount = 0;
            AddIsBusy();
            try
            {
                if (!_isDataCallInitiated)
                {
                    _isDataCallInitiated = true;
                    violationCount = await VMService.DataService.SuperintendentDashboardService.GetWorkRestViolationCount(GetTypeIdInput(), _isEnteringMgmt, _isLeftMgmt, _isLeavingMgmt, _selectedId);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
                // The guard is reset in finally, so a failed request does not block later
                // refreshes.
                _isDataCallInitiated = false;
            }

            // A new one-tile list is always assigned, carrying the work/rest content key and the
            // detail view key.
            WorkAndRestSummary = new List<OverviewWorkAndRestViewModel>
            {
                new OverviewWorkAndRestViewModel("TargetsContentKey", "HSEQWorkAndRestDetailsView", 0)
                {
                    Title = "Violations", TotalCount = violationCount
                }
            };
        }

        /// <summary>
        /// A new token is created but not passed to the request. Cancelling a refresh therefore
        /// does not stop this call.
        /// </summary>
        private async Task GetDrillAndCampaignOverview()
        {
            ReleaseCurrentCancelationToken();
            this.CreateCurrentCancelationToken();
            // This request carries the query kind as well as the type id and flags.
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
                // Only cancellation is caught; any other service error escapes this method.
                _drillAndCampaignCount = await VMService.DataService.SuperintendentDashboardService.GetDrillAndCampaignOverViewCount(request);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // The full per-group list stays in _drillAndCampaignCount and is passed as data to the
            // drills detail view.
            if (_drillAndCampaignCount != null && _drillAndCampaignCount.Any())
            {
                // Only the "All" group feeds the tile. A response without that group shows zeros,
                // even when other groups have counts.
                var allGroup = _drillAndCampaignCount.FirstOrDefault(x => x.GroupName == "All");
                DrillAndCampaignCountSummary = new List<OverviewDrillAndCampaignViewModel>
                {
                    new OverviewDrillAndCampaignViewModel("HSEQDrillsAndCampaignContentKey", 0)
                    {
                        // Example: an "All" group with TotalIsDue null and TotalIsOverdue 4 gives
                        // Due 0 and Overdue 4.
                        NotPlannedCount = allGroup != null ? allGroup.TotalIsNotPlanned.GetValueOrDefault() : 0,
                        DueCount = allGroup != null ? allGroup.TotalIsDue.GetValueOrDefault() : 0,
                        OverdueCount = allGroup != null ? allGroup.TotalIsOverdue.GetValueOrDefault() : 0,
                        RescheduleRequestedCount = allGroup != null ? allGroup.TotalIsReschedule.GetValueOrDefault() : 0
                    }
                };
            }
            else
            {
                // A null or empty response gives a tile of zeros.
                DrillAndCampaignCountSummary = new List<OverviewDrillAndCampaignViewModel>
                {
                    new OverviewDrillAndCampaignViewModel("HSEQDrillsAndCampaignContentKey", 0)
                    {
                        NotPlannedCount = 0, DueCount = 0, OverdueCount = 0, RescheduleRequestedCount = 0
                    }
                };
            }
        }

        #endregion

        #region Commands

        private RelayCommand<BaseOverviewViewModel> _navigateReopenedCountCommand;

        /// <summary>
        /// Gets the NavigateReopenedCountCommand.
        /// </summary>
        public RelayCommand<BaseOverviewViewModel> NavigateReopenedCountCommand
        {
            get
            {
                // Each command is created on its first get and cached in its field; Cleanup nulls
                // the field, so a later get builds a new one.
                return _navigateReopenedCountCommand
                    ?? (_navigateReopenedCountCommand = new RelayCommand<BaseOverviewViewModel>((BaseOverviewViewModel o) =>
                    {
                        // Tab 4 is passed together with the tile's own view key.
                        NavigateTileExecute(o, 4);
                    }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateReducedRiskCountCommand;
        /// <summary>
        /// Gets the NavigateReducedRiskCountCommand.
        /// </summary>
        public RelayCommand<BaseOverviewViewModel> NavigateReducedRiskCountCommand
        {
            get
            {
                return _navigateReducedRiskCountCommand
                    ?? (_navigateReducedRiskCountCommand = new RelayCommand<BaseOverviewViewModel>((BaseOverviewViewModel o) =>
                    {
                        // Tab 5 is passed together with the tile's own view key.
                        NavigateTileExecute(o, 5);
                    }));
            }
        }

        //COW start
        private RelayCommand<BaseOverviewViewModel> _navigateCOWHighRiskCommand;

        /// <summary>
        /// Gets the NavigateCOWHighRiskCommand.
        /// </summary>
        public RelayCommand<BaseOverviewViewModel> NavigateCOWHighRiskCommand
        {
            get
            {
                return _navigateCOWHighRiskCommand
                    ?? (_navigateCOWHighRiskCommand = new RelayCommand<BaseOverviewViewModel>((BaseOverviewViewModel o) =>
                    {
                        // The four control-of-work commands pass tabs 0 to 3: high, medium, low,
                        // then awaiting approval.
                        NavigateToCOWExecute(o, 0);
                    }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateCOWMediumRiskCommand;
        /// <summary>
        /// Gets the NavigateCOWMediumRiskCommand.
        /// </summary>
        public RelayCommand<BaseOverviewViewModel> NavigateCOWMediumRiskCommand
        {
            get
            {
                return _navigateCOWMediumRiskCommand
                    ?? (_navigateCOWMediumRiskCommand = new RelayCommand<BaseOverviewViewModel>((BaseOverviewViewModel o) =>
                    {
                        NavigateToCOWExecute(o, 1);
                    }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateCOWLowRiskCommand;

        /// <summary>
        /// Gets the NavigateCOWLowRiskCommand.
        /// </summary>
        public RelayCommand<BaseOverviewViewModel> NavigateCOWLowRiskCommand
        {
            get
            {
                return _navigateCOWLowRiskCommand
                    ?? (_navigateCOWLowRiskCommand = new RelayCommand<BaseOverviewViewModel>((BaseOverviewViewModel o) =>
                    {
                        NavigateToCOWExecute(o, 2);
                    }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateCOWAwaitingApprovalCommand;

        /// <summary>
        /// Gets the NavigateCOWAwaitingApprovalCommand.
        /// </summary>
        public RelayCommand<BaseOverviewViewModel> NavigateCOWAwaitingApprovalCommand
        {
            get
            {
                return _navigateCOWAwaitingApprovalCommand
                    ?? (_navigateCOWAwaitingApprovalCommand = new RelayCommand<BaseOverviewViewModel>((BaseOverviewViewModel o) =>
                    {
                        NavigateToCOWExecute(o, 3);
                    }));
            }
        }
        //COW end

        private RelayCommand<object> _navigateOverdueInspectionsCommand;

        /// <summary>
        /// Gets the NavigateOverdueInspectionsCommand.
        /// </summary>
        public RelayCommand<object> NavigateOverdueInspectionsCommand
        {
            get
            {
                return _navigateOverdueInspectionsCommand
                    ?? (_navigateOverdueInspectionsCommand = new RelayCommand<object>((object o) =>
                    {
                        NavigateInspectionsExecute(o, 1);
                    }));
            }
        }

        private RelayCommand<object> _navigateOpenFindingsCommand;

        /// <summary>
        /// Gets the NavigateOpenFindingsCommand.
        /// </summary>
        public RelayCommand<object> NavigateOpenFindingsCommand
        {
            get
            {
                return _navigateOpenFindingsCommand
                    ?? (_navigateOpenFindingsCommand = new RelayCommand<object>((object o) =>
                    {
                        NavigateInspectionsExecute(o, 2);
                    }));
            }
        }

        private RelayCommand<object> _navigateOverdueFindingsCommand;

        /// <summary>
        /// Gets the NavigateOverdueFindingsCommand.
        /// </summary>
        public RelayCommand<object> NavigateOverdueFindingsCommand
        {
            get
            {
                return _navigateOverdueFindingsCommand
                    ?? (_navigateOverdueFindingsCommand = new RelayCommand<object>((object o) =>
                    {
                        NavigateInspectionsExecute(o, 3);
                    }));
            }
        }

        private RelayCommand<object> _navigateNeverDoneInspectionCommand;

        /// <summary>
        /// Gets the NavigateNeverDoneInspectionCommand.
        /// </summary>
        public RelayCommand<object> NavigateNeverDoneInspectionCommand
        {
            get
            {
                return _navigateNeverDoneInspectionCommand
                    ?? (_navigateNeverDoneInspectionCommand = new RelayCommand<object>((object o) =>
                    {
                        NavigateInspectionsExecute(o, 4);
                    }));
            }
        }

        private RelayCommand<object> _navigateDueInspectionCommand;
        /// <summary>
        /// Gets the NavigateDueInspectionCommand.
        /// </summary>
        public RelayCommand<object> NavigateDueInspectionCommand
        {
            get
            {
                return _navigateDueInspectionCommand
                    ?? (_navigateDueInspectionCommand = new RelayCommand<object>((object o) =>
                    {
                        NavigateInspectionsExecute(o, 5);
                    }));
            }
        }

        private RelayCommand<object> _navigateOpenHazOcsCommand;

        /// <summary>
        /// Gets the NavigateOpenHazOcsCommand.
        /// </summary>
        public RelayCommand<object> NavigateOpenHazOcsCommand
        {
            get
            {
                return _navigateOpenHazOcsCommand
                    ?? (_navigateOpenHazOcsCommand = new RelayCommand<object>(o =>
                    {
                        // Open haz-occs use tab 0; the general, closed and mobile observation
                        // commands use 1, 2 and 3.
                        NavigateHazOcsExecute(o, 0);
                    }));
            }
        }

        private RelayCommand<object> _navigateMobileObservationsHazOcsCommand;

        /// <summary>
        /// Gets the NavigateMobileObservationsHazOcsCommand.
        /// </summary>
        public RelayCommand<object> NavigateMobileObservationsHazOcsCommand
        {
            get
            {
                return _navigateMobileObservationsHazOcsCommand
                    ?? (_navigateMobileObservationsHazOcsCommand = new RelayCommand<object>(o =>
                    {
                        NavigateHazOcsExecute(o, 3);
                    }));
            }
        }

        private RelayCommand<object> _navigateCrewCommand;

        /// <summary>
        /// Gets the NavigateCrewCommand.
        /// </summary>
        public RelayCommand<object> NavigateCrewCommand
        {
            get
            {
                return _navigateCrewCommand
                    ?? (_navigateCrewCommand = new RelayCommand<object>((object o) =>
                    {
                        NavigateCrewExecute(o);
                    }));
            }
        }

        private RelayCommand<object> _navigateHazOcsCommand;

        /// <summary>
        /// Gets the NavigateHazOcsCommand.
        /// </summary>
        public RelayCommand<object> NavigateHazOcsCommand
        {
            get
            {
                return _navigateHazOcsCommand
                    ?? (_navigateHazOcsCommand = new RelayCommand<object>(o =>
                    {
                        NavigateHazOcsExecute(o, 1);
                    }));
            }
        }

        private RelayCommand<object> _navigateClosedHazOcsCommand;

        /// <summary>
        /// Gets the NavigateClosedHazOcsCommand.
        /// </summary>
        public RelayCommand<object> NavigateClosedHazOcsCommand
        {
            get
            {
                return _navigateClosedHazOcsCommand
                    ?? (_navigateClosedHazOcsCommand = new RelayCommand<object>(o =>
                    {
                        NavigateHazOcsExecute(o, 2);
                    }));
            }
        }

        private RelayCommand<object> _navigateAllJsaCommand;

        /// <summary>
        /// Gets the NavigateAllJsaCommand.
        /// </summary>
        public RelayCommand<object> NavigateAllJsaCommand
        {
            get
            {
                return _navigateAllJsaCommand
                    ?? (_navigateAllJsaCommand = new RelayCommand<object>((object o) =>
                    {
                        // All JSAs use tab 2 of the JSA detail view.
                        NavigateJsaExecute(o, 2);
                    }));
            }
        }

        private RelayCommand<object> _navigateAllTorvalixCommand;
        /// <summary>
        /// Gets the NavigateAllTorvalixCommand.
        /// </summary>
        public RelayCommand<object> NavigateAllTorvalixCommand
        {
            get
            {
                return _navigateAllTorvalixCommand
                    ?? (_navigateAllTorvalixCommand = new RelayCommand<object>((object o) =>
                    {
                        NavigateTorvalixExecute(o, 2);
                    }));
            }
        }

        private RelayCommand<object> _navigateApprovalJsaCommand;

        /// <summary>
        /// Gets the NavigateApprovalCommand.
        /// </summary>
        public RelayCommand<object> NavigateApprovalCommand
        {
            get
            {
                return _navigateApprovalJsaCommand
                    ?? (_navigateApprovalJsaCommand = new RelayCommand<object>((object o) =>
                    {
                        // Office approval uses tab 1 of the JSA detail view.
                        NavigateJsaExecute(o, 1);
                    }));
            }
        }

        private RelayCommand<object> _navigateTorvalixApprovalCommand;
        /// <summary>
        /// Gets the NavigateTorvalixApprovalCommand.
        /// </summary>
        public RelayCommand<object> NavigateTorvalixApprovalCommand
        {
            get
            {
                return _navigateTorvalixApprovalCommand
                    ?? (_navigateTorvalixApprovalCommand = new RelayCommand<object>((object o) =>
                    {
                        NavigateTorvalixExecute(o, 1);
                    }));
            }
        }

        private RelayCommand<object> _navigateHighRiskJsaCommand;

        /// <summary>
        /// Gets the NavigateHighRiskJsaCommand.
        /// </summary>
        public RelayCommand<object> NavigateHighRiskJsaCommand
        {
            get
            {
                return _navigateHighRiskJsaCommand
                    ?? (_navigateHighRiskJsaCommand = new RelayCommand<object>((object o) =>
                    {
                        NavigateJsaExecute(o, 0);
                    }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateVesselApprovalCommand;

        /// <summary>
        /// Gets the NavigateVesselApprovalCommand.
        /// </summary>
        public RelayCommand<BaseOverviewViewModel> NavigateVesselApprovalCommand
        {
            get
            {
                return _navigateVesselApprovalCommand
                    ?? (_navigateVesselApprovalCommand = new RelayCommand<BaseOverviewViewModel>((BaseOverviewViewModel o) =>
                    {
                        // Vessel approval uses tab 3 of the JSA detail view.
                        NavigateJsaExecute(o, 3);
                    }));
            }
        }

        private RelayCommand<object> _navigateHighRiskTorvalixCommand;
        /// <summary>
        /// Gets the NavigateHighRiskTorvalixCommand.
        /// </summary>
        public RelayCommand<object> NavigateHighRiskTorvalixCommand
        {
            get
            {
                return _navigateHighRiskTorvalixCommand
                    ?? (_navigateHighRiskTorvalixCommand = new RelayCommand<object>((object o) =>
                    {
                        NavigateTorvalixExecute(o, 0);
                    }));
            }
        }

        private RelayCommand<object> _navigateProcurementNormalCommand;

        private RelayCommand<object> _navigateProcuremenUrgentCommand;

        private RelayCommand _navigateToProcurementModuleCommand;

        /// <summary>
        /// Gets the NavigateToProcurementModuleCommand.
        /// </summary>
        public RelayCommand NavigateToProcurementModuleCommand
        {
            get
            {
                // Parameterless commands open a whole module and do not touch Parameters.
                return _navigateToProcurementModuleCommand
                    ?? (_navigateToProcurementModuleCommand = new RelayCommand(NavigateToProcurementModule));
            }
        }

        private RelayCommand _navigateToHazOccModuleCommand;

        /// <summary>
        /// Gets the NavigateToHazOccModuleCommand.
        /// </summary>
        public RelayCommand NavigateToHazOccModuleCommand
        {
            get
            {
                return _navigateToHazOccModuleCommand
                    ?? (_navigateToHazOccModuleCommand = new RelayCommand(NavigateToHazOccModule));
            }
        }

        private RelayCommand _navigateToControlOfWorkModuleCommand;
        /// <summary>
        /// Gets the NavigateToControlOfWorkModuleCommand.
        /// </summary>
        public RelayCommand NavigateToControlOfWorkModuleCommand
        {
            get
            {
                return _navigateToControlOfWorkModuleCommand
                    ?? (_navigateToControlOfWorkModuleCommand = new RelayCommand(NavigateControlOfWorkOverviewModule));
            }
        }

        private RelayCommand _navigateToJSAModuleCommand;

        /// <summary>
        /// Gets the NavigateToJSAModuleCommand.
        /// </summary>
        public RelayCommand NavigateToJSAModuleCommand
        {
            get
            {
                return _navigateToJSAModuleCommand
                    ?? (_navigateToJSAModuleCommand = new RelayCommand(NavigateToJSAModule));
            }
        }

        private RelayCommand _navigateToTORVALIXModuleCommand;

        /// <summary>
        /// Gets the NavigateToTORVALIXModuleCommand.
        /// </summary>
        public RelayCommand NavigateToTORVALIXModuleCommand
        {
            get
            {
                return _navigateToTORVALIXModuleCommand
                    ?? (_navigateToTORVALIXModuleCommand = new RelayCommand(NavigateToTORVALIXModule));
            }
        }

        private RelayCommand _navigateToCrewModuleCommand;

        /// <summary>
        /// Gets the NavigateToCrewModuleCommand.
        /// </summary>
        public RelayCommand NavigateToCrewModuleCommand
        {
            get
            {
                return _navigateToCrewModuleCommand
                    ?? (_navigateToCrewModuleCommand = new RelayCommand(NavigateToCrewModule));
            }
        }

        private RelayCommand _navigateToInspectionsModuleCommand;

        public RelayCommand NavigateToInspectionsModuleCommand
        {
            get
            {
                // CanNavigateToInspectionsModule is the can-execute check and returns true.
                return _navigateToInspectionsModuleCommand
                    ?? (_navigateToInspectionsModuleCommand = new RelayCommand(NavigateToInspectionsModule, CanNavigateToInspectionsModule));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateToWorkAndRestCommand;
        /// <summary>
        /// Gets the NavigateToWorkAndRestCommand.
        /// </summary>
        public RelayCommand<BaseOverviewViewModel> NavigateToWorkAndRestCommand
        {
            get
            {
                return _navigateToWorkAndRestCommand
                    ?? (_navigateToWorkAndRestCommand = new RelayCommand<BaseOverviewViewModel>(o =>
                    {
                        NavigateToWorkAndRestExecute(o);
                    }));
            }
        }

        private RelayCommand<object> _navigateToPerformanceOffHireModuleCommand;
        /// <summary>
        /// Gets the NavigateToPerformanceOffHireModuleCommand.
        /// </summary>
        public RelayCommand<object> NavigateToPerformanceOffHireModuleCommand
        {
            get
            {
                return _navigateToPerformanceOffHireModuleCommand
                    ?? (_navigateToPerformanceOffHireModuleCommand = new RelayCommand<object>(o =>
                    {
                        NavigateToPerformanceExecute(o);
                    }));
            }
        }

        private RelayCommand _navigateToWorkAndRestModuleCommand;

        /// <summary>
        /// Gets the NavigateToWorkAndRestModuleCommand.
        /// </summary>
        public RelayCommand NavigateToWorkAndRestModuleCommand
        {
            get
            {
                return _navigateToWorkAndRestModuleCommand
                    ?? (_navigateToWorkAndRestModuleCommand = new RelayCommand(NavigateToWorkAndRestView));
            }
        }

        private RelayCommand _navigateToMOCModuleCommand;

        /// <summary>
        /// Gets the NavigateToMOCModuleCommand.
        /// </summary>
        public RelayCommand NavigateToMOCModuleCommand
        {
            get
            {
                return _navigateToMOCModuleCommand
                    ?? (_navigateToMOCModuleCommand = new RelayCommand(NavigateToMOCView));
            }
        }

        private RelayCommand<object> _navigateToNotPlannedDrillsCampaignCommand;

        public RelayCommand<object> NavigateToNotPlannedDrillsCampaignCommand
        {
            get
            {
                return _navigateToNotPlannedDrillsCampaignCommand
                    ?? (_navigateToNotPlannedDrillsCampaignCommand = new RelayCommand<object>(obj =>
                    {
                        // The drills commands pass tab 0 for not planned, 1 for due, 2 for overdue
                        // and 3 for reschedule requested.
                        NavigateToDrillsAndCampaign(obj, 0);
                    }));
            }
        }

        private RelayCommand<object> _navigateToDueDrillsCampaignCommand;

        public RelayCommand<object> NavigateToDueDrillsCampaignCommand
        {
            get
            {
                return _navigateToDueDrillsCampaignCommand
                    ?? (_navigateToDueDrillsCampaignCommand = new RelayCommand<object>(obj =>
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
                return _navigateToOverdueDrillsCampaignCommand
                    ?? (_navigateToOverdueDrillsCampaignCommand = new RelayCommand<object>(obj =>
                    {
                        NavigateToDrillsAndCampaign(obj, 2);
                    }));
            }
        }

        private RelayCommand _navigateToDrillAndCampignModuleCommand;

        /// <summary>
        /// Gets the NavigateToDrillAndCampignModuleCommand.
        /// </summary>
        public RelayCommand NavigateToDrillAndCampignModuleCommand
        {
            get
            {
                return _navigateToDrillAndCampignModuleCommand
                    ?? (_navigateToDrillAndCampignModuleCommand = new RelayCommand(NavigateDrillAndCampignModule));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateOverdueCertificatesCommand;
        /// <summary>
        /// Gets the NavigateOverdueCertificatesCommand.
        /// </summary>
        public RelayCommand<BaseOverviewViewModel> NavigateOverdueCertificatesCommand
        {
            get
            {
                return _navigateOverdueCertificatesCommand
                    ?? (_navigateOverdueCertificatesCommand = new RelayCommand<BaseOverviewViewModel>(o =>
                    {
                        // The certificate commands pass tab 0 for overdue and 1 for due, with the
                        // tile's own view key.
                        NavigateTileExecute(o, 0);
                    }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateDueCertificatesCommand;

        /// <summary>
        /// Gets the NavigateDueCertificatesCommand.
        /// </summary>
        public RelayCommand<BaseOverviewViewModel> NavigateDueCertificatesCommand
        {
            get
            {
                return _navigateDueCertificatesCommand
                    ?? (_navigateDueCertificatesCommand = new RelayCommand<BaseOverviewViewModel>(o =>
                    {
                        NavigateTileExecute(o, 1);
                    }));
            }
        }

        private RelayCommand _navigateToVesselCertificatesModuleCommand;

        /// <summary>
        /// Gets the NavigateToVesselCertificatesModuleCommand.
        /// </summary>
        public RelayCommand NavigateToVesselCertificatesModuleCommand
        {
            get
            {
                return _navigateToVesselCertificatesModuleCommand
                    ?? (_navigateToVesselCertificatesModuleCommand = new RelayCommand(NavigateToVesselCertificatesModule));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateMOCApprovalPending;

        /// <summary>
        /// Gets the NavigateMOCApprovalPending.
        /// </summary>
        public RelayCommand<BaseOverviewViewModel> NavigateMOCApprovalPending
        {
            get
            {
                return _navigateMOCApprovalPending
                    ?? (_navigateMOCApprovalPending = new RelayCommand<BaseOverviewViewModel>(o =>
                    {
                        // The MOC commands pass tab 0 for approval pending, 1 for request for
                        // change and 2 for final approval.
                        NavigateTileExecute(o, 0);
                    }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateMOCRequestForChange;

        /// <summary>
        /// Gets the NavigateMOCRequestForChange.
        /// </summary>
        public RelayCommand<BaseOverviewViewModel> NavigateMOCRequestForChange
        {
            get
            {
                return _navigateMOCRequestForChange
                    ?? (_navigateMOCRequestForChange = new RelayCommand<BaseOverviewViewModel>(o =>
                    {
                        NavigateTileExecute(o, 1);
                    }));
            }
        }

        private RelayCommand<BaseOverviewViewModel> _navigateMOCFinalApproval;

        /// <summary>
        /// Gets the NavigateMOCFinalApproval.
        /// </summary>
        public RelayCommand<BaseOverviewViewModel> NavigateMOCFinalApproval
        {
            get
            {
                return _navigateMOCFinalApproval
                    ?? (_navigateMOCFinalApproval = new RelayCommand<BaseOverviewViewModel>(o =>
                    {
                        NavigateTileExecute(o, 2);
                    }));
            }
        }

        private RelayCommand<object> _navigateToRescheduleDrillsCampaignCommand;

        public RelayCommand<object> NavigateToRescheduleDrillsCampaignCommand
        {
            get
            {
                return _navigateToRescheduleDrillsCampaignCommand
                    ?? (_navigateToRescheduleDrillsCampaignCommand = new RelayCommand<object>(obj =>
                    {
                        NavigateToDrillsAndCampaign(obj, 3);
                    }));
            }
        }
        #endregion

        private List<OverviewInspectionsViewModel> _selectedInspections;

        public List<OverviewInspectionsViewModel> SelectedInspections
        {
            get
            {
                return _selectedInspections;
            }
            set
            {
                // Set raises a property change only when a different list instance is assigned, so
                // the loaders always build a new list.
                Set(() => SelectedInspections, ref _selectedInspections, value);
            }
        }

        private List<OverviewControlOfWorkViewModel> _selectedControlOfWork;

        public List<OverviewControlOfWorkViewModel> SelectedControlOfWork
        {
            get
            {
                return _selectedControlOfWork;
            }
            set
            {
                Set(() => SelectedControlOfWork, ref _selectedControlOfWork, value);
            }
        }

        public IList<OverviewHazOccViewModel> SelectedHazOccs
        {
            get
            {
                return _selectedHazOccs;
            }
            set
            {
                Set(() => SelectedHazOccs, ref _selectedHazOccs, value);
            }
        }

        private IList<OverviewJSAViewModel> _selectedJSAs;

        public IList<OverviewJSAViewModel> SelectedJSAs
        {
            get
            {
                return _selectedJSAs;
            }
            set
            {
                Set(() => SelectedJSAs, ref _selectedJSAs, value);
            }
        }

        private DateTime _refreshed;

        /// <summary>
        /// Time of the last refresh that reached its end.
        /// </summary>
        public DateTime Refreshed
        {
            get
            {
                return _refreshed;
            }
            set
            {
                Set(() => Refreshed, ref _refreshed, value);
            }
        }

        private IList<OverviewCrewViewModel> _selectedCrews;

        public IList<OverviewCrewViewModel> SelectedCrews
        {
            get
            {
                return _selectedCrews;
            }
            set
            {
                Set(() => SelectedCrews, ref _selectedCrews, value);
            }
        }

        private IList<OverviewTORVALIXViewModel> _selectedOSAs;

        public IList<OverviewTORVALIXViewModel> SelectedOSAs
        {
            get
            {
                return _selectedOSAs;
            }
            set
            {
                Set(() => SelectedOSAs, ref _selectedOSAs, value);
            }
        }

        private DashboardContentParameters _parameters;

        /// <summary>
        /// The snapshot detail views read; each call to the RefreshDashboard overload that takes
        /// tab and filter builds a new one.
        /// </summary>
        public DashboardContentParameters Parameters
        {
            get
            {
                return _parameters;
            }
            set
            {
                Set(() => Parameters, ref _parameters, value);
            }
        }

        private SideListFilterViewModel _sideListFilter;

        /// <summary>
        /// The side-list filter; FilterVessels and most helpers read its SelectedVesselFilter.
        /// </summary>
        public SideListFilterViewModel SideListFilter
        {
            get
            {
                return _sideListFilter;
            }
            set
            {
                Set(() => SideListFilter, ref _sideListFilter, value);
            }
        }

        private List<OverviewWorkAndRestViewModel> _workAndRestSummary;

        public List<OverviewWorkAndRestViewModel> WorkAndRestSummary
        {
            get
            {
                return _workAndRestSummary;
            }
            set
            {
                Set(() => WorkAndRestSummary, ref _workAndRestSummary, value);
            }
        }

        private List<OverviewPerformanceViewModel> _performanceCountSummary;

        public List<OverviewPerformanceViewModel> PerformanceCountSummary
        {
            get
            {
                return _performanceCountSummary;
            }
            set
            {
                Set(() => PerformanceCountSummary, ref _performanceCountSummary, value);
            }
        }

        private List<OverviewDrillAndCampaignViewModel> _drillAndCampaignCountSummary;

        public List<OverviewDrillAndCampaignViewModel> DrillAndCampaignCountSummary
        {
            get
            {
                return _drillAndCampaignCountSummary;
            }
            set
            {
                Set(() => DrillAndCampaignCountSummary, ref _drillAndCampaignCountSummary, value);
            }
        }

        private List<OverviewCertificatesViewModel> _selectedCertificates;

        public List<OverviewCertificatesViewModel> SelectedCertificates
        {
            get
            {
                return _selectedCertificates;
            }
            set
            {
                Set(() => SelectedCertificates, ref _selectedCertificates, value);
            }
        }

        private IList<OverviewMocViewModel> _selectedMOCs;

        public IList<OverviewMocViewModel> SelectedMOCs
        {
            get
            {
                return _selectedMOCs;
            }
            set
            {
                Set(() => SelectedMOCs, ref _selectedMOCs, value);
            }
        }

        /// <summary>
        /// Unsubscribing with new lambdas does not remove the subscriptions made in the
        /// constructor, because those were different delegate instances. They are cleared by name
        /// in the constructor instead.
        /// </summary>
        public override void Cleanup()
        {
            // Unregisters with the same method group used to register it.
            Messenger.Default.Unregister<int>(this, "RefreshPendingApprovalCountToken", RefreshPendingApprovalCount);
            _eventAggregator.GetEvent<RefreshAllRequestEvent>().Unsubscribe(o =>
            {
                RefreshButton();
            });
            _eventAggregator.GetEvent<RefreshContentRequestEvent>().Unsubscribe(o =>
            {
                RefreshDashboard(o);
            });
            if (_refreshTimer != null)
            {
                // The timer is stopped and its handler removed before the field is dropped.
                _refreshTimer.Stop();
                _refreshTimer.Tick -= new EventHandler(DispatcherTimer_Tick);
                _refreshTimer = null;
            }

            if (_drillAndCampaignCount != null)
            {
                _drillAndCampaignCount.Clear();
                _drillAndCampaignCount = null;
            }

            // Some lists are cleared through their backing fields, which raises no property
            // change, and others through their properties, which does.
            if (_selectedJSAs != null)
            {
                _selectedJSAs.Clear();
                _selectedJSAs = null;
            }
            if (SelectedOSAs != null)
            {
                SelectedOSAs.Clear();
                SelectedOSAs = null;
            }
            if (_selectedInspections != null)
            {
                _selectedInspections.Clear();
                _selectedInspections = null;
            }
            if (SelectedHazOccs != null)
            {
                SelectedHazOccs.Clear();
                SelectedHazOccs = null;
            }

            if (_selectedCertificates != null)
            {
                _selectedCertificates.Clear();
                _selectedCertificates = null;
            }

            if (_parameters != null)
            {
                _parameters = null;
            }

            if (_sideListFilter != null)
            {
                // Detach the tree-loaded handler before cleaning up the filter, so a late tree
                // load cannot start GetAddtionalNodeVessel on a cleaned-up instance.
                _sideListFilter.OnVesselTreeInitialised -= GetAdditionalNodes;
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            if (_workAndRestSummary != null)
            {
                _workAndRestSummary.Clear();
                _workAndRestSummary = null;
            }

            if (_performanceCountSummary != null)
            {
                _performanceCountSummary.Clear();
                _performanceCountSummary = null;
            }

            if (_selectedCrews != null)
            {
                _selectedCrews.Clear();
                _selectedCrews = null;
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

            if (SelectedMOCs != null)
            {
                // Assigning to the lambda parameter does not change the list. The Clear call below
                // is what empties it.
                SelectedMOCs.ToList().ForEach(x => x = null);
                SelectedMOCs.Clear();
                SelectedMOCs = null;
            }

            if (SelectedControlOfWork != null)
            {
                SelectedControlOfWork.ToList().ForEach(x => x = null);
                SelectedControlOfWork.Clear();
                SelectedControlOfWork = null;
            }

            // The command fields are nulled so that a later get would create fresh commands.
            _parameters = null;
            _navigateMobileObservationsHazOcsCommand = null;
            _navigateOverdueInspectionsCommand = null;
            _navigateOpenFindingsCommand = null;
            _navigateOverdueFindingsCommand = null;
            _navigateOpenHazOcsCommand = null;
            _navigateHazOcsCommand = null;
            _navigateClosedHazOcsCommand = null;
            _navigateAllJsaCommand = null;
            _navigateApprovalJsaCommand = null;
            _navigateHighRiskJsaCommand = null;
            _navigateProcurementNormalCommand = null;
            _navigateToProcurementModuleCommand = null;
            _navigateToHazOccModuleCommand = null;
            _navigateToJSAModuleCommand = null;
            _navigateToCrewModuleCommand = null;
            _navigateToInspectionsModuleCommand = null;
            _navigateToWorkAndRestCommand = null;
            _navigateToPerformanceOffHireModuleCommand = null;
            _navigateToWorkAndRestModuleCommand = null;

            _navigateToNotPlannedDrillsCampaignCommand = null;
            _navigateToOverdueDrillsCampaignCommand = null;
            _navigateToDueDrillsCampaignCommand = null;
            _navigateToDrillAndCampignModuleCommand = null;
            _navigateNeverDoneInspectionCommand = null;
            _navigateDueInspectionCommand = null;
            _navigateAllTorvalixCommand = null;
            _navigateHighRiskTorvalixCommand = null;
            _navigateTorvalixApprovalCommand = null;
            _navigateToTORVALIXModuleCommand = null;
            _navigateCrewCommand = null;

            _navigateOverdueCertificatesCommand = null;
            _navigateDueCertificatesCommand = null;
            _navigateToVesselCertificatesModuleCommand = null;

            _navigateMOCApprovalPending = null;
            _navigateMOCRequestForChange = null;
            _navigateMOCFinalApproval = null;
            _navigateToMOCModuleCommand = null;
            _navigateToRescheduleDrillsCampaignCommand = null;

            _navigateCOWAwaitingApprovalCommand = null;
            _navigateCOWHighRiskCommand = null;
            _navigateCOWLowRiskCommand = null;
            _navigateCOWMediumRiskCommand = null;
            _navigateToControlOfWorkModuleCommand = null;
            _navigateVesselApprovalCommand = null;
            _navigateReopenedCountCommand = null;
            _navigateReducedRiskCountCommand = null;

            // Base cleanup runs last, after this class's own state has been released.
            base.Cleanup();
        }
    }
}
