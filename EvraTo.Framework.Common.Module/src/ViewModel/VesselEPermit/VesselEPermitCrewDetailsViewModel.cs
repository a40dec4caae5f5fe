/*
 * Exposes one vessel e-permit crew record to data binding by wrapping a VesselEPermitCrewDetails
 * entity and forwarding each field to it. Every entity-backed setter follows the same sequence: a
 * partial Changing hook that may rewrite the incoming value, a write only when the value differs,
 * dirty marking, a partial Changed hook, and then a property-changed notification. Two values live
 * only in the view model and are never written to the entity: the selection flag and a display
 * name built from the surname and forename. The display name is computed by OnInitialised, which
 * the entity-taking constructors run once. UpdateAcknowledgeDetails later copies toolbox-meeting
 * answers from a request into the entity through the same setters.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselEPermit
{
    public partial class VesselEPermitCrewDetailsViewModel : BaseEntityWrapper<VesselEPermitCrewDetails>
    {
        /// <summary>
        /// Builds a wrapper around a freshly constructed entity. It differs from the wrapping
        /// constructor in passing true rather than false as the third base argument, and in running
        /// OnCreated before OnInitialised. For a new entity, OnInitialised normally yields an empty
        /// CrewName, because both name fields start blank unless OnCreated fills them.
        /// </summary>
        public VesselEPermitCrewDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselEPermitCrewDetails(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps a crew member already on the permit.
        /// </summary>
        public VesselEPermitCrewDetailsViewModel(VesselEPermitCrewDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // CrewName is computed here from the wrapped entity's current names, so it reflects
            // the names at construction time.
            OnInitialised();
        }

        /// <summary>
        /// A new crew row on a new entity; its values are set by the caller.
        /// </summary>
        public VesselEPermitCrewDetailsViewModel()
        {
        }

        /// <summary>
        /// Every entity-backed property below repeats this pattern. Only the field name and type
        /// differ, so any change to the pattern has to be made in each of them.
        /// </summary>
        public string EcdId
        {
            // Returns null instead of throwing when no entity is wrapped. This matters for the
            // parameterless constructor, where this class does not assign Entity.
            get { return (Entity == null) ? null : Entity.EcdId; }
            set
            {
                // With no entity, the assignment is silently dropped and no notification is
                // raised.
                if (Entity != null)
                {
                    // The hook receives the value by reference and may replace it before the
                    // comparison. Any implementation of the hook therefore decides what is
                    // actually stored.
                    OnEcdIdChanging(ref value);
                    // object.Equals treats two nulls as equal and compares strings by content. For
                    // example, setting "A" when the entity already holds "A" skips the write, the
                    // dirty marking and the Changed hook.
                    if (!object.Equals(Entity.EcdId, value))
                    {
                        Entity.EcdId = value;
                        // Dirty marking happens only on a real change, so reassigning an identical
                        // value leaves the record clean.
                        AddConditionalIsDirty();
                        OnEcdIdChanged();
                    }
                    // Raised even when nothing changed, so a bound control re-reads the stored
                    // value. This covers the case where a Changing hook coerced the input to the
                    // current value.
                    RaisePropertyChanged(() => EcdId);
                }
            }
        }

        /// <summary>
        /// Same forward, compare, mark-dirty and notify sequence as EcdId, applied to the entity's
        /// EphId.
        /// </summary>
        public string EphId
        {
            get { return (Entity == null) ? null : Entity.EphId; }
            set
            {
                if (Entity != null)
                {
                    OnEphIdChanging(ref value);
                    if (!object.Equals(Entity.EphId, value))
                    {
                        Entity.EphId = value;
                        AddConditionalIsDirty();
                        OnEphIdChanged();
                    }
                    RaisePropertyChanged(() => EphId);
                }
            }
        }

        /// <summary>
        /// Same sequence as EcdId, applied to VesselId.
        /// </summary>
        public string VesselId
        {
            get { return (Entity == null) ? null : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string CrewId
        {
            get { return (Entity == null) ? null : Entity.CrewId; }
            set
            {
                if (Entity != null)
                {
                    OnCrewIdChanging(ref value);
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                        OnCrewIdChanged();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string CrewIdTp
        {
            get { return (Entity == null) ? null : Entity.CrewIdTp; }
            set
            {
                if (Entity != null)
                {
                    OnCrewIdTpChanging(ref value);
                    if (!object.Equals(Entity.CrewIdTp, value))
                    {
                        Entity.CrewIdTp = value;
                        AddConditionalIsDirty();
                        OnCrewIdTpChanged();
                    }
                    RaisePropertyChanged(() => CrewIdTp);
                }
            }
        }

        /// <summary>
        /// The name setters do not recompute CrewName. Editing CrewForeName or CrewSurName leaves
        /// the display name as OnInitialised last built it.
        /// </summary>
        public string CrewForeName
        {
            get { return (Entity == null) ? null : Entity.CrewForeName; }
            set
            {
                if (Entity != null)
                {
                    OnCrewForeNameChanging(ref value);
                    if (!object.Equals(Entity.CrewForeName, value))
                    {
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                        OnCrewForeNameChanged();
                    }
                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }

        public string CrewMiddleName
        {
            get { return (Entity == null) ? null : Entity.CrewMiddleName; }
            set
            {
                if (Entity != null)
                {
                    OnCrewMiddleNameChanging(ref value);
                    if (!object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                        OnCrewMiddleNameChanged();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        public string CrewSurName
        {
            get { return (Entity == null) ? null : Entity.CrewSurName; }
            set
            {
                if (Entity != null)
                {
                    OnCrewSurNameChanging(ref value);
                    if (!object.Equals(Entity.CrewSurName, value))
                    {
                        Entity.CrewSurName = value;
                        AddConditionalIsDirty();
                        OnCrewSurNameChanged();
                    }
                    RaisePropertyChanged(() => CrewSurName);
                }
            }
        }

        public string RankId
        {
            get { return (Entity == null) ? null : Entity.RankId; }
            set
            {
                if (Entity != null)
                {
                    OnRankIdChanging(ref value);
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                        OnRankIdChanged();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string Rank
        {
            get { return (Entity == null) ? null : Entity.Rank; }
            set
            {
                if (Entity != null)
                {
                    OnRankChanging(ref value);
                    if (!object.Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                        OnRankChanged();
                    }
                    RaisePropertyChanged(() => Rank);
                }
            }
        }

        public string DepartmentId
        {
            get { return (Entity == null) ? null : Entity.DepartmentId; }
            set
            {
                if (Entity != null)
                {
                    OnDepartmentIdChanging(ref value);
                    if (!object.Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                        OnDepartmentIdChanged();
                    }
                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }

        public string Department
        {
            get { return (Entity == null) ? null : Entity.Department; }
            set
            {
                if (Entity != null)
                {
                    OnDepartmentChanging(ref value);
                    if (!object.Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                        OnDepartmentChanged();
                    }
                    RaisePropertyChanged(() => Department);
                }
            }
        }

        public string Notes
        {
            get { return (Entity == null) ? null : Entity.Notes; }
            set
            {
                if (Entity != null)
                {
                    OnNotesChanging(ref value);
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                        OnNotesChanged();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        /// <summary>
        /// The boolean properties report false rather than null when no entity is wrapped. An
        /// unwrapped row therefore looks identical to one whose flag is unset.
        /// </summary>
        public bool IsMeetingAttended
        {
            get { return (Entity == null) ? false : Entity.IsMeetingAttended; }
            set
            {
                if (Entity != null)
                {
                    OnIsMeetingAttendedChanging(ref value);
                    // Both bools are boxed and compared by value, so assigning false to a field
                    // that is already false changes nothing.
                    if (!object.Equals(Entity.IsMeetingAttended, value))
                    {
                        Entity.IsMeetingAttended = value;
                        AddConditionalIsDirty();
                        OnIsMeetingAttendedChanged();
                    }
                    RaisePropertyChanged(() => IsMeetingAttended);
                }
            }
        }

        public bool WorkInstructionUnderstood
        {
            get { return (Entity == null) ? false : Entity.WorkInstructionUnderstood; }
            set
            {
                if (Entity != null)
                {
                    OnWorkInstructionUnderstoodChanging(ref value);
                    if (!object.Equals(Entity.WorkInstructionUnderstood, value))
                    {
                        Entity.WorkInstructionUnderstood = value;
                        AddConditionalIsDirty();
                        OnWorkInstructionUnderstoodChanged();
                    }
                    RaisePropertyChanged(() => WorkInstructionUnderstood);
                }
            }
        }

        public bool SatisfiedWithPrecaution
        {
            get { return (Entity == null) ? false : Entity.SatisfiedWithPrecaution; }
            set
            {
                if (Entity != null)
                {
                    OnSatisfiedWithPrecautionChanging(ref value);
                    if (!object.Equals(Entity.SatisfiedWithPrecaution, value))
                    {
                        Entity.SatisfiedWithPrecaution = value;
                        AddConditionalIsDirty();
                        OnSatisfiedWithPrecautionChanged();
                    }
                    RaisePropertyChanged(() => SatisfiedWithPrecaution);
                }
            }
        }

        /// <summary>
        /// Setting this flag only updates the entity and marks the row dirty like any other field.
        /// Nothing in this class filters or removes a row whose flag is true.
        /// </summary>
        public bool IsDeleted
        {
            get { return (Entity == null) ? false : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public System.Action OnSelected;
        /// <summary>
        /// Selection state is held here rather than on the entity, so selecting or deselecting a
        /// row never marks it dirty.
        /// </summary>
        private bool _isSelected;       
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Set stores the new value and raises its own notification. Its boolean result
                // gates the hook, so OnIsSelectedChanged runs only when the selection actually
                // flips.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        /// <summary>
        /// Backing field for the display name. It stays null until OnInitialised runs, so it
        /// remains null for wrappers made with the parameterless constructor.
        /// </summary>
        private string _crewName;
        public string CrewName
        {
            get { return _crewName; }
            set
            {
                Set(() => CrewName, ref _crewName, value);
            }
        }
        /// <summary>
        /// Public so that a caller can rebuild CrewName, for example after filling the name fields
        /// of a wrapper made with the parameterless constructor.
        /// </summary>
        public void OnInitialised()
        {
            // Whitespace-only names count as missing. For example, surname "Smith" and forename
            // "John" give "Smith, John". Surname "Smith" with a blank forename gives "Smith". A
            // blank surname with forename "John" gives ", John", keeping the separator. Both blank
            // gives an empty string. The middle name is never used.
            CrewName = (!string.IsNullOrWhiteSpace(CrewSurName) ? CrewSurName : string.Empty) + (!string.IsNullOrWhiteSpace(CrewForeName) ? ", " + CrewForeName : string.Empty);
        }
        private void RaiseOnSelected()
        { 
            if (OnSelected != null)
            { 
                OnSelected();
            }
        }


        /// <summary>
        /// Copies a crew member's toolbox acknowledgement into this row. A null request leaves
        /// every field untouched.
        /// </summary>
        public void UpdateAcknowledgeDetails(ViewModel.PlannedMaintenance.AcknowledgeCrewDetailRequest crew)
        {
            if (crew != null)
            {
                // Each nullable answer collapses to false when absent, so an unanswered question
                // overwrites a previously true flag with false. Assigning through the properties
                // means only fields whose value really changes are marked dirty.
                IsMeetingAttended = crew.IsMeetingAttended.HasValue ? (crew.IsMeetingAttended.Value) : false;
                WorkInstructionUnderstood = crew.IsInstructionUnderstood.HasValue ? (crew.IsInstructionUnderstood.Value) : false;
                SatisfiedWithPrecaution = crew.IsSatisfiedWithPrecautions.HasValue ? (crew.IsSatisfiedWithPrecautions.Value) : false;
                // Notes is replaced unconditionally, including with null, so existing notes are
                // lost when the request carries no comments.
                Notes = crew.ToolboxComments;
            }
        }
        /// <summary>
        /// These partial methods are only declared in this part of the class. Where no implementing
        /// declaration exists, the C# compiler drops the calls entirely, the incoming value reaches
        /// the comparison unchanged, and nothing extra happens after a change.
        /// </summary>
        partial void OnEcdIdChanging(ref string value);
        partial void OnEcdIdChanged();
        partial void OnEphIdChanging(ref string value);
        partial void OnEphIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnCrewIdChanging(ref string value);
        partial void OnCrewIdChanged();
        partial void OnCrewIdTpChanging(ref string value);
        partial void OnCrewIdTpChanged();
        partial void OnCrewForeNameChanging(ref string value);
        partial void OnCrewForeNameChanged();
        partial void OnCrewMiddleNameChanging(ref string value);
        partial void OnCrewMiddleNameChanged();
        partial void OnCrewSurNameChanging(ref string value);
        partial void OnCrewSurNameChanged();
        partial void OnRankIdChanging(ref string value);
        partial void OnRankIdChanged();
        partial void OnRankChanging(ref string value);
        partial void OnRankChanged();
        partial void OnDepartmentIdChanging(ref string value);
        partial void OnDepartmentIdChanged();
        partial void OnDepartmentChanging(ref string value);
        partial void OnDepartmentChanged();
        partial void OnNotesChanging(ref string value);
        partial void OnNotesChanged();
        partial void OnIsMeetingAttendedChanging(ref bool value);
        partial void OnIsMeetingAttendedChanged();
        partial void OnWorkInstructionUnderstoodChanging(ref bool value);
        partial void OnWorkInstructionUnderstoodChanged();
        partial void OnSatisfiedWithPrecautionChanging(ref bool value);
        partial void OnSatisfiedWithPrecautionChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
    }
}
