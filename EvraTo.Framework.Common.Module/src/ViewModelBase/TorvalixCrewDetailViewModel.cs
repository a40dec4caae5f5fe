/*
 * Wraps a TorvalixCrewDetail entity as a bindable view model. Each entity-backed property reads
 * through to the entity. When a write changes the value, the setter copies it in, calls the base
 * class's conditional dirty-marking hook and raises change notification. Construction either wraps
 * a supplied entity or creates an empty one, then runs OnInitialised once to derive the age, the
 * display name and the planning-status short code from the entity's values at that moment; none of
 * the property setters here recompute them. Two RHT id properties live only in the view model,
 * report changes through events, and have internal update methods that skip events and dirty
 * marking. Cleanup detaches every event handler before handing off to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class TorvalixCrewDetailViewModel : BaseEntityWrapper<TorvalixCrewDetail>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public TorvalixCrewDetailViewModel(TorvalixCrewDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public TorvalixCrewDetailViewModel(TorvalixCrewDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so Entity is already the supplied object when the
            // derived values are computed. isStartMarkingDirty is passed through unchanged. The
            // third base argument is false here, while the new-entity constructor passes true.
            this.OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public TorvalixCrewDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        #region [ Variables ]

        /// <summary>
        /// Derived from Dob in OnInitialised and stays 0 when Dob is null. It is not stored on the
        /// entity, so assigning it never marks the wrapper dirty.
        /// </summary>
        private int _crewAge;
        /// <summary>
        /// Last and first name joined for display, built once in OnInitialised.
        /// </summary>
        private string _crewFullName;
        /// <summary>
        /// Description text chosen by SetStatusShortCode. It remains null when the status id is
        /// blank or matches none of the listed planning statuses.
        /// </summary>
        private string _planningStatusShortCode;

        #region RHT Variable

        /// <summary>
        /// Backing store for NoOfAirportRhtId, held only in the view model and never copied to the
        /// entity here.
        /// </summary>
        private string _noOfAirportRhtId;
        /// <summary>
        /// Backing store for TravelTimeRhtId, likewise kept off the entity.
        /// </summary>
        private string _travelTimeRhtId;

        #endregion

        #endregion

        #region [ Public Properties ]

        /// <summary>
        /// Every entity-backed property below follows this pattern. The getter yields null, or the
        /// type's default for non-nullable types, while Entity is null.
        /// </summary>
        public string JclId
        {
            get
            {
                return Entity?.JclId;
            }
            set
            {
                // When no entity is wrapped, the assignment is dropped entirely: nothing is
                // stored, nothing is marked dirty and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals compares strings, boxed numbers, booleans and dates by value.
                    // Assigning the same value again therefore leaves the entity and the dirty
                    // state alone.
                    if (!object.Equals(Entity.JclId, value))
                    {
                        Entity.JclId = value;
                        // Only a real change reaches the dirty-marking hook. Whether it actually
                        // flags the wrapper is decided by the base class, together with the
                        // isStartMarkingDirty flag given at construction.
                        AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value was unchanged, so bindings
                    // refresh on every assignment while an entity exists.
                    RaisePropertyChanged(() => JclId);
                }
            }
        }

        public string JobId
        {
            get
            {
                return Entity?.JobId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        public string SetId
        {
            get
            {
                return Entity?.SetId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        public string CrewId
        {
            get
            {
                return Entity?.CrewId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string RankId
        {
            get
            {
                return Entity?.RankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string DeptId
        {
            get
            {
                return Entity?.DeptId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DeptId, value))
                    {
                        Entity.DeptId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeptId);
                }
            }
        }

        public string Department
        {
            get
            {
                return Entity?.Department;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Department);
                }
            }
        }

        public string DepartmentShortCode
        {
            get
            {
                return Entity?.DepartmentShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        public string Rank
        {
            get
            {
                return Entity?.Rank;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rank);
                }
            }
        }

        public string RankShortCode
        {
            get
            {
                return Entity?.RankShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public int RankSequenceNumber
        {
            get
            {
                // The null-coalescing fallback makes a missing entity read as 0, because the
                // property is a plain int.
                return Entity?.RankSequenceNumber ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankSequenceNumber, value))
                    {
                        Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }

        /// <summary>
        /// CrewFullName is built from this and FirstName only in OnInitialised. This setter leaves
        /// the display name as it was.
        /// </summary>
        public string LastName
        {
            get
            {
                return Entity?.LastName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }

        public string FirstName
        {
            get
            {
                return Entity?.FirstName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        /// <summary>
        /// Nullable, so null, false and true are three distinct values. object.Equals treats null
        /// and false as different, so switching between them counts as a change and is written
        /// through.
        /// </summary>
        public bool? HasMeetingAttended
        {
            get
            {
                return Entity?.HasMeetingAttended;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasMeetingAttended, value))
                    {
                        Entity.HasMeetingAttended = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasMeetingAttended);
                }
            }
        }

        public bool? HasWorkInstructionUnderstood
        {
            get
            {
                return Entity?.HasWorkInstructionUnderstood;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasWorkInstructionUnderstood, value))
                    {
                        Entity.HasWorkInstructionUnderstood = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasWorkInstructionUnderstood);
                }
            }
        }

        public bool? HasSatisfiedWithPrecaution
        {
            get
            {
                return Entity?.HasSatisfiedWithPrecaution;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasSatisfiedWithPrecaution, value))
                    {
                        Entity.HasSatisfiedWithPrecaution = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasSatisfiedWithPrecaution);
                }
            }
        }

        public string Notes
        {
            get
            {
                return Entity?.Notes;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                // default(bool) makes a missing entity read as false.
                return Entity?.IsDeleted ?? default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public DateTime? SignOnDate
        {
            get
            {
                return Entity?.SignOnDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOnDate, value))
                    {
                        Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }

        /// <summary>
        /// Changing Dob here updates only the entity. CrewAge was computed at construction and this
        /// setter does not recompute it.
        /// </summary>
        public DateTime? Dob
        {
            get
            {
                return Entity?.Dob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Dob, value))
                    {
                        Entity.Dob = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Dob);
                }
            }
        }

        public string MobilisationOffice
        {
            get
            {
                return Entity?.MobilisationOffice;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MobilisationOffice, value))
                    {
                        Entity.MobilisationOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobilisationOffice);
                }
            }
        }

        public string Nationality
        {
            get
            {
                return Entity?.Nationality;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Nationality);
                }
            }
        }

        public string Airport
        {
            get
            {
                return Entity?.Airport;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Airport, value))
                    {
                        Entity.Airport = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Airport);
                }
            }
        }

        public DateTime? PmosDate
        {
            get
            {
                return Entity?.PmosDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PmosDate, value))
                    {
                        Entity.PmosDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PmosDate);
                }
            }
        }

        public DateTime? PmosEndDate
        {
            get
            {
                return Entity?.PmosEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PmosEndDate, value))
                    {
                        Entity.PmosEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PmosEndDate);
                }
            }
        }

        public DateTime? ServiceStartDate
        {
            get
            {
                return Entity?.ServiceStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceStartDate, value))
                    {
                        Entity.ServiceStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceStartDate);
                }
            }
        }

        public DateTime? ServiceEndDate
        {
            get
            {
                return Entity?.ServiceEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ServiceEndDate, value))
                    {
                        Entity.ServiceEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceEndDate);
                }
            }
        }

        /// <summary>
        /// PlanningStatusShortCode is derived from this id only during construction. This setter
        /// does not rerun SetStatusShortCode, so the short code can fall out of step after an edit.
        /// </summary>
        public string CrewServicePlannedStatusId
        {
            get
            {
                return Entity?.CrewServicePlannedStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewServicePlannedStatusId, value))
                    {
                        Entity.CrewServicePlannedStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewServicePlannedStatusId);
                }
            }
        }

        public string CrewServicePlannedStatus
        {
            get
            {
                return Entity?.CrewServicePlannedStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewServicePlannedStatus, value))
                    {
                        Entity.CrewServicePlannedStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewServicePlannedStatus);
                }
            }
        }

        /// <summary>
        /// Non-nullable like IsDeleted, so it reads false when there is no entity.
        /// </summary>
        public bool Cca_IsOfficer
        {
            get
            {
                return Entity?.Cca_IsOfficer ?? default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Cca_IsOfficer, value))
                    {
                        Entity.Cca_IsOfficer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Cca_IsOfficer);
                }
            }
        }

        public string CrewChangeRemarks
        {
            get
            {
                return Entity?.CrewChangeRemarks;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewChangeRemarks, value))
                    {
                        Entity.CrewChangeRemarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewChangeRemarks);
                }
            }
        }

        public string CrewChangeRemarkBy
        {
            get
            {
                return Entity?.CrewChangeRemarkBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewChangeRemarkBy, value))
                    {
                        Entity.CrewChangeRemarkBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewChangeRemarkBy);
                }
            }
        }

        #endregion

        #region [ Constructor ]

        /// <summary>
        /// Always starts from a fresh, empty TorvalixCrewDetail. Whatever the base class does with the
        /// third and fifth arguments happens before OnInitialised reads the entity.
        /// </summary>
        public TorvalixCrewDetailViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new TorvalixCrewDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has stored the newly created entity. The derived
            // values therefore reflect whatever that new entity holds initially.
            this.OnInitialised();
        }

        /// <summary>
        /// Computes the three derived display values from the current entity in a fixed sequence:
        /// age, then name, then status short code. With no entity, the reads return null or
        /// defaults, so the age stays 0 and the name becomes an empty string.
        /// </summary>
        private void OnInitialised()
        {
            // A null Dob skips the calculation, so CrewAge keeps its previous value (0 on a fresh
            // instance).
            if (Dob != null)
            {
                // Takes the days elapsed from midnight of the birth date to the current local
                // time, multiplies by the constant and truncates toward zero. For example, 10000
                // days gives 10000 × 0.0027379092633269355 ≈ 27.38, stored as 27. Because
                // Dob.Value.Date drops the time of day and Now keeps it, TotalDays includes the
                // fraction of today. A future Dob gives a negative product, truncated toward zero,
                // so -100 days becomes 0.
                CrewAge = Convert.ToInt32(Math.Truncate(DateTime.Now.Subtract(Dob.Value.Date).TotalDays * 0.0027379092633269355));
            }

            // Null or whitespace-only parts are dropped before joining, so the separator appears
            // only when both names are present. For example, "Doe" and "Ann" give "Doe, Ann",
            // "Doe" with a blank first name gives "Doe", and two blank names give an empty string.
            CrewFullName = string.Join(", ", new List<string>() { LastName, FirstName }.Where(str => !string.IsNullOrWhiteSpace(str)).ToArray());

            // Reads only CrewServicePlannedStatusId, so its place after the two lines above does
            // not affect its result.
            SetStatusShortCode();
        }

        #endregion

        #region [ Events ]

        /// <summary>
        /// Raised by the NoOfAirportRhtId setter when the value really changes, and it receives
        /// this view model. Having at least one subscriber is also what lets that setter mark the
        /// wrapper dirty.
        /// </summary>
        public event Action<TorvalixCrewDetailViewModel> NoOfAirportRhtIdChanged;

        /// <summary>
        /// Counterpart for TravelTimeRhtId, with the same subscriber-gated dirty marking.
        /// </summary>
        public event Action<TorvalixCrewDetailViewModel> TravelTimeRhtIdChanged;

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Maps the status id to the description of the matching CrewPlanningStatus member. It
        /// compares against each member's key value in turn and stops at the first match. A blank
        /// id, or one matching none of the listed members, leaves PlanningStatusShortCode at its
        /// previous value rather than clearing it.
        /// </summary>
        private void SetStatusShortCode()
        {
            if (!string.IsNullOrWhiteSpace(CrewServicePlannedStatusId))
            {
                // Each branch asks EnumsHelper for a member's key value to compare with the id. On
                // a match it takes that same member's description as the short code.
                if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.WaitingForRelief))
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.WaitingForRelief);
                else if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.SickLeave))
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.SickLeave);
                else if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Active))
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Active);
                else if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Leave))
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Leave);
                else if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Unknown))
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Unknown);
                else if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.PreSea))
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.PreSea);
                else if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Termination))
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Termination);
                else if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Transfer))
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Transfer);
                else if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Vacation))
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Vacation);
                else if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.HighRisk))
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.HighRisk);
            }
        }

        /// <summary>
        /// Sets the travel-time RHT id without the public setter. No TravelTimeRhtIdChanged event
        /// fires and no dirty marking happens; only property-change notification is raised. Use it
        /// when bindings must update but the value must not count as an edit or reach subscribers.
        /// </summary>
        public void UpdateTravelTimeRhtIdInternally(string rhtId)
        {
            // Writes the field directly with no equality check, so notification follows even when
            // the value is unchanged.
            this._travelTimeRhtId = rhtId;

            RaisePropertyChanged(() => TravelTimeRhtId);
        }

        /// <summary>
        /// Same bypass for NoOfAirportRhtId: bindings refresh, but NoOfAirportRhtIdChanged is not
        /// raised and nothing is marked dirty.
        /// </summary>
        public void UpdateNoOfAirportRhtIdInternally(string rhtId)
        {
            this._noOfAirportRhtId = rhtId;

            RaisePropertyChanged(() => NoOfAirportRhtId);
        }

        /// <summary>
        /// Detaches every subscriber from both events before the base class runs its own cleanup.
        /// Afterwards the view model holds no references to those handlers and will not call them.
        /// </summary>
        public override void Cleanup()
        {
            if (NoOfAirportRhtIdChanged != null)
            {
                // GetInvocationList returns a separate array, so removing handlers from the event
                // inside the loop does not disturb the iteration. The cast is needed because the
                // array is typed as Delegate.
                foreach (var invocation in NoOfAirportRhtIdChanged.GetInvocationList())
                {
                    NoOfAirportRhtIdChanged -= (Action<TorvalixCrewDetailViewModel>)invocation;
                }
                // Assigning null leaves the event empty whatever the loop removed.
                NoOfAirportRhtIdChanged = null;
            }

            if (TravelTimeRhtIdChanged != null)
            {
                // Same detach sequence for the travel-time event.
                foreach (var invocation in TravelTimeRhtIdChanged.GetInvocationList())
                {
                    TravelTimeRhtIdChanged -= (Action<TorvalixCrewDetailViewModel>)invocation;
                }
                TravelTimeRhtIdChanged = null;
            }

            // Base cleanup runs last, after both events here are cleared.
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Set by OnInitialised but also publicly settable. Every assignment notifies, even with
        /// the same value, and none marks the wrapper dirty.
        /// </summary>
        public int CrewAge
        {
            get { return _crewAge; }
            set
            {
                _crewAge = value;
                RaisePropertyChanged(() => CrewAge);
            }
        }

        /// <summary>
        /// Same plain notifying pattern as CrewAge: no equality check and no dirty marking.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// Assigned only by SetStatusShortCode in the shown code, though publicly settable with the
        /// same always-notify behaviour.
        /// </summary>
        public string PlanningStatusShortCode
        {
            get { return _planningStatusShortCode; }
            set
            {
                _planningStatusShortCode = value;
                RaisePropertyChanged(() => PlanningStatusShortCode);
            }
        }

        /// <summary>
        /// A change made through this setter counts as an edit only when someone listens. Without a
        /// NoOfAirportRhtIdChanged subscriber, the value is stored but the wrapper is not marked
        /// dirty.
        /// </summary>
        public string NoOfAirportRhtId
        {
            get { return _noOfAirportRhtId; }
            set
            {
                // The body runs only when Set returns true. An assignment for which Set returns
                // false skips both dirty marking and the event.
                if (Set(() => NoOfAirportRhtId, ref _noOfAirportRhtId, value))
                {
                    if (NoOfAirportRhtIdChanged != null)
                    {
                        // The dirty-marking hook is called before the event, so handlers run after
                        // it.
                        AddConditionalIsDirty();
                        NoOfAirportRhtIdChanged(this);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors NoOfAirportRhtId: the value is stored, and TravelTimeRhtIdChanged subscribers
        /// are notified and the wrapper marked dirty only when Set reports a change and at least
        /// one subscriber exists.
        /// </summary>
        public string TravelTimeRhtId
        {
            get { return _travelTimeRhtId; }
            set
            {
                if (Set(() => TravelTimeRhtId, ref _travelTimeRhtId, value))
                {
                    if (TravelTimeRhtIdChanged != null)
                    {
                        AddConditionalIsDirty();
                        TravelTimeRhtIdChanged(this);
                    }
                }
            }
        }

        /// <summary>
        /// Description texts paired with the two RHT ids. The id setters and the internal update
        /// methods above do not touch them.
        /// </summary>
        private string _noOfAirportRhtDescription;
        private string _travelTimeRhtDescription;

        /// <summary>
        /// Plain notifying property: no equality check, no dirty marking and no event.
        /// </summary>
        public string NoOfAirportRhtDescription
        {
            get { return _noOfAirportRhtDescription; }
            set
            {
                _noOfAirportRhtDescription = value;
                RaisePropertyChanged(() => NoOfAirportRhtDescription);
            }
        }

        /// <summary>
        /// Same behaviour as NoOfAirportRhtDescription, for the travel-time RHT.
        /// </summary>
        public string TravelTimeRhtDescription
        {
            get { return _travelTimeRhtDescription; }
            set
            {
                _travelTimeRhtDescription = value;
                RaisePropertyChanged(() => TravelTimeRhtDescription);
            }
        }
    }
}
