/*
 * Wraps an AccidentEventDetail entity for editing. It exposes the entity's fields as
 * change-notifying properties, registers the required-field rules for the form, and saves through
 * the hazardous-occurrence data service. Every constructor runs OnInitialised, which splits the
 * stored decimal year figures for time with company and time in rank into whole years and months.
 * It then registers the rules that always apply. The constructor that also takes an IncidentCommon
 * then adds either the crew rules or the third-party rules. CalculateTimeWithCompany and
 * CalculateTimeInRank turn a year and month pair back into one decimal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using EvraTo.Framework.Common.Services;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AccidentEventDetailViewModel : BaseEntityWrapper<AccidentEventDetail>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public AccidentEventDetailViewModel(AccidentEventDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public AccidentEventDetailViewModel(AccidentEventDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs after the base constructor has stored the entity, so the entity's
            // decimal time values can be read and split before the validation rules are
            // registered.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public AccidentEventDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public AccidentEventDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AccidentEventDetail(), context, true, isStartMarkingDirty, true)
        {
            // Does the same initialisation as for an existing entity; the year and month split
            // only happens if the new entity already carries time values.
            OnInitialised();
        }

        string _vesselId;
        /// <summary>
        /// Decides which conditional rules apply. It stays null on every constructor except the
        /// five-argument one, and then the duty and department rules always pass.
        /// </summary>
        IncidentCommon _incidentCommon;
        /// <summary>
        /// Whole years and months shown to the user. They are filled by OnInitialised from
        /// CrewTimeWithCompany and CrewtimeInRank, and are not stored on the entity.
        /// </summary>
        int? _timeWithCompanyYears;
        int? _timeWithCompanyMonths;
        int? _timeInRankYears;
        int? _timeInRankMonths;

        /// <summary>
        /// Chains to the three-argument constructor, so OnInitialised and CreateValidation have
        /// already run before _incidentCommon is assigned here. This is why the rules registered
        /// there test the field for null when they run.
        /// </summary>
        public AccidentEventDetailViewModel(AccidentEventDetail entity, INavigationContext context, string vesselId, IncidentCommon incidentCommon, bool isStartMarkingDirty)
            : this(entity, context, isStartMarkingDirty)
        {
            _vesselId = vesselId;
            _incidentCommon = incidentCommon;
            // Because of the else-if, the two rule sets never both get added; an incident flagged
            // as both crew and third party gets only the crew rules.
            if (_incidentCommon != null && _incidentCommon.IsCrewAccident)
                ValidateInjuredCrewDetails();
            else if (_incidentCommon != null && _incidentCommon.IsThirdPartyAccident)
                ValidateInjuredThirdPartyDetails();
        }

        /// <summary>
        /// Passes the entity and cancellation token to the hazardous-occurrence service and returns
        /// its response unchanged to the base class's save flow.
        /// </summary>
        protected override async Task<UpdateResponse<AccidentEventDetail>> ExecuteSave(AccidentEventDetail entity, CancellationToken token)
        {
            var response = await VMService.DataService.VesselHazoccService.SaveAccidentEventDetail(entity, token);
            return response;
        }

        private void CreateValidation()
        {
            // Duty status is required for both crew and third-party accidents, and is optional
            // when no IncidentCommon was supplied.
            AddPropertyValidation(() => DutyStatusId, () =>
            {
                // The lambda reads _incidentCommon each time it is evaluated rather than capturing
                // it here, so the value assigned later by the five-argument constructor is the one
                // it sees.
                if (_incidentCommon != null && _incidentCommon.IsCrewOrThirtyPrtyAccident && string.IsNullOrWhiteSpace(DutyStatusId))
                    return "Accident duty cannot be blank.";
                return string.Empty;
            });
            // Department status is required only for crew accidents, unlike duty status.
            AddPropertyValidation(() => PaxStatusId, () =>
            {
                if (_incidentCommon != null && _incidentCommon.IsCrewAccident && string.IsNullOrWhiteSpace(PaxStatusId))
                    return "Accident department cannot be blank.";
                return string.Empty;
            });

            // The rules from here to the end of this method apply whatever the accident type,
            // including when _incidentCommon is null.
            AddPropertyValidation(() => InjuryTypeId, () =>
            {
                if (string.IsNullOrWhiteSpace(InjuryTypeId))
                    return "Injury type cannot be blank.";
                return string.Empty;
            });

            AddPropertyValidation(() => AccidentTypeId, () =>
            {
                if (string.IsNullOrWhiteSpace(AccidentTypeId))
                    return "Accident type cannot be blank.";
                return string.Empty;
            });

            AddPropertyValidation(() => BodyAreaAffectedId, () =>
            {
                if (string.IsNullOrWhiteSpace(BodyAreaAffectedId))
                    return "Body areas affected cannot be blank.";
                return string.Empty;
            });

            AddPropertyValidation(() => ImmediateActionTaken, () =>
            {
                if (string.IsNullOrWhiteSpace(ImmediateActionTaken))
                    return "Action taken cannot be blank.";
                return string.Empty;
            });
            AddPropertyValidation(() => ReportedDate, () =>
            {
                // Only the presence of the two dates is checked; nothing here compares the
                // reported date with the accident date.
                if (!ReportedDate.HasValue)
                    return "Reported date cannnot be blank.";
                return string.Empty;
            });
            AddPropertyValidation(() => AccidentDate, () =>
            {
                if (!AccidentDate.HasValue)
                    return "Occurrence date cannot be blank";
                return string.Empty;
            });
            AddPropertyValidation(() => Comments, () =>
            {
                // Blank comments fail with a shared message text instead of an inline string.
                if (string.IsNullOrWhiteSpace(Comments))
                    return Messages.CommentBlankMessage;
                return string.Empty;
            });
        }

        /// <summary>
        /// Extra rules for a crew accident. The time fields are checked as year and month pairs on
        /// the view-model-only properties, not on the entity's decimals.
        /// </summary>
        void ValidateInjuredCrewDetails()
        {
            AddPropertyValidation(() => WorkHours, () =>
            {
                if (!WorkHours.HasValue)
                    return "Work Hours cannot be blank.";
                return string.Empty;
            });
            AddPropertyValidation(() => RestHours, () =>
            {
                if (!RestHours.HasValue)
                    return "Rest Hours cannot be blank.";
                return string.Empty;
            });
            AddPropertyValidation(() => DaysOnboardShip, () =>
            {
                if (!DaysOnboardShip.HasValue)
                    return "Days onboard cannot be blank.";
                return string.Empty;
            });
            // Either part of the pair satisfies the requirement. For example, years 3 with months
            // null passes, and years null with months 4 also passes. Only both being null fails.
            AddPropertyValidation(() => TimeWithCompanyYears, () =>
            {
                if (!TimeWithCompanyYears.HasValue && !TimeWithCompanyMonths.HasValue)
                    return "Time with company cannot be blank.";
                return string.Empty;
            });
            AddPropertyValidation(() => TimeWithCompanyMonths, () =>
            {
                if (TimeWithCompanyYears == null && TimeWithCompanyMonths == null)
                    return "Time with company cannot be blank.";
                // This caps months at 11. For example, years 1 with months 12 fails, and the same
                // time must be entered as years 2 with months 0. The blank check comes first, so a
                // blank pair never reaches this check.
                if (TimeWithCompanyMonths != null && TimeWithCompanyMonths >= 12)
                    return "Months should be less than 12.";
                return string.Empty;
            });
            AddPropertyValidation(() => TimeInRankYears, () =>
            {
                if (!TimeInRankYears.HasValue && !TimeInRankMonths.HasValue)
                    return "Time in Rank cannot be blank.";
                return string.Empty;
            });
            AddPropertyValidation(() => TimeInRankMonths, () =>
            {
                if (TimeInRankYears == null && TimeInRankMonths == null)
                    return "Time in Rank cannot be blank.";
                if (TimeInRankMonths != null && TimeInRankMonths >= 12)
                    return "Months should be less than 12.";
                return string.Empty;
            });
            AddPropertyValidation(() => PPEWorn, () =>
            {
                if (string.IsNullOrWhiteSpace(PPEWorn))
                    return "Select atleast one PPE worn.";
                return string.Empty;
            });
        }
        /// <summary>
        /// Rules for a third-party accident. There are no work, rest or year/month rules here, and
        /// the company is entered as free text instead.
        /// </summary>
        void ValidateInjuredThirdPartyDetails()
        {
            AddPropertyValidation(() => DaysOnboardShip, () =>
            {
                if (!DaysOnboardShip.HasValue)
                    return "Days onboard cannot be blank.";
                return string.Empty;
            });
            // For third parties, the TimeWithCompany string holds the injured person's company
            // name, as the message says, and not a length of service.
            AddPropertyValidation(() => TimeWithCompany, () =>
            {
                if (string.IsNullOrWhiteSpace(TimeWithCompany))
                    return "Injured person company name cannot be blank.";
                return string.Empty;
            });
            AddPropertyValidation(() => Occupation, () =>
            {
                if (string.IsNullOrWhiteSpace(Occupation))
                    return "Occupation cannot be blank.";
                return string.Empty;
            });

            AddPropertyValidation(() => PPEWorn, () =>
            {
                if (string.IsNullOrWhiteSpace(PPEWorn))
                    return "Select atleast one PPE worn.";
                return string.Empty;
            });
        }
        /// <summary>
        /// Rebuilds CrewTimeWithCompany from the year and month pair. If both are null, the entity
        /// value is left unchanged.
        /// </summary>
        private void CalculateTimeWithCompany()
        {
            if (TimeWithCompanyYears != null)
            {
                CrewTimeWithCompany = (TimeWithCompanyYears == null ? null : (decimal)TimeWithCompanyYears);
            }
            // When months are set, this overwrites the years-only result and treats missing years
            // as 0. For example, years 3 with months 6 gives 3.5, and years null with months 6
            // gives 0.5.
            if (TimeWithCompanyMonths != null)
            {
                CrewTimeWithCompany = TimeWithCompanyYears.GetValueOrDefault() + Convert.ToDecimal(TimeWithCompanyMonths) / 12;
            }
        }

        /// <summary>
        /// Same rebuild for time in rank. For example, years 2 with months 3 gives 2.25.
        /// </summary>
        private void CalculateTimeInRank()
        {
            if (TimeInRankYears != null)
            {
                CrewtimeInRank = (TimeInRankYears == null ? null : (decimal)TimeInRankYears);
            }
            if (TimeInRankMonths != null)
            {
                CrewtimeInRank = TimeInRankYears.GetValueOrDefault() + Convert.ToDecimal(TimeInRankMonths) / 12;
            }
        }

        #region Entity Properties
        /// <summary>
        /// Every entity property follows this pattern. The getter returns null when there is no
        /// entity, and the setter does nothing in that case.
        /// </summary>
        public string ImrId
        {
            get { return Entity == null ? null : Entity.ImrId; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares the boxed values, so setting an equal value does not
                    // mark the wrapper dirty.
                    if (!Object.Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bound views refresh on every
                    // assignment.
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
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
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
                    if (!Object.Equals(Entity.PaxStatusId, value))
                    {
                        Entity.PaxStatusId = value;
                        AddConditionalIsDirty();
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
                    if (!Object.Equals(Entity.DutyStatusId, value))
                    {
                        Entity.DutyStatusId = value;
                        AddConditionalIsDirty();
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
                    if (!Object.Equals(Entity.InjuryTypeId, value))
                    {
                        Entity.InjuryTypeId = value;
                        AddConditionalIsDirty();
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
                    if (!Object.Equals(Entity.AccidentTypeId, value))
                    {
                        Entity.AccidentTypeId = value;
                        AddConditionalIsDirty();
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
                    if (!Object.Equals(Entity.BodyAreaAffectedId, value))
                    {
                        Entity.BodyAreaAffectedId = value;
                        AddConditionalIsDirty();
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
                    if (!Object.Equals(Entity.ImmediateActionTaken, value))
                    {
                        Entity.ImmediateActionTaken = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImmediateActionTaken);
                }
            }
        }
        public DateTime? AccidentDate
        {
            get { return Entity == null ? null : Entity.AccidentDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccidentDate, value))
                    {
                        Entity.AccidentDate = value;
                        AddConditionalIsDirty();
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
                    if (!Object.Equals(Entity.ReportedDate, value))
                    {
                        Entity.ReportedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportedDate);
                }
            }
        }
        public string ReportedTo
        {
            get { return Entity == null ? null : Entity.ReportedTo; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReportedTo, value))
                    {
                        Entity.ReportedTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportedTo);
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
                    if (!Object.Equals(Entity.ReportedToName, value))
                    {
                        Entity.ReportedToName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportedToName);
                }
            }
        }
        public string AreaSupervisor
        {
            get { return Entity == null ? null : Entity.AreaSupervisor; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AreaSupervisor, value))
                    {
                        Entity.AreaSupervisor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AreaSupervisor);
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
                    if (!Object.Equals(Entity.AreaSupervisorName, value))
                    {
                        Entity.AreaSupervisorName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AreaSupervisorName);
                }
            }
        }
        public string AreaSupervisorRank
        {
            get { return Entity == null ? null : Entity.AreaSupervisorRank; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AreaSupervisorRank, value))
                    {
                        Entity.AreaSupervisorRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AreaSupervisorRank);
                }
            }
        }
        public string AreaSupervisorRankName
        {
            get { return Entity == null ? null : Entity.AreaSupervisorRankName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AreaSupervisorRankName, value))
                    {
                        Entity.AreaSupervisorRankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AreaSupervisorRankName);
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
                    if (!Object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        public decimal? WorkHours
        {
            get { return Entity == null ? null : Entity.WorkHours; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkHours, value))
                    {
                        Entity.WorkHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkHours);
                }
            }
        }

        public decimal? RestHours
        {
            get { return Entity == null ? null : Entity.RestHours; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RestHours, value))
                    {
                        Entity.RestHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RestHours);
                }
            }
        }

        public string DaysOnboard
        {
            get { return Entity == null ? null : Entity.DaysOnboard; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DaysOnboard, value))
                    {
                        Entity.DaysOnboard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DaysOnboard);
                }
            }
        }

        /// <summary>
        /// A free-text field, separate from the decimal CrewTimeWithCompany. Only the third-party
        /// rules check it.
        /// </summary>
        public string TimeWithCompany
        {
            get { return Entity == null ? null : Entity.TimeWithCompany; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TimeWithCompany, value))
                    {
                        Entity.TimeWithCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TimeWithCompany);
                }
            }
        }
        public string TimeInRank
        {
            get { return Entity == null ? null : Entity.TimeInRank; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TimeInRank, value))
                    {
                        Entity.TimeInRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TimeInRank);
                }
            }
        }

        /// <summary>
        /// The bool properties report false when there is no entity, instead of null.
        /// </summary>
        public bool HasSpectacle
        {
            get { return Entity == null ? false : Entity.HasSpectacle; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HasSpectacle, value))
                    {
                        Entity.HasSpectacle = value;
                        AddConditionalIsDirty();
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
                    if (!Object.Equals(Entity.SpectaclesWorn, value))
                    {
                        Entity.SpectaclesWorn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpectaclesWorn);
                }
            }
        }
        /// <summary>
        /// Only checked for being non-blank, so any non-whitespace text counts as at least one PPE
        /// item selected.
        /// </summary>
        public string PPEWorn
        {
            get { return Entity == null ? null : Entity.PPEWorn; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PPEWorn, value))
                    {
                        Entity.PPEWorn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PPEWorn);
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
                    if (!Object.Equals(Entity.Occupation, value))
                    {
                        Entity.Occupation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Occupation);
                }
            }
        }
        public string ReportedToCrwIdTp
        {
            get { return Entity == null ? null : Entity.ReportedToCrwIdTp; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReportedToCrwIdTp, value))
                    {
                        Entity.ReportedToCrwIdTp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportedToCrwIdTp);
                }
            }
        }
        public string AreaSupervisorCrwIdTp
        {
            get { return Entity == null ? null : Entity.AreaSupervisorCrwIdTp; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AreaSupervisorCrwIdTp, value))
                    {
                        Entity.AreaSupervisorCrwIdTp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AreaSupervisorCrwIdTp);
                }
            }
        }

        /// <summary>
        /// The int DaysOnboardShip is the field that both the crew and third-party rules require;
        /// the string DaysOnboard has no rule in this class.
        /// </summary>
        public int? DaysOnboardShip
        {
            get { return Entity == null ? null : Entity.DaysOnboardShip; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DaysOnboardShip, value))
                    {
                        Entity.DaysOnboardShip = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DaysOnboardShip);
                }
            }
        }

        /// <summary>
        /// Time with company as decimal years, such as 3.5 for three years six months.
        /// OnInitialised splits it into the year and month properties, and CalculateTimeWithCompany
        /// rebuilds it from them.
        /// </summary>
        public decimal? CrewTimeWithCompany
        {
            get { return Entity == null ? null : Entity.CrewTimeWithCompany; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewTimeWithCompany, value))
                    {
                        Entity.CrewTimeWithCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewTimeWithCompany);
                }
            }
        }

        public decimal? CrewtimeInRank
        {
            get { return Entity == null ? null : Entity.CrewtimeInRank; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewtimeInRank, value))
                    {
                        Entity.CrewtimeInRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewtimeInRank);
                }
            }
        }
        #endregion

        /// <summary>
        /// Splits the stored decimals into the year and month fields, then registers the common
        /// validation rules. The split must come first so the fields already hold loaded values.
        /// </summary>
        private void OnInitialised()
        {
            #region  Time With company

            int monthsInYear = 12;

            if (CrewTimeWithCompany != null)
            {
                // Formatting with the invariant culture makes the decimal separator '.', so the
                // split works whatever the current culture is.
                string[] arr = CrewTimeWithCompany.Value.ToString(CultureInfo.InvariantCulture).Split('.');
                // The first element is the whole-year part. A whole number such as 4 formats as
                // "4", gives one element and 4 years.
                _timeWithCompanyYears = Convert.ToInt32(arr[0]);
                // The backing fields are written directly, so the change notifications are raised
                // by hand.
                RaisePropertyChanged(() => TimeWithCompanyYears);
                // The fractional year that is left. For example, 3.5 minus 3 gives 0.5, which
                // times 12 is 6 months.
                var minusYearsFromTimeWithCompany = CrewTimeWithCompany - _timeWithCompanyYears;
                var convertMonthsFromYears = minusYearsFromTimeWithCompany * monthsInYear;
                // Convert.ToInt32 rounds to the nearest integer, with ties going to even. A stored
                // 1.0833 gives 0.9996 and becomes 1 month, and 2.125 gives 1.5 and becomes 2.
                _timeWithCompanyMonths = Convert.ToInt32(convertMonthsFromYears);
                RaisePropertyChanged(() => TimeWithCompanyMonths);
            }
            #endregion

            #region  Time In Rank
            if (CrewtimeInRank != null)
            {
                string[] myArr = CrewtimeInRank.Value.ToString(CultureInfo.InvariantCulture).Split('.');
                // Same split as for time with company. For example, 2.25 gives 2 years and 0.25 ×
                // 12 = 3 months.
                _timeInRankYears = Convert.ToInt32(myArr[0]);
                RaisePropertyChanged(() => TimeInRankYears);
                var minusYearsFromTimeInRank = CrewtimeInRank - _timeInRankYears;
                var convertMonthsFromYears = minusYearsFromTimeInRank * monthsInYear;
                _timeInRankMonths = Convert.ToInt32(convertMonthsFromYears);
                RaisePropertyChanged(() => TimeInRankMonths);

            }
            #endregion

            // Registered last so the rules see the year and month values that were just split.
            CreateValidation();
        }

        /// <summary>
        /// The time-in-rank months and years live only in this view model. Their setters store the
        /// value and raise the change notice, without writing to the entity or marking it dirty.
        /// </summary>
        public int? TimeInRankMonths
        {
            get { return _timeInRankMonths; }
            set
            {
                _timeInRankMonths = value;
                RaisePropertyChanged(() => TimeInRankMonths);
            }
        }

        public int? TimeInRankYears
        {
            get { return _timeInRankYears; }
            set
            {
                _timeInRankYears = value;
                RaisePropertyChanged(() => TimeInRankYears);
            }
        }

        /// <summary>
        /// Like the time-in-rank pair, these properties are held only here. Their values are
        /// checked by the crew rules, with months limited to 0 to 11.
        /// </summary>
        public int? TimeWithCompanyMonths
        {
            get { return _timeWithCompanyMonths; }
            set
            {
                _timeWithCompanyMonths = value;
                RaisePropertyChanged(() => TimeWithCompanyMonths);
            }
        }

        public int? TimeWithCompanyYears
        {
            get { return _timeWithCompanyYears; }
            set
            {
                _timeWithCompanyYears = value;
                RaisePropertyChanged(() => TimeWithCompanyYears);
            }
        }
    }
}
