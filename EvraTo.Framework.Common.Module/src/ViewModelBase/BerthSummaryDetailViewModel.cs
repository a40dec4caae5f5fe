/*
 * Wraps a BerthSummaryDetail entity so a view can bind to it. Each property reads the matching
 * entity field, or a default when no entity is present. Each setter writes to the entity, calls
 * AddConditionalIsDirty only when the value actually changes, and then raises a change
 * notification. Both constructors end by calling OnInitialised, which fills in two derived display
 * values, CrewFullName and NationaityTypeBudgeted, from the entity as it stands at that moment.
 * Those two values are not recalculated when the entity properties they come from are set later.
 * DaysLeft is worked out again from CrewDueRelief every time it is read.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This is the ViewModel that will allow you access service operations and data.
    /// </summary>
    public partial class BerthSummaryDetailViewModel : BaseEntityWrapper<BerthSummaryDetail>
    {
        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument where the other
        /// constructor passes true. OnInitialised runs only after the base constructor has
        /// finished, so the derived values are read through the same Entity that every accessor
        /// below uses. If that Entity is null, every getter returns its default, CrewFullName
        /// becomes empty, and NationaityTypeBudgeted stays null.
        /// </summary>
        public BerthSummaryDetailViewModel(BerthSummaryDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Must come after the base constructor, because CrewLastName, CrewFirstName and
            // NationalityType all read through Entity.
            OnInitialised();
        }


        #region  --Members--
        #region  Properties
        #region BerthSummaryDetailWrapper


        /// <summary>
        /// Backing field for CrewFullName. It is written once by OnInitialised and afterwards only
        /// through the CrewFullName setter. Setting CrewFirstName or CrewLastName does not update
        /// it.
        /// </summary>
        private string _crewFullName;

        /// <summary>
        /// Number of calendar days from today until CrewDueRelief. It has no setter and no
        /// notification is raised for it here, so a binding shows a new value only when it reads
        /// the property again.
        /// </summary>
        public int DaysLeft
        {
            get
            {
                // Both sides are truncated to the date, so the time of day never affects the
                // count. Example: a due relief of the 10th at 18:00, read on the 3rd, gives 10 - 3
                // = 7. A due relief already passed gives a negative number. A missing due relief,
                // or a due date of today, both give 0.
                return CrewDueRelief.HasValue ? (CrewDueRelief.Value.Date - DateTime.Today.Date).Days : 0;
            }
        }

        /// <summary>
        /// Backing field for NationaityTypeBudgeted. Only GetNationalityTypeDescription and that
        /// property's setter write it.
        /// </summary>
        string _nationaityTypeBudgeted;
        /// <summary>
        /// Maps the stored NationalityType integer to the description of the matching
        /// NationalityTypes member. It compares against each member's key value converted to int.
        /// The first match wins and the rest of the chain is skipped. When NationalityType is null
        /// or matches none of the three keys, the field keeps its current value, which is null on
        /// the first call from OnInitialised.
        /// </summary>
        private void GetNationalityTypeDescription()
        {
            // The key comes from EnumsHelper.GetKeyValue and goes through Convert.ToInt32 so it
            // can be compared with the int? stored on the entity. Each branch checks HasValue
            // again before reading Value, so a null NationalityType falls through every branch
            // without throwing.
            if (NationalityType.HasValue && NationalityType.Value == Convert.ToInt32(EnumsHelper.GetKeyValue<NationalityTypes>(NationalityTypes.AnyNationality)))
            {
                // Assigning through the property rather than the field also raises a change
                // notification for NationaityTypeBudgeted.
                NationaityTypeBudgeted = EnumsHelper.GetDescription<NationalityTypes>(NationalityTypes.AnyNationality);
            }
            else if (NationalityType.HasValue && NationalityType.Value == Convert.ToInt32(EnumsHelper.GetKeyValue<NationalityTypes>(NationalityTypes.MultiNationality)))
            {
                // Reached only when the value did not match the first key. If two members ever
                // shared a key, the earlier branch would take precedence.
                NationaityTypeBudgeted = EnumsHelper.GetDescription<NationalityTypes>(NationalityTypes.MultiNationality);
            }
            else if (NationalityType.HasValue && NationalityType.Value == Convert.ToInt32(EnumsHelper.GetKeyValue<NationalityTypes>(NationalityTypes.SpecificNationality)))
            {
                // Last branch. No else follows, so an unrecognised number leaves the description
                // unchanged rather than clearing it.
                NationaityTypeBudgeted = EnumsHelper.GetDescription<NationalityTypes>(NationalityTypes.SpecificNationality);
            }
        }
        #region SvlId

        /// <summary>
        /// Setup accessor for entity property SvlId.
        /// </summary>
        public string SvlId
        {
            get
            {
                // A missing entity reads as null, so a binding shows an empty field instead of
                // failing.
                return Entity != null ? Entity.SvlId : null;
            }

            set
            {

                // With no entity the setter does nothing at all, not even raise a notification, so
                // the value a binding pushed is silently dropped.
                if (Entity != null)
                {
                    // object.Equals handles null on either side, so going from null to null or
                    // from "A" to "A" is not treated as a change. The comparison is ordinal and
                    // case-sensitive, so "a" and "A" count as different.
                    if (!object.Equals(Entity.SvlId, value))
                    {
                        Entity.SvlId = value;
                        // Called only on a real change, so assigning the same value again never
                        // reaches the dirty tracking.
                        AddConditionalIsDirty();
                    }

                    // Raised outside the equality check, so every set with an entity present
                    // notifies, even when nothing changed. This lets a bound control reread the
                    // stored value after pushing an equal one.
                    RaisePropertyChanged(() => SvlId);
                }
            }
        }
        #endregion


        #region VesselId

        /// <summary>
        /// Setup accessor for entity property VesselId.
        /// </summary>
        public string VesselId
        {
            get
            {
                // Same pattern as SvlId: null entity gives null, and any other value passes
                // straight through.
                return Entity != null ? Entity.VesselId : null;
            }

            set
            {

                if (Entity != null)
                {
                    // Only a different identifier reaches the dirty tracking below.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        #endregion


        #region CrewId

        /// <summary>
        /// Setup accessor for entity property CrewId.
        /// </summary>
        public string CrewId
        {
            get
            {
                // Read by OnInitialised only through CrewLastName and CrewFirstName, not through
                // this identifier.
                return Entity != null ? Entity.CrewId : null;
            }

            set
            {

                if (Entity != null)
                {
                    // Values are compared as strings, so a change in whitespace alone also counts
                    // as a change.
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        #endregion


        #region CrewServiceId

        /// <summary>
        /// Setup accessor for entity property CrewServiceId.
        /// </summary>
        public string CrewServiceId
        {
            get
            {
                return Entity != null ? Entity.CrewServiceId : null;
            }

            set
            {

                if (Entity != null)
                {
                    // Only a different value reaches AddConditionalIsDirty.
                    if (!object.Equals(Entity.CrewServiceId, value))
                    {
                        Entity.CrewServiceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewServiceId);
                }
            }
        }
        #endregion


        #region RankId

        /// <summary>
        /// Setup accessor for entity property RankId.
        /// </summary>
        public string RankId
        {
            get
            {
                return Entity != null ? Entity.RankId : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        // Assigning RankId does not update Rank, RankDescription or
                        // RankSequenceNumber. Each of those is set independently on the entity.
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankId);
                }
            }
        }
        #endregion


        #region RankCategoryId

        /// <summary>
        /// Setup accessor for entity property RankCategoryId.
        /// </summary>
        public string RankCategoryId
        {
            get
            {
                return Entity != null ? Entity.RankCategoryId : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankCategoryId, value))
                    {
                        // Same write-through rule as the other string accessors.
                        Entity.RankCategoryId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankCategoryId);
                }
            }
        }
        #endregion


        #region BerthType

        /// <summary>
        /// Setup accessor for entity property BerthType.
        /// </summary>
        public string BerthType
        {
            get
            {
                return Entity != null ? Entity.BerthType : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.BerthType, value))
                    {
                        // Setting BerthType leaves BerthTypeDescription as it was. The two fields
                        // are stored separately.
                        Entity.BerthType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BerthType);
                }
            }
        }
        #endregion


        #region BerthTypeDescription

        /// <summary>
        /// Setup accessor for entity property BerthTypeDescription.
        /// </summary>
        public string BerthTypeDescription
        {
            get
            {
                return Entity != null ? Entity.BerthTypeDescription : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.BerthTypeDescription, value))
                    {
                        // Marked dirty like any other field, even though it is a description.
                        Entity.BerthTypeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BerthTypeDescription);
                }
            }
        }
        #endregion


        #region CrewFirstName

        /// <summary>
        /// Setup accessor for entity property CrewFirstName.
        /// </summary>
        public string CrewFirstName
        {
            get
            {
                // Part of the CrewFullName value that OnInitialised builds.
                return Entity != null ? Entity.CrewFirstName : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewFirstName, value))
                    {
                        // Changing the first name here does not rebuild CrewFullName, so the full
                        // name keeps showing the value captured at construction.
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }
        #endregion


        #region CrewLastName

        /// <summary>
        /// Setup accessor for entity property CrewLastName.
        /// </summary>
        public string CrewLastName
        {
            get
            {
                // OnInitialised checks this value. A null, empty or whitespace-only last name
                // makes CrewFullName empty, even when a first name is present.
                return Entity != null ? Entity.CrewLastName : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewLastName, value))
                    {
                        // Same as the first name: CrewFullName is not refreshed by this
                        // assignment.
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }
        #endregion


        #region IsBerthExpired

        /// <summary>
        /// Setup accessor for entity property IsBerthExpired.
        /// </summary>
        public bool IsBerthExpired
        {
            get
            {
                // A missing entity reads as false, which looks the same as an entity whose flag is
                // false.
                return Entity != null ? Entity.IsBerthExpired : default(bool);
            }

            set
            {

                if (Entity != null)
                {
                    // Both bools are boxed and compared by value, so setting true over true is not
                    // a change.
                    if (!object.Equals(Entity.IsBerthExpired, value))
                    {
                        Entity.IsBerthExpired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsBerthExpired);
                }
            }
        }
        #endregion


        #region Rank

        /// <summary>
        /// Setup accessor for entity property Rank.
        /// </summary>
        public string Rank
        {
            get
            {
                // Display text for the rank, stored independently of RankId.
                return Entity != null ? Entity.Rank : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.Rank, value))
                    {
                        // Only a different rank string reaches the dirty tracking.
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Rank);
                }
            }
        }
        #endregion


        #region VesselType

        /// <summary>
        /// Setup accessor for entity property VesselType.
        /// </summary>
        public string VesselType
        {
            get
            {
                // Kept separate from VesselTypeDesc. Setting one leaves the other unchanged.
                return Entity != null ? Entity.VesselType : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselType);
                }
            }
        }
        #endregion


        #region ContractDays

        /// <summary>
        /// Setup accessor for entity property ContractDays.
        /// </summary>
        public int? ContractDays
        {
            get
            {
                // A nullable property, so a missing entity and a missing value both read as null.
                return Entity != null ? Entity.ContractDays : default(int?);
            }

            set
            {

                if (Entity != null)
                {
                    // Boxing a null int? gives null, so null compared with null is equal here. 0
                    // compared with null counts as a change.
                    if (!object.Equals(Entity.ContractDays, value))
                    {
                        Entity.ContractDays = value;
                        AddConditionalIsDirty();
                    }

                    // Notifies even when ContractDays was unchanged, following the same pattern as
                    // the other setters.
                    RaisePropertyChanged(() => ContractDays);
                }
            }
        }
        #endregion


        #region ContractLengthUnits

        /// <summary>
        /// Setup accessor for entity property ContractLengthUnits.
        /// </summary>
        public string ContractLengthUnits
        {
            get
            {
                // Stored as text alongside ContractDays. The two are set independently and this
                // accessor does not check them against each other.
                return Entity != null ? Entity.ContractLengthUnits : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractLengthUnits, value))
                    {
                        Entity.ContractLengthUnits = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ContractLengthUnits);
                }
            }
        }
        #endregion


        #region CrewSignOn

        /// <summary>
        /// Setup accessor for entity property CrewSignOn.
        /// </summary>
        public DateTime? CrewSignOn
        {
            get
            {
                // Returns null both when there is no entity and when there is no sign-on date.
                return Entity != null ? Entity.CrewSignOn : default(DateTime?);
            }

            set
            {

                if (Entity != null)
                {
                    // DateTime equality compares ticks. Setting the same date with a different
                    // time of day counts as a change and marks the wrapper dirty.
                    if (!object.Equals(Entity.CrewSignOn, value))
                    {
                        Entity.CrewSignOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewSignOn);
                }
            }
        }
        #endregion


        #region CrewDueRelief

        /// <summary>
        /// Setup accessor for entity property CrewDueRelief.
        /// </summary>
        public DateTime? CrewDueRelief
        {
            get
            {
                // DaysLeft reads this property, so a null here, including a null entity, makes
                // DaysLeft 0.
                return Entity != null ? Entity.CrewDueRelief : default(DateTime?);
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewDueRelief, value))
                    {
                        // Updating the due relief date does not raise a notification for DaysLeft,
                        // so its displayed value stays stale until it is read again.
                        Entity.CrewDueRelief = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewDueRelief);
                }
            }
        }
        #endregion


        #region VesselExperience

        /// <summary>
        /// Setup accessor for entity property VesselExperience.
        /// </summary>
        public int? VesselExperience
        {
            get
            {
                // Nullable count with no range check. Negative values pass through unchanged.
                return Entity != null ? Entity.VesselExperience : default(int?);
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselExperience, value))
                    {
                        // Write-through on a real change only.
                        Entity.VesselExperience = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselExperience);
                }
            }
        }
        #endregion


        #region RankExperience

        /// <summary>
        /// Setup accessor for entity property RankExperience.
        /// </summary>
        public int? RankExperience
        {
            get
            {
                // Same nullable pattern as VesselExperience.
                return Entity != null ? Entity.RankExperience : default(int?);
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankExperience, value))
                    {
                        Entity.RankExperience = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankExperience);
                }
            }
        }
        #endregion


        #region CompanyExperience

        /// <summary>
        /// Setup accessor for entity property CompanyExperience.
        /// </summary>
        public int? CompanyExperience
        {
            get
            {
                // Null entity gives null, not 0.
                return Entity != null ? Entity.CompanyExperience : default(int?);
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyExperience, value))
                    {
                        // Only a different value marks the wrapper dirty.
                        Entity.CompanyExperience = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyExperience);
                }
            }
        }
        #endregion


        #region CrewRequirementId

        /// <summary>
        /// Setup accessor for entity property CrewRequirementId.
        /// </summary>
        public string CrewRequirementId
        {
            get
            {
                // Identifier text. Null entity gives null.
                return Entity != null ? Entity.CrewRequirementId : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRequirementId, value))
                    {
                        Entity.CrewRequirementId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewRequirementId);
                }
            }
        }
        #endregion


        #region CrewRequirementStatusId

        /// <summary>
        /// Setup accessor for entity property CrewRequirementStatusId.
        /// </summary>
        public int? CrewRequirementStatusId
        {
            get
            {
                // The numeric status identifier is kept separately from the status text,
                // description and colour code below. Setting it does not refresh any of them.
                return Entity != null ? Entity.CrewRequirementStatusId : default(int?);
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRequirementStatusId, value))
                    {
                        // Boxed int? comparison. 3 compared with 3 is equal, and null compared
                        // with 3 is a change.
                        Entity.CrewRequirementStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewRequirementStatusId);
                }
            }
        }
        #endregion


        #region CrewRequirementStatus

        /// <summary>
        /// Setup accessor for entity property CrewRequirementStatus.
        /// </summary>
        public string CrewRequirementStatus
        {
            get
            {
                // Status name, set independently of CrewRequirementStatusId.
                return Entity != null ? Entity.CrewRequirementStatus : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRequirementStatus, value))
                    {
                        Entity.CrewRequirementStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewRequirementStatus);
                }
            }
        }
        #endregion


        #region CrewRequirementStatusDescription

        /// <summary>
        /// Setup accessor for entity property CrewRequirementStatusDescription.
        /// </summary>
        public string CrewRequirementStatusDescription
        {
            get
            {
                // Independent of CrewRequirementStatus. Both can be set without affecting each
                // other.
                return Entity != null ? Entity.CrewRequirementStatusDescription : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRequirementStatusDescription, value))
                    {
                        Entity.CrewRequirementStatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewRequirementStatusDescription);
                }
            }
        }
        #endregion


        #region CrewRequirementStatusColorCode

        /// <summary>
        /// Setup accessor for entity property CrewRequirementStatusColorCode.
        /// </summary>
        public string CrewRequirementStatusColorCode
        {
            get
            {
                // Passed through as stored text. This accessor does not check or parse its format.
                return Entity != null ? Entity.CrewRequirementStatusColorCode : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRequirementStatusColorCode, value))
                    {
                        // A colour change alone is enough to mark the wrapper dirty.
                        Entity.CrewRequirementStatusColorCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewRequirementStatusColorCode);
                }
            }
        }
        #endregion


        #region IsRecruitmentRequirementCritical

        /// <summary>
        /// Setup accessor for entity property IsRecruitmentRequirementCritical.
        /// </summary>
        public bool? IsRecruitmentRequirementCritical
        {
            get
            {
                // Three states: true, false, or null. Null also covers a missing entity.
                return Entity != null ? Entity.IsRecruitmentRequirementCritical : default(bool?);
            }

            set
            {

                if (Entity != null)
                {
                    // Null compared with false counts as a change, so clearing the flag from false
                    // to null marks the wrapper dirty.
                    if (!object.Equals(Entity.IsRecruitmentRequirementCritical, value))
                    {
                        Entity.IsRecruitmentRequirementCritical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsRecruitmentRequirementCritical);
                }
            }
        }
        #endregion


        #region RankSequenceNumber

        /// <summary>
        /// Setup accessor for entity property RankSequenceNumber.
        /// </summary>
        public long RankSequenceNumber
        {
            get
            {
                // A missing entity reads as 0.
                return Entity != null ? Entity.RankSequenceNumber : default(long);
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankSequenceNumber, value))
                    {
                        // Boxed long values are compared by value, so only a different number
                        // marks the wrapper dirty.
                        Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }
        #endregion


        #region IsOfficer

        /// <summary>
        /// Setup accessor for entity property IsOfficer.
        /// </summary>
        public bool IsOfficer
        {
            get
            {
                // A missing entity reads as false.
                return Entity != null ? Entity.IsOfficer : default(bool);
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOfficer, value))
                    {
                        Entity.IsOfficer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOfficer);
                }
            }
        }
        #endregion


        #region NationalitySubTypeBudgeted

        /// <summary>
        /// Setup accessor for entity property NationalitySubTypeBudgeted.
        /// </summary>
        public string NationalitySubTypeBudgeted
        {
            get
            {
                // A text field kept separate from the numeric NationalityType and from the
                // NationaityTypeBudgeted description derived from it.
                return Entity != null ? Entity.NationalitySubTypeBudgeted : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalitySubTypeBudgeted, value))
                    {
                        // Setting this does not rerun GetNationalityTypeDescription.
                        Entity.NationalitySubTypeBudgeted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NationalitySubTypeBudgeted);
                }
            }
        }
        #endregion


        #region DepartmentName

        /// <summary>
        /// Setup accessor for entity property DepartmentName.
        /// </summary>
        public string DepartmentName
        {
            get
            {
                // Display name kept separately from DepartmentId.
                return Entity != null ? Entity.DepartmentName : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }
        #endregion


        #region DepartmentId

        /// <summary>
        /// Setup accessor for entity property DepartmentId.
        /// </summary>
        public string DepartmentId
        {
            get
            {
                // Setting the identifier does not change DepartmentName.
                return Entity != null ? Entity.DepartmentId : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }
        #endregion


        #region Maker

        /// <summary>
        /// Setup accessor for entity property Maker.
        /// </summary>
        public string Maker
        {
            get
            {
                // Plain text passthrough with the usual null-entity default.
                return Entity != null ? Entity.Maker : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Maker);
                }
            }
        }
        #endregion


        #region EngineType

        /// <summary>
        /// Setup accessor for entity property EngineType.
        /// </summary>
        public string EngineType
        {
            get
            {
                // Same passthrough as Maker.
                return Entity != null ? Entity.EngineType : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.EngineType, value))
                    {
                        Entity.EngineType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EngineType);
                }
            }
        }
        #endregion


        #region EnginePower

        /// <summary>
        /// Setup accessor for entity property EnginePower.
        /// </summary>
        public int? EnginePower
        {
            get
            {
                // Nullable number, with its unit held separately in EnginePowerUnit. No conversion
                // is done here.
                return Entity != null ? Entity.EnginePower : default(int?);
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.EnginePower, value))
                    {
                        // Only the number is compared, so changing EnginePowerUnit alone goes
                        // through that property's own check.
                        Entity.EnginePower = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EnginePower);
                }
            }
        }
        #endregion


        #region EnginePowerUnit

        /// <summary>
        /// Setup accessor for entity property EnginePowerUnit.
        /// </summary>
        public string EnginePowerUnit
        {
            get
            {
                // Unit text for EnginePower, stored and compared on its own.
                return Entity != null ? Entity.EnginePowerUnit : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.EnginePowerUnit, value))
                    {
                        Entity.EnginePowerUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EnginePowerUnit);
                }
            }
        }
        #endregion


        #region VesselTypeDesc

        /// <summary>
        /// Setup accessor for entity property VesselTypeDesc.
        /// </summary>
        public string VesselTypeDesc
        {
            get
            {
                // Description text kept separately from VesselType.
                return Entity != null ? Entity.VesselTypeDesc : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselTypeDesc, value))
                    {
                        Entity.VesselTypeDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselTypeDesc);
                }
            }
        }
        #endregion


        #region NationalityType

        /// <summary>
        /// Setup accessor for entity property NationalityType.
        /// </summary>
        public int? NationalityType
        {
            get
            {
                // This is the value GetNationalityTypeDescription matches against the
                // NationalityTypes keys.
                return Entity != null ? Entity.NationalityType : default(int?);
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalityType, value))
                    {
                        // The entity value changes, but NationaityTypeBudgeted keeps the
                        // description set during OnInitialised until its own setter is called.
                        Entity.NationalityType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NationalityType);
                }
            }
        }
        #endregion


        #region CmpCellsIds

        /// <summary>
        /// Setup accessor for entity property CmpCellsIds.
        /// </summary>
        public string CmpCellsIds
        {
            get
            {
                // Returned as a single string. Any separators inside it are not parsed here.
                return Entity != null ? Entity.CmpCellsIds : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmpCellsIds, value))
                    {
                        Entity.CmpCellsIds = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CmpCellsIds);
                }
            }
        }
        #endregion


        #region PlanningCellsIds

        /// <summary>
        /// Setup accessor for entity property PlanningCellsIds.
        /// </summary>
        public string PlanningCellsIds
        {
            get
            {
                // Single string, like CmpCellsIds.
                return Entity != null ? Entity.PlanningCellsIds : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlanningCellsIds, value))
                    {
                        Entity.PlanningCellsIds = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlanningCellsIds);
                }
            }
        }
        #endregion


        #region IsUserHavePlanningCellAccess

        /// <summary>
        /// Setup accessor for entity property IsUserHavePlanningCellAccess.
        /// </summary>
        public bool IsUserHavePlanningCellAccess
        {
            get
            {
                // Stored on the entity like a data field, so setting it marks the wrapper dirty
                // like any other field.
                return Entity != null ? Entity.IsUserHavePlanningCellAccess : default(bool);
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsUserHavePlanningCellAccess, value))
                    {
                        Entity.IsUserHavePlanningCellAccess = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsUserHavePlanningCellAccess);
                }
            }
        }
        #endregion


        #region CanAccessDisputeStatus

        /// <summary>
        /// Setup accessor for entity property CanAccessDisputeStatus.
        /// </summary>
        public bool CanAccessDisputeStatus
        {
            get
            {
                // A missing entity reads as false.
                return Entity != null ? Entity.CanAccessDisputeStatus : default(bool);
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.CanAccessDisputeStatus, value))
                    {
                        Entity.CanAccessDisputeStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CanAccessDisputeStatus);
                }
            }
        }
        #endregion


        #region IsUserIsCellManager

        /// <summary>
        /// Setup accessor for entity property IsUserIsCellManager.
        /// </summary>
        public bool IsUserIsCellManager
        {
            get
            {
                // Same boolean pattern: false when there is no entity.
                return Entity != null ? Entity.IsUserIsCellManager : default(bool);
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsUserIsCellManager, value))
                    {
                        Entity.IsUserIsCellManager = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsUserIsCellManager);
                }
            }
        }
        #endregion


        #region FleetIds

        /// <summary>
        /// Setup accessor for entity property FleetIds.
        /// </summary>
        public string FleetIds
        {
            get
            {
                // Single string with the usual null default.
                return Entity != null ? Entity.FleetIds : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.FleetIds, value))
                    {
                        Entity.FleetIds = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FleetIds);
                }
            }
        }
        #endregion


        #region IsAllowSameDayPlanningForReliever

        /// <summary>
        /// Setup accessor for entity property IsAllowSameDayPlanningForReliever.
        /// </summary>
        public bool IsAllowSameDayPlanningForReliever
        {
            get
            {
                // A missing entity reads as false.
                return Entity != null ? Entity.IsAllowSameDayPlanningForReliever : default(bool);
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAllowSameDayPlanningForReliever, value))
                    {
                        Entity.IsAllowSameDayPlanningForReliever = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsAllowSameDayPlanningForReliever);
                }
            }
        }
        #endregion


        #region RankDescription

        /// <summary>
        /// Setup accessor for entity property RankDescription.
        /// </summary>
        public string RankDescription
        {
            get
            {
                // Separate from Rank and RankId. Each one is set on its own.
                return Entity != null ? Entity.RankDescription : null;
            }

            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        // Only a different description marks the wrapper dirty.
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        #endregion

        #endregion

        #endregion

        #endregion



        #region  Constructors

        /// <summary>
        /// Standard ViewModel constructor.
        /// </summary>
        /// <param name="context">Navigation context object provides navigation parameters specified on navigation request.</param>
        public BerthSummaryDetailViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new BerthSummaryDetail(), context, true, isStartMarkingDirty, true)
        {
            // Builds a new BerthSummaryDetail instead of taking one in, and passes true as the
            // third base argument. The derived values are then taken from whatever state that new
            // entity starts with. Names or a nationality type assigned afterwards do not update
            // CrewFullName or NationaityTypeBudgeted.
            OnInitialised();
        }

        /// <summary>
        /// Fills in the two derived display values. Both constructors call it as their last step.
        /// Because it is not triggered by property changes, its results reflect the entity only as
        /// it was at construction.
        /// </summary>
        void OnInitialised()
        {
            // Produces "last, first". Example: last name "X" and first name "Y" give "X, Y". A
            // last name with a null first name gives "X, " because concatenating null adds
            // nothing. A blank last name gives an empty string whatever the first name is.
            CrewFullName = string.IsNullOrWhiteSpace(CrewLastName) ? string.Empty : CrewLastName + ", " + CrewFirstName;
            // Runs after the name is set. It only assigns NationaityTypeBudgeted when
            // NationalityType matches one of the three known keys.
            GetNationalityTypeDescription();
        }
        #endregion

        /// <summary>
        /// Held only in this wrapper, not on the entity, so setting it neither writes to the entity
        /// nor calls AddConditionalIsDirty.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                // Raised on every assignment, including one with the same text.
                RaisePropertyChanged(() => CrewFullName);
            }
        }
        /// <summary>
        /// The description derived from NationalityType. Like CrewFullName, it lives only in this
        /// wrapper and never reaches the entity or the dirty tracking.
        /// </summary>
        public string NationaityTypeBudgeted
        {
            get { return _nationaityTypeBudgeted; }
            set
            {
                _nationaityTypeBudgeted = value;
                // Notifies unconditionally, so each call from GetNationalityTypeDescription that
                // matches a key raises a change.
                RaisePropertyChanged(() => NationaityTypeBudgeted);
            }
        }
    }
}
