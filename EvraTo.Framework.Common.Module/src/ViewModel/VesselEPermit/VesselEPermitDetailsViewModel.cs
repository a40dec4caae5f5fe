/*
 * Wraps a vessel e-permit details record for editing on a details screen, exposing its fields as
 * change-notifying properties that write straight through to the entity and mark the record dirty.
 * Alongside the flat fields it keeps a working list of permit sections, a crew collection view
 * model and a JSA lookup, which callers build after construction through AddSections,
 * InitialiseCrewData and InitialiseJsaLookup. Property validation rules are registered once per
 * instance in the constructors, and Validate adds a crew check on top of them. Before saving,
 * SetSave copies back only new or changed crew and only unlocked sections onto the entity, locking
 * those sections when the status is not Open. ExecuteSave then hands the entity to the marine API.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselEPermit
{
/// <summary>
/// ViewModel Details screen for VesselEPermitDetails
/// </summary>
public partial class VesselEPermitDetailsViewModel : BaseEntityWrapper<Framework.Common.Model.Marine.VesselEPermit.VesselEPermitDetails>
{
        /// <summary>
        /// Wraps an existing entity; unlike the constructor that builds a new VesselEPermitDetails,
        /// it passes false as the third base argument and does not call OnCreated, only the
        /// validation setup.
        /// </summary>
        public VesselEPermitDetailsViewModel(Framework.Common.Model.Marine.VesselEPermit.VesselEPermitDetails entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Registers the property validation rules; each constructor calls this exactly once,
            // so every instance gets one set of rules.
            OnInitialised();
        }

 #region External Action Events

     /// <summary>
     /// Callback handed to the crew collection when InitialiseCrewData creates it; the field's
     /// value is read at that moment, so it must be assigned before that call for the crew list to
     /// use it. Cleanup sets it back to null.
     /// </summary>
     public System.Action RaiseExternalChanges;
     /// <summary>
     /// Invoked from OnPermitStartDateChanged each time a new permit start date is stored; with no
     /// handler attached nothing happens.
     /// </summary>
     public System.Action FromDateChanged;


#endregion

#region Variables

    /// <summary>
    /// Working list of permit sections, kept apart from Entity.SectionList: AddSections fills it,
    /// SetJsonData edits entries in place, and SetSave copies the unlocked ones onto the entity.
    /// SetSave clears the entity's list, so this must never be the same list object; both fill
    /// paths build a new list.
    /// </summary>
    List<VesselEPermitSectionDetail> _sectionList;
    /// <summary>
    /// Created on demand by InitialiseJsaLookup and kept until Cleanup.
    /// </summary>
    EvraTo.Framework.Common.Module.ViewModel.Lookups.JSALookupControlViewModel _jsaLookup;
    /// <summary>
    /// Crew rows for the permit; SetSave reads it to choose which crew records go back on the
    /// entity, and Validate checks it when crew is required.
    /// </summary>
    VesselEPermitCrewCollectionViewModel _crewList;
    /// <summary>
    /// Backing field for SelectedLocation; choosing a location also copies its PigId onto the
    /// entity.
    /// </summary>
    EvraTo.Framework.Common.Module.ViewModel.WorkPlanning.WorkPlanningLocationDetailViewModel _selectedLocation;
    MaintenanceAttributeLookupViewModel _selectedProtocol;
    /// <summary>
    /// Flags set by the owner of this view model; IsCrewListRequired is read only by Validate and
    /// IsJsaRequired only by the LinkedJsaId rule, and both are ignored when SsmId is filled in.
    /// </summary>
    bool _isCrewListRequired;
    bool _isJsaRequired;

#endregion
 #region Constructor

        /// <summary>
        /// Starts a blank permit by wrapping a new VesselEPermitDetails; here isStartMarkingDirty
        /// defaults to true, while the wrapping constructor requires it.
        /// </summary>
        public VesselEPermitDetailsViewModel(INavigationContext context, bool isStartMarkingDirty = true) : 
               base(new VesselEPermitDetails(), context, true, isStartMarkingDirty, true)
        {
                      
            OnCreated();
            OnInitialised();
        }

#endregion





#region Properties

        ///<summary>
        /// The 'EphId' property representation
        ///</summary>
        public string EphId
        {
            get
            {
                return Entity == null ? null : Entity.EphId;
            }
            set
            {
                // With no entity the setter does nothing at all: no hooks, no dirty flag and no
                // change notification, and the getter returns null.
                if (Entity != null)
                {
                    // The Changing hook receives the value by reference and may replace it before
                    // it is compared and stored.
                    OnEphIdChanging(ref value);
                    // Only a real change stores the value, marks the record dirty and calls the
                    // Changed hook; assigning the current value again skips all three.
                    if (!Equals(Entity.EphId, value))
                    {
                        Entity.EphId = value;
                        AddConditionalIsDirty();
                        OnEphIdChanged();
                    }
                    // Change notification is raised whenever an entity exists, even when the value
                    // was equal and nothing was stored.
                    RaisePropertyChanged(() => EphId);
                }
            }
        }

        ///<summary>
        /// The 'EpmId' property representation
        ///</summary>
        public string EpmId
        {
            get
            {
                return Entity == null ? null : Entity.EpmId;
            }
            set
            {
                if (Entity != null)
                {
                    OnEpmIdChanging(ref value);
                    if (!Equals(Entity.EpmId, value))
                    {
                        Entity.EpmId = value;
                        AddConditionalIsDirty();
                        OnEpmIdChanged();
                    }
                    RaisePropertyChanged(() => EpmId);
                }
            }
        }

        ///<summary>
        /// The 'VesselId' property representation
        ///</summary>
        public string VesselId
        {
            get
            {
                return Entity == null ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    // VesselId is read by InitialiseCrewData, InitialiseJsaLookup and AddSections
                    // at the moment they run, and SetSave stamps it onto each outgoing crew
                    // record, so it should be set before those calls.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        ///<summary>
        /// The 'PermitNo' property representation
        ///</summary>
        public string PermitNo
        {
            get
            {
                return Entity == null ? null : Entity.PermitNo;
            }
            set
            {
                if (Entity != null)
                {
                    OnPermitNoChanging(ref value);
                    // A validation rule rejects a null, empty or whitespace PermitNo;
                    // SetPermitNumberInitial fills it for new permits.
                    if (!Equals(Entity.PermitNo, value))
                    {
                        Entity.PermitNo = value;
                        AddConditionalIsDirty();
                        OnPermitNoChanged();
                    }
                    RaisePropertyChanged(() => PermitNo);
                }
            }
        }

        ///<summary>
        /// The 'ReportDate' property representation
        ///</summary>
        public DateTime? ReportDate
        {
            get
            {
                // default(DateTime?) is null, so a missing entity reads as no date.
                return Entity == null ? default(DateTime?) : Entity.ReportDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnReportDateChanging(ref value);
                    // Equals on two nullable DateTime values treats two nulls as equal and
                    // otherwise compares the full value, so changing only the time part still
                    // counts as a change.
                    if (!Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                        OnReportDateChanged();
                    }
                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }

        ///<summary>
        /// The 'PermitStartDate' property representation
        ///</summary>
        public DateTime? PermitStartDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.PermitStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnPermitStartDateChanging(ref value);
                    // For this property the Changed hook has a body, which raises FromDateChanged
                    // after the new start date is stored.
                    if (!Equals(Entity.PermitStartDate, value))
                    {
                        Entity.PermitStartDate = value;
                        AddConditionalIsDirty();
                        OnPermitStartDateChanged();
                    }
                    RaisePropertyChanged(() => PermitStartDate);
                }
            }
        }

        ///<summary>
        /// The 'PermitEndDate' property representation
        ///</summary>
        public DateTime? PermitEndDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.PermitEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnPermitEndDateChanging(ref value);
                    if (!Equals(Entity.PermitEndDate, value))
                    {
                        Entity.PermitEndDate = value;
                        AddConditionalIsDirty();
                        OnPermitEndDateChanged();
                    }
                    RaisePropertyChanged(() => PermitEndDate);
                }
            }
        }

        ///<summary>
        /// The 'PlanningMeetingFromDate' property representation
        ///</summary>
        public DateTime? PlanningMeetingFromDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.PlanningMeetingFromDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlanningMeetingFromDateChanging(ref value);
                    if (!Equals(Entity.PlanningMeetingFromDate, value))
                    {
                        Entity.PlanningMeetingFromDate = value;
                        AddConditionalIsDirty();
                        OnPlanningMeetingFromDateChanged();
                    }
                    RaisePropertyChanged(() => PlanningMeetingFromDate);
                }
            }
        }

        ///<summary>
        /// The 'PlanningMeetingToDate' property representation
        ///</summary>
        public DateTime? PlanningMeetingToDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.PlanningMeetingToDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlanningMeetingToDateChanging(ref value);
                    if (!Equals(Entity.PlanningMeetingToDate, value))
                    {
                        Entity.PlanningMeetingToDate = value;
                        AddConditionalIsDirty();
                        OnPlanningMeetingToDateChanged();
                    }
                    RaisePropertyChanged(() => PlanningMeetingToDate);
                }
            }
        }

        ///<summary>
        /// The 'PigId' property representation
        ///</summary>
        public string PigId
        {
            get
            {
                return Entity == null ? null : Entity.PigId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPigIdChanging(ref value);
                    // PigId is written by the SelectedLocation setter; setting PigId directly does
                    // not change SelectedLocation.
                    if (!Equals(Entity.PigId, value))
                    {
                        Entity.PigId = value;
                        AddConditionalIsDirty();
                        OnPigIdChanged();
                    }
                    RaisePropertyChanged(() => PigId);
                }
            }
        }

        ///<summary>
        /// The 'MlaIdStatus' property representation
        ///</summary>
        public string MlaIdStatus
        {
            get
            {
                return Entity == null ? null : Entity.MlaIdStatus;
            }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdStatusChanging(ref value);
                    // SetSave compares this value with the key for the Open status; any other
                    // value locks the sections being saved.
                    if (!Equals(Entity.MlaIdStatus, value))
                    {
                        Entity.MlaIdStatus = value;
                        AddConditionalIsDirty();
                        OnMlaIdStatusChanged();
                    }
                    RaisePropertyChanged(() => MlaIdStatus);
                }
            }
        }

        ///<summary>
        /// The 'MlaIdEmergencyProtocol' property representation
        ///</summary>
        public string MlaIdEmergencyProtocol
        {
            get
            {
                return Entity == null ? null : Entity.MlaIdEmergencyProtocol;
            }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdEmergencyProtocolChanging(ref value);
                    // Written by the SelectedProtocol setter from the chosen attribute, and set to
                    // null when that selection is cleared.
                    if (!Equals(Entity.MlaIdEmergencyProtocol, value))
                    {
                        Entity.MlaIdEmergencyProtocol = value;
                        AddConditionalIsDirty();
                        OnMlaIdEmergencyProtocolChanged();
                    }
                    RaisePropertyChanged(() => MlaIdEmergencyProtocol);
                }
            }
        }

        ///<summary>
        /// The 'EmergencyProtocolDescription' property representation
        ///</summary>
        public string EmergencyProtocolDescription
        {
            get
            {
                return Entity == null ? null : Entity.EmergencyProtocolDescription;
            }
            set
            {
                if (Entity != null)
                {
                    OnEmergencyProtocolDescriptionChanging(ref value);
                    if (!Equals(Entity.EmergencyProtocolDescription, value))
                    {
                        Entity.EmergencyProtocolDescription = value;
                        AddConditionalIsDirty();
                        OnEmergencyProtocolDescriptionChanged();
                    }
                    RaisePropertyChanged(() => EmergencyProtocolDescription);
                }
            }
        }

        ///<summary>
        /// The 'ResponsibleOfficeUserId' property representation
        ///</summary>
        public string ResponsibleOfficeUserId
        {
            get
            {
                return Entity == null ? null : Entity.ResponsibleOfficeUserId;
            }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleOfficeUserIdChanging(ref value);
                    if (!Equals(Entity.ResponsibleOfficeUserId, value))
                    {
                        Entity.ResponsibleOfficeUserId = value;
                        AddConditionalIsDirty();
                        OnResponsibleOfficeUserIdChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleOfficeUserId);
                }
            }
        }

        ///<summary>
        /// The 'TeamLeaderCrewRankId' property representation
        ///</summary>
        public string TeamLeaderCrewRankId
        {
            get
            {
                return Entity == null ? null : Entity.TeamLeaderCrewRankId;
            }
            set
            {
                if (Entity != null)
                {
                    OnTeamLeaderCrewRankIdChanging(ref value);
                    if (!Equals(Entity.TeamLeaderCrewRankId, value))
                    {
                        Entity.TeamLeaderCrewRankId = value;
                        AddConditionalIsDirty();
                        OnTeamLeaderCrewRankIdChanged();
                    }
                    RaisePropertyChanged(() => TeamLeaderCrewRankId);
                }
            }
        }

        ///<summary>
        /// The 'TeamLeaderTempCrewId' property representation
        ///</summary>
        public string TeamLeaderTempCrewId
        {
            get
            {
                return Entity == null ? null : Entity.TeamLeaderTempCrewId;
            }
            set
            {
                if (Entity != null)
                {
                    OnTeamLeaderTempCrewIdChanging(ref value);
                    if (!Equals(Entity.TeamLeaderTempCrewId, value))
                    {
                        Entity.TeamLeaderTempCrewId = value;
                        AddConditionalIsDirty();
                        OnTeamLeaderTempCrewIdChanged();
                    }
                    RaisePropertyChanged(() => TeamLeaderTempCrewId);
                }
            }
        }

        ///<summary>
        /// The 'ApprovedByRankId' property representation
        ///</summary>
        public string ApprovedByRankId
        {
            get
            {
                return Entity == null ? null : Entity.ApprovedByRankId;
            }
            set
            {
                if (Entity != null)
                {
                    OnApprovedByRankIdChanging(ref value);
                    if (!Equals(Entity.ApprovedByRankId, value))
                    {
                        Entity.ApprovedByRankId = value;
                        AddConditionalIsDirty();
                        OnApprovedByRankIdChanged();
                    }
                    RaisePropertyChanged(() => ApprovedByRankId);
                }
            }
        }

        ///<summary>
        /// The 'ApprovedByTempCrewId' property representation
        ///</summary>
        public string ApprovedByTempCrewId
        {
            get
            {
                return Entity == null ? null : Entity.ApprovedByTempCrewId;
            }
            set
            {
                if (Entity != null)
                {
                    OnApprovedByTempCrewIdChanging(ref value);
                    if (!Equals(Entity.ApprovedByTempCrewId, value))
                    {
                        Entity.ApprovedByTempCrewId = value;
                        AddConditionalIsDirty();
                        OnApprovedByTempCrewIdChanged();
                    }
                    RaisePropertyChanged(() => ApprovedByTempCrewId);
                }
            }
        }

        ///<summary>
        /// The 'ApprovedByOfficeId' property representation
        ///</summary>
        public string ApprovedByOfficeId
        {
            get
            {
                return Entity == null ? null : Entity.ApprovedByOfficeId;
            }
            set
            {
                if (Entity != null)
                {
                    OnApprovedByOfficeIdChanging(ref value);
                    if (!Equals(Entity.ApprovedByOfficeId, value))
                    {
                        Entity.ApprovedByOfficeId = value;
                        AddConditionalIsDirty();
                        OnApprovedByOfficeIdChanged();
                    }
                    RaisePropertyChanged(() => ApprovedByOfficeId);
                }
            }
        }

        ///<summary>
        /// The 'ApprovedByOfficeRoleId' property representation
        ///</summary>
        public string ApprovedByOfficeRoleId
        {
            get
            {
                return Entity == null ? null : Entity.ApprovedByOfficeRoleId;
            }
            set
            {
                if (Entity != null)
                {
                    OnApprovedByOfficeRoleIdChanging(ref value);
                    if (!Equals(Entity.ApprovedByOfficeRoleId, value))
                    {
                        Entity.ApprovedByOfficeRoleId = value;
                        AddConditionalIsDirty();
                        OnApprovedByOfficeRoleIdChanged();
                    }
                    RaisePropertyChanged(() => ApprovedByOfficeRoleId);
                }
            }
        }

        ///<summary>
        /// The 'LinkedJsaId' property representation
        ///</summary>
        public string LinkedJsaId
        {
            get
            {
                return Entity == null ? null : Entity.LinkedJsaId;
            }
            set
            {
                if (Entity != null)
                {
                    OnLinkedJsaIdChanging(ref value);
                    // Set from the JSA lookup through OnSelectedJsaChange, and checked by the JSA
                    // rule when SsmId is blank and IsJsaRequired is true.
                    if (!Equals(Entity.LinkedJsaId, value))
                    {
                        Entity.LinkedJsaId = value;
                        AddConditionalIsDirty();
                        OnLinkedJsaIdChanged();
                    }
                    RaisePropertyChanged(() => LinkedJsaId);
                }
            }
        }

        ///<summary>
        /// The 'JsaName' property representation
        ///</summary>
        public string JsaName
        {
            get
            {
                return Entity == null ? null : Entity.JsaName;
            }
            set
            {
                if (Entity != null)
                {
                    OnJsaNameChanging(ref value);
                    // Not updated when a JSA is picked in the lookup; InitialiseJsaLookup reads it
                    // together with LinkedJsaId to show the JSA already linked.
                    if (!Equals(Entity.JsaName, value))
                    {
                        Entity.JsaName = value;
                        AddConditionalIsDirty();
                        OnJsaNameChanged();
                    }
                    RaisePropertyChanged(() => JsaName);
                }
            }
        }

        ///<summary>
        /// The 'MlaIdNextStep' property representation
        ///</summary>
        public string MlaIdNextStep
        {
            get
            {
                return Entity == null ? null : Entity.MlaIdNextStep;
            }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdNextStepChanging(ref value);
                    if (!Equals(Entity.MlaIdNextStep, value))
                    {
                        Entity.MlaIdNextStep = value;
                        AddConditionalIsDirty();
                        OnMlaIdNextStepChanged();
                    }
                    RaisePropertyChanged(() => MlaIdNextStep);
                }
            }
        }

        ///<summary>
        /// The 'SsmId' property representation
        ///</summary>
        public string SsmId
        {
            get
            {
                return Entity == null ? null : Entity.SsmId;
            }
            set
            {
                if (Entity != null)
                {
                    OnSsmIdChanging(ref value);
                    // A non-blank SsmId switches off both the JSA requirement in the LinkedJsaId
                    // rule and the crew requirement in Validate.
                    if (!Equals(Entity.SsmId, value))
                    {
                        Entity.SsmId = value;
                        AddConditionalIsDirty();
                        OnSsmIdChanged();
                    }
                    RaisePropertyChanged(() => SsmId);
                }
            }
        }

        public JSALookupControlViewModel JsaLookup
        {
            get => _jsaLookup;
            set => Set(() => JsaLookup, ref _jsaLookup, value);
        }

        /// <summary>
        /// Built once by InitialiseCrewData; Validate counts its rows not marked deleted, and
        /// SetSave picks its new or changed rows.
        /// </summary>
        public VesselEPermitCrewCollectionViewModel CrewList
        {
            get => _crewList;
            set => Set(() => CrewList, ref _crewList, value);
        }

        public EvraTo.Framework.Common.Module.ViewModel.WorkPlanning.WorkPlanningLocationDetailViewModel SelectedLocation
        {
            get => _selectedLocation;
            set
            {
                // Set returns true only when the new reference differs from the stored one, so
                // PigId is touched only on a real selection change; choosing null clears PigId.
                if (Set(() => SelectedLocation, ref _selectedLocation, value))
                {
                    PigId = value?.PigId;
                }
            }
        }

        public MaintenanceAttributeLookupViewModel SelectedProtocol
        {
            get => _selectedProtocol;
            set
            {
                // Same pattern as SelectedLocation: a changed selection copies its AttributeId
                // into MlaIdEmergencyProtocol, and clearing the selection sets that to null.
                // EmergencyProtocolDescription is not touched here.
                if (Set(() => SelectedProtocol, ref _selectedProtocol, value))
                {
                    MlaIdEmergencyProtocol = value?.AttributeId;
                }
            }
        }

        public bool IsCrewListRequired
        {
            get => _isCrewListRequired;
            set => Set(() => IsCrewListRequired, ref _isCrewListRequired, value);
        }
        /// <summary>
        /// Read by the LinkedJsaId rule together with SsmId.
        /// </summary>
        public bool IsJsaRequired
        {
            get => _isJsaRequired;
            set => Set(() => IsJsaRequired, ref _isJsaRequired, value);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies the entity's existing sections into the working list, but only when the entity
        /// has at least one; otherwise the working list is left as it was. ToList makes a separate
        /// list, which SetSave relies on when it clears the entity's list.
        /// </summary>
        void AddSections()
        {
            if (Entity != null && Entity.SectionList != null && Entity.SectionList.Any())
            {
                _sectionList = Entity.SectionList.ToList();
            }
        }

        /// <summary>
        /// Callback given to the JSA lookup: a selection carrying an entity links that JobId, while
        /// a null selection or one without an entity clears the link. JsaName is left unchanged
        /// either way.
        /// </summary>
        private void OnSelectedJsaChange(BaseScrollItem<JobSafetyAnalysisLookup> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                LinkedJsaId = selectedItem.Entity.JobId;
            }
            else
            {
                LinkedJsaId = null;
            }
        }

        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Each rule is a function the base runs to get an error message for one property; the
        /// rules read the current property values each time they run, and return null or an empty
        /// string when the value passes.
        /// </summary>
        void CreateValidations()
        {
            AddPropertyValidation(() => PermitNo, () =>
            {
                if (string.IsNullOrWhiteSpace(PermitNo))
                {
                    return "Permit number cannot be blank";
                }
                return null;
            });

            // Example: start 10:00 and end 09:00 on the same day fails here with the
            // start-after-end message, and the end date rule below fails as well; equal start and
            // end pass both rules.
            AddPropertyValidation(() => PermitStartDate, () =>
            {
                if (PermitStartDate == null)
                {
                    return "Start date time cannot be blank.";
                }
                else if (PermitEndDate != null && PermitStartDate != null && PermitEndDate.Value < PermitStartDate.Value)
                {
                    return "The Proposed Start Date cannot be greater than Estimated End Date.";
                }
                return null;
            });

            AddPropertyValidation(() => PermitEndDate, () =>
            {
                if (PermitEndDate == null)
                {
                    return "End date time cannot be blank.";
                }
                else if (PermitStartDate != null && PermitEndDate != null && PermitStartDate.Value > PermitEndDate.Value)
                {
                    return "The Proposed End Date cannot be less than Estimated Start Date.";
                }
                return null;
            });

            // Checks the selected location object, not PigId, so a PigId loaded onto the entity
            // without a SelectedLocation still fails this rule.
            AddPropertyValidation(() => SelectedLocation, () => SelectedLocation == null ? "Job location cannot be blank." : string.Empty);

            // A JSA is demanded only when SsmId is blank and IsJsaRequired is true; with SsmId
            // filled in, this rule always passes.
            AddPropertyValidation(() =>LinkedJsaId, () =>
            {
                if (String.IsNullOrWhiteSpace(SsmId) && IsJsaRequired && String.IsNullOrWhiteSpace(LinkedJsaId))
                {
                    return "JSA cannot be blank.";
                }

                return string.Empty;

            });
        }

        /// <summary>
        /// Rebuilds the entity's crew and section lists from the view model's working data, so the
        /// entity carries only what needs saving. Returns at once when there is no entity.
        /// </summary>
        public void SetSave()
        {
            if (Entity == null)
            {
                return;
            }

            if (Entity.CrewList == null)
            {
                Entity.CrewList = new List<VesselEPermitCrewDetails>();
            }

            // The crew list is emptied before refilling, so crew rows that are unchanged and
            // already have an EcdId are left off the entity.
            Entity.CrewList.Clear();

            // A crew row goes out when it is dirty or has no EcdId yet. Example: rows A (EcdId
            // set, unchanged), B (EcdId set, edited) and C (no EcdId) put B and C on the entity.
            if (_crewList != null && _crewList.Any(c => c.IsDirty || string.IsNullOrWhiteSpace(c.EcdId)))
            {
                Entity.CrewList.AddRange(_crewList.Where(c => c.IsDirty || string.IsNullOrWhiteSpace(c.EcdId)).ToList().Select(c => c.Entity));


                // Each outgoing record gets this permit's VesselId, and its Rank and Department
                // are set to null before the entity is sent.
                Entity.CrewList.ForEach(c =>
                {
                    c.VesselId = VesselId;
                    c.Rank = null;
                    c.Department = null;
                });
            }

            if (Entity.SectionList == null)
            {
                Entity.SectionList = new List<VesselEPermitSectionDetail>();
            }

            // Cleared before refilling, so locked sections never go back on the entity; if no
            // section is unlocked, the entity ends with an empty section list.
            Entity.SectionList.Clear();

            if (_sectionList != null && _sectionList.Any(s => !s.EsdIsLocked))
            {
                Entity.SectionList.AddRange(_sectionList.Where(x => !x.EsdIsLocked).ToList());
            }

            // When the status is anything other than the Open key, every section placed on the
            // entity is marked locked; with an Open status they keep their unlocked flag.
            if (MlaIdStatus != EnumsHelper.GetKeyValue(VesEPermitStatus.Open))
            {
                if (Entity != null && Entity.SectionList != null && Entity.SectionList.Any())
                {
                    Entity.SectionList.ForEach(s => s.EsdIsLocked = true);
                }
            }
        }

        /// <summary>
        /// Stores JSON for the section whose EspId matches; with no working list or no match
        /// nothing happens, and if several sections share the EspId only the first is updated.
        /// </summary>
        public void SetJsonData(string espId, string jsonData)
        {
            if (_sectionList != null && _sectionList.Any(s => s.EspId == espId))
            {
                _sectionList.FirstOrDefault(s => s.EspId == espId).EsdJsonData = jsonData;
            }
        }

        /// <summary>
        /// Seeds the working list only when it is still null or empty, so a second call, or a call
        /// after sections were taken from the entity, is ignored. Each section is stamped with this
        /// permit's EphId and VesselId and has EspHtml cleared, so those two IDs must be set first.
        /// </summary>
        public void AddSections(List<VesselEPermitSectionDetail> sectionList)
        {
            if (sectionList != null && sectionList.Any() && (_sectionList == null || !_sectionList.Any()))
            {
                _sectionList = new List<VesselEPermitSectionDetail>();
                _sectionList.AddRange(sectionList);
                _sectionList.ForEach(s =>
                {
                    s.EphId = EphId;
                    s.VesselId = VesselId;
                    s.EspHtml = null;
                });
            }
        }

        /// <summary>
        /// Builds the first permit number from a prefix chosen by IsVesselView plus the given
        /// counter; example: 42 gives "V / 42" when IsVesselView is true and "O / 42" otherwise. It
        /// goes through the PermitNo setter twice, so dirty tracking and notification run for each
        /// assignment.
        /// </summary>
        public void SetPermitNumberInitial(int permitNo)
        {
            PermitNo = IsVesselView ? "V / " : "O / ";
            PermitNo += permitNo;
        }
        /// <summary>
        /// Creates the crew collection only on the first call; later calls ignore crewList.
        /// VesselId and RaiseExternalChanges are passed as they are at that moment.
        /// </summary>
        public void InitialiseCrewData(List<VesselEPermitCrewDetails> crewList)
        {
            if (_crewList == null)
            {
                CrewList = new VesselEPermitCrewCollectionViewModel(NavigationContext, VesselId, RaiseExternalChanges, crewList);
            }
        }

        public void InitialiseJsaLookup()
        {
            // The lookup is created once, bound to the current VesselId and to OnSelectedJsaChange
            // as its selection callback.
            if (_jsaLookup == null)
            {
                JsaLookup = new JSALookupControlViewModel(NavigationContext, VesselId, OnSelectedJsaChange);
            }

            // When a JSA is already linked, builds a lookup item from LinkedJsaId and JsaName and
            // selects it so the control shows the existing link; this part runs on every call, not
            // only the first.
            if (!string.IsNullOrWhiteSpace(LinkedJsaId) && _jsaLookup != null)
            {
                JsaLookup.SelectedItem = new BaseScrollItem<JobSafetyAnalysisLookup>(new JobSafetyAnalysisLookup { JobId = LinkedJsaId, JobName = JsaName });
            }
        }

        partial void OnPermitStartDateChanged();
        /// <summary>
        /// The only property hook in this file with a body: it forwards each stored change of the
        /// start date to FromDateChanged.
        /// </summary>
        partial void OnPermitStartDateChanged()
        {
            if (FromDateChanged != null)
            {
                FromDateChanged();
            }
        }

        #endregion

        #region Service/Proxy Methods

        /// <summary>
        /// Sends the given entity to the marine API's save call, passing the cancellation token
        /// through, and returns the API's response as it is.
        /// </summary>
        protected async override Task<UpdateResponse<Framework.Common.Model.Marine.VesselEPermit.VesselEPermitDetails>> ExecuteSave(Framework.Common.Model.Marine.VesselEPermit.VesselEPermitDetails entity, CancellationToken token)
        {
            return await VMService.DataService.SSMarineAPI.SaveVesselEPermitDetails(entity, token);
        }

        #endregion

        #region Validation Methods

        /// <summary>
        /// Adds a crew check to the base validation: when SsmId is blank and crew is required, at
        /// least one crew row not marked deleted must exist, otherwise an error alert is shown.
        /// </summary>
        public override bool Validate()
        {
            bool isCrewValid = true;

            if (String.IsNullOrWhiteSpace(SsmId) && IsCrewListRequired)
            {
                isCrewValid = CrewList != null && CrewList.Any(x => !x.IsDeleted);

                if (!isCrewValid)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Crew cannot be blank.");
                }
            }

            // base.Validate runs even when the crew check failed, so property errors still appear
            // alongside the crew alert; the result is true only if both checks pass.
            var isValid = base.Validate();

            return isValid && isCrewValid;
        }
        #endregion

        #region Housekeeping methods

        /// <summary>
        /// Releases the child view models and the section list and clears RaiseExternalChanges,
        /// then calls base.Cleanup last. FromDateChanged is not cleared here.
        /// </summary>
        public override void Cleanup()
        {
            RaiseExternalChanges = null;

            // Each child is cleaned up before its reference is dropped, and dropping goes through
            // the property setter so bindings see the null.
            if (JsaLookup != null)
            {
                JsaLookup.Cleanup();
                JsaLookup = null;
            }

            if (CrewList != null)
            {
                CrewList.Cleanup();
                CrewList = null;
            }

            if (_sectionList != null)
            {
                _sectionList.Clear();
                _sectionList = null;
            }
            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Hooks called by the property setters; any of these without an implementing declaration
        /// does nothing when called, so the setters work whether or not a hook is filled in.
        /// </summary>
        partial void OnEphIdChanging(ref string value);
        partial void OnEphIdChanged();
        partial void OnEpmIdChanging(ref string value);
        partial void OnEpmIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnPermitNoChanging(ref string value);
        partial void OnPermitNoChanged();
        partial void OnReportDateChanging(ref DateTime? value);
        partial void OnReportDateChanged();
        partial void OnPermitStartDateChanging(ref DateTime? value);
        /// <summary>
        /// OnPermitStartDateChanged is absent from this list because it is declared and implemented
        /// above.
        /// </summary>
        partial void OnPermitEndDateChanging(ref DateTime? value);
        partial void OnPermitEndDateChanged();
        partial void OnPlanningMeetingFromDateChanging(ref DateTime? value);
        partial void OnPlanningMeetingFromDateChanged();
        partial void OnPlanningMeetingToDateChanging(ref DateTime? value);
        partial void OnPlanningMeetingToDateChanged();
        partial void OnPigIdChanging(ref string value);
        partial void OnPigIdChanged();
        partial void OnMlaIdStatusChanging(ref string value);
        partial void OnMlaIdStatusChanged();
        partial void OnMlaIdEmergencyProtocolChanging(ref string value);
        partial void OnMlaIdEmergencyProtocolChanged();
        partial void OnEmergencyProtocolDescriptionChanging(ref string value);
        partial void OnEmergencyProtocolDescriptionChanged();
        partial void OnResponsibleOfficeUserIdChanging(ref string value);
        partial void OnResponsibleOfficeUserIdChanged();
        partial void OnTeamLeaderCrewRankIdChanging(ref string value);
        partial void OnTeamLeaderCrewRankIdChanged();
        partial void OnTeamLeaderTempCrewIdChanging(ref string value);
        partial void OnTeamLeaderTempCrewIdChanged();
        partial void OnApprovedByRankIdChanging(ref string value);
        partial void OnApprovedByRankIdChanged();
        partial void OnApprovedByTempCrewIdChanging(ref string value);
        partial void OnApprovedByTempCrewIdChanged();
        partial void OnApprovedByOfficeIdChanging(ref string value);
        partial void OnApprovedByOfficeIdChanged();
        partial void OnApprovedByOfficeRoleIdChanging(ref string value);
        partial void OnApprovedByOfficeRoleIdChanged();
        partial void OnLinkedJsaIdChanging(ref string value);
        partial void OnLinkedJsaIdChanged();
        partial void OnJsaNameChanging(ref string value);
        partial void OnJsaNameChanged();
        partial void OnMlaIdNextStepChanging(ref string value);
        partial void OnMlaIdNextStepChanged();
        partial void OnSsmIdChanging(ref string value);
        partial void OnSsmIdChanged();
    }
}
