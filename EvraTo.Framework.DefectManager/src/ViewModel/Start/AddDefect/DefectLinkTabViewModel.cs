/*
 * Builds the "LINKS" tab of a defect work order and ties it to the records it can link to:
 * hazoccs, findings, requisitions, insurance claims, work orders, drills and campaigns, and
 * technical circulars. Each of these lives in its own expander view model, created once and handed
 * the shared defect work order, the vessel id and callbacks. SetTotalCount is passed to every
 * expander, so any of them can ask the tab to recount its badge. Validate copies pending
 * requisition changes into the shared entity. SaveOtherModuleAssociationLinks, called once the
 * defect work order has an id, sends hazocc, finding and insurance-claim link changes to the
 * vessel module association services.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

using EvraTo.DataServices.Shared.Enumerations;

using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Model.Shared;

using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect.Links;
using LinkedDefectFindingsResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.DefectManager.LinkedDefectFindingsResponseViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    /// <summary>
    /// Tab view model that owns the link expanders, keeps the total link count up to date and turns
    /// pending link edits into save requests.
    /// </summary>
    public class DefectLinkTabViewModel : TabItemViewModel
    {
        #region Private Variables

        /// <summary>
        /// Callback passed to each expander that needs it; it is nulled in Cleanup, so expanders
        /// built after Cleanup would receive null.
        /// </summary>
        private Action? _onChanged;
        /// <summary>
        /// Public hook for insurance-claim selection, filled from the optional constructor argument
        /// and passed on to the insurance claim expander.
        /// </summary>
        public Action<LinkedInsuranceClaimResponseViewModel> OnClaimChange;
        /// <summary>
        /// Receives the Guid from NavigateCorrectiveActionsTabCommand, so the owner can switch to
        /// the corrective actions tab.
        /// </summary>
        private Action<Guid> _onSelectActionTab;
        /// <summary>
        /// Empty for a defect work order that has not been saved yet;
        /// SaveOtherModuleAssociationLinks reloads it from SharedObject.DwoId before building
        /// requests.
        /// </summary>
        private string _defectWorkOrderId;
        private string _vesselId;
        private string _vesselName;
        private string _parentComponentId;
        private string _systemAreaId;
        /// <summary>
        /// Holds the sum built by SetTotalCount; it is reset to zero and rebuilt on every call,
        /// never adjusted by a delta.
        /// </summary>
        private int _linkCount;
        /// <summary>
        /// The defect work order this tab edits; it is shared with the expanders, and the
        /// corrective-action link lists read by SetTotalCount live on it.
        /// </summary>
        private DefectWorkOrderViewModel _sharedObject;
        private HazoccExpanderViewModel? _hazoccExpander;
        private FindingsExpanderViewModel? _findingsExpander;
        private RequisitionExpanderViewModel? _requisitionExpander;
        private InsuranceClaimExpanderViewModel? _insuranceClaimExpander;
        private WorkOrderExpanderViewModel? _workOrderExpander;
        private DrillCampaignExpanderViewModel? _drillCampaignExpander;
        private TechnicalCircularExpanderViewModel? _technicalCircularExpander;
        private RelayCommand<Guid>? _navigateCorrectiveActionsTabCommand;
        private RelayCommand _unLinkCommand;
        #endregion Private Variables

        #region Public Properties

        /// <summary>
        /// Raises change notification through Set, so the tab header can show the current number of
        /// links.
        /// </summary>
        public int LinkCount
        {
            get => _linkCount;
            set => Set(() => LinkCount, ref _linkCount, value);
        }

        public DefectWorkOrderViewModel SharedObject
        {
            get => _sharedObject;
            set => Set(() => SharedObject, ref _sharedObject, value);
        }

        public HazoccExpanderViewModel? HazoccExpander
        {
            get => _hazoccExpander;
            set => Set(() => HazoccExpander, ref _hazoccExpander, value);
        }

        public FindingsExpanderViewModel? FindingsExpander
        {
            get => _findingsExpander;
            set => Set(() => FindingsExpander, ref _findingsExpander, value);
        }

        public RequisitionExpanderViewModel? RequisitionExpander
        {
            get => _requisitionExpander;
            set => Set(() => RequisitionExpander, ref _requisitionExpander, value);
        }

        /// <summary>
        /// Backing field for the insurance claim expander; the property name is used as it stands
        /// in the bindings.
        /// </summary>
        public InsuranceClaimExpanderViewModel? InsuranceClaimExplander
        {
            get => _insuranceClaimExpander;
            set => Set(() => InsuranceClaimExplander, ref _insuranceClaimExpander, value);
        }

        public WorkOrderExpanderViewModel? WorkOrderExpander
        {
            get => _workOrderExpander;
            set => Set(() => WorkOrderExpander, ref _workOrderExpander, value);
        }

        public DrillCampaignExpanderViewModel? DrillCampaignExpander
        {
            get => _drillCampaignExpander;
            set => Set(() => DrillCampaignExpander, ref _drillCampaignExpander, value);
        }
        public TechnicalCircularExpanderViewModel? TechnicalCircularExpander
        {
            get => _technicalCircularExpander;
            set => Set(() => TechnicalCircularExpander, ref _technicalCircularExpander, value);
        }
        /// <summary>
        /// Created lazily on first access and reused after that; Cleanup clears the field.
        /// </summary>
        public RelayCommand<Guid> NavigateCorrectiveActionsTabCommand =>
            _navigateCorrectiveActionsTabCommand
            ?? (_navigateCorrectiveActionsTabCommand = new RelayCommand<Guid>(NavigateCorrectiveActionsTab));

        /// <summary>
        /// Created lazily; it runs Unlinks, which only shows a message.
        /// </summary>
        public RelayCommand UnLinkCommnd =>
            _unLinkCommand ?? (_unLinkCommand = new RelayCommand(Unlinks));
        #endregion Public Properties


        #region Constructor
        /// <summary>
        /// Every field is assigned before GetInitialData runs at the end, because the expanders are
        /// built from these values. initialiseLookup is optional and becomes OnClaimChange.
        /// </summary>
        public DefectLinkTabViewModel(INavigationContext context, string vesselId, string vesselName, DefectWorkOrderViewModel sharedObject, Action onChanged, string parentComponentId, string systemAreaId, Action<Guid> onSelectActionTab
            ,Action<LinkedInsuranceClaimResponseViewModel> initialiseLookup = null)
            : base(context, "LINKS", true, false)
        {
            SharedObject = sharedObject;
            _onChanged = onChanged;
            _vesselId = vesselId;
            OnClaimChange = initialiseLookup;
            _vesselName = vesselName;
            _parentComponentId = parentComponentId;
            _systemAreaId = systemAreaId;
            _onSelectActionTab = onSelectActionTab;
            // For a new defect work order DwoId may still be empty; the id is read again at save
            // time.
            if (SharedObject != null)
            {
                _defectWorkOrderId = SharedObject.DwoId;
            }

            // Builds, refreshes and counts the expanders right away, so the tab is filled as soon
            // as it is constructed.
            GetInitialData();
        }
        /// <summary>
        /// Design-time constructor; it uses a design navigation context and loads no data.
        /// </summary>
        public DefectLinkTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "LINKS", true, false)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion Constructor
        #region Public Methods
        /// <summary>
        /// The order matters: expanders must exist before Refresh can run on them, and the count
        /// reads their lists. Calling this again keeps the existing expanders, because
        /// InitialiseExpanders only creates missing ones.
        /// </summary>
        public void GetInitialData()
        {
            InitialiseExpanders();
            RefreshExpanders();
            SetTotalCount();
        }

        /// <summary>
        /// SetSaveData always returns true, so the tab's validity comes from base.Validate; the
        /// call is kept for its effect of writing requisition changes into SharedObject.Entity.
        /// </summary>
        public override bool Validate()
        {
            return IsTabValid = SetSaveData() && base.Validate();
        }
        /// <summary>
        /// Shows a message and changes no data; links shown here are removed from the corrective
        /// actions tab.
        /// </summary>
        private void Unlinks()
        {

            VMService.DialogService.Alert("Item is linked to Corrective actions. Kindly unlink from Corrective actions tab.");

        }

        /// <summary>
        /// Sums linked items from the expander lists and the corrective-action link lists on
        /// SharedObject. For example, 2 linked hazoccs, 1 linked finding, 0 requisitions, 0 claims
        /// and 3 corrective-action work orders give LinkCount = 6.
        /// </summary>
        private void SetTotalCount()
        {
            LinkCount = 0;

            // Hazoccs and findings are counted only when their lists have items; the Linked…Count
            // properties give the number, not the raw list length.
            if (_hazoccExpander != null && _hazoccExpander.Hazoccs != null && _hazoccExpander.Hazoccs.Any())
            {
                LinkCount += _hazoccExpander.Hazoccs.LinkedHazoccCount;
            }

            if (_findingsExpander != null && _findingsExpander.Findings != null && _findingsExpander.Findings.Any())
            {
                LinkCount += _findingsExpander.Findings.LinkedFindingsCount;
            }

            // Requisitions and insurance claims only need a non-null list; an empty list adds its
            // own linked count.
            if (_requisitionExpander != null && _requisitionExpander.Orders != null)
            {
                LinkCount += _requisitionExpander.Orders.LinkedRequisitionCount;
            }

            if (_insuranceClaimExpander != null && _insuranceClaimExpander.InsuranceClaimsList != null)
            {
                LinkCount += _insuranceClaimExpander.InsuranceClaimsList.LinkedInsuranceCount;
            }

            // Corrective-action lists are counted by plain Count, so every entry adds one.
            if (SharedObject != null && SharedObject.CorrectiveActionLinkedFinding != null && SharedObject.CorrectiveActionLinkedFinding.Any())
            {
                LinkCount += SharedObject.CorrectiveActionLinkedFinding.Count;
            }

            if (SharedObject != null && SharedObject.CorrectiveActionLinkedRequisition != null && SharedObject.CorrectiveActionLinkedRequisition.Any())
            {
                LinkCount += SharedObject.CorrectiveActionLinkedRequisition.Count;
            }

            if (SharedObject != null && SharedObject.CorrectiveActionLinkedWorkOrder != null && SharedObject.CorrectiveActionLinkedWorkOrder.Any())
            {
                LinkCount += SharedObject.CorrectiveActionLinkedWorkOrder.Count;
            }
            if (SharedObject != null && SharedObject.CorrectiveActionLinkedDrillsAndCampaigns != null && SharedObject.CorrectiveActionLinkedDrillsAndCampaigns.Any())
            {
                LinkCount += SharedObject.CorrectiveActionLinkedDrillsAndCampaigns.Count;
            }
            if (SharedObject != null && SharedObject.CorrectiveActionLinkedTechnicalCircular != null && SharedObject.CorrectiveActionLinkedTechnicalCircular.Any())
            {
                LinkCount += SharedObject.CorrectiveActionLinkedTechnicalCircular.Count;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Initialise Expanders
        /// </summary>
        private void InitialiseExpanders()
        {
            // Each expander is created only when its field is null, so a second call does not
            // replace expanders or lose unsaved link edits.
            if (_requisitionExpander == null)
            {
                // Stays null when there is no shared object; the requisition expander then gets no
                // vessel, component or category parameters.
                Dictionary<string, object>? parameterDictionary = null;
                if (SharedObject != null)
                {
                    parameterDictionary = new()
                        {
                            { "VesselId",_vesselId },
                            { "VesselName", _vesselName},
                            { "ComponentId",SharedObject.PtrId },
                            { "CategoryId",SharedObject.PgrId}
                        };
                }
                // Goes through the property setter, so bindings are told about the new expander.
                RequisitionExpander = new RequisitionExpanderViewModel(NavigationContext, _vesselId, _sharedObject, parameterDictionary, _onChanged, SetTotalCount);
            }

            if (_hazoccExpander == null)
            {
                // GetLinkedOffhireIncident is set here so the hazocc expander can fill
                // SharedObject.LinkedOffhireIncident from its own list.
                HazoccExpander = new HazoccExpanderViewModel(NavigationContext, _defectWorkOrderId, _vesselId, _onChanged, SetTotalCount)
                {
                    GetLinkedOffhireIncident = GetLinkedOffhireIncidentForEdit
                };
            }
            if (_findingsExpander == null)
            {
                // The work order, drill campaign and technical circular expanders below read
                // SharedObject directly, so they see the same entity the tab saves.
                _findingsExpander = new FindingsExpanderViewModel(NavigationContext, _defectWorkOrderId, _vesselId, _vesselName, SharedObject.IsCocRequired, _onChanged, SetTotalCount, SharedObject.PtrId, _parentComponentId, _systemAreaId, SharedObject);
            }
            if (_insuranceClaimExpander == null)
            {
                _insuranceClaimExpander = new InsuranceClaimExpanderViewModel(NavigationContext, _defectWorkOrderId, _vesselId, _onChanged, SetTotalCount, OnClaimChange);
            }
            if (_workOrderExpander == null)
            {
                _workOrderExpander = new WorkOrderExpanderViewModel(NavigationContext, SetTotalCount, SharedObject!);
            }
            if (_drillCampaignExpander == null)
            {
                _drillCampaignExpander = new DrillCampaignExpanderViewModel(NavigationContext, SetTotalCount, SharedObject!);
            }
            if (_technicalCircularExpander == null)
            {
                _technicalCircularExpander = new TechnicalCircularExpanderViewModel(NavigationContext, SetTotalCount, SharedObject!);
            }
        }

        /// <summary>
        /// Acts only for a saved defect work order with an id and only when no offhire incident is
        /// set yet; an existing value is never replaced.
        /// </summary>
        private void GetLinkedOffhireIncidentForEdit()
        {
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DwoId))
            {
                // The outer Any also matches deleted incident reports, while the lookup below
                // skips them.
                if (SharedObject.LinkedOffhireIncident == null && _hazoccExpander != null && _hazoccExpander.Hazoccs != null && _hazoccExpander.Hazoccs.Any(x => x.CategoryId == EnumsHelper.GetKeyValue(HazOccReportCodes.Incidentreport)))
                {
                    // If every incident-report hazocc is marked deleted, FirstOrDefault returns
                    // null and the field stays null.
                    SharedObject.LinkedOffhireIncident = _hazoccExpander.Hazoccs.FirstOrDefault(x => x.CategoryId == EnumsHelper.GetKeyValue(HazOccReportCodes.Incidentreport) && !x.IsDeleted);
                }
            }
        }

        /// <summary>
        /// Refresh Expanders
        /// </summary>
        private void RefreshExpanders()
        {
            // Order of refresh is orders, hazoccs, findings, then insurance claims; each call is
            // skipped when its expander is null.
            RefreshOrders();
            RefreshHazoccs();
            RefreshFindings();
            RefreshInsuranceClaim();
        }

        /// <summary>
        /// Refresh Hazoccs
        /// </summary>
        private void RefreshHazoccs()
        {
            if (_hazoccExpander != null)
            {
                HazoccExpander.Refresh();
            }
        }
        /// <summary>
        /// Refresh Findings
        /// </summary>
        private void RefreshFindings()
        {
            if (_findingsExpander != null)
            {
                FindingsExpander.Refresh();
            }
        }
        /// <summary>
        /// Refresh Orders
        /// </summary>
        private void RefreshOrders()
        {
            if (_requisitionExpander != null)
            {
                RequisitionExpander.Refresh();
            }
        }

        /// <summary>
        /// Refresh Insurance Claim
        /// </summary>
        private void RefreshInsuranceClaim()
        {
            if (_insuranceClaimExpander != null)
            {
                InsuranceClaimExplander.Refresh();
            }
        }

        /// <summary>
        /// Replaces Entity.Requisition only when there are orders; with no orders the entity list
        /// is left untouched. Always returns true.
        /// </summary>
        public bool SetSaveData()
        {
            if (SharedObject != null && SharedObject.Entity != null && RequisitionExpander != null && RequisitionExpander.Orders != null && RequisitionExpander.Orders.Any())
            {
                SharedObject.Entity.Requisition = new List<EvraTo.Contracts.Custom.DefectManager.DefectRequisition>();
                // Keeps only changed rows: saved rows (with a DrqId) marked deleted, and new rows
                // (no DrqId) not deleted. For example, among a kept saved row, a deleted saved
                // row, a kept new row and a deleted new row, only the second and third go into the
                // list.
                SharedObject.Entity.Requisition.AddRange(
                    (from y in RequisitionExpander.Orders
                     where (!string.IsNullOrWhiteSpace(y.DrqId) && y.IsDeleted) || (string.IsNullOrWhiteSpace(y.DrqId) && !y.IsDeleted)
                     select
                        y.Entity
                     ).ToList());
            }
            // The result feeds Validate; this method never fails validation on its own.
            return true;
        }

        /// <summary>
        /// The defect keeps at most one insurance claim in this list. A non-null claim replaces the
        /// current one, and null unlinks it. Saved entries, which have a VmaId, are only marked
        /// deleted so the save can remove their association. Unsaved entries are taken off the
        /// list.
        /// </summary>
        public void OnInsuranceClaimChanged(LinkedInsuranceClaimResponseViewModel selectedClaim)
        {
            if (selectedClaim != null)
            {
                // Copies the selected claim into a new list row; ClaimDate becomes ReportDate and
                // Name becomes ClaimName.
                LinkedInsuranceClaimsResponseViewModel viewModel = new(new LinkedInsuranceClaimsResponse() { ClaimId = selectedClaim.ClaimId, ClaimNumber = selectedClaim.ClaimNumber, ClaimName = selectedClaim.Name, ClaimType = selectedClaim.ClaimType, OpenDate = selectedClaim.OpenDate, SystemArea = selectedClaim.SystemArea, ReportDate = selectedClaim.ClaimDate, Cost = selectedClaim.Cost, VmaId = selectedClaim.VmaId, IsDeleted = selectedClaim.IsDeleted }, NavigationContext);
                if (_insuranceClaimExpander.InsuranceClaimsList != null)
                {
                    //Checks if insurance claims list have any item available
                    if (_insuranceClaimExpander.InsuranceClaimsList.Any(x => !string.IsNullOrWhiteSpace(x.VmaId)))
                    {
                        // ToList forces the Select to run, so every saved claim gets IsDeleted =
                        // true; the list itself is not replaced.
                        _insuranceClaimExpander.InsuranceClaimsList.Where(x => !string.IsNullOrWhiteSpace(x.VmaId)).Select(x => { x.IsDeleted = true; return x; }).ToList();
                        _insuranceClaimExpander.InsuranceClaimsList.IsLinkButtonVisible = true;
                    }
                    //Checks if insurance claims list have any item available which is not saved in DB
                    if (_insuranceClaimExpander.InsuranceClaimsList.Any(x => string.IsNullOrWhiteSpace(x.VmaId)))
                    {
                        // Removes only the first unsaved row; replacing the selection this way
                        // leaves at most one pending new claim.
                        _insuranceClaimExpander.InsuranceClaimsList.Remove(_insuranceClaimExpander.InsuranceClaimsList.Where(x => string.IsNullOrWhiteSpace(x.VmaId)).FirstOrDefault());
                        _insuranceClaimExpander.InsuranceClaimsList.IsLinkButtonVisible = true;
                    }
                    // The new row is added only when it has no VmaId and is not deleted; hiding
                    // the link button then marks that a claim is linked.
                    if (string.IsNullOrWhiteSpace(viewModel.VmaId) && !viewModel.IsDeleted)
                    {
                        _insuranceClaimExpander.InsuranceClaimsList.Add(viewModel);
                        _insuranceClaimExpander.InsuranceClaimsList.IsLinkButtonVisible = false;
                    }
                    // Recounts after every change so the insurance count used by SetTotalCount
                    // stays current.
                    _insuranceClaimExpander.InsuranceClaimsList.SetLinkedClaimsCount();
                }



            }

            //Unlink insurance claim

            else if (selectedClaim == null && _insuranceClaimExpander != null && _insuranceClaimExpander.InsuranceClaimsList != null && !_insuranceClaimExpander.InsuranceClaimsList.IsLinkButtonVisible)
            {
                //Removes claim only if it is associated with saved DefectWorkorder
                if (_insuranceClaimExpander.InsuranceClaimsList.Any(x => !string.IsNullOrWhiteSpace(x.VmaId)))
                {
                    // Null selection acts only while the link button is hidden, meaning a claim is
                    // shown as linked. Saved claims are marked deleted first; the unsaved row is
                    // removed only when no saved claim exists, because of the else.
                    _insuranceClaimExpander.InsuranceClaimsList.Where(x => !string.IsNullOrWhiteSpace(x.VmaId)).Select(x => { x.IsDeleted = true; return x; }).ToList();
                    _insuranceClaimExpander.InsuranceClaimsList.IsLinkButtonVisible = true;
                }
                //Removes claim from grid if there is no any VMAID associated (like while creating DWO)
                else if (_insuranceClaimExpander.InsuranceClaimsList.Any(x => string.IsNullOrWhiteSpace(x.VmaId)))
                {
                    _insuranceClaimExpander.InsuranceClaimsList.Remove(_insuranceClaimExpander.InsuranceClaimsList.Where(x => string.IsNullOrWhiteSpace(x.VmaId)).FirstOrDefault());
                    _insuranceClaimExpander.InsuranceClaimsList.IsLinkButtonVisible = true;
                }
                // Recounts so the tab badge drops after the unlink.
                _insuranceClaimExpander.InsuranceClaimsList.SetLinkedClaimsCount();
            }
        }

        /// <summary>
        /// Sends link changes as association requests. Hazoccs and findings send both new links and
        /// deletions of saved links in one request. Only one new insurance claim is linked, and a
        /// deleted saved claim is removed through a separate delete call afterwards.
        /// </summary>
        public async Task SaveOtherModuleAssociationLinks()
        {
            // Takes the id assigned when the defect work order was saved, so new links point at
            // the saved record.
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DwoId))
            {
                _defectWorkOrderId = SharedObject.DwoId;
            }
            // Starts empty; if nothing is added below, no save request is sent.
            VesselModuleAssociationRequest linkRequest = new()
            {
                ModuleAssociations = new List<VesModuleAssociationDetail>()
            };
            //Associate Insurance Claims
            if (_insuranceClaimExpander != null && _insuranceClaimExpander.InsuranceClaimsList != null && _insuranceClaimExpander.InsuranceClaimsList.Any())
            {
                // Only an unsaved, not-deleted claim with a ClaimId is linked, and only the first
                // such row is used.
                if (_insuranceClaimExpander.InsuranceClaimsList.Any(x => string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted && !string.IsNullOrWhiteSpace(x.ClaimId)))
                {
                    // This lookup does not check ClaimId, but the Any above makes sure at least
                    // one such row exists.
                    LinkedInsuranceClaimsResponseViewModel entity = _insuranceClaimExpander.InsuranceClaimsList.FirstOrDefault(x => string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted);
                    if (entity != null)
                    {
                        linkRequest.ModuleAssociations.Add(new VesModuleAssociationDetail
                        {
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.DefectJobToInsuranceClaim),
                            RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectJob),
                            RelatedId = _defectWorkOrderId,
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InsuranceClaims),
                            VesId = _vesselId,
                            SourceId = entity.ClaimId
                        });
                    }
                }
            }
            //Associate Hazoccs
            if (_hazoccExpander != null && _hazoccExpander.Hazoccs != null && _hazoccExpander.Hazoccs.Any())
            {
                // Rows flagged IsAddButton are skipped. A row is sent when it is new and kept, or
                // saved and marked deleted; VmaId and IsDeleted go with it so the service can tell
                // an add from a removal.
                if (_hazoccExpander.Hazoccs.Any(x => !x.IsAddButton && ((string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted) || (!string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted))))
                {
                    List<HazoccLinkResponseViewModel>? entity = _hazoccExpander.Hazoccs.Where(x => !x.IsAddButton && ((string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted) || (!string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted))).ToList();
                    if (entity != null)
                    {
                        foreach (HazoccLinkResponseViewModel? item in entity)
                        {
                            linkRequest.ModuleAssociations.Add(new VesModuleAssociationDetail
                            {
                                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.DefectJobToHazoccJob),
                                RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectJob),
                                RelatedId = _defectWorkOrderId,
                                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.LocalHazoccJob),
                                VesId = _vesselId,
                                SourceId = item.Identifier,
                                VmaId = item.VmaId,
                                IsDeleted = item.IsDeleted
                            });
                        }
                    }
                }
            }

            //Associate Finding
            if (_findingsExpander != null && _findingsExpander.Findings != null && _findingsExpander.Findings.Any())
            {
                // Uses the same add-or-remove rule as hazoccs, with FindingId as the source id.
                if (_findingsExpander.Findings.Any(x => !x.IsAddButton && ((string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted) || (!string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted))))
                {
                    List<LinkedDefectFindingsResponseViewModel>? entity = _findingsExpander.Findings.Where(x => !x.IsAddButton && ((string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted) || (!string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted))).ToList();
                    if (entity != null)
                    {
                        foreach (LinkedDefectFindingsResponseViewModel? item in entity)
                        {
                            linkRequest.ModuleAssociations.Add(new VesModuleAssociationDetail
                            {
                                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.DefectJobToLocalFindings),
                                RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DefectJob),
                                RelatedId = _defectWorkOrderId,
                                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.LocalFindings),
                                VesId = _vesselId,
                                SourceId = item.FindingId,
                                VmaId = item.VmaId,
                                IsDeleted = item.IsDeleted
                            });
                        }
                    }
                }
            }
            // One call carries all collected associations, so the claim, hazoccs and findings are
            // saved together.
            if (linkRequest.ModuleAssociations != null && linkRequest.ModuleAssociations.Any())
            {
                // Stays null when the call is cancelled, which skips the success message.
                UpdateResponse<bool>? response = null;
                AddIsBusy();
                try
                {
                    // The busy indicator is removed in finally, so it is cleared even when the
                    // call is cancelled or throws.
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(linkRequest, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // The message depends only on a response arriving; its Result is not checked here.
                if (response != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Links Updated successfully");

                }
            }

            //UnLink Insurance Claims
            if (_insuranceClaimExpander.InsuranceClaimsList.Any(x => !string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted && !string.IsNullOrWhiteSpace(x.ClaimId)))
            {
                // Handles the claim marked deleted by OnInsuranceClaimChanged; only the first such
                // row is deleted.
                LinkedInsuranceClaimsResponseViewModel entity = _insuranceClaimExpander.InsuranceClaimsList.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted);
                UpdateResponse<bool>? response = null;
                // Takes a fresh cancellation token for this second call, after the token used by
                // the association save above.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                var AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.DefectJobToInsuranceClaim);

                AddIsBusy();
                try
                {
                    if (!string.IsNullOrWhiteSpace(entity.VmaId) && !string.IsNullOrWhiteSpace(_vesselId))
                    {
                        // The delete runs only with both a VmaId and a vessel id; VlkId carries
                        // the association type key.
                        response = await VMService.DataService.VesselServiceCoreAPI.DeleteVesModuleAssociationLink(new EvraTo.Framework.Common.Model.VesselSharedService.DeleteVesModuleAssociationLinkRequest()
                        {
                            VesId = _vesselId,
                            VmaId = entity.VmaId,
                            VlkId = AssociationTypeId
                        }, token);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // Unlike the association save, this message needs Result to be true.
                if (response != null && response.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Insurance Claim Unlinked successfully.");
                }
            }
        }

        /// <summary>
        /// Pushes the flag both to the findings expander and to its Findings list; nothing happens
        /// if the expander does not exist.
        /// </summary>
        public void OnCocApprovalChanged(bool obj)
        {
            if (_findingsExpander != null)
            {
                _findingsExpander.IsCocRequired = obj;
                _findingsExpander.Findings.IsCocRequired = obj;
            }
        }
        /// <summary>
        /// Asks the expanders that show corrective-action links to recount; hazocc and insurance
        /// claim expanders are not included.
        /// </summary>
        public void UpdateCorrectiveActionLinksCount()
        {
            if (_findingsExpander != null)
            {
                _findingsExpander.OnRefreshComplete();
            }
            if (_requisitionExpander != null)
            {
                _requisitionExpander.OnRefreshComplete();
            }
            if (_workOrderExpander != null)
            {
                _workOrderExpander.OnRefreshComplete();
            }
            if (_drillCampaignExpander != null)
            {
                _drillCampaignExpander.OnRefreshComplete();
            }
            if (_technicalCircularExpander != null)
            {
                _technicalCircularExpander.OnRefreshComplete();
            }
        }
        /// <summary>
        /// Does nothing when no tab-selection callback is set, such as after Cleanup.
        /// </summary>
        private void NavigateCorrectiveActionsTab(Guid id)
        {
            if (_onSelectActionTab != null)
            {
                _onSelectActionTab(id);
            }
        }

        #endregion Private Methods

        /// <summary>
        /// Clears callbacks first so expanders being cleaned up cannot call back into this tab.
        /// Each expander is cleaned and its field nulled.
        /// </summary>
        public override void Cleanup()
        {
            _onChanged = null;
            OnClaimChange = null;
            _onSelectActionTab = null;
            // Also cleans the shared defect work order, so callers must not use SharedObject after
            // this tab is cleaned up.
            _sharedObject?.Cleanup();
            if (_hazoccExpander != null)
            {
                _hazoccExpander.Cleanup();
                _hazoccExpander = null;
            }
            if (_findingsExpander != null)
            {
                _findingsExpander.Cleanup();
                _findingsExpander = null;
            }
            if (_requisitionExpander != null)
            {
                _requisitionExpander.Cleanup();
                _requisitionExpander = null;
            }
            if (_insuranceClaimExpander != null)
            {
                _insuranceClaimExpander.Cleanup();
                _insuranceClaimExpander = null;
            }
            if (_workOrderExpander != null)
            {
                _workOrderExpander.Cleanup();
                _workOrderExpander = null;
            }
            if (_drillCampaignExpander != null)
            {
                _drillCampaignExpander.Cleanup();
                _drillCampaignExpander = null;
            }
            if (_technicalCircularExpander != null)
            {
                _technicalCircularExpander.Cleanup();
                _technicalCircularExpander = null;
            }
            // Cleared so a later access would create a new command; base cleanup runs last.
            _navigateCorrectiveActionsTabCommand = null;
            base.Cleanup();
        }
    }
}
