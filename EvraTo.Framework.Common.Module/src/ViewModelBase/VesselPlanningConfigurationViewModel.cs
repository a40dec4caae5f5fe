/*
 * Exposes each field of a wrapped VesselPlanningConfiguration entity as a bindable property, and
 * checks the planning-horizon and NAN settings with per-property validation rules. Every property
 * reads from and writes straight to Entity. With no entity, getters yield null or false and
 * setters do nothing. A setter stores only a differing value and then calls AddConditionalIsDirty,
 * but raises its change notification whenever an entity exists. Setting UseNANProcess to false or
 * null clears the dependent NAN fields through their own setters. OnInitialised does the same
 * clearing before CreateValidationRules registers the rules, whose checks read the current
 * property values each time they run.
 */
using System.Linq;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The class keeps no fields of its own and every value lives on Entity, so a change made
    /// directly on the entity shows up here on the next read, though without a change notification
    /// from this class.
    /// </summary>
    public class VesselPlanningConfigurationViewModel : BaseEntityWrapper<VesselPlanningConfiguration>
    {

        #region Properties

        /// <summary>
        /// Every property below follows this same get and set pattern, so a change to the pattern
        /// has to be repeated in each of them.
        /// </summary>
        public string VesselCrewConfigurationId
        {
            // A missing entity yields null rather than an exception, so bindings can be evaluated
            // before an entity is attached.
            get => Entity == null ? null : Entity.VesselCrewConfigurationId;
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals compares strings by value, and two nulls count as
                    // equal, so assigning the same text again does not mark the wrapper dirty.
                    if (!Equals(Entity.VesselCrewConfigurationId, value))
                    {
                        Entity.VesselCrewConfigurationId = value;
                        // Called only on a real change and after the entity holds the new value,
                        // so anything it inspects already sees that value.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so a bound control that entered an
                    // equal value is still refreshed; nothing is raised when there is no entity.
                    RaisePropertyChanged(() => VesselCrewConfigurationId);
                }
            }
        }

        public string VesselId
        {
            get => Entity == null ? null : Entity.VesselId;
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

        /// <summary>
        /// The six PHLevel week bounds form three consecutive bands counting down from level 1, for
        /// example level 1 weeks 9 to 12, level 2 weeks 5 to 8 and level 3 weeks 1 to 4; the rules
        /// in CreateValidationRules enforce this layout.
        /// </summary>
        public int? PHLevelOneFromWeeks
        {
            get => Entity == null ? null : Entity.PHLevelOneFromWeeks;
            set
            {
                if (Entity != null)
                {
                    // Comparing int? through object.Equals boxes both sides: null against null is
                    // equal, but null against a number is not, so clearing a set value counts as a
                    // change.
                    if (!Equals(Entity.PHLevelOneFromWeeks, value))
                    {
                        Entity.PHLevelOneFromWeeks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PHLevelOneFromWeeks);
                }
            }
        }

        public int? PHLevelOneToWeeks
        {
            get => Entity == null ? null : Entity.PHLevelOneToWeeks;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PHLevelOneToWeeks, value))
                    {
                        Entity.PHLevelOneToWeeks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PHLevelOneToWeeks);
                }
            }
        }

        public int? PHLevelTwoFromWeeks
        {
            get => Entity == null ? null : Entity.PHLevelTwoFromWeeks;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PHLevelTwoFromWeeks, value))
                    {
                        Entity.PHLevelTwoFromWeeks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PHLevelTwoFromWeeks);
                }
            }
        }

        public int? PHLevelTwoToWeeks
        {
            get => Entity == null ? null : Entity.PHLevelTwoToWeeks;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PHLevelTwoToWeeks, value))
                    {
                        Entity.PHLevelTwoToWeeks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PHLevelTwoToWeeks);
                }
            }
        }

        public int? PHLevelThreeFromWeeks
        {
            get => Entity == null ? null : Entity.PHLevelThreeFromWeeks;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PHLevelThreeFromWeeks, value))
                    {
                        Entity.PHLevelThreeFromWeeks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PHLevelThreeFromWeeks);
                }
            }
        }

        public int? PHLevelThreeToWeeks
        {
            get => Entity == null ? null : Entity.PHLevelThreeToWeeks;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PHLevelThreeToWeeks, value))
                    {
                        Entity.PHLevelThreeToWeeks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PHLevelThreeToWeeks);
                }
            }
        }

        /// <summary>
        /// Controls whether the NAN day counts are required by their rules and whether they are
        /// kept at all.
        /// </summary>
        public bool? UseNANProcess
        {
            get => Entity == null ? null : Entity.UseNANProcess;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UseNANProcess, value))
                    {
                        Entity.UseNANProcess = value;
                        AddConditionalIsDirty();
                        // Runs only on an actual change, and before the notification for
                        // UseNANProcess below, so listeners receive the cleared NAN fields'
                        // notifications first; reassigning the same value does not run the
                        // clearing.
                        OnUseNANProcessChanged();
                    }
                    RaisePropertyChanged(() => UseNANProcess);
                }
            }
        }

        public int? NANExpiryDays
        {
            get => Entity == null ? null : Entity.NANExpiryDays;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NANExpiryDays, value))
                    {
                        Entity.NANExpiryDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NANExpiryDays);
                }
            }
        }

        public int? NANWarningFlagDays
        {
            get => Entity == null ? null : Entity.NANWarningFlagDays;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NANWarningFlagDays, value))
                    {
                        Entity.NANWarningFlagDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NANWarningFlagDays);
                }
            }
        }

        /// <summary>
        /// Cleared to null by OnUseNANProcessChanged when the NAN process is switched off, but left
        /// untouched by OnInitialised.
        /// </summary>
        public bool? IsRestrictNAN
        {
            get => Entity == null ? null : Entity.IsRestrictNAN;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRestrictNAN, value))
                    {
                        Entity.IsRestrictNAN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRestrictNAN);
                }
            }
        }

        public string ConfigurationType
        {
            get => Entity == null ? null : Entity.ConfigurationType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConfigurationType, value))
                    {
                        Entity.ConfigurationType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConfigurationType);
                }
            }
        }

        /// <summary>
        /// This is a non-nullable bool, so a missing entity reads as false instead of null; the
        /// other plain bool properties below behave the same way.
        /// </summary>
        public bool IsVesselForwardPlanningApplicable
        {
            get => Entity == null ? false : Entity.IsVesselForwardPlanningApplicable;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsVesselForwardPlanningApplicable, value))
                    {
                        Entity.IsVesselForwardPlanningApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsVesselForwardPlanningApplicable);
                }
            }
        }
        public int? WageScaleRequiredType
        {
            get => Entity == null ? null : Entity.WageScaleRequiredType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WageScaleRequiredType, value))
                    {
                        Entity.WageScaleRequiredType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WageScaleRequiredType);
                }
            }
        }

        public string VesselWageGroupId
        {
            get => Entity == null ? null : Entity.VesselWageGroupId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselWageGroupId, value))
                    {
                        Entity.VesselWageGroupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselWageGroupId);
                }
            }
        }

        public int? SfcTypeId
        {
            get => Entity == null ? null : Entity.SfcTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SfcTypeId, value))
                    {
                        Entity.SfcTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SfcTypeId);
                }
            }
        }

        public bool? IsPOEAPrintingEnable
        {
            get => Entity == null ? null : Entity.IsPOEAPrintingEnable;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPOEAPrintingEnable, value))
                    {
                        Entity.IsPOEAPrintingEnable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPOEAPrintingEnable);
                }
            }
        }

        public bool? IsDebriefingEnabled
        {
            get => Entity == null ? null : Entity.IsDebriefingEnabled;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDebriefingEnabled, value))
                    {
                        Entity.IsDebriefingEnabled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDebriefingEnabled);
                }
            }
        }

        /// <summary>
        /// TravelDays has no validation rule, so any integer, including zero or a negative value,
        /// is stored as given.
        /// </summary>
        public int? TravelDays
        {
            get => Entity == null ? null : Entity.TravelDays;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelDays, value))
                    {
                        Entity.TravelDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelDays);
                }
            }
        }

        public bool? IsVesselTorvalixRequired
        {
            get => Entity == null ? null : Entity.IsVesselTorvalixRequired;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsVesselTorvalixRequired, value))
                    {
                        Entity.IsVesselTorvalixRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsVesselTorvalixRequired);
                }
            }
        }

        /// <summary>
        /// For this reference-typed value, object.Equals defers to whatever equality
        /// VesselCMPCellMappingDetails defines. Mutating the existing instance in place goes
        /// through no setter, so it neither marks the wrapper dirty nor raises a notification.
        /// </summary>
        public VesselCMPCellMappingDetails CMPCellMappingDetails
        {
            get => Entity == null ? null : Entity.CMPCellMappingDetails;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CMPCellMappingDetails, value))
                    {
                        Entity.CMPCellMappingDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CMPCellMappingDetails);
                }
            }
        }

        public bool? IsLOCHighlightEnable
        {
            get => Entity == null ? null : Entity.IsLOCHighlightEnable;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsLOCHighlightEnable, value))
                    {
                        Entity.IsLOCHighlightEnable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLOCHighlightEnable);
                }
            }
        }

        public bool? IsShowCBA
        {
            get => Entity == null ? null : Entity.IsShowCBA;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsShowCBA, value))
                    {
                        Entity.IsShowCBA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsShowCBA);
                }
            }
        }

        public bool? IsTemporaryRankEnabled
        {
            get => Entity == null ? null : Entity.IsTemporaryRankEnabled;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsTemporaryRankEnabled, value))
                    {
                        Entity.IsTemporaryRankEnabled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTemporaryRankEnabled);
                }
            }
        }

        public bool IsChangeOBEndDateInGanttView
        {
            get => Entity == null ? false : Entity.IsChangeOBEndDateInGanttView;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsChangeOBEndDateInGanttView, value))
                    {
                        Entity.IsChangeOBEndDateInGanttView = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsChangeOBEndDateInGanttView);
                }
            }
        }

        public bool IsAllowSameDayPlanningForReliever
        {
            get => Entity == null ? false : Entity.IsAllowSameDayPlanningForReliever;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAllowSameDayPlanningForReliever, value))
                    {
                        Entity.IsAllowSameDayPlanningForReliever = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAllowSameDayPlanningForReliever);
                }
            }
        }
        public bool IsRestrictMobOfficeToAssignedBudgetedBerths
        {
            get => Entity == null ? false : Entity.IsRestrictMobOfficeToAssignedBudgetedBerths;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRestrictMobOfficeToAssignedBudgetedBerths, value))
                    {
                        Entity.IsRestrictMobOfficeToAssignedBudgetedBerths = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRestrictMobOfficeToAssignedBudgetedBerths);
                }
            }
        }

        public bool CrewChangeSkipPreJoinChecks
        {
            get => Entity == null ? false : Entity.CrewChangeSkipPreJoinChecks;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewChangeSkipPreJoinChecks, value))
                    {
                        Entity.CrewChangeSkipPreJoinChecks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewChangeSkipPreJoinChecks);
                }
            }
        }

        public bool IsBackToBackCrewOnboardEnabled
        {
            get => Entity == null ? false : Entity.IsBackToBackCrewOnboardEnabled;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsBackToBackCrewOnboardEnabled, value))
                    {
                        Entity.IsBackToBackCrewOnboardEnabled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBackToBackCrewOnboardEnabled);
                }
            }
        }

        public bool IsAddTravelEnabled
        {
            get => Entity == null ? false : Entity.IsAddTravelEnabled;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAddTravelEnabled, value))
                    {
                        Entity.IsAddTravelEnabled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAddTravelEnabled);
                }
            }
        }

        /// <summary>
        /// DefaultLOCDays and DefaultLOCUnit are stored independently, and no rule here checks that
        /// one is set when the other is.
        /// </summary>
        public int? DefaultLOCDays
        {
            get => Entity == null ? null : Entity.DefaultLOCDays;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefaultLOCDays, value))
                    {
                        Entity.DefaultLOCDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefaultLOCDays);
                }
            }
        }

        public string DefaultLOCUnit
        {
            get => Entity == null ? null : Entity.DefaultLOCUnit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefaultLOCUnit, value))
                    {
                        Entity.DefaultLOCUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefaultLOCUnit);
                }
            }
        }

        public bool CrewChangeShowReplan
        {
            get => Entity == null ? false : Entity.CrewChangeShowReplan;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewChangeShowReplan, value))
                    {
                        Entity.CrewChangeShowReplan = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewChangeShowReplan);
                }
            }
        }

        public bool CrewChangeAutoCreateLineup
        {
            get => Entity == null ? false : Entity.CrewChangeAutoCreateLineup;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewChangeAutoCreateLineup, value))
                    {
                        Entity.CrewChangeAutoCreateLineup = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewChangeAutoCreateLineup);
                }
            }
        }

        public bool CrewChangeAutoCreateLeave
        {
            get => Entity == null ? false : Entity.CrewChangeAutoCreateLeave;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewChangeAutoCreateLeave, value))
                    {
                        Entity.CrewChangeAutoCreateLeave = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewChangeAutoCreateLeave);
                }
            }
        }

        #endregion

        #region events

        /// <summary>
        /// Clears the NAN day counts when the process is off, then registers the validation rules.
        /// Without the clearing, a leftover count of zero would still fail its size rule even with
        /// the process off. Unlike OnUseNANProcessChanged, it leaves IsRestrictNAN as it is.
        /// </summary>
        private void OnInitialised()
        {
            // Null is treated the same as false here and in OnUseNANProcessChanged.
            if (UseNANProcess == null || UseNANProcess == false)
            {
                // These assignments go through the property setters, so an actual clearing also
                // calls AddConditionalIsDirty and raises change notifications for these fields.
                NANExpiryDays = null;
                NANWarningFlagDays = null;
            }
            CreateValidationRules();
        }

        /// <summary>
        /// Invoked only from the UseNANProcess setter after a real change. Switching the process on
        /// does nothing here, and the empty counts are then reported as required by their rules.
        /// </summary>
        private void OnUseNANProcessChanged()
        {
            if (UseNANProcess == null || UseNANProcess == false)
            {
                NANExpiryDays = null;
                NANWarningFlagDays = null;
                // IsRestrictNAN is reset as well, and to null rather than false.
                IsRestrictNAN = null;
            }
        }

        #endregion

        #region validation

        /// <summary>
        /// Becomes true as soon as any one of the six horizon bounds is set, which makes the
        /// horizon all-or-nothing. For example, setting only PHLevelOneFromWeeks to 9 makes the
        /// other five rules report "Level should not be blank.", while leaving all six empty
        /// passes.
        /// </summary>
        private bool IsValidateHorizonLevel
        {
            get
            { return (PHLevelOneFromWeeks != null || PHLevelOneToWeeks != null || PHLevelTwoFromWeeks != null || PHLevelTwoToWeeks != null || PHLevelThreeFromWeeks != null || PHLevelThreeToWeeks != null); }
        }



        /// <summary>
        /// Registers one rule per property through the base class's AddPropertyValidation; a rule
        /// returns an empty string when the value is valid and one message otherwise. Comparisons
        /// use lifted int? operators, which are false whenever either side is null, so a range
        /// check is silently skipped until both of its bounds are entered.
        /// </summary>
        private void CreateValidationRules()
        {
            // Level 1 From only has to be present once any horizon bound is set; how it relates to
            // the other bounds is checked by the other rules.
            AddPropertyValidation(() => PHLevelOneFromWeeks, () =>
            {
                var errors = string.Empty;
                if (IsValidateHorizonLevel && PHLevelOneFromWeeks == null)
                {
                    errors = "Level should not be blank.";
                }

                return errors;
            });

            // Returning the blank message at once means the range check below never runs on a
            // missing value.
            AddPropertyValidation(() => PHLevelOneToWeeks, () =>
            {
                var errors = string.Empty;
                if (IsValidateHorizonLevel && PHLevelOneToWeeks == null)
                {
                    return "Level should not be blank.";
                }
                // Equal bounds pass, so a one-week band such as 9 to 9 is accepted.
                if (PHLevelOneToWeeks < PHLevelOneFromWeeks)
                {
                    errors = "To weeks cannot be less than from weeks.";
                }
                return errors;
            });

            // Level 2 must lie wholly below level 1, so its start is rejected when it equals or
            // exceeds either level 1 bound; with level 1 at 9 to 12, a level 2 From of 9 fails and
            // 8 passes.
            AddPropertyValidation(() => PHLevelTwoFromWeeks, () =>
            {
                var errors = string.Empty;
                if (IsValidateHorizonLevel && PHLevelTwoFromWeeks == null)
                {
                    return "Level should not be blank.";
                }
                if (PHLevelTwoFromWeeks >= PHLevelOneFromWeeks || PHLevelTwoFromWeeks >= PHLevelOneToWeeks)
                {
                    errors = "Planning Horizon level 2 \"From-weeks\" cannot be greater than level 1 weeks.";
                }
                return errors;
            });

            // Each check after the blank test overwrites errors, so when several checks fail, only
            // the last failing one's message is returned.
            AddPropertyValidation(() => PHLevelTwoToWeeks, () =>
            {
                var errors = string.Empty;
                if (IsValidateHorizonLevel && PHLevelTwoToWeeks == null)
                {
                    return "Level should not be blank.";
                }
                // With level 1 From at 9, the only level 2 To that passes is 8; a value of 7
                // leaves a gap week and gets this message.
                if (PHLevelOneFromWeeks != null && PHLevelTwoToWeeks != (PHLevelOneFromWeeks - 1))
                {
                    errors = "Level 2 \"To-weeks\" must be consecutive to Level 1 \"From-weeks\"";
                }
                // This message replaces the gap message when the band is also inverted; with level
                // 1 From at 9, a level 2 band of 8 to 7 fails both checks and reports this one.
                if (PHLevelTwoToWeeks < PHLevelTwoFromWeeks)
                {
                    errors = "To weeks cannot be less than from weeks.";
                }
                // Checked last, so it takes priority over both messages above; a level 2 To of 9
                // against a level 1 From of 9 is non-consecutive and not below level 1, and
                // reports this one.
                if (PHLevelTwoToWeeks >= PHLevelOneFromWeeks || PHLevelTwoToWeeks >= PHLevelOneToWeeks)
                {
                    errors = "Planning Horizon level 2 \"To-weeks\" cannot be greater than level 1 weeks.";
                }
                return errors;
            });

            // Level 3 From has no consecutiveness rule of its own; it only has to be below every
            // level 1 and level 2 bound.
            AddPropertyValidation(() => PHLevelThreeFromWeeks, () =>
            {
                var errors = string.Empty;

                if (IsValidateHorizonLevel && PHLevelThreeFromWeeks == null)
                {
                    return "Level should not be blank.";
                }
                // A null bound makes its own comparison false, so the check still runs against
                // whichever bounds are filled in; with level 2 From at 5, a level 3 From of 5 or
                // more fails.
                if (PHLevelThreeFromWeeks >= PHLevelOneFromWeeks || PHLevelThreeFromWeeks >= PHLevelOneToWeeks ||
                    PHLevelThreeFromWeeks >= PHLevelTwoFromWeeks || PHLevelThreeFromWeeks >= PHLevelTwoToWeeks)
                {
                    errors = "Planning Horizon level 3 \"From-weeks\" cannot be greater than level 1 or 2 weeks.";
                }
                return errors;
            });

            // Mirrors the level 2 To rule one level down: level 3 must end exactly one week before
            // level 2 starts, must not be inverted, and must stay below both upper levels, with
            // the last failing check deciding the message.
            AddPropertyValidation(() => PHLevelThreeToWeeks, () =>
            {
                var errors = string.Empty;
                if (IsValidateHorizonLevel && PHLevelThreeToWeeks == null)
                {
                    return "Level should not be blank.";
                }
                // With level 2 From at 5, only a level 3 To of 4 avoids this message.
                if (PHLevelTwoFromWeeks != null && PHLevelThreeToWeeks != (PHLevelTwoFromWeeks - 1))
                {
                    errors = "Level 3 \"To-weeks\" must be consecutive to Level 2 \"From-weeks\"";
                }
                if (PHLevelThreeToWeeks < PHLevelThreeFromWeeks)
                {
                    errors = "To weeks cannot be less than from weeks.";
                }
                // Also applies when level 2 From is blank, in which case the consecutive check
                // above is skipped and only these upper bounds constrain the value.
                if (PHLevelThreeToWeeks >= PHLevelOneFromWeeks || PHLevelThreeToWeeks >= PHLevelOneToWeeks ||
                    PHLevelThreeToWeeks >= PHLevelTwoFromWeeks || PHLevelThreeToWeeks >= PHLevelTwoToWeeks)
                {
                    errors = "Planning Horizon level 3 \"To-weeks\" cannot be greater than level 1 or 2 weeks.";
                }
                return errors;
            });

            // Required only while UseNANProcess is exactly true; with null or false the value may
            // stay empty, which matches the clearing done when the process is switched off.
            AddPropertyValidation(() => NANExpiryDays, () =>
            {
                var errors = string.Empty;
                if (NANExpiryDays == null && UseNANProcess == true)
                {
                    errors = "NAN expiry days cannot be empty.";
                }
                // Placed after the required check, so a set value is judged on its size instead.
                // Null never matches here, and negative values get the same "cannot be zero"
                // message as zero.
                if (NANExpiryDays <= 0)
                {
                    errors = "NAN expiry days cannot be zero.";
                }
                return errors;
            });

            // Follows the same required-while-on rule as the expiry days, and adds an upper bound
            // taken from the expiry value.
            AddPropertyValidation(() => NANWarningFlagDays, () =>
            {
                var errors = string.Empty;
                if (NANWarningFlagDays == null && UseNANProcess == true)
                {
                    errors = "NAN warning flag days cannot be empty.";
                }
                // Skipped while either count is null; with expiry at 30, a warning of 45 fails,
                // and a warning of 30 passes because equal values are allowed.
                if (NANWarningFlagDays > NANExpiryDays)
                {
                    errors = "Warning flag days cannot be greater than expiry days.";
                }
                // Evaluated last, so a warning of 0 or less reports this message whatever the
                // earlier checks found.
                if (NANWarningFlagDays <= 0)
                {
                    errors = "NAN warning flag cannot be zero.";
                }
                return errors;
            });
        }

        #endregion
    }
}
