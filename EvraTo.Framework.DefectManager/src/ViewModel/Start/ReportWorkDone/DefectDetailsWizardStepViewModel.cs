/*
 * Drives the "Defect Details" step of the report-work-done wizard: the first time the step is
 * selected, it loads the work order's corrective actions and every record linked to the defect or
 * to those actions, then builds the tabs the step shows. OnSelected starts GetStepDataAsync, which
 * runs in a fixed order: corrective actions first, then defect links and action links, each group
 * fetched concurrently, then the findings and requisition expanders are merged from their two
 * sources, the link total is counted, and the tabs are created. All requests are keyed by
 * SharedData.VesselId and SharedData.DwoId. The fields hold the loaded results between these
 * steps, and Cleanup releases and nulls them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.DocumentManager;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.DrillAndCampaign;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.Hazocc;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.InspectionFinding;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.InsuranceClaims;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.Requisition;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.WorkOrder;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using DesignNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;
using DefectAttribute = EvraTo.DataServices.Shared.Enumerations.Vessel.DefectAttribute;
using LinkedOrderRequisitionDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone
{
    /// <summary>
    /// Wizard step whose shared object is the DefectReportWorkOrderViewModel passed in by the
    /// wizard; every lookup in this class reads its vessel and work order ids from SharedData.
    /// </summary>
    public class DefectDetailsWizardStepViewModel : WizardStepViewModel<DefectReportWorkOrderViewModel>
    {
        #region private variables

        /// <summary>
        /// Corrective actions loaded for this work order. It feeds the Corrective Action tab and
        /// also serves as the lookup that copies action titles onto action-linked records.
        /// </summary>
        private MarineCorrectiveActionDetailCollection _actions;
        /// <summary>
        /// MacId of each loaded corrective action, sent as SourceIds by every action-link request.
        /// It stays null when there are no actions, and in that case none of those requests is
        /// made.
        /// </summary>
        private List<string> _actionsIds;

        /// <summary>
        /// Expander for hazards linked to the defect. It is built and refreshed by
        /// GetDefectLinkedHazoccs and handed to the Links tab unchanged.
        /// </summary>
        private LinkedHazoccExpanderViewModel _hazoccExpander;
        /// <summary>
        /// Findings linked directly to the work order. They are not shown by themselves but are
        /// copied into _findingsExpander.
        /// </summary>
        private LinkedInspectionFindingCollectionViewModel _defectLinkedFindings;
        /// <summary>
        /// Findings linked to the corrective actions, each titled with its action. Like the
        /// defect-linked findings, they are copied into _findingsExpander.
        /// </summary>
        private LinkedInspectionFindingCollectionViewModel _defectActionLinkedFindings;
        /// <summary>
        /// Single expander shown on the Links tab for findings, filled from both finding
        /// collections above.
        /// </summary>
        private LinkedInspectionFindingExpanderViewModel _findingsExpander;
        /// <summary>
        /// Requisitions mapped to the work order. The collection is only created when the service
        /// returns at least one row.
        /// </summary>
        private LinkedRequisitionCollectionViewModel _defectLinkedRequisitions;
        private LinkedRequisitionCollectionViewModel _defectActionLinkedRequisitions;
        /// <summary>
        /// Single requisition expander shown on the Links tab, filled from the defect-linked and
        /// action-linked requisition collections.
        /// </summary>
        private LinkedRequisitionExpanderViewModel _requisitionExpander;
        private LinkedInsuranceClaimExpanderViewModel _insuranceClaimsExpander;
        /// <summary>
        /// The work order, drill and document expanders are created only by the action-link
        /// fetches, so they remain null when the work order has no corrective actions.
        /// </summary>
        private LinkedWorkOrderExpanderViewModel _workOrdersExpander;
        private LinkedDrillAndCampaignExpanderViewModel _drillAndCampaignsExpander;
        private LinkedTechnicalCircularExpanderViewModel _technicalCircularsExpander;

        /// <summary>
        /// Total number of linked records across all expanders, computed by SetLinksCount and shown
        /// in the Links tab title.
        /// </summary>
        private int _linksCount;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private string _systemAreaPath;

        private ComponentSearchResponseViewModel _componentDetails;

        /// <summary>
        /// Passed to the job description and causation tabs when InitialiseTabs runs, so it must be
        /// set before the step first loads its data.
        /// </summary>
        private DefectDetail _defectAttribute;

        /// <summary>
        /// Set only at the end of the first successful load, so GetStepDataAsync uses it as its
        /// "already loaded" marker.
        /// </summary>
        private TabCollectionViewModel _tabItems;
        #endregion

        #region Public properties

        /// <summary>
        /// Gets the VesselHeaderDetail
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            // Assigns through the base class Set helper, as every property setter in this class
            // does.
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Gets the SystemAreaPath
        /// </summary>
        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set { Set(() => SystemAreaPath, ref _systemAreaPath, value); }
        }

        /// <summary>
        /// Gets the ComponentDetails
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        /// <summary>
        /// Gets the DefectAttribute
        /// </summary>
        public DefectDetail DefectAttribute
        {
            get { return _defectAttribute; }
            set { Set(() => DefectAttribute, ref _defectAttribute, value); }
        }

        /// <summary>
        /// Gets the TabItems
        /// </summary>
        public TabCollectionViewModel TabItems
        {
            get { return _tabItems; }
            set { Set(() => TabItems, ref _tabItems, value); }
        }

        #endregion public properties

        #region constructors

        /// <summary>
        /// Constructor called from dervied class
        /// </summary>
        /// <param name="context">navigation Context</param>
        /// <param name="raiseCommandChangesAction">raise command change action</param>
        public DefectDetailsWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, DefectReportWorkOrderViewModel sharedObject) : base(context, "Defect Details", raiseCommandChangesAction, sharedObject)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectDetailsWizardStepViewModel" /> class.
        /// For design purposes.
        /// </summary>
        public DefectDetailsWizardStepViewModel() : base(DesignNavigationContext.DesignContext(), "Defect Details", null)
        {
            // Sample data is only built when running in a designer. At runtime this constructor
            // leaves SharedData unset.
            if (IsInDesignMode)
            {
                // A blank work order model with one hard-coded HSE assessment row, so a designer
                // has data to render.
                var model = new DefectReportWorkOrderViewModel(new DefectReportWorkOrder(), DesignNavigationContext.DesignContext());
                {
                    model.HSEAssessmentList = new DefectHSECollectionViewModel(DesignNavigationContext.DesignContext(), null)
                    {
                        new DefectReportWorkOrderHSEViewModel(new DefectReportWorkOrderHSE(), DesignNavigationContext.DesignContext())
                        {
                            AssessmentDate = new DateTime(2018, 05, 26),
                            ControlRequired = "Test controls",
                            DhrId = null,
                            DrwId = null,
                            HSEHazard = "Test hazards",
                            HSEImpact = "Test",
                            HSEImpactId = null,
                            HSELikelihood = "Test",
                            HSELikelihoodId = null,
                            HSENumber = 1,
                            Responsibility = "Test",
                            RnkId = null,
                            VesId = null
                        }
                    };
                }
                // The design-time model becomes the shared object that the step's bindings read.
                SharedData = model;
            }
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// Method execute when wizard is selected
        /// </summary>
        protected override void OnSelected()
        {
            #pragma warning disable 4014
            // The load is started without being awaited, so base.OnSelected runs at once while the
            // data arrives in the background.
            GetStepDataAsync();
            #pragma warning restore 4014
            base.OnSelected();
        }

        private async Task GetStepDataAsync()
        {
            // Everything below runs only until the tabs exist. Later selections reuse the loaded
            // data, because each loader also skips its work when its own field is already set.
            if (_tabItems == null)
            {
                // Must complete before the action links are requested, because those requests need
                // _actionsIds and their results are titled from _actions.
                await GetCorrectiveActions();
                // Defect links do not depend on the corrective actions, but they are awaited
                // before the action links start, so the two groups never run at the same time.
                await GetDefectLinks();

                // With no corrective actions, _actionsIds stays null and the work order, drill,
                // document and action-linked finding and requisition lookups are all skipped.
                if (_actions != null && _actions.Any())
                {
                    // For example, actions with MacId "A" and "B" give ["A", "B"], and those two
                    // ids become the SourceIds of each action-link request.
                    _actionsIds = _actions.Select(x => x.MacId).ToList();

                    await GetDefectActionLinks();
                }

                // The expanders are merged only after both the defect and the action fetches have
                // finished, because each one combines the results of both.
                InitialiseFindingsExpander();
                InitialiseRequisitionExpander();
                // Counted after the expanders are filled, because the Links tab title built next
                // reads _linksCount.
                SetLinksCount();
                // Runs last and sets TabItems, which also marks the step as loaded.
                InitialiseTabs();
            }
        }

        private void InitialiseTabs()
        {
            // The Links tab receives the expanders that were already loaded. An expander left null
            // because no actions exist is passed as null. The title includes the total, so three
            // hazards and two work orders give "Links (5)".
            DefectDetailWizardLinksTabViewModel linkTabViewModel = new DefectDetailWizardLinksTabViewModel(NavigationContext, SharedData.VesselId)
            {
                HazoccExpander = _hazoccExpander,
                FindingsExpander = _findingsExpander,
                RequisitionExpander = _requisitionExpander,
                InsuranceClaimExplander = _insuranceClaimsExpander,
                WorkOrderExpander = _workOrdersExpander,
                DrillAndCampaignExpander = _drillAndCampaignsExpander,
                DocumentExpander = _technicalCircularsExpander,
                Title = $"Links ({_linksCount})"
            };

            // Creates four tabs in this order: job description, causation, corrective action and
            // links. The corrective action title uses ActionListCount and falls back to 0 when
            // _actions is null or empty, giving "Corrective Action (0)".
            TabItems = new TabCollectionViewModel(NavigationContext, true, 
                new DefectJobDescriptionDetailViewModel(NavigationContext, DefectAttribute),
                new DefectDetailWizardCausationTabViewModel(NavigationContext, DefectAttribute),
                new DefectDetailWizardCorrectionActionTabViewModel(NavigationContext)
                {
                    CorrectiveActions = _actions,
                    Title = $"Corrective Action ({(_actions != null && _actions.Any() ? _actions.ActionListCount : 0)})"
                },
                linkTabViewModel);

            // Hands the shared work order model to the tab collection after all tabs are built.
            TabItems.Refresh(SharedData);
        }

        private async Task GetCorrectiveActions()
        {
            // Asks for the corrective actions whose source is this work order: SourceId is the
            // DwoId and the source type is the key of the DefectReportWorkOrder entry.
            MarineCorrectiveActionDetailRequest request = new MarineCorrectiveActionDetailRequest
            {
                VesId = SharedData.VesselId,
                SourceId = SharedData.DwoId,
                VlkIdSourceType = EnumsHelper.GetKeyValue(CorrectiveActionSource.DefectReportWorkOrder)
            };

            // Replaces any earlier collection, and the request is handed to the collection
            // constructor.
            _actions = new MarineCorrectiveActionDetailCollection(NavigationContext, request);

            // Awaited so that _actions is filled before GetStepDataAsync reads it.
            await _actions.GetActionList();
        }

        private void InitialiseFindingsExpander()
        {
            if (_findingsExpander == null)
            {
                // No LinkedModuleRequest is set here. This expander is only a container and is
                // filled from the two finding collections loaded earlier, not from its own fetch.
                LinkInspectionFindingModuleParameter parm = new LinkInspectionFindingModuleParameter
                {
                    VesselId = SharedData.VesselId,
                    ShowLinkTypeTag = false,
                    ShowUnlinkButton = false
                };

                // Created once. The null guard above stops a second call from adding the same
                // findings twice.
                _findingsExpander = new LinkedInspectionFindingExpanderViewModel(NavigationContext, parm);

                if (_findingsExpander != null)
                {
                    if (_findingsExpander.InspectionFindings != null)
                    {
                        // Defect-linked findings are added first and action-linked findings after
                        // them, so the list keeps that order. A collection that is null because
                        // its fetch was skipped or cancelled is simply left out.
                        if (_defectLinkedFindings != null && _defectLinkedFindings.Any())
                        {
                            _findingsExpander.InspectionFindings.AddRange(_defectLinkedFindings);
                        }

                        if (_defectActionLinkedFindings != null && _defectActionLinkedFindings.Any())
                        {
                            _findingsExpander.InspectionFindings.AddRange(_defectActionLinkedFindings);
                        }
                    }

                    // Called after both ranges are added, so the header reflects the merged list.
                    _findingsExpander.SetExpanderHeaderDetails();
                }
            }
        }

        private void InitialiseRequisitionExpander()
        {
            if (_requisitionExpander == null)
            {
                // Unlike the findings expander, this one shows link type tags, so action-linked
                // requisitions display their "Corrective Action" tag next to the defect-linked
                // ones.
                LinkRequisitionParameter parm = new LinkRequisitionParameter
                {
                    VesselId = SharedData.VesselId,
                    ShowLinkTypeTag = true,
                    ShowUnlinkButton = false
                };

                // Like the findings expander, this one has no request of its own. It is filled
                // only from the two requisition collections.
                _requisitionExpander = new LinkedRequisitionExpanderViewModel(NavigationContext, parm);

                if (_requisitionExpander != null)
                {
                    if (_requisitionExpander.Requisitions != null)
                    {
                        // Defect-linked requisitions come first, then action-linked ones. If
                        // either collection is null (for example, when no mapped requisitions were
                        // returned), only the other is added.
                        if (_defectLinkedRequisitions != null && _defectLinkedRequisitions.Any())
                        {
                            _requisitionExpander.Requisitions.AddRange(_defectLinkedRequisitions);
                        }

                        if (_defectActionLinkedRequisitions != null && _defectActionLinkedRequisitions.Any())
                        {
                            _requisitionExpander.Requisitions.AddRange(_defectActionLinkedRequisitions);
                        }
                    }

                    // Called after both ranges are added, so the header reflects the merged list.
                    _requisitionExpander.SetExpanderHeaderDetails();
                }
            }
        }

        private async Task GetDefectLinks()
        {
            // AddIsBusy and RemoveIsBusy are paired in try/finally so the busy marker is cleared
            // even when one of the fetches throws.
            AddIsBusy();

            try
            {
                // The four lookups run concurrently. Each writes only its own field, so they do
                // not share results. Each one catches its own cancellation, so one cancelled
                // lookup leaves the others running.
                await Task.WhenAll(
                    GetDefectLinkedHazoccs(),
                    GetDefectLinkedFindings(),
                    GetDefectLinkedRequistions(),
                    GetDefectLinkedInsuranceClaims()
                    );
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetDefectLinkedHazoccs()
        {
            try
            {
                // Skipped once the expander exists, so re-entering GetStepDataAsync does not
                // repeat the request.
                if (_hazoccExpander == null)
                {
                    // Looks up hazards linked to this work order: RelatedId is the DwoId and
                    // IsSource is false, meaning the work order is the related side of the
                    // association rather than its source.
                    LinkHazoccModuleParameter request = new LinkHazoccModuleParameter
                    {
                        VesselId = SharedData.VesselId,
                        IsFinalSave = false,
                        ShowLinkTypeTag = false,
                        ShowUnlinkButton = false,
                        LinkedModuleRequest = new LinkedModuleDetailRequest
                        {
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Defect_ReportWorkOrder_HazardsOccurred),
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectReportWorkOrder),
                            RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkingTable),
                            RelatedId = SharedData.DwoId,
                            VesselId = SharedData.VesselId,
                            IsSource = false
                        }
                    };

                    _hazoccExpander = new LinkedHazoccExpanderViewModel(NavigationContext, request);

                    // Awaited inside the try so that a cancellation during the refresh is caught
                    // here instead of failing the whole WhenAll.
                    await _hazoccExpander.Refresh();
                }
            }
            catch (OperationCanceledException)
            {

            }
        }

        private async Task GetDefectLinkedFindings()
        {
            try
            {
                // Guards on the collection itself. A cancelled fetch leaves the collection
                // assigned, so the fetch is not retried.
                if (_defectLinkedFindings == null)
                {
                    LinkInspectionFindingModuleParameter request = new LinkInspectionFindingModuleParameter
                    {
                        VesselId = SharedData.VesselId,
                        ShowLinkTypeTag = false,
                        ShowUnlinkButton = false,
                        LinkedModuleRequest = new LinkedModuleDetailRequest
                        {
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Defect_ReportWorkOrder_Findings),
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectReportWorkOrderFindings),
                            RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkingTable),
                            RelatedId = SharedData.DwoId,
                            VesselId = SharedData.VesselId,
                            IsSource = false
                        }
                    };

                    // The request is handed to the collection constructor, and the fetch happens
                    // in the awaited call that follows.
                    _defectLinkedFindings = new LinkedInspectionFindingCollectionViewModel(NavigationContext, request);

                    // Loads the rows that InitialiseFindingsExpander later copies into the shared
                    // findings expander.
                    await _defectLinkedFindings.GetLinkedInspectionFindings();
                }
            }
            catch (OperationCanceledException)
            {

            }
        }

        private async Task GetDefectLinkedRequistions()
        {
            try
            {
                if (_defectLinkedRequisitions == null)
                {
                    // Stays null when DwoId is blank or when the service call is skipped. In both
                    // cases no collection is created.
                    List<DefectRequisition> mappedRequisition = null;

                    // A default token that is never signalled, so this service call cannot be
                    // cancelled from here.
                    CancellationToken token = new CancellationToken();

                    // Requisitions are only requested for a saved work order with a DwoId.
                    // Otherwise the field stays null and the guard above lets a later call try
                    // again.
                    if (!string.IsNullOrWhiteSpace(SharedData.DwoId))
                    {
                        mappedRequisition = await VMService.DataService.VesselServiceCoreAPI.GetMappedRequisition(SharedData.DwoId, token);
                    }

                    // An empty result leaves _defectLinkedRequisitions null, which the requisition
                    // expander and the cleanup both handle.
                    if (mappedRequisition != null && mappedRequisition.Any())
                    {
                        // Created with no request because the rows are added directly below
                        // instead of being fetched by the collection.
                        _defectLinkedRequisitions = new LinkedRequisitionCollectionViewModel(NavigationContext, null);

                        // Maps each DefectRequisition onto a linked order detail. Priority becomes
                        // PurchaseOrderPriority, OrderName becomes OrderTitle, and the remaining
                        // fields keep their names.
                        _defectLinkedRequisitions.AddRange(mappedRequisition.Select(x =>
                            new LinkedOrderRequisitionDetailViewModel(new LinkedOrderRequisitionDetail
                            {
                                OrderId = x.OrderId,
                                OrderNumber = x.OrderNumber,
                                OrderDate = x.OrderDate,
                                RequestedDate = x.RequestedDate,
                                PurchaseOrderPriority = x.Priority,
                                Status = x.Status,
                                OrderType = x.OrderType,
                                OrderTitle = x.OrderName,
                                CoyId = x.CoyId
                            }, NavigationContext)
                            {
                                // Each row is tagged with the current vessel, which the service
                                // result does not carry.
                                VesselId = SharedData.VesselId
                            }));
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
        }

        private async Task GetDefectLinkedInsuranceClaims()
        {
            try
            {
                // Unlike the other requests, this parameter has no VesselId of its own. The vessel
                // is passed to the expander constructor and set inside LinkedModuleRequest
                // instead.
                if (_insuranceClaimsExpander == null)
                {
                    LinkInsuranceClaimParameter request = new LinkInsuranceClaimParameter
                    {
                        IsFinalSave = false,
                        ShowLinkTypeTag = false,
                        ShowUnlinkButton = false,
                        LinkedModuleRequest = new LinkedModuleDetailRequest
                        {
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Defect_ReportWork_Order_InsuranceClaim),
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectReportWorkOrderClaimHistories),
                            RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkingTable),
                            RelatedId = SharedData.DwoId,
                            VesselId = SharedData.VesselId,
                            IsSource = false
                        }
                    };

                    // Takes the vessel id as a separate constructor argument in addition to the
                    // request.
                    _insuranceClaimsExpander = new LinkedInsuranceClaimExpanderViewModel(NavigationContext, SharedData.VesselId, request);

                    await _insuranceClaimsExpander.Refresh();
                }
            }
            catch (OperationCanceledException)
            {

            }
        }

        private async Task GetDefectActionLinks()
        {
            // Uses the same busy pairing as GetDefectLinks, so the marker is cleared when any of
            // the five lookups throws.
            AddIsBusy();

            try
            {
                // The five action-link lookups run concurrently. All of them read _actions and
                // _actionsIds, which are already loaded and are not changed while the lookups run.
                await Task.WhenAll(
                    GetDefectActionLinkedFindings(),
                    GetDefectActionLinkedRequistions(),
                    GetDefectActionLinkedWorkOrders(),
                    GetDefectActionLinkedDrillAndCampaigns(),
                    GetDefectActionLinkedTechnicalCirculars()
                    );
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetDefectActionLinkedFindings()
        {
            try
            {
                // As with the defect-linked findings, a collection that was already created is
                // never fetched again.
                if (_defectActionLinkedFindings == null)
                {
                    // Turns the defect lookup around: the corrective actions are the source
                    // (IsSource true, SourceIds = _actionsIds), and each row is tagged "Corrective
                    // Action" with room for its action title.
                    LinkInspectionFindingModuleParameter request = new LinkInspectionFindingModuleParameter
                    {
                        VesselId = SharedData.VesselId,
                        ShowLinkTypeTag = true,
                        ShowUnlinkButton = false,
                        TagText = "Corrective Action",
                        ShowActionTitle = true,
                        LinkedModuleRequest = new LinkedModuleDetailRequest
                        {
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Defect_CorrectiveAction_Findings),
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectMarineCorrectiveAction),
                            RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectReportWorkOrderFindings),
                            SourceIds = _actionsIds,
                            VesselId = SharedData.VesselId,
                            IsSource = true
                        }
                    };

                    _defectActionLinkedFindings = new LinkedInspectionFindingCollectionViewModel(NavigationContext, request);

                    // The rows are loaded before titles are assigned, because the titles come from
                    // matching each row to its action.
                    await _defectActionLinkedFindings.GetLinkedInspectionFindings();

                    // When nothing is linked, the title loop is skipped and the collection stays
                    // empty rather than null.
                    if (_defectActionLinkedFindings != null && _defectActionLinkedFindings.Any())
                    {
                        foreach (var finding in _defectActionLinkedFindings)
                        {
                            // Matches the row's VmaSourcePkId to an action's MacId. For example, a
                            // finding with VmaSourcePkId "B" takes the title of action "B". A row
                            // with no matching action keeps its existing ActionTitle.
                            MarineCorrectiveActionDetailViewModel correctiveAction = _actions.FirstOrDefault(x => x.MacId == finding.VmaSourcePkId);

                            if (correctiveAction != null)
                            {
                                finding.ActionTitle = correctiveAction.ActionTitle;
                            }
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
        }

        private async Task GetDefectActionLinkedRequistions()
        {
            try
            {
                if (_defectActionLinkedRequisitions == null)
                {
                    LinkRequisitionParameter request = new LinkRequisitionParameter
                    {
                        VesselId = SharedData.VesselId,
                        ShowLinkTypeTag = true,
                        ShowUnlinkButton = false,
                        TagText = "Corrective Action",
                        ShowActionTitle = true,
                        LinkedModuleRequest = new LinkedModuleDetailRequest
                        {
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Defect_CorrectiveAction_Requisition),
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectMarineCorrectiveAction),
                            RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectRequisition),
                            SourceIds = _actionsIds,
                            VesselId = SharedData.VesselId,
                            IsSource = true
                        }
                    };

                    _defectActionLinkedRequisitions = new LinkedRequisitionCollectionViewModel(NavigationContext, request);

                    // Loads the action-linked requisitions before they are matched to actions for
                    // titles.
                    await _defectActionLinkedRequisitions.GetLinkedRequisitions();

                    if (_defectActionLinkedRequisitions != null && _defectActionLinkedRequisitions.Any())
                    {
                        foreach (var requisition in _defectActionLinkedRequisitions)
                        {
                            // Uses the same VmaSourcePkId-to-MacId match as the findings, and
                            // unmatched requisitions are left untitled.
                            MarineCorrectiveActionDetailViewModel correctiveAction = _actions.FirstOrDefault(x => x.MacId == requisition.VmaSourcePkId);

                            if (correctiveAction != null)
                            {
                                requisition.ActionTitle = correctiveAction.ActionTitle;
                            }
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
        }

        private async Task GetDefectActionLinkedWorkOrders()
        {
            try
            {
                // Work orders have no separate collection. The expander loads them itself, and the
                // result is shown as is after the titles are added.
                if (_workOrdersExpander == null)
                {
                    LinkWorkOrderModuleParameter request = new LinkWorkOrderModuleParameter
                    {
                        VesselId = SharedData.VesselId,
                        ShowLinkTypeTag = true,
                        ShowUnlinkButton = false,
                        TagText = "Corrective Action",
                        ShowActionTitle = true,
                        LinkedModuleRequest = new LinkedModuleDetailRequest
                        {
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Defect_CorrectiveAction_WorkOrder),
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectMarineCorrectiveAction),
                            RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.JobMain),
                            SourceIds = _actionsIds,
                            VesselId = SharedData.VesselId,
                            IsSource = true
                        }
                    };

                    _workOrdersExpander = new LinkedWorkOrderExpanderViewModel(NavigationContext, request);

                    // Refresh fills WorkOrders, which is then walked to add the action titles.
                    await _workOrdersExpander.Refresh();

                    if (_workOrdersExpander != null && _workOrdersExpander.WorkOrders != null && _workOrdersExpander.WorkOrders.Any())
                    {
                        foreach (var workOrder in _workOrdersExpander.WorkOrders)
                        {
                            // Work orders are matched on SourceId, not VmaSourcePkId, against each
                            // action's MacId.
                            MarineCorrectiveActionDetailViewModel correctiveAction = _actions.FirstOrDefault(x => x.MacId == workOrder.SourceId);

                            if (correctiveAction != null)
                            {
                                workOrder.ActionTitle = correctiveAction.ActionTitle;
                            }
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
        }

        private async Task GetDefectActionLinkedDrillAndCampaigns()
        {
            try
            {
                if (_drillAndCampaignsExpander == null)
                {
                    LinkDrillAndCampaignModuleParameter request = new LinkDrillAndCampaignModuleParameter
                    {
                        VesselId = SharedData.VesselId,
                        ShowLinkTypeTag = true,
                        ShowUnlinkButton = false,
                        TagText = "Corrective Action",
                        ShowActionTitle = true,
                        LinkedModuleRequest = new LinkedModuleDetailRequest
                        {
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Defect_CorrectiveAction_DrillAndCampaign),
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectMarineCorrectiveAction),
                            RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DrillCampaign),
                            SourceIds = _actionsIds,
                            VesselId = SharedData.VesselId,
                            IsSource = true
                        }
                    };

                    _drillAndCampaignsExpander = new LinkedDrillAndCampaignExpanderViewModel(NavigationContext, request);

                    // Refresh fills DrillAndCampaigns before the titles are matched.
                    await _drillAndCampaignsExpander.Refresh();

                    if (_drillAndCampaignsExpander != null && _drillAndCampaignsExpander.DrillAndCampaigns != null && _drillAndCampaignsExpander.DrillAndCampaigns.Any())
                    {
                        foreach (var drill in _drillAndCampaignsExpander.DrillAndCampaigns)
                        {
                            // Each drill or campaign is matched to its corrective action by
                            // VmaSourcePkId against MacId and takes that action's title when one
                            // is found.
                            MarineCorrectiveActionDetailViewModel correctiveAction = _actions.FirstOrDefault(x => x.MacId == drill.VmaSourcePkId);

                            if (correctiveAction != null)
                            {
                                drill.ActionTitle = correctiveAction.ActionTitle;
                            }
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
        }

        private async Task GetDefectActionLinkedTechnicalCirculars()
        {
            try
            {
                if (_technicalCircularsExpander == null)
                {
                    LinkGuidanceDocumentManagerParameter request = new LinkGuidanceDocumentManagerParameter
                    {
                        VesselId = SharedData.VesselId,
                        ShowLinkTypeTag = true,
                        ShowUnlinkButton = false,
                        TagText = "Corrective Action",
                        ShowActionTitle = true,
                        LinkedModuleRequest = new LinkedModuleDetailRequest
                        {
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Defect_CorrectiveAction_DocumentManager),
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectMarineCorrectiveAction),
                            RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.ReviewsMain),
                            SourceIds = _actionsIds,
                            VesselId = SharedData.VesselId,
                            IsSource = true
                        }
                    };

                    _technicalCircularsExpander = new LinkedTechnicalCircularExpanderViewModel(NavigationContext, request);

                    // Refresh fills Documents, which is then titled the same way as the other
                    // action links.
                    await _technicalCircularsExpander.Refresh();

                    if (_technicalCircularsExpander != null && _technicalCircularsExpander.Documents != null && _technicalCircularsExpander.Documents.Any())
                    {
                        foreach (var document in _technicalCircularsExpander.Documents)
                        {
                            // Each document takes the title of the action whose MacId equals its
                            // VmaSourcePkId. A document with no match keeps its existing title.
                            MarineCorrectiveActionDetailViewModel correctiveAction = _actions.FirstOrDefault(x => x.MacId == document.VmaSourcePkId);

                            if (correctiveAction != null)
                            {
                                document.ActionTitle = correctiveAction.ActionTitle;
                            }
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
        }

        private void SetLinksCount()
        {
            // Reset first so the value is a fresh total rather than an addition to an earlier
            // count.
            _linksCount = 0;

            // Each expander adds the size of its list and is skipped when the expander or its list
            // is null, so an expander that was never loaded counts as zero.
            if (_hazoccExpander != null)
            {
                if (_hazoccExpander.LinkedHazoccs != null && _hazoccExpander.LinkedHazoccs.Any())
                {
                    _linksCount += _hazoccExpander.LinkedHazoccs.Count;
                }
            }

            if (_findingsExpander != null)
            {
                if (_findingsExpander.InspectionFindings != null && _findingsExpander.InspectionFindings.Any())
                {
                    // The findings count is taken from the merged expander, so it covers both
                    // defect-linked and action-linked findings. For example, 1 + 2 gives 3, and
                    // the two source collections are not counted again.
                    _linksCount += _findingsExpander.InspectionFindings.Count;
                }
            }

            if (_requisitionExpander != null)
            {
                if (_requisitionExpander.Requisitions != null && _requisitionExpander.Requisitions.Any())
                {
                    // As with findings, the requisition count comes from the merged expander only.
                    _linksCount += _requisitionExpander.Requisitions.Count;
                }
            }

            if (_insuranceClaimsExpander != null)
            {
                if (_insuranceClaimsExpander.InsuranceClaims != null && _insuranceClaimsExpander.InsuranceClaims.Any())
                {
                    // The insurance claim expander is always created by GetDefectLinks, so its
                    // claims are counted even when there are no corrective actions.
                    _linksCount += _insuranceClaimsExpander.InsuranceClaims.Count;
                }
            }

            if (_workOrdersExpander != null)
            {
                if (_workOrdersExpander.WorkOrders != null && _workOrdersExpander.WorkOrders.Any())
                {
                    // The work order, drill and document expanders exist only when corrective
                    // actions were found, so without actions these three add nothing.
                    _linksCount += _workOrdersExpander.WorkOrders.Count;
                }
            }

            if (_drillAndCampaignsExpander != null)
            {
                if (_drillAndCampaignsExpander.DrillAndCampaigns != null && _drillAndCampaignsExpander.DrillAndCampaigns.Any())
                {
                    _linksCount += _drillAndCampaignsExpander.DrillAndCampaigns.Count;
                }
            }

            if (_technicalCircularsExpander != null)
            {
                if (_technicalCircularsExpander.Documents != null && _technicalCircularsExpander.Documents.Any())
                {
                    _linksCount += _technicalCircularsExpander.Documents.Count;
                }
            }
        }

        /// <summary>
        /// Execute on Dispose
        /// </summary>
        public override void Cleanup()
        {
            // Each owned view model is cleaned up and then nulled, which also resets the null
            // guards that the loading methods check.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            if (_defectAttribute != null)
            {
                // This value is only released and does not get its own Cleanup call here.
                _defectAttribute = null;
            }

            // The corrective action collection is cleaned up before the tabs that display it.
            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }

            // Setting _tabItems to null also clears the "already loaded" marker that
            // GetStepDataAsync checks.
            if (_tabItems != null)
            {
                _tabItems.Cleanup();
                _tabItems = null;
            }

            if (_hazoccExpander != null)
            {
                _hazoccExpander.Cleanup();
                _hazoccExpander = null;
            }

            // The source finding collections are cleaned up separately from the expander they were
            // copied into, since both are held here.
            if (_defectLinkedFindings != null)
            {
                _defectLinkedFindings.Cleanup();
                _defectLinkedFindings = null;
            }

            if (_defectActionLinkedFindings != null)
            {
                _defectActionLinkedFindings.Cleanup();
                _defectActionLinkedFindings = null;
            }

            // The merged findings expander is cleaned up after its two source collections.
            if (_findingsExpander != null)
            {
                _findingsExpander.Cleanup();
                _findingsExpander = null;
            }

            if (_defectLinkedRequisitions != null)
            {
                _defectLinkedRequisitions.Cleanup();
                _defectLinkedRequisitions = null;
            }

            if (_defectActionLinkedRequisitions != null)
            {
                _defectActionLinkedRequisitions.Cleanup();
                _defectActionLinkedRequisitions = null;
            }

            if (_requisitionExpander != null)
            {
                _requisitionExpander.Cleanup();
                _requisitionExpander = null;
            }

            if (_insuranceClaimsExpander != null)
            {
                _insuranceClaimsExpander.Cleanup();
                _insuranceClaimsExpander = null;
            }

            if (_workOrdersExpander != null)
            {
                _workOrdersExpander.Cleanup();
                _workOrdersExpander = null;
            }

            if (_drillAndCampaignsExpander != null)
            {
                _drillAndCampaignsExpander.Cleanup();
                _drillAndCampaignsExpander = null;
            }

            if (_technicalCircularsExpander != null)
            {
                _technicalCircularsExpander.Cleanup();
                _technicalCircularsExpander = null;
            }

            // Runs after all owned view models are released, so the base cleanup comes last.
            base.Cleanup();
        }

        #endregion methods
    }
}
