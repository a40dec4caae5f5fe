/*
 * Wraps a hazardous-occurrence incident summary: entity-backed properties write through to the
 * entity, mark it dirty on a real change and raise change notices, while other fields hold lookup
 * lists, visibility flags and Yes/No radio states. Every constructor ends in OnInitialised, which
 * derives those flags from the entity, builds the port and parent-report lookups and registers
 * validations. The constructor taking a vessel id also starts GetLookups, loading six lists in
 * parallel under one cancellation token. Four setters run hooks that clear dependent values and
 * recompute visibility or reload lists. SetClosureComments and SetViewMode are called afterwards
 * from outside; Cleanup empties lists and child lookups before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Resource.Localization;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HazOccIncidentSummaryViewModel : BaseEntityWrapper<Contracts.Custom.HazardousOccurrences.HazOccIncidentSummary>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public HazOccIncidentSummaryViewModel(Contracts.Custom.HazardousOccurrences.HazOccIncidentSummary entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public HazOccIncidentSummaryViewModel(Contracts.Custom.HazardousOccurrences.HazOccIncidentSummary entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs once the base constructor has returned. It reads the entity only
            // through the wrapper properties, which give null or false when no entity is present.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public HazOccIncidentSummaryViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public HazOccIncidentSummaryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new Contracts.Custom.HazardousOccurrences.HazOccIncidentSummary(), context, true, isStartMarkingDirty, true)
        {
            // The new entity starts with its default values, so every flag and radio state
            // OnInitialised derives comes from those defaults. For example, a null
            // IsEquipmentFailure leaves both equipment radio flags false.
            OnInitialised();
        }

        /// <summary>
        /// Holds whether the equipment-failure Yes/No choice can be changed. Only OnInitialised and
        /// SetViewMode write it, and the UI reads it through the read-only
        /// IsEquipmentFailureEnabled. Each write is followed by a manual change notice, because the
        /// property has no setter.
        /// </summary>
        private bool _isEquipmentFailureEnabled;
        #region Members

        /// <summary>
        /// Vessel identifier handed to the port lookup and the parent-report lookup. Only the
        /// constructor that takes a vessel id assigns it; every other constructor leaves it null.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Selects the stat-code group used for locations on the ship: group V when true, group B
        /// otherwise. Only GetShipsLocationLookup reads it.
        /// </summary>
        private bool _isPassengerVessel;
        /// <summary>
        /// Unfiltered ship-location list as loaded. ChangeShipLocation builds ShipsLocation from
        /// it, so switching between onboard and ashore filters this list again instead of making a
        /// new call.
        /// </summary>
        private List<Lookup> _shipLocationDetail;
        /// <summary>
        /// Only SetViewMode writes this field, and only SetViewMode reads it, to work out whether
        /// the equipment answer is enabled.
        /// </summary>
        private bool _isViewMode;
        /// <summary>
        /// Backing value for ClosureComments. It is not stored on the entity, so ExecuteSave does
        /// not send it.
        /// </summary>
        private string _closureComments;
        private bool _isClosureCommentVisible;
        /// <summary>
        /// The two approver-comment flags here change only through their public setters; nothing
        /// else in this class writes them.
        /// </summary>
        private bool _isFirstApproverCommentsAvailable;
        private bool _isSecondApproverCommentsAvailable;
        /// <summary>
        /// Classifications returned for the current report type. GetClassificationLookup fills it,
        /// and SelectedClassification is matched against it by identifier.
        /// </summary>
        private List<IncidentClassifications> _classificationLookup;
        private IncidentClassifications _selectedClassification;
        private List<Lookup> _severityLookup;
        private List<Lookup> _equipmentTypeLookup;
        /// <summary>
        /// Set from the report type in OnInitialised and otherwise only through its setter.
        /// Changing ReportTypeId later does not recompute it.
        /// </summary>
        private bool _showEquipmentType;
        private bool _showCollisionStationary;
        private bool _showShipsLocationOther;
        /// <summary>
        /// Vessel-location choices from group C when ashore or group D when onboard.
        /// GetVesselLocations refills it on load and after each ashore change.
        /// </summary>
        private List<Lookup> _reportLocations;
        private List<Lookup> _shipsLocation;
        private List<Lookup> _manoeuvringOptions;
        /// <summary>
        /// The four location-field visibility flags below are cleared by ClearVesselLocationFields.
        /// ShowHideLocationFields then sets them again from the current vessel location.
        /// </summary>
        private bool _showPort;
        private bool _showLocationName;
        private bool _showLongLat;
        private bool _showManeuvering;
        /// <summary>
        /// Caption for the location lookup. ShowHideLocationFields sets it for some locations and
        /// never resets it, so the last caption stays in place when a later location sets none.
        /// </summary>
        private string _locationLookupLabel;
        private PortLookupControlViewModel _portLookup;
        private HazOccControlViewModel _hazOccLookup;
        /// <summary>
        /// Radio-button state for the equipment answer, kept apart from the tri-state
        /// IsEquipmentFailure. OnInitialised sets both flags from the stored answer; when the
        /// answer is null, neither flag is set.
        /// </summary>
        private bool _isEquipmentFailureYes;
        private bool _isEquipmentFailureNo;
        /// <summary>
        /// Caption for the ship-location list. ChangeShipLocation sets it together with the
        /// filtered list.
        /// </summary>
        private string _shipLocationLabel;
        private bool _isBlackoutOccurenceYes;
        private bool _isBlackoutOccurenceNo;
        private bool _isLossOfPropulsionYes;
        private bool _isLossOfPropulsionNo;
        private bool _isLossOfManoeuvrabilityYes;
        private bool _isLossOfManoeuvrabilityNo;
        private bool _isCargoRelatedYes;
        private bool _isCargoRelatedNo;
        /// <summary>
        /// These four flags decide whether the matching Yes/No answer is required in
        /// CreateValidations. In this class they change only through their setters, so they start
        /// false and the four rules pass until something sets them.
        /// </summary>
        private bool _showCargoRelatedFlag;
        private bool _showBlackoutOccurenceFlag;
        private bool _showLossOfPropulsionFlag;
        private bool _showLossOfManoeuvrabilityFlag;
        /// <summary>
        /// Sorted, distinct role names that can move the report to Closed. SetClosureComments fills
        /// it from the applicable workflow.
        /// </summary>
        private List<string> _actionedByRoleNames;
        /// <summary>
        /// SetClosureComments sets the single- and two-approval flags from the workflow's required
        /// approval count. At most one of them is true at a time.
        /// </summary>
        private bool _isSingleApprovalClosureComment;
        private bool _isTwoApprovalClosureComment;
        /// <summary>
        /// The first and second approval comments change only through their setters in this class.
        /// </summary>
        private string _firstApprovalClosureComment;
        private string _secondApprovalClosureComment;
        #endregion

        #region Constructor

        /// <summary>
        /// Used when the vessel context is known. The chained constructor has already run
        /// OnInitialised before the two vessel fields are assigned, and both fields are assigned
        /// before GetLookups starts. That way the group V or B choice for ship locations sees the
        /// passenger flag.
        /// </summary>
        public HazOccIncidentSummaryViewModel(Contracts.Custom.HazardousOccurrences.HazOccIncidentSummary entity,
            INavigationContext navigationContext, string vesselId, bool isPassengerVessel) : this(entity,
            navigationContext)
        {
            // The vessel id is read by GetLookups only indirectly, when a port lookup is rebuilt
            // later by the vessel-location hook.
            _vesselId = vesselId;
            _isPassengerVessel = isPassengerVessel;
                
            // The returned task is not awaited, so the constructor returns before the lookups
            // arrive; each lookup sets its list property when its call completes, and a failure
            // other than cancellation goes unobserved.
            var task = GetLookups();
            

        }

        #endregion
        #region Protected Method
        /// <summary>
        /// The base save flow calls this with the wrapped entity and a token. The service response
        /// is passed back unchanged, so any failure or cancellation raised by the service call
        /// reaches the caller.
        /// </summary>
        protected override async Task<UpdateResponse<Contracts.Custom.HazardousOccurrences.HazOccIncidentSummary>>
            ExecuteSave(Contracts.Custom.HazardousOccurrences.HazOccIncidentSummary entity, CancellationToken token)
        {
            var response =
                await VMService.DataService.VesselHazoccService.SaveIncidentSummary(entity, token);

            return response;
        }
        /// <summary>
        /// Sets up the closure comment area from the workflow that applies; a null workflow changes
        /// nothing.
        /// </summary>
        public void SetClosureComments(HazOccApplicableWorkflowDetail applicableWorkflowDetail)
        {
            // With a null workflow the closure flags, comment text and role names keep whatever
            // values they already had.
            if (applicableWorkflowDetail != null)
            {
                // Exactly one approval shows the single comment box; the general comment
                // visibility follows the one-approval case only, and two approvals set only the
                // two-comment flag.
                _isSingleApprovalClosureComment = _isClosureCommentVisible =
                    applicableWorkflowDetail.NoOfApprovalsRequired ==
                    EnumsHelper.GetKeyValue(HazoccRequiredNumberOfClosureApproval.OneApproval);
                // For a required count that matches neither enum value, both the single and
                // two-approval flags end false, and so does the general visibility flag.
                _isTwoApprovalClosureComment =
                    applicableWorkflowDetail.NoOfApprovalsRequired ==
                    EnumsHelper.GetKeyValue(HazoccRequiredNumberOfClosureApproval.TwoApprovals);
                // The MSQ comment wins when it has text; otherwise the fleet manager comment is
                // used, which may itself be null.
                _closureComments = !string.IsNullOrWhiteSpace(MsqComments) ? MsqComments : FleetManagerComments;
                // The fields above were written directly rather than through their setters, so
                // each change notice is raised by hand. Without these calls the bound view would
                // not refresh.
                RaisePropertyChanged(() => IsClosureCommentVisible);
                RaisePropertyChanged(() => ClosureComments);
                RaisePropertyChanged(() => IsSingleApprovalClosureComment);
                RaisePropertyChanged(() => IsTwoApprovalClosureComment);
                // Role names are replaced only when some role maps to the Closed status; otherwise
                // the earlier list stays as it was.
                if (applicableWorkflowDetail.ApplicableRolesStatusPriority != null && applicableWorkflowDetail.ApplicableRolesStatusPriority.Any(x => x.StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Closed)))
                {
                    // Roles that close the report, each named once and sorted by name, for example
                    // "Master", "DPA", "Master" gives "DPA", "Master".
                    ActionedByRoleNames = applicableWorkflowDetail.ApplicableRolesStatusPriority
                    .Where(x => x.StatusId == EnumsHelper.GetKeyValue(HazOccReportStatus.Closed))
                                    .Select(x => x.RoleName).Distinct()
                                    .OrderBy(o => o).ToList();
                }               
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Each rule returns an empty string when valid and a message otherwise. The conditional
        /// rules apply only while their field or flag is shown.
        /// </summary>
        private void CreateValidations()
        {
            // Report date and description are checked only for null; an empty description passes.
            AddPropertyValidation(() => ReportDate,
                () => ReportDate == null ? "Reported date cannnot be blank." : string.Empty);
            // The rule registered above and this one follow the same pattern: each pair is a
            // property selector and a message function, and the function is evaluated against the
            // current value.
            AddPropertyValidation(() => Description,
                () => Description == null ? "Description cannot be blank." : string.Empty);
            // Whitespace counts as blank here, so a value of " " returns the message just like
            // null or empty does.
            AddPropertyValidation(() => ShipLocationId, () =>
            {
                if (string.IsNullOrWhiteSpace(ShipLocationId))
                    return "Location on the ship cannot be blank.";
                return string.Empty;
            });
            // The vessel location is required for every report. Many other rules and visibility
            // flags depend on its value.
            AddPropertyValidation(() => VesselLocationId, () =>
            {
                if (string.IsNullOrWhiteSpace(VesselLocationId))
                    return "Vessel location cannot be blank.";
                return string.Empty;
            });
            AddPropertyValidation(() => OtherShipLocation, () =>
            {
                // Other ship location is required only while the free-text field is shown for the
                // chosen ship location.
                if (ShowShipsLocationOther && string.IsNullOrWhiteSpace(OtherShipLocation))
                    return "Other ship location cannot be blank.";
                return string.Empty;
            });
            // The equipment-failure answer is required whether or not ShowEquipmentType is true. A
            // report with no Yes or No chosen therefore always fails this rule.
            AddPropertyValidation(() => IsEquipmentFailure, () =>
            {
                if (IsEquipmentFailure == null)
                    return "Please select whether the incident is caused by equipment failure.";

                return string.Empty;
            });
            AddPropertyValidation(() => EquipmentType, () =>
            {
                // The category is required only after Yes has been chosen; the
                // IsEquipmentFailureYes flag is the radio state, not the stored answer.
                if (IsEquipmentFailureYes && EquipmentType == null)
                    return "Equipment category cannot be blank.";

                return string.Empty;
            });
            // The report title uses the same whitespace-as-blank rule as the location identifiers.
            AddPropertyValidation(() => ReportTitle, () =>
            {
                if (string.IsNullOrWhiteSpace(ReportTitle))
                    return "Hazocc Report Title cannot be blank.";
                return string.Empty;
            });
            // These four Yes/No rules share one shape: a null answer fails only while the matching
            // Show flag is true. For example, with ShowCargoRelatedFlag false, a null
            // IsCargoRelated passes.
            AddPropertyValidation(() => IsCargoRelated, () =>
            {
                if (ShowCargoRelatedFlag && IsCargoRelated == null)
                    return "Select Cargo Related Yes/No";
                return string.Empty;
            });
            // Blackout is checked only while its flag is shown, as with cargo.
            AddPropertyValidation(() => IsBlackoutOccurence, () =>
            {
                if (ShowBlackoutOccurenceFlag && IsBlackoutOccurence == null)
                    return "Select Blackout Occurence Yes/No";
                return string.Empty;
            });
            // Loss of propulsion is checked only while its flag is shown.
            AddPropertyValidation(() => IsLossOfPropulsion, () =>
            {
                if (ShowLossOfPropulsionFlag && IsLossOfPropulsion == null) return "Select Loss of Propulsion Yes/No";
                return string.Empty;
            });
            // Loss of manoeuvrability follows the same conditional rule.
            AddPropertyValidation(() => IsLossOfManoeuvrability, () =>
            {
                if (ShowLossOfManoeuvrabilityFlag && IsLossOfManoeuvrability == null)
                    return "Select Loss of Manoeuvrability Yes/No";
                return string.Empty;
            });
        }

        /// <summary>
        /// Seeds the port lookup with the stored port only when a port identifier exists; otherwise
        /// it starts empty. A new control replaces any earlier one.
        /// </summary>
        private void InitialsePortLookup()
        {
            // The wrapper copies the stored port identifier, name and country code into a
            // PortDetail for the initial selection. Later selections come back through
            // PortLookupControl_SelectedItemChanged.
            PortLookup = new PortLookupControlViewModel(NavigationContext,
                !string.IsNullOrWhiteSpace(PortId)
                    ? new PortLookupWrapper(new PortDetail
                    { PortIdentifier = PortId, PortName = PortName, CountryCode = CountryId })
                    : null,
                _vesselId,
                PortLookupControl_SelectedItemChanged);
        }

        /// <summary>
        /// Builds the parent-report lookup once, scoped to the vessel, a start date and the current
        /// ImrId. Its selection changes flow into ParentReportId through
        /// HazOccLookup_SelectedItemChanged.
        /// </summary>
        private void InitialiseHazoccLookup()
        {
            
            // Because an existing lookup is kept, a later change to ImrId does not reach it.
            if (HazOccLookup == null)
            {
                // Parent reports offered are limited to those from the last 12 months before now,
                // for example opened on 15 June it offers reports from 15 June of the year before.
                HazOccLookup = new HazOccControlViewModel(NavigationContext, _vesselId, DateTime.Now.AddMonths(-12), ImrId,
                    HazOccLookup_SelectedItemChanged);
                
            }
        }

        /// <summary>
        /// Loads the stored parent report and selects it in the lookup so the linked report appears
        /// when the screen opens.
        /// </summary>
        private async Task GetSelectedHazocc(CancellationToken token)
        {
            // The busy marker is added before the call and removed in finally, so the count stays
            // balanced on success, cancellation and any other exception.
            AddIsBusy();
            // Only an OperationCanceledException is caught here; any other exception from the
            // service propagates out of this task.
            Contracts.Custom.HazardousOccurrences.IncidentPreview inc = null;
            try
            {
                // A cancelled request leaves inc null, and the selection below is skipped.
                inc = await VMService.DataService.VesselHazoccService.GetIncidentPreviewById(ParentReportId, token);
            }
            catch (OperationCanceledException e)
            {
            }
            finally
            {
                // The busy marker is released before the selection is applied, so the screen may
                // stop showing busy slightly before the parent report appears.
                RemoveIsBusy();
            }

            if (inc != null)
            {
                // Setting the selection goes through HazOccLookup_SelectedItemChanged, which
                // writes ParentReportId back with the same value, so the entity is not marked
                // dirty.
                HazOccLookup.SelectedItem = new BaseScrollItem<hazOccLookupWrapper>()
                {
                    Entity = new hazOccLookupWrapper() { Entity = inc }
                };
            }
        }

        /// <summary>
        /// Receives selection changes from the parent-report lookup, including the one
        /// GetSelectedHazocc triggers when it loads the stored parent.
        /// </summary>
        private void HazOccLookup_SelectedItemChanged(BaseScrollItem<hazOccLookupWrapper> selectedItem)
        {

            // A cleared selection stores an empty string, not null, as the parent report id.
            if ( selectedItem != null && selectedItem.Entity != null)
            {
                // The stored parent id is taken from the ReportID of the selected entry. Going
                // through the property marks the entity dirty only when the id actually changes.
                ParentReportId = selectedItem.Entity.ReportID;
            }
            else
            {
                ParentReportId = string.Empty;
            }
        }

        /// <summary>
        /// Releases the previous token before starting, so loads already running for this view
        /// model are cancelled and only the newest set writes results.
        /// </summary>
        private async Task GetLookups()
        {
            // This busy marker covers the six parallel loads. It is released in finally, so it is
            // released even if a loader throws.
            AddIsBusy();
            // Releasing the current token before creating the next means an earlier GetLookups
            // call that is still running sees cancellation on its pending calls.
            ReleaseCurrentCancelationToken();
            // This one token is shared by all six loaders and by the parent-report fetch, so a
            // later release cancels all of them together.
            var token = CreateCurrentCancelationToken();
            try
            {
                // Each loader is started before any is awaited, so the six service calls overlap.
                // Each one reads the wrapper's current values, such as ReportTypeId or IsAshore,
                // when it starts.
                var classificationTask = GetClassificationLookup(token);
                var severityTask = GetSeverityLookup(token);
                var equipmentTypeTask = GetEquipmentTypeLookup(token);
                var vesselLocationsTask = GetVesselLocations(token);
                var shipsLocationTask = GetShipsLocationLookup(token);
                var manoeuvringOptionsTask = GetManoeuvringOptionsLookup(token);
                // All six lists load in parallel; cancellation of any one is caught inside that
                // loader, so WhenAll still completes.
                await Task.WhenAll(new[] { classificationTask, severityTask, equipmentTypeTask, vesselLocationsTask, shipsLocationTask,manoeuvringOptionsTask });
                // The parent report is fetched only after the lists, and only when one is linked;
                // it is not awaited, so the busy count may drop before it finishes.
                if (!string.IsNullOrWhiteSpace(ParentReportId))
                {
                    // The parent-report fetch runs with the same token as the lists, so a later
                    // GetLookups call cancels it too.
                    var selectedHazoccTask = GetSelectedHazocc(token);
                }
            }
            catch (OperationCanceledException e)
            {

            }
            finally
            {
                // This busy marker balances the AddIsBusy at the top. Loaders that add their own
                // markers release them separately.
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Loads classifications for the current report type and then selects the entry matching
        /// the stored ClassificationId.
        /// </summary>
        private async Task GetClassificationLookup(CancellationToken token)
        {
            try
            {
                // Without a report type no classifications are requested, and the list keeps its
                // previous value.
                if (!string.IsNullOrWhiteSpace(ReportTypeId))
                {
                    // The request carries only the report type identifier.
                    HazoccClassificationsRequest request = new HazoccClassificationsRequest
                    {
                        ReportTypeId = ReportTypeId
                    };
                    ClassificationLookup =
                        await VMService.DataService.VesselHazoccService.GetHazoccClassifications(request, token);
                }
            }
            catch (OperationCanceledException e)
            {

            }
            // The selected classification is matched by identifier on the list; it is null when no
            // entry matches ClassificationId.
            if (ClassificationLookup != null)
            {
                // Find returns the first entry with the matching identifier.
                // SelectedClassification is assigned even when this gives null, which clears any
                // earlier selection.
                SelectedClassification =
                    ClassificationLookup.Find(x => x.Identifier == ClassificationId);
            }
        }
        /// <summary>
        /// Loads the severity choices. A cancelled call leaves any earlier list in place.
        /// </summary>
        private async Task GetSeverityLookup(CancellationToken token)
        {
            try
            {
                // The boolean passed here is forwarded to the service as it stands.
                SeverityLookup =
                    await VMService.DataService.VesselHazoccService.GetIncidentSeverityLookups(false, token);
            }
            catch (OperationCanceledException e)
            {

            }
        }

        /// <summary>
        /// The vessel location list depends on ashore or onboard: group C ashore, group D
        /// otherwise.
        /// </summary>
        private async Task GetVesselLocations(CancellationToken token)
        {
            // This loader adds its own busy marker on top of the one GetLookups holds. It releases
            // the marker in finally, so the count returns to its earlier level even on
            // cancellation.
            AddIsBusy();

            try
            {
                // IsAshore is read when the call starts, so a switch made while the call is
                // pending is handled by the reload that OnIsAshoreChanged starts.
                if (IsAshore)
                {
                    ReportLocations =
                        await VMService.DataService.VesselHazoccService.GetIncidentStatCodes(
                            EnumsHelper.GetKeyValue(HazOccStatCodes.GroupC), token);
                }
                else
                {
                    ReportLocations =
                        await VMService.DataService.VesselHazoccService.GetIncidentStatCodes(
                            EnumsHelper.GetKeyValue(HazOccStatCodes.GroupD), token);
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
        /// Passenger vessels use group V for locations on the ship, others use group B; the full
        /// list is kept and then filtered by ChangeShipLocation.
        /// </summary>
        private async Task GetShipsLocationLookup(CancellationToken token)
        {
            try
            {
                // The passenger flag is fixed for this view model, so the group chosen here does
                // not change after load.
                if (_isPassengerVessel)
                {
                    _shipLocationDetail =
                        await VMService.DataService.VesselHazoccService.GetIncidentStatCodes(
                            EnumsHelper.GetKeyValue(HazOccStatCodes.GroupV), token);
                }
                else
                {
                    _shipLocationDetail =
                        await VMService.DataService.VesselHazoccService.GetIncidentStatCodes(
                            EnumsHelper.GetKeyValue(HazOccStatCodes.GroupB), token);
                }
                // The list is filtered straight after it arrives, so ShipsLocation and its label
                // are ready without waiting for an ashore change.
                ChangeShipLocation();
            }
            catch (OperationCanceledException e)
            {

            }
        }

        /// <summary>
        /// Shows only the entries whose lookup code matches the onboard or ashore marker and sets
        /// the matching label; an empty or missing list leaves both unchanged.
        /// </summary>
        private void ChangeShipLocation()
        {
            // Each branch keeps only the entries whose LookupCode equals the description of the
            // matching ChangeLocationEnum value. An onboard view of a list with no onboard entries
            // therefore becomes an empty list, not null.
            if (!IsAshore && _shipLocationDetail != null && _shipLocationDetail.Any())
            {
                ShipsLocation = _shipLocationDetail
                    .Where(x => x.LookupCode == EnumsHelper.GetDescription(ChangeLocationEnum.Onboard)).ToList();
                ShipLocationLabel = "Location Onboard";
            }
            else if (IsAshore && _shipLocationDetail != null && _shipLocationDetail.Any())
            {
                ShipsLocation = _shipLocationDetail
                    .Where(x => x.LookupCode == EnumsHelper.GetDescription(ChangeLocationEnum.Ashore)).ToList();
                ShipLocationLabel = "Location Ashore";
            }
        }


        /// <summary>
        /// Manoeuvring options are loaded only for the two locations that show the manoeuvring
        /// field; for other locations the list keeps its previous value.
        /// </summary>
        private async Task GetManoeuvringOptionsLookup(CancellationToken token)
        {
            // The vessel location is read when the method is called, so a change made afterwards
            // needs a fresh call, which OnVesselLocationIdChanged makes.
            if (VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Under_Way_River_Canal) ||
                VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Not_Moored_At_Sea))
            {
                // The busy marker is added only when a call is actually made, so the two are
                // always paired.
                AddIsBusy();
                try
                {
                    ManoeuvringOptions = await
                        VMService.DataService.VesselHazoccService.GetIncidentStatCodes(
                            EnumsHelper.GetKeyValue(HazOccStatCodes.GroupA), token);
                }
                catch (OperationCanceledException e)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// The equipment categories come from group E and are loaded on every lookup pass, even
        /// when the equipment fields are hidden.
        /// </summary>
        private async Task GetEquipmentTypeLookup(CancellationToken token)
        {
            try
            {
                EquipmentTypeLookup =
                    await VMService.DataService.VesselHazoccService.GetIncidentStatCodes(
                        EnumsHelper.GetKeyValue(HazOccStatCodes.GroupE), token);
            }
            catch (OperationCanceledException e)
            {

            }
        }
        /// <summary>
        /// Every flag is reset first so that only the branch for the current location turns fields
        /// on; an unknown or empty location shows none.
        /// </summary>
        private void ShowHideLocationFields()
        {
            // All four flags are cleared first so that fields shown for the previous location do
            // not stay visible. For example, moving from At_Sea to In_Port hides the latitude and
            // longitude and shows only the port field.
            ShowPort = false;
            ShowManeuvering = false;
            ShowLocationName = false;
            ShowLongLat = false;

            // Several locations share a branch by testing two identifiers. Each identifier is the
            // key value of a HazOccReportLocationAbr member, compared as a string.
            if (VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.In_Port) ||
                VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Not_Moored))
            {
                // Port field is shown
                ShowPort = true;

            }
            else if (VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Alongside_Shipyard))
            {
                // Branches that only change the label leave every field hidden; ShowLocationName
                // is never set to true here, so LocationLookupLabel changes text only.
                LocationLookupLabel = "Yard Name";
            }
            else if (VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.At_Anchor) ||
                VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Anchored))
            {
                // At_Anchor and Anchored change only the caption.
                LocationLookupLabel = "Specify";

            }

            else if (VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Under_Way_Ocean_Sea) ||
                VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.At_Sea))
            {
                // Lat and Long fields are shown
                ShowLongLat = true;

            }
            else if (VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Under_Way_River_Canal) ||
                     VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Not_Moored_At_Sea))
            {
                // Port and Maneouvreing options are shown
                ShowPort = true;
                // These two locations are the same pair for which GetManoeuvringOptionsLookup
                // loads options and OnVesselLocationIdChanged builds a port lookup.
                ShowManeuvering = true;
            }
            else if (VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.At_Anchor_River) ||
                     VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Anchor_Not_Moored_At_Sea))
            {
                // River/Cannal Name field is shown
                ShowLongLat = true;
                // This branch both shows the position fields and changes the caption.
                LocationLookupLabel = "Rivername";
            }


            else if (VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.At_Anchor_Cannal) ||
                     VesselLocationId ==
                     EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Anchored_Not_Moored_At_Sea_Hull_Tank_Cleaning))
            {
                // River/Cannal Name field is shown
                LocationLookupLabel = "Canal Name";
            }
            else if (VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.At_Anchor_Roadstead))
            {
                // Shipyard Name field is shown
                LocationLookupLabel = "Yard Name";
            }
            else if (VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Alongside_Instalation_FPSO_FSO))
            {
                // Installtion Name field is shown
                LocationLookupLabel = "Installation Name/Ref";
            }
            else if (VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.In_Lock_Canal) ||
                     VesselLocationId == EnumsHelper.GetKeyValue(
                         HazOccReportLocationAbr.Not_Moored_At_Sea_Hull_Tank_Cleaning))
            {
                // Lat and Long fields are shown
                ShowLongLat = true;
            }
            else if (VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Alongside_Q88) ||
                     VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Mooring_ADrift))
            {
                // Location Name field is shown
                LocationLookupLabel = "Specify";
            }
        }

        /// <summary>
        /// Wipes every value tied to the previous vessel location so no hidden position, port or
        /// manoeuvring data is saved with the new one.
        /// </summary>
        private void ClearVesselLocationFields()
        {

            // All four flags are cleared here as well, so calling this method alone leaves every
            // location field hidden until ShowHideLocationFields runs.
            ShowLocationName = false;
            ShowLongLat = false;
            ShowManeuvering = false;
            ShowPort = false;

            // Each value goes through its property setter, so the entity is marked dirty only for
            // values that were not already cleared.
            LocationName = null;
            LatitudeDegrees = null;
            // The hemisphere indicators and dock name are set to empty strings, while the numeric
            // and identifier fields are set to null.
            LatitudeInd = "";
            LatitudeMin = null;
            LongDegrees = null;
            LongMin = null;
            LongInd = "";
            // DockName is cleared even though no branch in ShowHideLocationFields shows a dock
            // field.
            DockName = "";
            // Clearing the manoeuvring choice keeps an option from the previous location's list
            // from being saved once the list changes.
            ManoeuvringId = null;
            // The port lookup may not exist yet, because it is only created for the
            // locations that show the port field.
            if (PortLookup != null)
                PortLookup.SelectedItem = null;
        }

        /// <summary>
        /// Receives selection changes from the port lookup, including the null selection that
        /// ClearVesselLocationFields sets.
        /// </summary>
        private void PortLookupControl_SelectedItemChanged(PortLookupWrapper selectedItem)
        {
            // Only the port identifier is stored from the lookup; PortName and CountryId are not
            // updated here.
            if (selectedItem != null && selectedItem.Entity != null)
            {
                // Only the port identifier is taken from the selected port detail.
                PortId = selectedItem.Entity.PortIdentifier;
            }
            else
            {
                // A cleared port selection stores null, while a cleared parent-report selection
                // stores an empty string.
                PortId = null;
            }
        }

        /// <summary>
        /// View mode disables the equipment answer, and a required equipment answer keeps it
        /// disabled in edit mode as well.
        /// </summary>
        public void SetViewMode(bool isViewMode)
        {
            // The view-mode flag is kept for this method only. Nothing else in this class reads
            // it.
            _isViewMode = isViewMode;
            // Edit mode starts with the choice enabled, and the required check below can still
            // disable it.
            _isEquipmentFailureEnabled = !_isViewMode;
            // A null required flag converts to false and leaves the control enabled.
            if (Convert.ToBoolean(ImdEquipRequired))
            {
                // When the answer is required, the choice stays disabled in both modes, so this
                // method can only narrow what OnInitialised set.
                _isEquipmentFailureEnabled = false;
            }

            // The property has no setter, so the notice is raised here directly.
            RaisePropertyChanged(() => IsEquipmentFailureEnabled);
        }
        /// <summary>
        /// Lookup lists are cleared before being dropped, and the child lookups are cleaned up,
        /// before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            // Each list is emptied before the reference is dropped. Any view still bound to the
            // same list instance therefore sees it empty.
            if (_classificationLookup != null)
            {
                _classificationLookup.Clear();
                _classificationLookup = null;
            }
            if (_severityLookup != null)
            {
                _severityLookup.Clear();
                _severityLookup = null;
            }
            if (_equipmentTypeLookup != null)
            {
                _equipmentTypeLookup.Clear();
                _equipmentTypeLookup = null;
            }
            if (_reportLocations != null)
            {
                _reportLocations.Clear();
                _reportLocations = null;
            }
            if (_shipsLocation != null)
            {
                _shipsLocation.Clear();
                _shipsLocation = null;
            }
            if (_manoeuvringOptions != null)
            {
                _manoeuvringOptions.Clear();
                _manoeuvringOptions = null;
            }
            // The selected classification is only dereferenced, not cleaned, because it is an item
            // from the list cleared above.
            if (_selectedClassification != null)
            {
                _selectedClassification = null;
            }
            // The parent-report and port lookups are cleaned through their own Cleanup before
            // their references are dropped, and their selection callbacks go with them.
            if (_hazOccLookup != null)
            {
                _hazOccLookup.Cleanup();
                _hazOccLookup = null;
            }
            if (_portLookup != null)
            {
                _portLookup.Cleanup();
                _portLookup = null;
            }
            if (_shipLocationDetail != null)
            {
                _shipLocationDetail.Clear();
                _shipLocationDetail = null;
            }

            // The role names from SetClosureComments are emptied last among the local fields.
            if (_actionedByRoleNames != null)
            {
                _actionedByRoleNames.Clear();
                _actionedByRoleNames = null;
            }
            // The base cleanup runs after every local reference is released.
            base.Cleanup();
        }
        #endregion
        #region Properties

        /// <summary>
        /// Each entity-backed property follows the same rule: with no entity the getter returns
        /// null or false and the setter does nothing; dirty marking only happens when the value
        /// actually changes, but the change notice is raised every time.
        /// </summary>
        public string ImrId
        {
            // The ImrId value is also passed to the parent-report lookup when that lookup is first
            // built.
            get { return Entity == null ? null : Entity.ImrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        public string VesselId
        {
            // This is the entity's vessel id, which is separate from the _vesselId field used by
            // the lookups.
            get { return Entity == null ? null : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public DateTime? ReportDate
        {
            // The date is validated only for null, so any non-null date passes.
            get { return Entity == null ? null : Entity.ReportDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }

        public DateTime? UpdatedDate
        {
            get { return Entity == null ? null : Entity.UpdatedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedDate, value))
                    {
                        Entity.UpdatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedDate);
                }
            }
        }

        public string CreatedBy
        {
            get { return Entity == null ? null : Entity.CreatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        public DateTime? IncidentDateTime
        {
            get { return Entity == null ? null : Entity.IncidentDateTime; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncidentDateTime, value))
                    {
                        Entity.IncidentDateTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncidentDateTime);
                }
            }
        }

        public string SafetyOfficer
        {
            get { return Entity == null ? null : Entity.SafetyOfficer; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SafetyOfficer, value))
                    {
                        Entity.SafetyOfficer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SafetyOfficer);
                }
            }
        }

        public string ParentReportId
        {
            // ParentReportId is read by GetLookups to decide whether to fetch the linked report,
            // and written by the parent lookup's selection callback.
            get { return Entity == null ? null : Entity.ParentReportId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentReportId, value))
                    {
                        Entity.ParentReportId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentReportId);
                }
            }
        }

        public string ClassificationId
        {
            // GetClassificationLookup matches this value against the loaded list. The
            // SelectedClassification setter does not write it back.
            get { return Entity == null ? null : Entity.ClassificationId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClassificationId, value))
                    {
                        Entity.ClassificationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClassificationId);
                }
            }
        }

        public string Classification
        {
            // The classification text is stored independently of ClassificationId, and nothing in
            // this class keeps the two in step.
            get { return Entity == null ? null : Entity.Classification; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Classification, value))
                    {
                        Entity.Classification = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Classification);
                }
            }
        }

        public string MasterName
        {
            get { return Entity == null ? null : Entity.MasterName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MasterName, value))
                    {
                        Entity.MasterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MasterName);
                }
            }
        }

        public string ShipRefNo
        {
            get { return Entity == null ? null : Entity.ShipRefNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipRefNo, value))
                    {
                        Entity.ShipRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipRefNo);
                }
            }
        }

        public string PotentialSeverityId
        {
            // The potential and actual severity ids each hold a value picked from SeverityLookup.
            get { return Entity == null ? null : Entity.PotentialSeverityId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PotentialSeverityId, value))
                    {
                        Entity.PotentialSeverityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PotentialSeverityId);
                }
            }
        }

        public string ActualSeverityId
        {
            get { return Entity == null ? null : Entity.ActualSeverityId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualSeverityId, value))
                    {
                        Entity.ActualSeverityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualSeverityId);
                }
            }
        }

        public string ShipLocationId
        {
            // This value decides whether the free-text other location is shown and required, both
            // at load and on each change.
            get { return Entity == null ? null : Entity.ShipLocationId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipLocationId, value))
                    {
                        Entity.ShipLocationId = value;
                        AddConditionalIsDirty();
                        // The change hook runs only on a real change, after the entity holds the
                        // new value, so it reads the new location.
                        OnShipLocationIdChanged();
                    }
                    RaisePropertyChanged(() => ShipLocationId);
                }
            }
        }

        public string OtherShipLocation
        {
            // OnShipLocationIdChanged sets this to null on every ship location change, through
            // this setter.
            get { return Entity == null ? null : Entity.OtherShipLocation; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OtherShipLocation, value))
                    {
                        Entity.OtherShipLocation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OtherShipLocation);
                }
            }
        }

        public string VesselLocationId
        {
            // This value drives ShowHideLocationFields, the port lookup setup and whether
            // manoeuvring options are loaded.
            get { return Entity == null ? null : Entity.VesselLocationId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselLocationId, value))
                    {
                        Entity.VesselLocationId = value;
                        AddConditionalIsDirty();
                        // The hook clears position, port and manoeuvring values and rebuilds the
                        // visible fields only when the location really changes, so reassigning the
                        // same value keeps entered data.
                        OnVesselLocationIdChanged();
                    }
                    RaisePropertyChanged(() => VesselLocationId);
                }
            }
        }

        public string ManoeuvringId
        {
            // ClearVesselLocationFields sets this to null whenever the vessel location changes.
            get { return Entity == null ? null : Entity.ManoeuvringId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManoeuvringId, value))
                    {
                        Entity.ManoeuvringId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManoeuvringId);
                }
            }
        }

        public string PortId
        {
            // The port lookup callback writes this value; PortName and CountryId below are only
            // read when a port lookup is built.
            get { return Entity == null ? null : Entity.PortId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }

        public string PortName
        {
            get { return Entity == null ? null : Entity.PortName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        public string CountryId
        {
            get { return Entity == null ? null : Entity.CountryId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }

        public string DockName
        {
            get { return Entity == null ? null : Entity.DockName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DockName, value))
                    {
                        Entity.DockName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DockName);
                }
            }
        }

        public string LocationName
        {
            get { return Entity == null ? null : Entity.LocationName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationName, value))
                    {
                        Entity.LocationName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationName);
                }
            }
        }

        public short? LatitudeDegrees
        {
            // The latitude and longitude degrees, minutes and indicators are cleared together by
            // ClearVesselLocationFields.
            get { return Entity == null ? null : Entity.LatitudeDegrees; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeDegrees, value))
                    {
                        Entity.LatitudeDegrees = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatitudeDegrees);
                }
            }
        }

        public short? LatitudeMin
        {
            get { return Entity == null ? null : Entity.LatitudeMin; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeMin, value))
                    {
                        Entity.LatitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatitudeMin);
                }
            }
        }

        public string LatitudeInd
        {
            get { return Entity == null ? null : Entity.LatitudeInd; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeInd, value))
                    {
                        Entity.LatitudeInd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatitudeInd);
                }
            }
        }

        public short? LongDegrees
        {
            get { return Entity == null ? null : Entity.LongDegrees; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongDegrees, value))
                    {
                        Entity.LongDegrees = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongDegrees);
                }
            }
        }

        public short? LongMin
        {
            get { return Entity == null ? null : Entity.LongMin; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongMin, value))
                    {
                        Entity.LongMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongMin);
                }
            }
        }

        public string LongInd
        {
            get { return Entity == null ? null : Entity.LongInd; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongInd, value))
                    {
                        Entity.LongInd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongInd);
                }
            }
        }

        public bool IsDayLight
        {
            // Without an entity this reads as false, not null, because the property is a
            // non-nullable bool.
            get { return Entity == null ? false : Entity.IsDayLight; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDayLight, value))
                    {
                        Entity.IsDayLight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDayLight);
                }
            }
        }

        public bool IsAshore
        {
            // Besides triggering its hook, this value selects group C or D for vessel locations
            // and the ashore or onboard filter for ship locations.
            get { return Entity == null ? false : Entity.IsAshore; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAshore, value))
                    {
                        Entity.IsAshore = value;
                        AddConditionalIsDirty();
                        // The ashore hook reloads the locations only on a real change, so
                        // reassigning the same value does not trigger a reload.
                        OnIsAshoreChanged();
                    }
                    RaisePropertyChanged(() => IsAshore);
                }
            }
        }

        public string Description
        {
            get { return Entity == null ? null : Entity.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string EquipmentType
        {
            // OnIsEquipmentFailureChanged sets this to null through the setter when the answer
            // changes to No.
            get { return Entity == null ? null : Entity.EquipmentType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipmentType, value))
                    {
                        Entity.EquipmentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentType);
                }
            }
        }

        public bool CollisionStationary
        {
            get { return Entity == null ? false : Entity.CollisionStationary; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CollisionStationary, value))
                    {
                        Entity.CollisionStationary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CollisionStationary);
                }
            }
        }

        public DateTime? ClosedDate
        {
            get { return Entity == null ? null : Entity.ClosedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClosedDate, value))
                    {
                        Entity.ClosedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosedDate);
                }
            }
        }

        public string MsqComments
        {
            // SetClosureComments prefers this comment when it has text and falls back to the fleet
            // manager comment otherwise.
            get { return Entity == null ? null : Entity.MsqComments; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MsqComments, value))
                    {
                        Entity.MsqComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MsqComments);
                }
            }
        }

        public string FleetManagerComments
        {
            get { return Entity == null ? null : Entity.FleetManagerComments; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FleetManagerComments, value))
                    {
                        Entity.FleetManagerComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetManagerComments);
                }
            }
        }

        public string ReportTypeId
        {
            // The report type is read at load for the collision and equipment flags and when
            // classifications are requested. The setter has no hook, so a later change recomputes
            // neither.
            get { return Entity == null ? null : Entity.ReportTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportTypeId, value))
                    {
                        Entity.ReportTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportTypeId);
                }
            }
        }

        public DateTime? MsqCommentDate
        {
            get { return Entity == null ? null : Entity.MsqCommentDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MsqCommentDate, value))
                    {
                        Entity.MsqCommentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MsqCommentDate);
                }
            }
        }

        public DateTime? FleetManagerCommentDate
        {
            get { return Entity == null ? null : Entity.FleetManagerCommentDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FleetManagerCommentDate, value))
                    {
                        Entity.FleetManagerCommentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetManagerCommentDate);
                }
            }
        }

        public bool? IsEquipmentFailure
        {
            // This is a three-state answer: null means not answered, and CreateValidations treats
            // that as an error.
            get { return Entity == null ? null : Entity.IsEquipmentFailure; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsEquipmentFailure, value))
                    {
                        Entity.IsEquipmentFailure = value;
                        AddConditionalIsDirty();
                        // The hook runs only on a real change, so a No chosen again does not clear
                        // the category a second time.
                        OnIsEquipmentFailureChanged();
                    }
                    RaisePropertyChanged(() => IsEquipmentFailure);
                }
            }
        }

        public string ShipLocation
        {
            get { return Entity == null ? null : Entity.ShipLocation; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipLocation, value))
                    {
                        Entity.ShipLocation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipLocation);
                }
            }
        }

        public bool? ImdEquipRequired
        {
            // OnInitialised and SetViewMode read this flag. Changing it afterwards does not
            // re-lock the equipment choice until SetViewMode runs again.
            get { return Entity == null ? null : Entity.ImdEquipRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImdEquipRequired, value))
                    {
                        Entity.ImdEquipRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImdEquipRequired);
                }
            }
        }

        public string InvestigateName
        {
            get { return Entity == null ? null : Entity.InvestigateName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvestigateName, value))
                    {
                        Entity.InvestigateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvestigateName);
                }
            }
        }

        public string InvestigateRank
        {
            get { return Entity == null ? null : Entity.InvestigateRank; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvestigateRank, value))
                    {
                        Entity.InvestigateRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvestigateRank);
                }
            }
        }

        public string InvestigateRankName
        {
            get { return Entity == null ? null : Entity.InvestigateRankName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvestigateRankName, value))
                    {
                        Entity.InvestigateRankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvestigateRankName);
                }
            }
        }

        public string ActivityPerformedId
        {
            get { return Entity == null ? null : Entity.ActivityPerformedId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActivityPerformedId, value))
                    {
                        Entity.ActivityPerformedId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityPerformedId);
                }
            }
        }

        public string ActivityPerformedDesc
        {
            get { return Entity == null ? null : Entity.ActivityPerformedDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActivityPerformedDesc, value))
                    {
                        Entity.ActivityPerformedDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityPerformedDesc);
                }
            }
        }

        public string ReportTitle
        {
            // The title is required and checked by the whitespace-as-blank rule.
            get { return Entity == null ? null : Entity.ReportTitle; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportTitle, value))
                    {
                        Entity.ReportTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportTitle);
                }
            }
        }

        public bool? IsBlackoutOccurence
        {
            // The three incident flags below are three-state like the equipment answer.
            // OnInitialised derives their Yes and No radio flags only when a value is stored.
            get { return Entity == null ? null : Entity.IsBlackoutOccurence; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsBlackoutOccurence, value))
                    {
                        Entity.IsBlackoutOccurence = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBlackoutOccurence);
                }
            }
        }

        public bool? IsLossOfPropulsion
        {
            get { return Entity == null ? null : Entity.IsLossOfPropulsion; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsLossOfPropulsion, value))
                    {
                        Entity.IsLossOfPropulsion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLossOfPropulsion);
                }
            }
        }

        public bool? IsLossOfManoeuvrability
        {
            get { return Entity == null ? null : Entity.IsLossOfManoeuvrability; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsLossOfManoeuvrability, value))
                    {
                        Entity.IsLossOfManoeuvrability = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLossOfManoeuvrability);
                }
            }
        }

        public bool? IsCargoRelated
        {
            // The cargo answer is required only while ShowCargoRelatedFlag is true.
            get { return Entity == null ? null : Entity.IsCargoRelated; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCargoRelated, value))
                    {
                        Entity.IsCargoRelated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCargoRelated);
                }
            }
        }

        public DateTime? CreatedDate
        {
            get { return Entity == null ? null : Entity.CreatedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

        public string ImrMSQ
        {
            get { return Entity == null ? null : Entity.ImrMSQ; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImrMSQ, value))
                    {
                        Entity.ImrMSQ = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImrMSQ);
                }
            }
        }

        public string ImrFleetManager
        {
            get { return Entity == null ? null : Entity.ImrFleetManager; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImrFleetManager, value))
                    {
                        Entity.ImrFleetManager = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImrFleetManager);
                }
            }
        }
        
        #endregion
        #region Property Processors
        /// <summary>
        /// Derives the visibility flags and the Yes/No radio states from the loaded entity and
        /// builds the validations, in that order, so the first validation pass sees the derived
        /// flags.
        /// </summary>
        private void OnInitialised()
        {
            // Both report-type flags compare ReportTypeId against the key of a HazOccTypeCodes
            // member. For any other type, both end false.
            _showCollisionStationary = ReportTypeId == EnumsHelper.GetKeyValue(HazOccTypeCodes.Collision);
            RaisePropertyChanged(() => ShowCollisionStationary);
            _showEquipmentType = ReportTypeId == EnumsHelper.GetKeyValue(HazOccTypeCodes.Equipment_Failure);
            RaisePropertyChanged(() => ShowEquipmentType);
            // This duplicates the rule in OnShipLocationIdChanged, so load and later edits decide
            // visibility the same way.
            _showShipsLocationOther = ShipLocationId == EnumsHelper.GetKeyValue(HazOccStatCodes.Others) ||
                                      ShipLocationId ==
                                      EnumsHelper.GetKeyValue(HazOccStatCodes.Main_Switchboard_Engine_Control_Room);
            RaisePropertyChanged(() => ShowShipsLocationOther);
            // When the equipment answer is required and still unset, it defaults to Yes; it is
            // written to the entity field directly, so the entity is not marked dirty and
            // OnIsEquipmentFailureChanged does not run.
            if (!IsEquipmentFailure.HasValue && Convert.ToBoolean(ImdEquipRequired))
            {
                // Nothing marks the entity dirty here, so a freshly opened report with a required
                // equipment answer is not treated as edited.
                Entity.IsEquipmentFailure = true;
            }
            // The Yes and No flags are set only when an answer exists; with a null answer both
            // stay false, so neither radio button is checked.
            if (IsEquipmentFailure != null)
            {
                // Convert.ToBoolean on a bool? gives false for null, but the null check above
                // means it only sees true or false here.
                _isEquipmentFailureYes = Convert.ToBoolean(IsEquipmentFailure);
                RaisePropertyChanged(() => IsEquipmentFailureYes);
                _isEquipmentFailureNo = !Convert.ToBoolean(IsEquipmentFailure);
                RaisePropertyChanged(() => IsEquipmentFailureNo);
            }

            if (IsBlackoutOccurence != null)
            {
                // The blackout, propulsion, manoeuvrability and cargo pairs follow the same
                // pattern as the equipment pair: each is set only when its answer is non-null.
                _isBlackoutOccurenceYes = Convert.ToBoolean(IsBlackoutOccurence);
                RaisePropertyChanged(() => IsBlackoutOccurenceYes);
                _isBlackoutOccurenceNo = !Convert.ToBoolean(IsBlackoutOccurence);
                RaisePropertyChanged(() => IsBlackoutOccurenceNo);
            }
            if (IsLossOfPropulsion != null)
            {
                _isLossOfPropulsionYes = Convert.ToBoolean(IsLossOfPropulsion);
                RaisePropertyChanged(() => IsLossOfPropulsionYes);
                _isLossOfPropulsionNo = !Convert.ToBoolean(IsLossOfPropulsion);
                RaisePropertyChanged(() => IsLossOfPropulsionNo);
            }
            if (IsLossOfManoeuvrability != null)
            {
                _isLossOfManoeuvrabilityYes = Convert.ToBoolean(IsLossOfManoeuvrability);
                RaisePropertyChanged(() => IsLossOfManoeuvrabilityYes);
                _isLossOfManoeuvrabilityNo = !Convert.ToBoolean(IsLossOfManoeuvrability);
                RaisePropertyChanged(() => IsLossOfManoeuvrabilityNo);
            }
            if (IsCargoRelated != null)
            {
                _isCargoRelatedYes = Convert.ToBoolean(IsCargoRelated);
                RaisePropertyChanged(() => IsCargoRelatedYes);
                _isCargoRelatedNo = !Convert.ToBoolean(IsCargoRelated);
                RaisePropertyChanged(() => IsCargoRelatedNo);
            }
            // A required equipment answer locks the Yes/No choice; SetViewMode applies the same
            // rule again and also locks it in view mode.
            _isEquipmentFailureEnabled = !Convert.ToBoolean(ImdEquipRequired);
            RaisePropertyChanged(() => IsEquipmentFailureEnabled);

            // At load the location fields are shown without being cleared first, so stored
            // position, port and manoeuvring values stay as loaded.
            ShowHideLocationFields();

            // Every vessel location that shows the port field gets a port lookup at load.
            if (VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Under_Way_River_Canal) ||
                VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Not_Moored_At_Sea) ||
                VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.In_Port) ||
                VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Not_Moored))
            {
                // This is the same set of four locations for which ShowHideLocationFields shows
                // the port field.
                InitialsePortLookup();
            }

            // The parent-report lookup is built once and reused; later calls leave an existing
            // instance in place.
            InitialiseHazoccLookup();
            
            // Validations are registered last, so rules that read ShowShipsLocationOther and the
            // Yes flags see values already derived from the entity.
            CreateValidations();
        }

        /// <summary>
        /// Changing the location on the ship always clears the free-text other location, even when
        /// the new value still shows that field.
        /// </summary>
        private void OnShipLocationIdChanged()
        {
            // This goes through the property setter, so a stored other location marks the entity
            // dirty when it is cleared.
            OtherShipLocation = null;
            // The free-text field is shown for both the Others code and the main switchboard /
            // engine control room code.
            _showShipsLocationOther = ShipLocationId == EnumsHelper.GetKeyValue(HazOccStatCodes.Others) ||
                                      ShipLocationId ==
                                      EnumsHelper.GetKeyValue(HazOccStatCodes.Main_Switchboard_Engine_Control_Room);
            // The flag is written directly and announced here, so validations that read
            // ShowShipsLocationOther see the new value.
            RaisePropertyChanged(() => ShowShipsLocationOther);
        }

        /// <summary>
        /// Clearing runs before the show/hide pass, because the clear resets every visibility flag
        /// and the pass then turns the right ones back on.
        /// </summary>
        private void OnVesselLocationIdChanged()
        {
            // The clear also resets the port lookup selection, which in turn sets PortId to null
            // through the lookup callback.
            ClearVesselLocationFields();
            ShowHideLocationFields();

            // For these two locations the port lookup is rebuilt each time. Because PortId has
            // just been cleared, it starts with no selection.
            if (VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.In_Port) ||
                VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Not_Moored))
            {
                InitialsePortLookup();
            }

            if (VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Under_Way_River_Canal) ||
                VesselLocationId == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Not_Moored_At_Sea))
            {
                // These two locations need both a new empty port lookup and a fresh manoeuvring
                // option list.
                InitialsePortLookup();
                // A new token is made without releasing the current one, and the manoeuvring task
                // is not awaited; the options list is filled when the call returns.
                var manoeuvringOptionsTask = GetManoeuvringOptionsLookup(CreateCurrentCancelationToken());
            }
        }
        

        /// <summary>
        /// Switching between ashore and onboard reloads the vessel location list from the other
        /// stat-code group and filters the ship location list again; the reload is not awaited, so
        /// ReportLocations briefly keeps the old group.
        /// </summary>
        private void OnIsAshoreChanged()
        {
            // The show and hide pass reads only VesselLocationId, so here it reapplies the flags
            // for the current location.
            ShowHideLocationFields();
            // A new token is created without releasing the current one, and the call is not
            // awaited, so the busy count and ReportLocations update when the reload finishes.
            var vesselLocationsTask = GetVesselLocations(CreateCurrentCancelationToken());
            // This filters the list already loaded, so no new call is made; if the list has not
            // arrived yet, nothing changes until GetShipsLocationLookup finishes.
            ChangeShipLocation();
        }

        /// <summary>
        /// This runs from the IsEquipmentFailure setter, only when the stored answer has actually
        /// changed.
        /// </summary>
        private void OnIsEquipmentFailureChanged()
        {
            // Only an explicit No clears the equipment category; Yes or null keeps it.
            if (IsEquipmentFailure != null && !IsEquipmentFailure.Value)
            {
                // The category is cleared through its setter, so the entity is marked dirty and
                // the category validation is re-evaluated against the new value.
                EquipmentType = null;
            }
        }

        #endregion

        /// <summary>
        /// This comment is held only on the view model, so editing it neither marks the entity
        /// dirty nor reaches ExecuteSave.
        /// </summary>
        public string ClosureComments
        {
            get { return _closureComments; }
            set
            {
                _closureComments = value;
                RaisePropertyChanged(() => ClosureComments);
            }
        }

        /// <summary>
        /// SetClosureComments writes the backing field directly. This setter is for other callers.
        /// </summary>
        public bool IsClosureCommentVisible
        {
            get { return _isClosureCommentVisible; }
            set
            {
                _isClosureCommentVisible = value;
                RaisePropertyChanged(() => IsClosureCommentVisible);
            }
        }

        /// <summary>
        /// Reassigning the list replaces the reference as a whole. Cleanup later empties whatever
        /// list is held at that time.
        /// </summary>
        public List<IncidentClassifications> ClassificationLookup
        {
            get { return _classificationLookup; }
            set
            {
                _classificationLookup = value;
                RaisePropertyChanged(() => ClassificationLookup);
            }
        }

        /// <summary>
        /// SetClosureComments does not touch this; GetClassificationLookup assigns it after each
        /// load.
        /// </summary>
        public IncidentClassifications SelectedClassification
        {
            get { return _selectedClassification; }
            set
            {
                _selectedClassification = value;
                RaisePropertyChanged(() => SelectedClassification);
            }
        }

        /// <summary>
        /// The severity choices serve both the potential and the actual severity selection.
        /// </summary>
        public List<Lookup> SeverityLookup
        {
            get { return _severityLookup; }
            set
            {
                _severityLookup = value;
                RaisePropertyChanged(() => SeverityLookup);
            }
        }

        public List<Lookup> EquipmentTypeLookup
        {
            get { return _equipmentTypeLookup; }
            set
            {
                _equipmentTypeLookup = value;
                RaisePropertyChanged(() => EquipmentTypeLookup);
            }
        }

        /// <summary>
        /// The two report-type visibility setters only store the flag and announce it, and do not
        /// change the entity.
        /// </summary>
        public bool ShowEquipmentType
        {
            get { return _showEquipmentType; }
            set
            {
                _showEquipmentType = value;
                RaisePropertyChanged(() => ShowEquipmentType);
            }
        }

        public bool ShowCollisionStationary
        {
            get { return _showCollisionStationary; }
            set
            {
                _showCollisionStationary = value;
                RaisePropertyChanged(() => ShowCollisionStationary);
            }
        }

        /// <summary>
        /// The other-location validation reads this flag, so changing it changes whether
        /// OtherShipLocation is required.
        /// </summary>
        public bool ShowShipsLocationOther
        {
            get { return _showShipsLocationOther; }
            set
            {
                _showShipsLocationOther = value;
                RaisePropertyChanged(() => ShowShipsLocationOther);
            }
        }

        /// <summary>
        /// The vessel-location list reflects the ashore setting in force when its last load
        /// started.
        /// </summary>
        public List<Lookup> ReportLocations
        {
            get { return _reportLocations; }
            set
            {
                _reportLocations = value;
                RaisePropertyChanged(() => ReportLocations);
            }
        }

        /// <summary>
        /// ChangeShipLocation always assigns a new filtered list here and leaves the source list
        /// untouched.
        /// </summary>
        public List<Lookup> ShipsLocation
        {
            get { return _shipsLocation; }
            set
            {
                _shipsLocation = value;
                RaisePropertyChanged(() => ShipsLocation);
            }
        }

        /// <summary>
        /// Manoeuvring options are loaded only for the two locations that show the manoeuvring
        /// field.
        /// </summary>
        public List<Lookup> ManoeuvringOptions
        {
            get { return _manoeuvringOptions; }
            set
            {
                _manoeuvringOptions = value;
                RaisePropertyChanged(() => ManoeuvringOptions);
            }
        }

        /// <summary>
        /// The four location visibility setters only store the flag and announce it.
        /// ShowHideLocationFields and ClearVesselLocationFields drive all their changes in this
        /// class.
        /// </summary>
        public bool ShowPort
        {
            get { return _showPort; }
            set
            {
                _showPort = value;
                RaisePropertyChanged(() => ShowPort);
            }
        }

        public bool ShowLocationName
        {
            get { return _showLocationName; }
            set
            {
                _showLocationName = value;
                RaisePropertyChanged(() => ShowLocationName);
            }
        }

        public bool ShowLongLat
        {
            get { return _showLongLat; }
            set
            {
                _showLongLat = value;
                RaisePropertyChanged(() => ShowLongLat);
            }
        }

        public bool ShowManeuvering
        {
            get { return _showManeuvering; }
            set
            {
                _showManeuvering = value;
                RaisePropertyChanged(() => ShowManeuvering);
            }
        }

        /// <summary>
        /// ShowHideLocationFields assigns captions through this setter, so each assignment raises a
        /// notice even when the text is unchanged.
        /// </summary>
        public string LocationLookupLabel
        {
            get { return _locationLookupLabel; }
            set
            {
                _locationLookupLabel = value;
                RaisePropertyChanged(() => LocationLookupLabel);
            }
        }

        /// <summary>
        /// InitialsePortLookup replaces the lookup held here each time it runs.
        /// </summary>
        public PortLookupControlViewModel PortLookup
        {
            get { return _portLookup; }
            set
            {
                _portLookup = value;
                RaisePropertyChanged(() => PortLookup);
            }
        }

        /// <summary>
        /// InitialiseHazoccLookup assigns this only while it is null, and Cleanup sets the field
        /// back to null.
        /// </summary>
        public HazOccControlViewModel HazOccLookup
        {
            get { return _hazOccLookup; }
            set
            {
                _hazOccLookup = value;
                RaisePropertyChanged(() => HazOccLookup);
            }
        }

        /// <summary>
        /// The setter only stores the radio flag and announces it. IsEquipmentFailure itself is not
        /// changed here, and the equipment-category rule reads this flag.
        /// </summary>
        public bool IsEquipmentFailureYes
        {
            get { return _isEquipmentFailureYes; }
            set
            {
                _isEquipmentFailureYes = value;
                RaisePropertyChanged(() => IsEquipmentFailureYes);
            }
        }

        public bool IsEquipmentFailureNo
        {
            get { return _isEquipmentFailureNo; }
            set
            {
                _isEquipmentFailureNo = value;
                RaisePropertyChanged(() => IsEquipmentFailureNo);
            }
        }

        public string ShipLocationLabel
        {
            get { return _shipLocationLabel; }
            set
            {
                _shipLocationLabel = value;
                RaisePropertyChanged(() => ShipLocationLabel);
            }
        }

        /// <summary>
        /// The Yes and No flag pairs below store radio state only. OnInitialised sets them from the
        /// stored answers, writing their fields directly.
        /// </summary>
        public bool IsBlackoutOccurenceYes
        {
            get { return _isBlackoutOccurenceYes; }
            set
            {
                _isBlackoutOccurenceYes = value;
                RaisePropertyChanged(() => IsBlackoutOccurenceYes);
            }
        }

        public bool IsBlackoutOccurenceNo
        {
            get { return _isBlackoutOccurenceNo; }
            set
            {
                _isBlackoutOccurenceNo = value;
                RaisePropertyChanged(() => IsBlackoutOccurenceNo);
            }
        }

        public bool IsLossOfPropulsionYes
        {
            get { return _isLossOfPropulsionYes; }
            set
            {
                _isLossOfPropulsionYes = value;
                RaisePropertyChanged(() => IsLossOfPropulsionYes);
            }
        }

        public bool IsLossOfPropulsionNo
        {
            get { return _isLossOfPropulsionNo; }
            set
            {
                _isLossOfPropulsionNo = value;
                RaisePropertyChanged(() => IsLossOfPropulsionNo);
            }
        }

        public bool IsLossOfManoeuvrabilityYes
        {
            get { return _isLossOfManoeuvrabilityYes; }
            set
            {
                _isLossOfManoeuvrabilityYes = value;
                RaisePropertyChanged(() => IsLossOfManoeuvrabilityYes);
            }
        }

        public bool IsLossOfManoeuvrabilityNo
        {
            get { return _isLossOfManoeuvrabilityNo; }
            set
            {
                _isLossOfManoeuvrabilityNo = value;
                RaisePropertyChanged(() => IsLossOfManoeuvrabilityNo);
            }
        }

        public bool IsCargoRelatedYes
        {
            get { return _isCargoRelatedYes; }
            set
            {
                _isCargoRelatedYes = value;
                RaisePropertyChanged(() => IsCargoRelatedYes);
            }
        }

        public bool IsCargoRelatedNo
        {
            get { return _isCargoRelatedNo; }
            set
            {
                _isCargoRelatedNo = value;
                RaisePropertyChanged(() => IsCargoRelatedNo);
            }
        }

        /// <summary>
        /// When this is true, the cargo answer becomes required in CreateValidations.
        /// </summary>
        public bool ShowCargoRelatedFlag
        {
            get { return _showCargoRelatedFlag; }
            set
            {
                _showCargoRelatedFlag = value;
                RaisePropertyChanged(() => ShowCargoRelatedFlag);
            }
        }

        public bool ShowBlackoutOccurenceFlag
        {
            get { return _showBlackoutOccurenceFlag; }
            set
            {
                _showBlackoutOccurenceFlag = value;
                RaisePropertyChanged(() => ShowBlackoutOccurenceFlag);
            }
        }

        public bool ShowLossOfPropulsionFlag
        {
            get { return _showLossOfPropulsionFlag; }
            set
            {
                _showLossOfPropulsionFlag = value;
                RaisePropertyChanged(() => ShowLossOfPropulsionFlag);
            }
        }

        public bool ShowLossOfManoeuvrabilityFlag
        {
            get { return _showLossOfManoeuvrabilityFlag; }
            set
            {
                _showLossOfManoeuvrabilityFlag = value;
                RaisePropertyChanged(() => ShowLossOfManoeuvrabilityFlag);
            }
        }

        /// <summary>
        /// SetClosureComments replaces this list only when some role maps to Closed. Cleanup
        /// empties it and drops the reference.
        /// </summary>
        public List<string> ActionedByRoleNames
        {
            get { return _actionedByRoleNames; }
            set
            {
                _actionedByRoleNames = value;
                RaisePropertyChanged(() => ActionedByRoleNames);
            }
        }

        /// <summary>
        /// Only SetClosureComments sets this from the workflow, writing the field directly and
        /// raising the notice itself.
        /// </summary>
        public bool IsSingleApprovalClosureComment
        {
            get { return _isSingleApprovalClosureComment; }
            set
            {
                _isSingleApprovalClosureComment = value;
                RaisePropertyChanged(() => IsSingleApprovalClosureComment);
            }
        }

        public bool IsTwoApprovalClosureComment
        {
            get { return _isTwoApprovalClosureComment; }
            set
            {
                _isTwoApprovalClosureComment = value;
                RaisePropertyChanged(() => IsTwoApprovalClosureComment);
            }
        }

        /// <summary>
        /// Only the setters change these approval comments, and they are not written to the entity.
        /// </summary>
        public string FirstApprovalClosureComment
        {
            get { return _firstApprovalClosureComment; }
            set
            {
                _firstApprovalClosureComment = value;
                RaisePropertyChanged(() => FirstApprovalClosureComment);
            }
        }

        public string SecondApprovalClosureComment
        {
            get { return _secondApprovalClosureComment; }
            set
            {
                _secondApprovalClosureComment = value;
                RaisePropertyChanged(() => SecondApprovalClosureComment);
            }
        }

        /// <summary>
        /// These availability flags start false and change only through their setters.
        /// </summary>
        public bool IsFirstApproverCommentsAvailable
        {
            get { return _isFirstApproverCommentsAvailable; }
            set
            {
                _isFirstApproverCommentsAvailable = value;
                RaisePropertyChanged(() => IsFirstApproverCommentsAvailable);
            }
        }

        public bool IsSecondApproverCommentsAvailable
        {
            get { return _isSecondApproverCommentsAvailable; }
            set
            {
                _isSecondApproverCommentsAvailable = value;
                RaisePropertyChanged(() => IsSecondApproverCommentsAvailable);
            }
        }

        /// <summary>
        /// This property is read-only, so the view cannot set it. OnInitialised and SetViewMode
        /// raise its change notice by hand.
        /// </summary>
        public bool IsEquipmentFailureEnabled
        {
            get { return _isEquipmentFailureEnabled; }
        }
    }
}
