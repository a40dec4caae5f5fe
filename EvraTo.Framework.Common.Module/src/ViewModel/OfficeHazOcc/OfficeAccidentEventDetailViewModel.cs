/*
 * Wraps one office accident event detail record for editing: most properties read from and write
 * to the wrapped entity, and each real change marks the wrapper dirty and raises a change
 * notification. Years and months of service are held only on the wrapper and are converted to and
 * from the entity's single decimal UserTimeWithCompany. OnInitialised splits that decimal into
 * years and months, and CalculateTimeWithCompany joins them back together. Validation rules are
 * registered while the object is being built, and the rules that apply depend on whether the
 * shared incident is a crew accident or a third-party accident. Saving sends the entity to the
 * vessel HazOcc data service.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Security;
using System.Security.Permissions;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class OfficeAccidentEventDetailViewModel : BaseEntityWrapper<OfficeAccidentEventDetail>
    {
        #region Fields
        /// <summary>
        /// Vessel id passed to the incident-aware constructor. It is kept separately from the
        /// entity's VesselId property and is never written to the entity.
        /// </summary>
        string _vesselId;
        /// <summary>
        /// Shared incident data set by the incident-aware constructor. Validation lambdas read it
        /// each time they run, so its crew or third-party flags decide which rules apply. When it
        /// is null, the DutyStatusId and PaxStatusId rules always pass.
        /// </summary>
        OfficeHazOccIncidentCommon _incidentCommon;
        /// <summary>
        /// Years and months exist only on the wrapper and are not stored on the entity.
        /// OnInitialised fills them from UserTimeWithCompany, and CalculateTimeWithCompany combines
        /// them into it again.
        /// </summary>
        int? _timeWithCompanyYears;
        int? _timeWithCompanyMonths;
        #endregion

        #region Properties
        /// <summary>
        /// Unlike the entity-backed properties, this one has no Changing hook and does not call
        /// AddConditionalIsDirty itself. Only changing UserTimeWithCompany marks the record dirty.
        /// </summary>
        public int? TimeWithCompanyYears
        {
            get { return _timeWithCompanyYears; }
            set
            {
                // Set returns true only when the value actually differs, so the Changed hook runs
                // once per real edit and not when the same value is assigned again.
                if (Set(() => TimeWithCompanyYears, ref _timeWithCompanyYears, value))
                {
                    OnTimeWithCompanyYearsChanged();
                }
            }
        }

        public int? TimeWithCompanyMonths
        {
            get { return _timeWithCompanyMonths; }
            set
            {
                if (Set(() => TimeWithCompanyMonths, ref _timeWithCompanyMonths, value))
                {
                    OnTimeWithCompanyMonthsChanged();
                }
            }
        }

        /// <summary>
        /// Each entity-backed property below follows the same pattern. Without an entity, the
        /// getter returns null (or false for the bool properties) and the setter does nothing.
        /// </summary>
        public string ImrId
        {
            get { return Entity == null ? null : Entity.ImrId; }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook receives the value by ref and can replace it before the
                    // comparison, so the value that gets stored is whatever the hook leaves
                    // behind.
                    OnImrIdChanging(ref value);
                    // Object.Equals handles nulls on both sides, so switching between null and a
                    // value counts as a change, while null to null does not.
                    if (!Object.Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        // Dirty marking and the Changed hook run only when the stored value really
                        // changes.
                        this.AddConditionalIsDirty();
                        OnImrIdChanged();
                    }
                    // A notification is raised even when nothing changed. A hook-adjusted or
                    // unchanged value therefore still updates bound controls.
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity == null ? null : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string PaxStatusId
        {
            get { return Entity == null ? null : Entity.PaxStatusId; }
            set
            {
                if (Entity != null)
                {
                    OnPaxStatusIdChanging(ref value);
                    if (!Object.Equals(Entity.PaxStatusId, value))
                    {
                        Entity.PaxStatusId = value;
                        this.AddConditionalIsDirty();
                        OnPaxStatusIdChanged();
                    }
                    RaisePropertyChanged(() => PaxStatusId);
                }
            }
        }

        public string DutyStatusId
        {
            get { return Entity == null ? null : Entity.DutyStatusId; }
            set
            {
                if (Entity != null)
                {
                    OnDutyStatusIdChanging(ref value);
                    if (!Object.Equals(Entity.DutyStatusId, value))
                    {
                        Entity.DutyStatusId = value;
                        this.AddConditionalIsDirty();
                        OnDutyStatusIdChanged();
                    }
                    RaisePropertyChanged(() => DutyStatusId);
                }
            }
        }

        public string InjuryTypeId
        {
            get { return Entity == null ? null : Entity.InjuryTypeId; }
            set
            {
                if (Entity != null)
                {
                    OnInjuryTypeIdChanging(ref value);
                    if (!Object.Equals(Entity.InjuryTypeId, value))
                    {
                        Entity.InjuryTypeId = value;
                        this.AddConditionalIsDirty();
                        OnInjuryTypeIdChanged();
                    }
                    RaisePropertyChanged(() => InjuryTypeId);
                }
            }
        }

        public string AccidentTypeId
        {
            get { return Entity == null ? null : Entity.AccidentTypeId; }
            set
            {
                if (Entity != null)
                {
                    OnAccidentTypeIdChanging(ref value);
                    if (!Object.Equals(Entity.AccidentTypeId, value))
                    {
                        Entity.AccidentTypeId = value;
                        this.AddConditionalIsDirty();
                        OnAccidentTypeIdChanged();
                    }
                    RaisePropertyChanged(() => AccidentTypeId);
                }
            }
        }

        public string BodyAreaAffectedId
        {
            get { return Entity == null ? null : Entity.BodyAreaAffectedId; }
            set
            {
                if (Entity != null)
                {
                    OnBodyAreaAffectedIdChanging(ref value);
                    if (!Object.Equals(Entity.BodyAreaAffectedId, value))
                    {
                        Entity.BodyAreaAffectedId = value;
                        this.AddConditionalIsDirty();
                        OnBodyAreaAffectedIdChanged();
                    }
                    RaisePropertyChanged(() => BodyAreaAffectedId);
                }
            }
        }

        public string ImmediateActionTaken
        {
            get { return Entity == null ? null : Entity.ImmediateActionTaken; }
            set
            {
                if (Entity != null)
                {
                    OnImmediateActionTakenChanging(ref value);
                    if (!Object.Equals(Entity.ImmediateActionTaken, value))
                    {
                        Entity.ImmediateActionTaken = value;
                        this.AddConditionalIsDirty();
                        OnImmediateActionTakenChanged();
                    }
                    RaisePropertyChanged(() => ImmediateActionTaken);
                }
            }
        }

        /// <summary>
        /// The Object.Equals call boxes both nullable dates. Equal dates compare as equal, and two
        /// null dates compare as equal.
        /// </summary>
        public DateTime? AccidentDate
        {
            get { return Entity == null ? null : Entity.AccidentDate; }
            set
            {
                if (Entity != null)
                {
                    OnAccidentDateChanging(ref value);
                    if (!Object.Equals(Entity.AccidentDate, value))
                    {
                        Entity.AccidentDate = value;
                        this.AddConditionalIsDirty();
                        OnAccidentDateChanged();
                    }
                    RaisePropertyChanged(() => AccidentDate);
                }
            }
        }

        public DateTime? ReportedDate
        {
            get { return Entity == null ? null : Entity.ReportedDate; }
            set
            {
                if (Entity != null)
                {
                    OnReportedDateChanging(ref value);
                    if (!Object.Equals(Entity.ReportedDate, value))
                    {
                        Entity.ReportedDate = value;
                        this.AddConditionalIsDirty();
                        OnReportedDateChanged();
                    }
                    RaisePropertyChanged(() => ReportedDate);
                }
            }
        }

        public string ReportedToUserId
        {
            get { return Entity == null ? null : Entity.ReportedToUserId; }
            set
            {
                if (Entity != null)
                {
                    OnReportedToUserIdChanging(ref value);
                    if (!Object.Equals(Entity.ReportedToUserId, value))
                    {
                        Entity.ReportedToUserId = value;
                        this.AddConditionalIsDirty();
                        OnReportedToUserIdChanged();
                    }
                    RaisePropertyChanged(() => ReportedToUserId);
                }
            }
        }

        public string ReportedToName
        {
            get { return Entity == null ? null : Entity.ReportedToName; }
            set
            {
                if (Entity != null)
                {
                    OnReportedToNameChanging(ref value);
                    if (!Object.Equals(Entity.ReportedToName, value))
                    {
                        Entity.ReportedToName = value;
                        this.AddConditionalIsDirty();
                        OnReportedToNameChanged();
                    }
                    RaisePropertyChanged(() => ReportedToName);
                }
            }
        }

        public string AreaSupervisorUserId
        {
            get { return Entity == null ? null : Entity.AreaSupervisorUserId; }
            set
            {
                if (Entity != null)
                {
                    OnAreaSupervisorUserIdChanging(ref value);
                    if (!Object.Equals(Entity.AreaSupervisorUserId, value))
                    {
                        Entity.AreaSupervisorUserId = value;
                        this.AddConditionalIsDirty();
                        OnAreaSupervisorUserIdChanged();
                    }
                    RaisePropertyChanged(() => AreaSupervisorUserId);
                }
            }
        }

        public string AreaSupervisorName
        {
            get { return Entity == null ? null : Entity.AreaSupervisorName; }
            set
            {
                if (Entity != null)
                {
                    OnAreaSupervisorNameChanging(ref value);
                    if (!Object.Equals(Entity.AreaSupervisorName, value))
                    {
                        Entity.AreaSupervisorName = value;
                        this.AddConditionalIsDirty();
                        OnAreaSupervisorNameChanged();
                    }
                    RaisePropertyChanged(() => AreaSupervisorName);
                }
            }
        }

        public string AreaSupervisorRoleId
        {
            get { return Entity == null ? null : Entity.AreaSupervisorRoleId; }
            set
            {
                if (Entity != null)
                {
                    OnAreaSupervisorRoleIdChanging(ref value);
                    if (!Object.Equals(Entity.AreaSupervisorRoleId, value))
                    {
                        Entity.AreaSupervisorRoleId = value;
                        this.AddConditionalIsDirty();
                        OnAreaSupervisorRoleIdChanged();
                    }
                    RaisePropertyChanged(() => AreaSupervisorRoleId);
                }
            }
        }

        public string AreaSupervisorRoleName
        {
            get { return Entity == null ? null : Entity.AreaSupervisorRoleName; }
            set
            {
                if (Entity != null)
                {
                    OnAreaSupervisorRoleNameChanging(ref value);
                    if (!Object.Equals(Entity.AreaSupervisorRoleName, value))
                    {
                        Entity.AreaSupervisorRoleName = value;
                        this.AddConditionalIsDirty();
                        OnAreaSupervisorRoleNameChanged();
                    }
                    RaisePropertyChanged(() => AreaSupervisorRoleName);
                }
            }
        }

        public string Comments
        {
            get { return Entity == null ? null : Entity.Comments; }
            set
            {
                if (Entity != null)
                {
                    OnCommentsChanging(ref value);
                    if (!Object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        this.AddConditionalIsDirty();
                        OnCommentsChanged();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }


        /// <summary>
        /// Despite its name, this string is validated as the injured person's company name for
        /// third-party accidents. It is separate from the numeric UserTimeWithCompany.
        /// </summary>
        public string TimeWithCompany
        {
            get { return Entity == null ? null : Entity.TimeWithCompany; }
            set
            {
                if (Entity != null)
                {
                    OnTimeWithCompanyChanging(ref value);
                    if (!Object.Equals(Entity.TimeWithCompany, value))
                    {
                        Entity.TimeWithCompany = value;
                        this.AddConditionalIsDirty();
                        OnTimeWithCompanyChanged();
                    }
                    RaisePropertyChanged(() => TimeWithCompany);
                }
            }
        }

        /// <summary>
        /// The bool properties return false when there is no entity, so bindings always get a
        /// value.
        /// </summary>
        public bool HasSpectacle
        {
            get { return Entity == null ? false : Entity.HasSpectacle; }
            set
            {
                if (Entity != null)
                {
                    OnHasSpectacleChanging(ref value);
                    if (!Object.Equals(Entity.HasSpectacle, value))
                    {
                        Entity.HasSpectacle = value;
                        this.AddConditionalIsDirty();
                        OnHasSpectacleChanged();
                    }
                    RaisePropertyChanged(() => HasSpectacle);
                }
            }
        }

        public bool SpectaclesWorn
        {
            get { return Entity == null ? false : Entity.SpectaclesWorn; }
            set
            {
                if (Entity != null)
                {
                    OnSpectaclesWornChanging(ref value);
                    if (!Object.Equals(Entity.SpectaclesWorn, value))
                    {
                        Entity.SpectaclesWorn = value;
                        this.AddConditionalIsDirty();
                        OnSpectaclesWornChanged();
                    }
                    RaisePropertyChanged(() => SpectaclesWorn);
                }
            }
        }

        public string Occupation
        {
            get { return Entity == null ? null : Entity.Occupation; }
            set
            {
                if (Entity != null)
                {
                    OnOccupationChanging(ref value);
                    if (!Object.Equals(Entity.Occupation, value))
                    {
                        Entity.Occupation = value;
                        this.AddConditionalIsDirty();
                        OnOccupationChanged();
                    }
                    RaisePropertyChanged(() => Occupation);
                }
            }
        }
       
        /// <summary>
        /// The decimal total of service in years, where the fraction represents months, for example
        /// 2.5 for 2 years 6 months. OnInitialised reads it and CalculateTimeWithCompany writes it.
        /// Because it goes through the normal setter, recalculating it marks the record dirty.
        /// </summary>
        public decimal? UserTimeWithCompany
        {
            get { return Entity == null ? null : Entity.UserTimeWithCompany; }
            set
            {
                if (Entity != null)
                {
                    OnUserTimeWithCompanyChanging(ref value);
                    if (!Object.Equals(Entity.UserTimeWithCompany, value))
                    {
                        Entity.UserTimeWithCompany = value;
                        this.AddConditionalIsDirty();
                        OnUserTimeWithCompanyChanged();
                    }
                    RaisePropertyChanged(() => UserTimeWithCompany);
                }
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument, while the
        /// new-entity constructor passes true. OnInitialised runs after the base constructor has
        /// set Entity, so the split of UserTimeWithCompany can see the stored value.
        /// </summary>
        public OfficeAccidentEventDetailViewModel(OfficeAccidentEventDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates and wraps a fresh entity. OnCreated runs before OnInitialised, so anything it
        /// sets on the new entity is in place before years and months are derived and validation is
        /// registered.
        /// </summary>
        public OfficeAccidentEventDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
          : base(new OfficeAccidentEventDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Chains to the entity constructor, so OnInitialised and CreateValidation have already run
        /// before _incidentCommon is assigned. This is fine because the rules only read
        /// _incidentCommon when they are evaluated, not when they are registered.
        /// </summary>
        public OfficeAccidentEventDetailViewModel(OfficeAccidentEventDetail entity, INavigationContext context, string vesselId, OfficeHazOccIncidentCommon incidentCommon, bool isStartMarkingDirty)
          : this(entity, context, isStartMarkingDirty)
        {
            _vesselId = vesselId;
            _incidentCommon = incidentCommon;
            // With no incident, neither the crew rules nor the third-party rules are added, and
            // only the common rules from CreateValidation apply.
            if (_incidentCommon != null)
            {
                // The crew check comes first, so if an incident reports both flags, only the crew
                // rules are registered.
                if (_incidentCommon.IsCrewAccident)
                {
                    ValidateInjuredCrewDetails();
                }
                else if (_incidentCommon.IsThirdPartyAccident)
                {
                    ValidateInjuredThirdPartyDetails();
                }
            }
        }
        #endregion

        #region Required Methods
        /// <summary>
        /// Sends the entity to the vessel HazOcc service and returns the service's response as is.
        /// The token is passed through so a save can be cancelled.
        /// </summary>
        protected override async Task<UpdateResponse<OfficeAccidentEventDetail>> ExecuteSave(OfficeAccidentEventDetail entity, CancellationToken token)
        {
            var response =
            await VMService.DataService.VesselHazoccService.SaveOfficeAccidentEventDetail(entity, token);
            return response;
        }
        #endregion

        #region Validation
        /// <summary>
        /// Each rule returns an empty string when the value is valid and a message otherwise. Rules
        /// are registered once and evaluated later against the current property values.
        /// </summary>
        private void CreateValidation()
        {
            // Duty status is required only for third-party accidents, and the department status on
            // the next rule only for crew accidents. Both rules pass when there is no incident.
            AddPropertyValidation(() => DutyStatusId,
                () => _incidentCommon != null && _incidentCommon.IsThirdPartyAccident && string.IsNullOrWhiteSpace(DutyStatusId) ? "Accident duty cannot be blank." : string.Empty);
            // For example, with IsCrewAccident true and PaxStatusId set to whitespace, the rule
            // returns the department message. With IsCrewAccident false, the same input passes.
            AddPropertyValidation(() => PaxStatusId,
               () => _incidentCommon != null && _incidentCommon.IsCrewAccident && string.IsNullOrWhiteSpace(PaxStatusId) ? "Accident department cannot be blank." : string.Empty);
            AddPropertyValidation(() => InjuryTypeId,
                () => string.IsNullOrWhiteSpace(InjuryTypeId) ? "Injury type cannot be blank." : string.Empty);
            AddPropertyValidation(() => AccidentTypeId,
                () => string.IsNullOrWhiteSpace(AccidentTypeId) ? "Accident type cannot be blank." : string.Empty);
            AddPropertyValidation(() => BodyAreaAffectedId,
                () => string.IsNullOrWhiteSpace(BodyAreaAffectedId) ? "Body areas affected cannot be blank." : string.Empty);
            AddPropertyValidation(() => ImmediateActionTaken,
                () => string.IsNullOrWhiteSpace(ImmediateActionTaken) ? "Action taken cannot be blank." : string.Empty);
            AddPropertyValidation(() => ReportedDate,
                () => (!ReportedDate.HasValue) ? "Reported date cannnot be blank." : string.Empty);
            AddPropertyValidation(() => AccidentDate,
                () => (!AccidentDate.HasValue) ? "Occurrence date cannot be blank" : string.Empty);
            // Unlike the other rules, this message comes from the shared Messages resource instead
            // of an inline string.
            AddPropertyValidation(() => Comments, () => string.IsNullOrWhiteSpace(Comments) ? Messages.CommentBlankMessage : string.Empty);
        }

        /// <summary>
        /// Both fields report the same blank error, so whichever one the user is looking at shows
        /// it. Entering either years or months clears the error for both.
        /// </summary>
        private void ValidateInjuredCrewDetails()
        {
            AddPropertyValidation(() => TimeWithCompanyYears, () =>
            {
                if (!TimeWithCompanyYears.HasValue && !TimeWithCompanyMonths.HasValue)
                {
                    return "Time with company cannot be blank.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => TimeWithCompanyMonths, () =>
            {
                if (!TimeWithCompanyYears.HasValue && !TimeWithCompanyMonths.HasValue)
                {
                    return "Time with company cannot be blank.";
                }
                // Months must stay below 12 so that larger spans are entered as years. For
                // example, 14 months fails, while 1 year and 2 months passes.
                if (TimeWithCompanyMonths.HasValue && Convert.ToInt32(TimeWithCompanyMonths) >= 12)
                {
                    return "Months should be less than 12.";
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// Third-party rules check the company name held in TimeWithCompany and the occupation.
        /// Both are rejected when null, empty or whitespace only.
        /// </summary>
        private void ValidateInjuredThirdPartyDetails()
        {
            // Only blank text is checked here, and any non-blank text passes.
            AddPropertyValidation(() => TimeWithCompany, () =>
            {
                if (string.IsNullOrWhiteSpace(TimeWithCompany))
                {
                    return "Injured person company name cannot be blank.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => Occupation, () =>
            {
                if (string.IsNullOrWhiteSpace(Occupation))
                {
                    return "Occupation cannot be blank.";
                }

                return string.Empty;
            });
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Rebuilds UserTimeWithCompany from the entry fields. For example, 3 years gives 3, 3
        /// years and 6 months gives 3 + 6/12 = 3.5, and 6 months with no years gives 0.5. When both
        /// fields are empty, the stored value is left unchanged.
        /// </summary>
        private void CalculateTimeWithCompany()
        {
            // The years value replaces the stored total outright.
            if (TimeWithCompanyYears.HasValue)
                UserTimeWithCompany = TimeWithCompanyYears == null ? null : Convert.ToDecimal(TimeWithCompanyYears);

            // Months are added to the entered years, or to zero when years is empty, so the total
            // is rebuilt from the entry fields each time.
            if (TimeWithCompanyMonths.HasValue)
                UserTimeWithCompany = Convert.ToDecimal(TimeWithCompanyYears.GetValueOrDefault()) + (Convert.ToDecimal(TimeWithCompanyMonths) / 12);
        }

        /// <summary>
        /// Splits the stored decimal into the years and months fields, then registers the common
        /// validation rules. Both constructors call it, so every instance gets these rules exactly
        /// once.
        /// </summary>
        private void OnInitialised()
        {
            int months = 12;

            // When there is no entity, or no stored total, the years and months fields stay null.
            if (UserTimeWithCompany != null)
            {
                // Formatting with the invariant culture makes sure the decimal separator is always
                // '.', so the split works in any culture.
                string[] timeArr = UserTimeWithCompany.Value.ToString(CultureInfo.InvariantCulture).Split('.');

                // The whole-number part becomes the years. The fields are written directly instead
                // of through the properties, so the Changed hooks don't run and loading does not
                // count as an edit.
                _timeWithCompanyYears = Convert.ToInt32(timeArr[0]);
                RaisePropertyChanged(() => TimeWithCompanyYears);
                // The fractional part multiplied by 12 becomes the months, rounded to the nearest
                // integer. For example, 3.5 gives 3 years and 6 months, and 2.0833 gives 2 years
                // and 1 month because 0.9996 rounds to 1.
                _timeWithCompanyMonths = Convert.ToInt32(((UserTimeWithCompany - _timeWithCompanyYears) * months));
                RaisePropertyChanged(() => TimeWithCompanyMonths);
            }

            // Registered after the fields are filled, so the first time validation runs it sees
            // the loaded values.
            CreateValidation();
        }
        #endregion

        /// <summary>
        /// These hooks have no Changing partner, so nothing can adjust the years or months value
        /// before it is stored.
        /// </summary>
        partial void OnTimeWithCompanyYearsChanged();
        partial void OnTimeWithCompanyMonthsChanged();
        /// <summary>
        /// Partial hooks let another part of this class react to edits. A hook with no
        /// implementation is dropped together with its calls, so the setters work unchanged without
        /// it.
        /// </summary>
        partial void OnImrIdChanging(ref string value);
        partial void OnImrIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnPaxStatusIdChanging(ref string value);
        partial void OnPaxStatusIdChanged();
        partial void OnDutyStatusIdChanging(ref string value);
        partial void OnDutyStatusIdChanged();
        partial void OnInjuryTypeIdChanging(ref string value);
        partial void OnInjuryTypeIdChanged();
        partial void OnAccidentTypeIdChanging(ref string value);
        partial void OnAccidentTypeIdChanged();
        partial void OnBodyAreaAffectedIdChanging(ref string value);
        partial void OnBodyAreaAffectedIdChanged();
        partial void OnImmediateActionTakenChanging(ref string value);
        partial void OnImmediateActionTakenChanged();
        partial void OnAccidentDateChanging(ref DateTime? value);
        partial void OnAccidentDateChanged();
        partial void OnReportedDateChanging(ref DateTime? value);
        partial void OnReportedDateChanged();
        partial void OnReportedToUserIdChanging(ref string value);
        partial void OnReportedToUserIdChanged();
        partial void OnReportedToNameChanging(ref string value);
        partial void OnReportedToNameChanged();
        partial void OnAreaSupervisorUserIdChanging(ref string value);
        partial void OnAreaSupervisorUserIdChanged();
        partial void OnAreaSupervisorNameChanging(ref string value);
        partial void OnAreaSupervisorNameChanged();
        partial void OnAreaSupervisorRoleIdChanging(ref string value);
        partial void OnAreaSupervisorRoleIdChanged();
        partial void OnAreaSupervisorRoleNameChanging(ref string value);
        partial void OnAreaSupervisorRoleNameChanged();
        partial void OnCommentsChanging(ref string value);
        partial void OnCommentsChanged();
        partial void OnTimeWithCompanyChanging(ref string value);
        partial void OnTimeWithCompanyChanged();
        partial void OnHasSpectacleChanging(ref bool value);
        partial void OnHasSpectacleChanged();
        partial void OnSpectaclesWornChanging(ref bool value);
        partial void OnSpectaclesWornChanged();
        partial void OnOccupationChanging(ref string value);
        partial void OnOccupationChanged();
        partial void OnUserTimeWithCompanyChanging(ref decimal? value);
        partial void OnUserTimeWithCompanyChanged();
    }
}
