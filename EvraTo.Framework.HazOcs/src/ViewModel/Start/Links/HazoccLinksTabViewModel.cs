/*
 * Shows the records linked to one hazardous occurrence on a "LINKS" tab, in two groups. Three
 * expanders hold defects, insurance claims and voyage break-in passages linked directly to the
 * occurrence. Six collections hold requisitions, inspection findings, defects, work orders, drills
 * and documents linked to the occurrence's action plan items. Refresh stores the occurrence and
 * vessel ids, builds any missing expanders, then starts an asynchronous load: it refreshes the
 * expanders together, fetches the action list, builds the action-link collections from that list's
 * ids, loads them in turn and totals their live entries into LinksCount. Each child is created
 * only while its field is null, so the ids captured at creation stay in its request until Cleanup
 * releases it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Interfaces;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.BreakInPassage;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.Defect;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.DocumentManager;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.DrillAndCampaign;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.InspectionFinding;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.InsuranceClaims;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.Requisition;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.WorkOrder;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Links
{
    /// <summary>
    /// Tab view model refreshed with an occurrence preview; it owns every child view model it
    /// creates and releases them all in Cleanup.
    /// </summary>
    public class HazoccLinksTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region private fields

        /// <summary>
        /// Set only by the navigation constructor and false in the design-time one. It decides
        /// whether the direct defect and insurance claim expanders offer add-and-link and unlink
        /// buttons.
        /// </summary>
        private bool _isVesselInManagement;

        /// <summary>
        /// Occurrence identifier copied from the Refresh parameter. It becomes SourceId or
        /// RelatedId in the expander requests and ImrId in the action list request; while it is
        /// blank, no action fetch is made.
        /// </summary>
        private string _imrId;
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Action plan items of the occurrence, loaded by GetHazoccActions and null until a fetch
        /// returns. Their IaeId values become the SourceIds of every action-link collection, and
        /// their ActionToBeTaken text becomes the ActionTitle of matching linked items in the
        /// refresh-complete callbacks.
        /// </summary>
        private List<HazoccActionListResponse> _hazoccActions;

        private int _linkCount;

        /// <summary>
        /// Expanders for links made directly to the occurrence; each is built once by its
        /// Initialise method and nulled again in Cleanup.
        /// </summary>
        private LinkedDefectExpanderViewModel _defectExpander;
        private LinkedInsuranceClaimExpanderViewModel _insuranceClaimExplander;
        private LinketalteFenBreakInPassageExpanderViewModel _voyageBreakInPassageExpander;
        /// <summary>
        /// Collections for links made to the occurrence's action plan items; built only after a
        /// load returns at least one action, and the only sources of LinksCount.
        /// </summary>
        private LinkedRequisitionCollectionViewModel _linkedRequisitions;
        private LinkedInspectionFindingCollectionViewModel _linkedFindings;
        private LinkedDefectCollectionViewModel _linkedDefects;
        private LinkedWorkOrderCollectionViewModel _linkedWorkOrders;
        private LinkedDrillAndCampaignCollectionViewModel _linkedDrillAndCampaigns;
        private LinkedGuidanceDocumentCollectionViewModel _linkedTechnicalCirculars;

        /// <summary>
        /// Starts true; only the IsViewMode setter changes it.
        /// </summary>
        private bool _isViewMode = true;
        /// <summary>
        /// Backing value of the read-only LinksCount, rebuilt from zero by UpdateActionsLinksCount.
        /// </summary>
        private int _linksCount;

        #endregion private fields

        #region constructor

        /// <summary>
        /// Passes the "LINKS" header and two false flags to the base tab. The management flag is
        /// kept for the button choices made when the expanders are built.
        /// </summary>
        public HazoccLinksTabViewModel(INavigationContext context, bool isVesselInManagement)
            : base(context, "LINKS", false, false)
        {
            _isVesselInManagement = isVesselInManagement;
        }

        /// <summary>
        /// Design-time constructor on the design navigation context. Its design-mode branch does
        /// nothing, so the tab starts with no children and the management flag false.
        /// </summary>
        public HazoccLinksTabViewModel()
            : base(NavigationContext.DesignContext(), "LINKS", false)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion constructor

        #region public properties

        public int LinkCount
        {
            get => _linkCount;
            set => Set(() => LinkCount, ref _linkCount, value);
        }
        /// <summary>
        /// Like the other child properties, the setter goes through Set so bound views hear of a
        /// new child. Cleanup writes the backing fields directly, so nulling them there raises no
        /// notification.
        /// </summary>
        public LinkedDefectExpanderViewModel DefectExpander
        {
            get => _defectExpander;
            set => Set(() => DefectExpander, ref _defectExpander, value);
        }
        /// <summary>
        /// Bindings must use the property name exactly as spelled here.
        /// </summary>
        public LinkedInsuranceClaimExpanderViewModel InsuranceClaimExplander
        {
            get => _insuranceClaimExplander;
            set => Set(() => InsuranceClaimExplander, ref _insuranceClaimExplander, value);
        }

        public LinketalteFenBreakInPassageExpanderViewModel VoyageBreakInPassageExpander
        {
            get => _voyageBreakInPassageExpander;
            set => Set(() => VoyageBreakInPassageExpander, ref _voyageBreakInPassageExpander, value);
        }

        public LinkedRequisitionCollectionViewModel LinkedRequisitions
        {
            get => _linkedRequisitions;
            set => Set(() => LinkedRequisitions, ref _linkedRequisitions, value);
        }

        public LinkedInspectionFindingCollectionViewModel LinkedFindings
        {
            get => _linkedFindings;
            set => Set(() => LinkedFindings, ref _linkedFindings, value);
        }

        public LinkedDefectCollectionViewModel LinkedDefects
        {
            get => _linkedDefects;
            set => Set(() => LinkedDefects, ref _linkedDefects, value);
        }

        public LinkedWorkOrderCollectionViewModel LinkedWorkOrders
        {
            get => _linkedWorkOrders;
            set => Set(() => LinkedWorkOrders, ref _linkedWorkOrders, value);
        }

        public LinkedDrillAndCampaignCollectionViewModel LinkedDrillAndCampaigns
        {
            get => _linkedDrillAndCampaigns;
            set => Set(() => LinkedDrillAndCampaigns, ref _linkedDrillAndCampaigns, value);
        }

        public LinkedGuidanceDocumentCollectionViewModel LinkedTechnicalCirculars
        {
            get => _linkedTechnicalCirculars;
            set => Set(() => LinkedTechnicalCirculars, ref _linkedTechnicalCirculars, value);
        }

        /// <summary>
        /// Has no setter, so its change notification is raised by UpdateActionsLinksCount once the
        /// total is rebuilt.
        /// </summary>
        public int LinksCount => _linksCount;
        public bool IsViewMode
        {
            get => _isViewMode;
            set => Set(() => IsViewMode, ref _isViewMode, value);
        }


        #endregion public properties

        #region public methods

        /// <summary>
        /// A null parameter keeps the ids from the previous call, so the last occurrence is loaded
        /// again. The load task is started but not awaited: Refresh returns at once, and
        /// GetLinksData holds the busy state until loading ends.
        /// </summary>
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            if (parameter != null)
            {
                _imrId = parameter.Identifier;
                _vesselId = parameter.VesselId;
                _vesselName = parameter.VesselName;
            }
            // The expanders must exist before GetLinksData runs, because its refresh helpers skip
            // any expander that is still null.
            InitialiseExpanders();
            Task linksTask = GetLinksData();
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Builds only the expanders that are missing; existing ones keep the requests they were
        /// created with, including the ids of that time.
        /// </summary>
        private void InitialiseExpanders()
        {
            InitialiseDefectExpander();
            InitialiseInsuranceClaimsExpander();
            InitialiseVoyageBreakInPassageExpander();

        }
        /// <summary>
        /// Links from the occurrence as source (IsSource true, SourceId set to the occurrence id)
        /// to the defect table. Unlinking of CoC defects and the link type tag are off, while
        /// unlink and add-and-link follow the management flag.
        /// </summary>
        private void InitialiseDefectExpander()
        {
            if (_defectExpander == null)
            {
                var parameter = new LinkDefectWorkOrderParameter
                {
                    VesselName = _vesselName,
                    CanUnlinkCocDefect = false,
                    IsFinalSave = true,
                    IsFinalDelete = true,
                    ShowLinkTypeTag = false,
                    ShowUnlinkButton = _isVesselInManagement,
                    LinkedModuleRequest = new LinkedModuleDetailRequest
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HazardousOccurrence),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VSL_IMR_DETAILS),
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VSL_DEFECT),
                        SourceId = _imrId,
                        VesselId = _vesselId,
                        IsSource = true
                    }
                };
                // The unlink flag travels in the parameter, while the add-and-link flag is set on
                // the expander itself.
                DefectExpander = new LinkedDefectExpanderViewModel(NavigationContext, _vesselId, parameter)
                {
                    ShowAddAndLinkButton = _isVesselInManagement
                };
            }
        }
        /// <summary>
        /// The direction is the reverse of the defect expander: the insurance open-claim table is
        /// the source and the occurrence is the related side. So the occurrence id goes into
        /// RelatedId, with IsSource false.
        /// </summary>
        private void InitialiseInsuranceClaimsExpander()
        {
            if (_insuranceClaimExplander == null)
            {
                var parameter = new LinkInsuranceClaimParameter
                {
                    IsFinalSave = true,
                    LinkedModuleRequest = new LinkedModuleDetailRequest
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HazardousOccurrenceInsurance),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VMA_INSURANCE_OPENCLAIM),
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VSL_IMR_DETAILS),
                        RelatedId = _imrId,
                        VesselId = _vesselId,
                        IsSource = false
                    }
                };
                // Both buttons are set on the expander and both follow the management flag.
                InsuranceClaimExplander = new LinkedInsuranceClaimExpanderViewModel(NavigationContext, _vesselId, parameter)
                {
                    ShowAddAndLinkButton = _isVesselInManagement,
                    ShowUnlinkButton = _isVesselInManagement

                };
            }
        }

        /// <summary>
        /// One expander carries three association requests, each with the occurrence as source: to
        /// voyage break-in passages, to port break-in passages and to port breaks. Add-and-link and
        /// unlink stay hidden whatever the management flag.
        /// </summary>
        private void InitialiseVoyageBreakInPassageExpander()
        {
            if (_voyageBreakInPassageExpander == null)
            {
                var parameter = new LinkVoyageBreakInPassageParameter
                {
                    IsFinalSave = true,
                    LinkedModuleRequest = new LinkedModuleDetailRequest
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HazardousOccurrenceToQualityBreakInPassage),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VSL_IMR_DETAILS),
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VSL_VOY_BREAKINPASSAGE),
                        SourceId = _imrId,
                        VesselId = _vesselId,
                        IsSource = true
                    },
                    LinkedModulePortRequest = new LinkedModuleDetailRequest
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.PortBreakInPassageHazardousOccurrence),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VSL_IMR_DETAILS),
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VSL_VOY_PORTBREAKINPASSAGE),
                        SourceId = _imrId,
                        VesselId = _vesselId,
                        IsSource = true
                    },
                    LinkedModulePortBreakRequest = new LinkedModuleDetailRequest
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.PortBreakInPassageBreakHazardousOccurrence),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VSL_IMR_DETAILS),
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VSL_VOY_PORTBREAK),
                        SourceId = _imrId,
                        VesselId = _vesselId,
                        IsSource = true
                    },
                };
                VoyageBreakInPassageExpander = new LinketalteFenBreakInPassageExpanderViewModel
                    (NavigationContext, _vesselId, parameter, true, true, true)
                {
                    ShowAddAndLinkButton = false,
                    ShowUnlinkButton = false
                };
            }
        }
        /// <summary>
        /// Busy is held for the whole sequence and released in finally even when a step throws. The
        /// steps must stay in this order, because each action-link collection takes its SourceIds
        /// from the action list as it stands when the collection is built.
        /// </summary>
        private async Task GetLinksData()
        {
            AddIsBusy();
            try
            {
                // The three expander refreshes run concurrently, and the action list is fetched
                // only after all of them finish.
                await Task.WhenAll(RefreshDefects(), RefreshInsuranceClaims(), RefreshVoyageBreakInPassages());
                await GetHazoccActions();
                // With no actions, no collection is built or loaded in this pass.
                if (_hazoccActions != null && _hazoccActions.Any())
                {
                    InitialiseActionsLinks();
                    await GetActionsLinksData();
                }
                // Runs whether or not actions were found, summing whichever collections exist at
                // this point, including any built by an earlier load.
                UpdateActionsLinksCount();
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// The null check lets Task.WhenAll run when an expander was never built; a skipped
        /// expander finishes at once.
        /// </summary>
        private async Task RefreshDefects()
        {
            if (_defectExpander != null)
            {
                await DefectExpander.Refresh();
            }
        }
        private async Task RefreshInsuranceClaims()
        {
            if (_insuranceClaimExplander != null)
            {
                await InsuranceClaimExplander.Refresh();
            }
        }
        private async Task RefreshVoyageBreakInPassages()
        {
            if (_voyageBreakInPassageExpander != null)
            {
                await VoyageBreakInPassageExpander.Refresh();
            }
        }
        /// <summary>
        /// Adds its own busy mark inside the one held by GetLinksData. The current cancellation
        /// token is released before a new one is created for this request.
        /// </summary>
        private async Task GetHazoccActions()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // A cancelled request is swallowed and leaves _hazoccActions as it was. Any other
            // exception reaches GetLinksData, and both finally blocks still release busy.
            try
            {
                // With a blank id no request is made, and _hazoccActions keeps its previous value,
                // which may be null.
                if (!string.IsNullOrWhiteSpace(_imrId))
                {
                    var request = new HazoccActionListRequest
                    {
                        ImrId = _imrId
                    };
                    // Replaces the whole list instead of merging it with earlier results.
                    _hazoccActions = await VMService.DataService.VesselHazoccService.GetHazoccActions(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Builds the six action-link collections; each builder returns at once when its collection
        /// already exists.
        /// </summary>
        private void InitialiseActionsLinks()
        {
            InitialiseActionLinkedRequisitionList();
            InitialiseActionLinkedInsectionFindingList();
            InitialiseActionLinkedDefects();
            InitialiseActionLinkedWorkOrderList();
            InitialiseActionLinkedDrillAndCampaignList();
            InitialiseActionLinkedGuidanceDocumentList();
        }
        /// <summary>
        /// Requests requisitions linked from the action plan table, with the IaeId of every action
        /// as SourceIds; a null or empty action list gives null SourceIds. Items show a
        /// "Requisition" tag and their action title, and they cannot be unlinked here.
        /// </summary>
        private void InitialiseActionLinkedRequisitionList()
        {
            if (LinkedRequisitions == null)
            {
                var parameter = new LinkRequisitionParameter
                {
                    VesselId = _vesselId,
                    VesselName = _vesselName,
                    ShowLinkTypeTag = true,
                    ShowUnlinkButton = false,
                    TagText = "Requisition",
                    ShowActionTitle = true,
                    LinkedModuleRequest = new LinkedModuleDetailRequest
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.ActionPlanToRequisition),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VMA_IMR_ACTIONPLAN),
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VSL_REQ_DETAILS),
                        SourceIds = (_hazoccActions != null && _hazoccActions.Any()) ? _hazoccActions.Select(x => x.IaeId).ToList() : null,
                        VesselId = _vesselId,
                        IsSource = true
                    }
                };

                // The callback fills in action titles once the collection has loaded its items.
                LinkedRequisitions = new LinkedRequisitionCollectionViewModel(NavigationContext, parameter)
                {
                    OnRefreshComplete = OnActionLinkedRequisitionRefreshComplete
                };
            }
        }
        /// <summary>
        /// Each linked requisition is matched to the action whose IaeId equals its VmaSourcePkId,
        /// and that action's ActionToBeTaken is copied into ActionTitle; items without a match keep
        /// their title. For example, an action with IaeId X and text "Replace valve" titles every
        /// requisition with VmaSourcePkId X "Replace valve".
        /// </summary>
        private void OnActionLinkedRequisitionRefreshComplete()
        {
            if (LinkedRequisitions != null && LinkedRequisitions.Any())
            {
                foreach (var requisition in LinkedRequisitions)
                {
                    // When ids repeat, FirstOrDefault takes the first matching action in list
                    // order.
                    var hazoccAction = _hazoccActions.FirstOrDefault(x => x.IaeId == requisition.VmaSourcePkId);
                    if (hazoccAction != null)
                    {
                        requisition.ActionTitle = hazoccAction.ActionToBeTaken;
                    }
                }
            }
        }

        /// <summary>
        /// Same setup as the requisition list, aimed at the inspection finding table with the
        /// "Finding" tag.
        /// </summary>
        private void InitialiseActionLinkedInsectionFindingList()
        {
            if (LinkedFindings == null)
            {
                var parameter = new LinkInspectionFindingModuleParameter
                {
                    VesselId = _vesselId,
                    VesselName = _vesselName,
                    ShowLinkTypeTag = true,
                    ShowUnlinkButton = false,
                    TagText = "Finding",
                    ShowActionTitle = true,
                    LinkedModuleRequest = new LinkedModuleDetailRequest
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.ActionPlanToInspectionFinding),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VMA_IMR_ACTIONPLAN),
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VSL_INSPFIND_DETAILS),
                        SourceIds = (_hazoccActions != null && _hazoccActions.Any()) ? _hazoccActions.Select(x => x.IaeId).ToList() : null,
                        VesselId = _vesselId,
                        IsSource = true
                    }
                };

                LinkedFindings = new LinkedInspectionFindingCollectionViewModel(NavigationContext, parameter)
                {
                    OnRefreshComplete = OnActionLinkedFindingRefreshComplete
                };
            }
        }
        /// <summary>
        /// Same title mapping as for requisitions, keyed on VmaSourcePkId.
        /// </summary>
        private void OnActionLinkedFindingRefreshComplete()
        {
            if (LinkedFindings != null && LinkedFindings.Any())
            {
                foreach (var finding in LinkedFindings)
                {
                    var hazoccAction = _hazoccActions.FirstOrDefault(x => x.IaeId == finding.VmaSourcePkId);
                    if (hazoccAction != null)
                    {
                        finding.ActionTitle = hazoccAction.ActionToBeTaken;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the direct defect expander, IsFinalSave is false. No vessel id is set in the
        /// parameter; the collection gets it through its constructor.
        /// </summary>
        private void InitialiseActionLinkedDefects()
        {
            if (LinkedDefects == null)
            {
                var parameter = new LinkDefectWorkOrderParameter
                {
                    IsFinalSave = false,
                    VesselName = _vesselName,
                    ShowLinkTypeTag = true,
                    ShowUnlinkButton = false,
                    TagText = "Defects",
                    ShowActionTitle = true,
                    LinkedModuleRequest = new LinkedModuleDetailRequest
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.ActionPlanToDefect),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VMA_IMR_ACTIONPLAN),
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VSL_DEFECT),
                        SourceIds = (_hazoccActions != null && _hazoccActions.Any()) ? _hazoccActions.Select(x => x.IaeId).ToList() : null,
                        VesselId = _vesselId,
                        IsSource = true
                    }
                };
                LinkedDefects = new LinkedDefectCollectionViewModel(NavigationContext, _vesselId, parameter)
                {
                    OnRefreshComplete = OnActionLinkedDefectRefreshComplete
                };
            }
        }

        /// <summary>
        /// Defects are matched on SourceId rather than VmaSourcePkId, so a title appears only when
        /// that SourceId equals an action's IaeId.
        /// </summary>
        private void OnActionLinkedDefectRefreshComplete()
        {
            if (LinkedDefects != null && LinkedDefects.Any())
            {
                foreach (var defect in LinkedDefects)
                {
                    var hazoccAction = _hazoccActions.FirstOrDefault(x => x.IaeId == defect.SourceId);
                    if (hazoccAction != null)
                    {
                        defect.ActionTitle = hazoccAction.ActionToBeTaken;
                    }
                }
            }
        }

        /// <summary>
        /// Work order list, linked from the action plan table to the work order table and tagged
        /// "Work Order".
        /// </summary>
        private void InitialiseActionLinkedWorkOrderList()
        {

            if (LinkedWorkOrders == null)
            {
                var parameter = new LinkWorkOrderModuleParameter
                {
                    VesselId = _vesselId,
                    VesselName = _vesselName,
                    ShowLinkTypeTag = true,
                    ShowUnlinkButton = false,
                    TagText = "Work Order",
                    ShowActionTitle = true,
                    LinkedModuleRequest = new LinkedModuleDetailRequest
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.ActionPlanToWorkOrder),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VMA_IMR_ACTIONPLAN),
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VSL_WO_DETAILS),
                        SourceIds = (_hazoccActions != null && _hazoccActions.Any()) ? _hazoccActions.Select(x => x.IaeId).ToList() : null,
                        VesselId = _vesselId,
                        IsSource = true
                    }
                };

                LinkedWorkOrders = new LinkedWorkOrderCollectionViewModel(NavigationContext, parameter)
                {
                    OnRefreshComplete = OnActionLinkedWorkOrderRefreshComplete
                };
            }
        }
        /// <summary>
        /// Like defects, work orders are matched on SourceId.
        /// </summary>
        private void OnActionLinkedWorkOrderRefreshComplete()
        {
            if (LinkedWorkOrders != null && LinkedWorkOrders.Any())
            {
                foreach (var workOrder in LinkedWorkOrders)
                {
                    var hazoccAction = _hazoccActions.FirstOrDefault(x => x.IaeId == workOrder.SourceId);
                    if (hazoccAction != null)
                    {
                        workOrder.ActionTitle = hazoccAction.ActionToBeTaken;
                    }
                }
            }
        }
        /// <summary>
        /// Drill and campaign list, linked from the action plan table to the drill and campaign
        /// table and tagged "Drill".
        /// </summary>
        private void InitialiseActionLinkedDrillAndCampaignList()
        {
            if (LinkedDrillAndCampaigns == null)
            {
                var parameter = new LinkDrillAndCampaignModuleParameter
                {
                    VesselId = _vesselId,
                    VesselName = _vesselName,
                    ShowLinkTypeTag = true,
                    ShowUnlinkButton = false,
                    TagText = "Drill",
                    ShowActionTitle = true,
                    LinkedModuleRequest = new LinkedModuleDetailRequest
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.ActionPlanToQsDrill),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VMA_IMR_ACTIONPLAN),
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VSL_QS_DRLCMP_DETAILS),
                        SourceIds = (_hazoccActions != null && _hazoccActions.Any()) ? _hazoccActions.Select(x => x.IaeId).ToList() : null,
                        VesselId = _vesselId,
                        IsSource = true
                    }
                };

                LinkedDrillAndCampaigns = new LinkedDrillAndCampaignCollectionViewModel(NavigationContext, parameter)
                {
                    OnRefreshComplete = OnActionLinkedDrillAndCampaignRefreshComplete
                };
            }
        }
        /// <summary>
        /// Drills are matched on VmaSourcePkId, as requisitions are.
        /// </summary>
        private void OnActionLinkedDrillAndCampaignRefreshComplete()
        {
            if (LinkedDrillAndCampaigns != null && LinkedDrillAndCampaigns.Any())
            {
                foreach (var drill in LinkedDrillAndCampaigns)
                {
                    var hazoccAction = _hazoccActions.FirstOrDefault(x => x.IaeId == drill.VmaSourcePkId);
                    if (hazoccAction != null)
                    {
                        drill.ActionTitle = hazoccAction.ActionToBeTaken;
                    }
                }
            }
        }

        /// <summary>
        /// Guidance document list, linked from the action plan table to the document manager table
        /// and tagged "Document"; it is exposed as LinkedTechnicalCirculars.
        /// </summary>
        private void InitialiseActionLinkedGuidanceDocumentList()
        {
            if (LinkedTechnicalCirculars == null)
            {
                var parameter = new LinkGuidanceDocumentManagerParameter
                {
                    VesselId = _vesselId,
                    VesselName = _vesselName,
                    ShowLinkTypeTag = true,
                    ShowUnlinkButton = false,
                    TagText = "Document",
                    ShowActionTitle = true,
                    LinkedModuleRequest = new LinkedModuleDetailRequest
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.ActionPlanToDocument),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VMA_IMR_ACTIONPLAN),
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VSL_GUIDE_DOCMANAGER),
                        SourceIds = (_hazoccActions != null && _hazoccActions.Any()) ? _hazoccActions.Select(x => x.IaeId).ToList() : null,
                        VesselId = _vesselId,
                        IsSource = true
                    }
                };
                LinkedTechnicalCirculars = new LinkedGuidanceDocumentCollectionViewModel(NavigationContext, parameter)
                {
                    OnRefreshComplete = OnActionLinkedTechincalCircularRefreshComplete
                };
            }
        }
        /// <summary>
        /// Documents are matched on VmaSourcePkId.
        /// </summary>
        private void OnActionLinkedTechincalCircularRefreshComplete()
        {
            if (LinkedTechnicalCirculars != null && LinkedTechnicalCirculars.Any())
            {
                foreach (var document in LinkedTechnicalCirculars)
                {
                    var hazoccAction = _hazoccActions.FirstOrDefault(x => x.IaeId == document.VmaSourcePkId);
                    if (hazoccAction != null)
                    {
                        document.ActionTitle = hazoccAction.ActionToBeTaken;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the collections one after another, not concurrently. Each null check skips a
        /// collection that was never built.
        /// </summary>
        private async Task GetActionsLinksData()
        {
            if (LinkedRequisitions != null)
            {
                await LinkedRequisitions.GetLinkedRequisitions();
            }

            if (LinkedFindings != null)
            {
                await LinkedFindings.GetLinkedInspectionFindings();
            }
            if (LinkedDefects != null)
            {
                await LinkedDefects.GetLinkedDefects();
            }
            if (LinkedWorkOrders != null)
            {
                await LinkedWorkOrders.GetLinkedWorkOrders();
            }
            if (LinkedDrillAndCampaigns != null)
            {
                await LinkedDrillAndCampaigns.GetLinkedDrillAndCampaigns();
            }
            if (LinkedTechnicalCirculars != null)
            {
                await LinkedTechnicalCirculars.GetLinkedTechnicalCirculars();
            }
        }

        /// <summary>
        /// Rebuilds the total from zero so that repeated loads do not add up. Only entries not
        /// marked deleted count, and the three expanders are left out. For example, three
        /// requisitions with one deleted plus two work orders give 2 + 2 = 4.
        /// </summary>
        private void UpdateActionsLinksCount()
        {
            _linksCount = 0;
            if (LinkedRequisitions != null && LinkedRequisitions.Any())
            {
                _linksCount += LinkedRequisitions.Count(x => !x.IsDeleted);
            }
            if (LinkedFindings != null && LinkedFindings.Any())
            {
                _linksCount += LinkedFindings.Count(x => !x.IsDeleted);
            }
            if (LinkedDefects != null && LinkedDefects.Any())
            {
                _linksCount += LinkedDefects.Count(x => !x.IsDeleted);
            }
            if (LinkedWorkOrders != null && LinkedWorkOrders.Any())
            {
                _linksCount += LinkedWorkOrders.Count(x => !x.IsDeleted);
            }
            if (LinkedDrillAndCampaigns != null && LinkedDrillAndCampaigns.Any())
            {
                _linksCount += LinkedDrillAndCampaigns.Count(x => !x.IsDeleted);
            }
            if (LinkedTechnicalCirculars != null && LinkedTechnicalCirculars.Any())
            {
                _linksCount += LinkedTechnicalCirculars.Count(x => !x.IsDeleted);
            }
            this.RaisePropertyChanged(() => LinksCount);
        }

        /// <summary>
        /// Each child is cleaned up before its field is nulled, and the action list is emptied and
        /// dropped. With every field null, the next Refresh builds all children again from the ids
        /// current at that time; base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_defectExpander != null)
            {
                _defectExpander.Cleanup();
                _defectExpander = null;
            }
            if (_insuranceClaimExplander != null)
            {
                _insuranceClaimExplander.Cleanup();
                _insuranceClaimExplander = null;
            }
            if (_voyageBreakInPassageExpander != null)
            {
                _voyageBreakInPassageExpander.Cleanup();
                _voyageBreakInPassageExpander = null;
            }
            if (_hazoccActions != null)
            {
                _hazoccActions.Clear();
                _hazoccActions = null;
            }
            if (_linkedRequisitions != null)
            {
                _linkedRequisitions.Cleanup();
                _linkedRequisitions = null;
            }
            if (_linkedFindings != null)
            {
                _linkedFindings.Cleanup();
                _linkedFindings = null;
            }
            if (_linkedDefects != null)
            {
                _linkedDefects.Cleanup();
                _linkedDefects = null;
            }
            if (_linkedWorkOrders != null)
            {
                _linkedWorkOrders.Cleanup();
                _linkedWorkOrders = null;
            }
            if (_linkedDrillAndCampaigns != null)
            {
                _linkedDrillAndCampaigns.Cleanup();
                _linkedDrillAndCampaigns = null;
            }
            if (_linkedTechnicalCirculars != null)
            {
                _linkedTechnicalCirculars.Cleanup();
                _linkedTechnicalCirculars = null;
            }
            base.Cleanup();
        }
        #endregion private methods
    }
}
