/*
 * Wraps one optimiser response berth record so a view can bind to it: each entity-backed property
 * reads straight from the wrapped entity and, on set, writes to it, marks the wrapper dirty when
 * the value really changed, and raises a change notification. Three further values, the onboard
 * crew member's combined name and the contract length with its unit, live only in private fields
 * of the wrapper and are filled by two private helpers that read the entity-backed properties. The
 * constructors hand either a given entity or a freshly created one to the base wrapper and then
 * call OnInitialised. The setters never call the helpers, so the derived values change only when a
 * helper runs or a caller sets them directly.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Viewmodel encapsulating the model for OptimiserResponseBerthDetail Entity
    /// </summary>
    public partial class OptimiserResponseBerthDetailViewModel : BaseEntityWrapper<OptimiserResponseBerthDetail>
    {
        /// <summary>
        /// The body is empty, so unlike the constructors that take a navigation context, this one
        /// does not call OnInitialised.
        /// </summary>
        public OptimiserResponseBerthDetailViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public OptimiserResponseBerthDetailViewModel(OptimiserResponseBerthDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public OptimiserResponseBerthDetailViewModel(OptimiserResponseBerthDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs only after the base constructor has taken the entity, so it sees
            // the wrapped values. The base call passes false as its third argument here, while the
            // new-entity constructor passes true; apart from the entity itself, that flag is the
            // only difference between the two base calls.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public OptimiserResponseBerthDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }


        /// <summary>
        /// These three fields are not tied to the entity, so they are not written into the wrapped
        /// record and are not covered by the entity-based dirty tracking of the other properties.
        /// </summary>
        private string _onboardCrewFullName;
        /// <summary>
        /// Nullable so that a length never computed reads as null rather than 0. A computed 0, from
        /// an end date one day before the start, therefore stays distinguishable from no result at
        /// all.
        /// </summary>
        private double? _lengthOfContract;
        /// <summary>
        /// Written as "D" only together with a computed length, so it stays null until
        /// getContractLength has produced a length or a caller assigns it directly.
        /// </summary>
        private string _lengthOfContractUnit;

        /// <summary>
        /// Comparison goes through object.Equals, which for strings is ordinal and case-sensitive:
        /// changing "b1" to "B1" marks the record dirty. Replacing null with the empty string also
        /// marks it dirty, because the two are not equal even though both show blank.
        /// </summary>
        public string ResponseBerthId
        {
            // The pattern below is shared by every property. With no entity, the getter returns
            // the type's default: null for strings, 0 for numbers and DateTime.MinValue for dates.
            get => Entity != null ? Entity.ResponseBerthId : default;
            set
            {
                // With no entity, the setter drops the value silently and raises no change
                // notification.
                if (Entity != null)
                {
                    // Only a real change marks the wrapper dirty, so writing back the same value
                    // does not flag the record as edited.
                    if (!Equals(Entity.ResponseBerthId, value))
                    {
                        // The entity is updated before the dirty marking and the notification, so
                        // anything reacting to either one already reads the new value.
                        Entity.ResponseBerthId = value;
                        // Dirty marking is left to the base wrapper's AddConditionalIsDirty. This
                        // wrapper keeps no dirty bookkeeping of its own for entity-backed values.
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value did not change; only the
                    // dirty marking depends on the comparison.
                    RaisePropertyChanged(() => ResponseBerthId);
                }
            }
        }

        /// <summary>
        /// Follows the same read, compare, write, mark and notify steps as ResponseBerthId, against
        /// its own entity member.
        /// </summary>
        public string ResponseId
        {
            // With no entity the getter returns null instead of throwing, so a bound view shows an
            // empty value.
            get => Entity != null ? Entity.ResponseId : default;
            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) returns true when both sides are null, so assigning
                    // null to an already null ResponseId leaves the dirty state alone but still
                    // raises the notification below.
                    if (!Equals(Entity.ResponseId, value))
                    {
                        Entity.ResponseId = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda names the property through an expression rather than a string
                    // literal, so the notified name follows the property when it is renamed with
                    // refactoring tools.
                    RaisePropertyChanged(() => ResponseId);
                }
            }
        }

        /// <summary>
        /// BerthId and ResponseId are independent entity members; setting one neither changes nor
        /// notifies the other.
        /// </summary>
        public string BerthId
        {
            // Like every entity-backed getter, this reads the entity on each call and caches
            // nothing, so a change made to the entity directly shows up on the next read even
            // though no notification was raised for it.
            get => Entity != null ? Entity.BerthId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BerthId, value))
                    {
                        Entity.BerthId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthId);
                }
            }
        }

        /// <summary>
        /// Setting CrewId does not update FirstName, MiddleName or LastName. Each name part has to
        /// be set on its own and raises only its own notification.
        /// </summary>
        public string CrewId
        {
            get => Entity != null ? Entity.CrewId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        // The entity is written only on a real change, so assigning the current
                        // CrewId leaves the entity untouched while listeners are still notified.
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// These crew name parts are not used by GetOnboardCrewFullName, which reads only the
        /// OnBoardCrew name parts further down.
        /// </summary>
        public string FirstName
        {
            get => Entity != null ? Entity.FirstName : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        /// <summary>
        /// A null middle name and an empty one compare unequal, so clearing a null MiddleName to ""
        /// marks the record dirty even though both look blank.
        /// </summary>
        public string MiddleName
        {
            get => Entity != null ? Entity.MiddleName : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }

        /// <summary>
        /// Setting LastName raises a notification only for LastName; no combined name is kept for
        /// these three parts.
        /// </summary>
        public string LastName
        {
            get => Entity != null ? Entity.LastName : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }

        /// <summary>
        /// VesselId and VesselName are stored separately, and nothing here keeps the name in step
        /// when the id changes; a caller switching vessels sets both.
        /// </summary>
        public string VesselId
        {
            get => Entity != null ? Entity.VesselId : default;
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
        /// Any string, including null or empty, is accepted and written as given; no validation
        /// happens in this setter.
        /// </summary>
        public string VesselName
        {
            get => Entity != null ? Entity.VesselName : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// As with the vessel pair, RankId, RankDescription and RankShortCode are three separate
        /// members that this wrapper never links or updates together.
        /// </summary>
        public string RankId
        {
            get => Entity != null ? Entity.RankId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// Changing RankDescription marks the record dirty even if RankId stays the same, since
        /// each member is compared on its own.
        /// </summary>
        public string RankDescription
        {
            get => Entity != null ? Entity.RankDescription : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// This is a non-nullable DateTime, so a missing entity reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime RequestDate
        {
            get => Entity != null ? Entity.RequestDate : default;
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs from the
                    // stored one only in Kind does not mark the record dirty.
                    if (!Equals(Entity.RequestDate, value))
                    {
                        Entity.RequestDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestDate);
                }
            }
        }

        /// <summary>
        /// No ordering between ReliefStartDate and ReliefEndDate is enforced here, and neither
        /// feeds the contract length, which uses RelieverStartDate and SlotEndDate instead.
        /// </summary>
        public DateTime ReliefStartDate
        {
            get => Entity != null ? Entity.ReliefStartDate : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReliefStartDate, value))
                    {
                        Entity.ReliefStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReliefStartDate);
                }
            }
        }

        /// <summary>
        /// An end date earlier than ReliefStartDate is accepted and written as given.
        /// </summary>
        public DateTime ReliefEndDate
        {
            get => Entity != null ? Entity.ReliefEndDate : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReliefEndDate, value))
                    {
                        Entity.ReliefEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReliefEndDate);
                }
            }
        }

        /// <summary>
        /// Equals on decimals compares numeric value, not scale, so replacing 5.0 with 5.00 does
        /// not mark the record dirty.
        /// </summary>
        public decimal TravelCost
        {
            // With no entity this reads as 0, which a view cannot tell apart from a real zero
            // cost.
            get => Entity != null ? Entity.TravelCost : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TravelCost, value))
                    {
                        Entity.TravelCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelCost);
                }
            }
        }

        /// <summary>
        /// Each cost is stored exactly as given; this wrapper keeps no total across the cost
        /// properties and does not recompute one when a cost changes.
        /// </summary>
        public decimal WageCost
        {
            get => Entity != null ? Entity.WageCost : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WageCost, value))
                    {
                        Entity.WageCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WageCost);
                }
            }
        }

        /// <summary>
        /// The audit fields are plain settable values: setting CreatedBy or UpdatedBy does not
        /// stamp CreatedOn or UpdatedOn, and changing any of them marks the record dirty like any
        /// other edit.
        /// </summary>
        public string CreatedBy
        {
            get => Entity != null ? Entity.CreatedBy : default;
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

        /// <summary>
        /// CreatedOn is settable through this property like the other dates, and a changed value
        /// marks the record dirty.
        /// </summary>
        public DateTime CreatedOn
        {
            get => Entity != null ? Entity.CreatedOn : default;
            set
            {
                if (Entity != null)
                {
                    // Because DateTime equality ignores Kind, rewriting the same instant with a
                    // different Kind raises the notification below without dirtying the record.
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        public string UpdatedBy
        {
            get => Entity != null ? Entity.UpdatedBy : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        /// <summary>
        /// UpdatedOn is not touched by any other setter, so editing a field leaves the stored
        /// timestamp unchanged unless a caller sets it here.
        /// </summary>
        public DateTime UpdatedOn
        {
            get => Entity != null ? Entity.UpdatedOn : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        /// <summary>
        /// PlanningCellId and RelieverPlanningCelId are separate members; the reliever's cell has
        /// its own properties further down.
        /// </summary>
        public string PlanningCellId
        {
            get => Entity != null ? Entity.PlanningCellId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningCellId, value))
                    {
                        Entity.PlanningCellId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningCellId);
                }
            }
        }

        /// <summary>
        /// The description is stored independently of PlanningCellId and is not looked up or
        /// refreshed when the id changes.
        /// </summary>
        public string PlanningCellDescription
        {
            get => Entity != null ? Entity.PlanningCellDescription : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningCellDescription, value))
                    {
                        Entity.PlanningCellDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningCellDescription);
                }
            }
        }

        /// <summary>
        /// This and OnBoardCrewPersonalCompanyNumber are separate members, compared and written
        /// independently of each other.
        /// </summary>
        public string PersonalCompanyNumber
        {
            get => Entity != null ? Entity.PersonalCompanyNumber : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PersonalCompanyNumber, value))
                    {
                        Entity.PersonalCompanyNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PersonalCompanyNumber);
                }
            }
        }

        /// <summary>
        /// Setting the onboard crew id does not refresh the onboard name parts or
        /// OnboardCrewFullName.
        /// </summary>
        public string OnBoardCrewId
        {
            get => Entity != null ? Entity.OnBoardCrewId : default;
            set
            {
                if (Entity != null)
                {
                    // As with the other strings, the check is case-sensitive, so an id differing
                    // only in letter case counts as a change.
                    if (!Equals(Entity.OnBoardCrewId, value))
                    {
                        Entity.OnBoardCrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnBoardCrewId);
                }
            }
        }

        /// <summary>
        /// The three onboard crew name parts feed GetOnboardCrewFullName. Setting them here raises
        /// only their own change notifications; the combined name changes only when that method
        /// runs.
        /// </summary>
        public string OnBoardCrewFirstName
        {
            get => Entity != null ? Entity.OnBoardCrewFirstName : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OnBoardCrewFirstName, value))
                    {
                        Entity.OnBoardCrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnBoardCrewFirstName);
                }
            }
        }

        public string OnBoardCrewMiddleName
        {
            get => Entity != null ? Entity.OnBoardCrewMiddleName : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OnBoardCrewMiddleName, value))
                    {
                        Entity.OnBoardCrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnBoardCrewMiddleName);
                }
            }
        }

        public string OnBoardCrewLastName
        {
            get => Entity != null ? Entity.OnBoardCrewLastName : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OnBoardCrewLastName, value))
                    {
                        Entity.OnBoardCrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnBoardCrewLastName);
                }
            }
        }

        /// <summary>
        /// This number is not part of the combined onboard name that GetOnboardCrewFullName builds.
        /// </summary>
        public string OnBoardCrewPersonalCompanyNumber
        {
            get => Entity != null ? Entity.OnBoardCrewPersonalCompanyNumber : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OnBoardCrewPersonalCompanyNumber, value))
                    {
                        Entity.OnBoardCrewPersonalCompanyNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnBoardCrewPersonalCompanyNumber);
                }
            }
        }

        /// <summary>
        /// DeptId and DeptShortName are independent; changing the id leaves the short name as it
        /// was.
        /// </summary>
        public string DeptId
        {
            get => Entity != null ? Entity.DeptId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeptId, value))
                    {
                        Entity.DeptId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeptId);
                }
            }
        }

        public string DeptShortName
        {
            get => Entity != null ? Entity.DeptShortName : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeptShortName, value))
                    {
                        Entity.DeptShortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeptShortName);
                }
            }
        }

        /// <summary>
        /// Decimal keeps exact base-ten values, so 0.1 + 0.2 written over a stored 0.3 compares
        /// equal and does not mark the record dirty, which would not hold for double.
        /// </summary>
        public decimal RecruitmentCost
        {
            get => Entity != null ? Entity.RecruitmentCost : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecruitmentCost, value))
                    {
                        Entity.RecruitmentCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecruitmentCost);
                }
            }
        }

        /// <summary>
        /// With no entity this and the other cost properties read as 0, and setting them is
        /// silently dropped.
        /// </summary>
        public decimal EscalationCost
        {
            get => Entity != null ? Entity.EscalationCost : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EscalationCost, value))
                    {
                        Entity.EscalationCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EscalationCost);
                }
            }
        }

        /// <summary>
        /// A negative value is accepted and written as given; no range is enforced on costs in this
        /// wrapper.
        /// </summary>
        public decimal PromotionCost
        {
            get => Entity != null ? Entity.PromotionCost : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PromotionCost, value))
                    {
                        Entity.PromotionCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PromotionCost);
                }
            }
        }

        public decimal CoeExtensionCost
        {
            get => Entity != null ? Entity.CoeExtensionCost : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoeExtensionCost, value))
                    {
                        Entity.CoeExtensionCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoeExtensionCost);
                }
            }
        }

        /// <summary>
        /// Bonuses are held as decimals in the same way as costs, with 0 as the no-entity default;
        /// this wrapper treats bonuses and costs alike.
        /// </summary>
        public decimal PreferenceFactorBonus
        {
            get => Entity != null ? Entity.PreferenceFactorBonus : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PreferenceFactorBonus, value))
                    {
                        Entity.PreferenceFactorBonus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreferenceFactorBonus);
                }
            }
        }

        /// <summary>
        /// This stored cost is not recomputed when RelieverNationalityId changes; both are plain
        /// members set on their own.
        /// </summary>
        public decimal BudgetedNationalityCost
        {
            get => Entity != null ? Entity.BudgetedNationalityCost : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetedNationalityCost, value))
                    {
                        Entity.BudgetedNationalityCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetedNationalityCost);
                }
            }
        }

        /// <summary>
        /// Likewise, this cost is not recomputed when LocationDescription changes.
        /// </summary>
        public decimal CrewChangeLocationCost
        {
            get => Entity != null ? Entity.CrewChangeLocationCost : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewChangeLocationCost, value))
                    {
                        Entity.CrewChangeLocationCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewChangeLocationCost);
                }
            }
        }

        /// <summary>
        /// Each bonus is an independent member, so RankExperienceBonus and
        /// PreviousExperienceBonuses are compared and marked dirty separately.
        /// </summary>
        public decimal RankExperienceBonus
        {
            get => Entity != null ? Entity.RankExperienceBonus : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankExperienceBonus, value))
                    {
                        Entity.RankExperienceBonus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankExperienceBonus);
                }
            }
        }

        public decimal PreviousExperienceBonuses
        {
            get => Entity != null ? Entity.PreviousExperienceBonuses : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PreviousExperienceBonuses, value))
                    {
                        Entity.PreviousExperienceBonuses = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PreviousExperienceBonuses);
                }
            }
        }

        /// <summary>
        /// A free-text member like the other descriptions; nothing here derives it from
        /// SlotStartDate or SlotEndDate.
        /// </summary>
        public string SlotsDescription
        {
            get => Entity != null ? Entity.SlotsDescription : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SlotsDescription, value))
                    {
                        Entity.SlotsDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SlotsDescription);
                }
            }
        }

        /// <summary>
        /// The nullable dates box to null when unset, and Equals treats two nulls as equal, so
        /// clearing an already empty date does not mark the record dirty.
        /// </summary>
        public DateTime? AvailabilityDate
        {
            // With no entity this returns null, the default for DateTime?, rather than
            // DateTime.MinValue as the non-nullable dates do.
            get => Entity != null ? Entity.AvailabilityDate : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AvailabilityDate, value))
                    {
                        Entity.AvailabilityDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AvailabilityDate);
                }
            }
        }

        public string RelieverNationalityId
        {
            get => Entity != null ? Entity.RelieverNationalityId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelieverNationalityId, value))
                    {
                        Entity.RelieverNationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverNationalityId);
                }
            }
        }

        /// <summary>
        /// Any string, including null or empty, is accepted and written as given; no set of allowed
        /// statuses is checked in this wrapper.
        /// </summary>
        public string PoolStatus
        {
            get => Entity != null ? Entity.PoolStatus : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PoolStatus, value))
                    {
                        Entity.PoolStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PoolStatus);
                }
            }
        }

        /// <summary>
        /// The reliever's planning cell is independent of PlanningCellId and
        /// PlanningCellDescription above; setting one pair does not affect the other.
        /// </summary>
        public string RelieverPlanningCelId
        {
            get => Entity != null ? Entity.RelieverPlanningCelId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelieverPlanningCelId, value))
                    {
                        Entity.RelieverPlanningCelId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverPlanningCelId);
                }
            }
        }

        public string RelieverPlanningCellDescription
        {
            get => Entity != null ? Entity.RelieverPlanningCellDescription : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RelieverPlanningCellDescription, value))
                    {
                        Entity.RelieverPlanningCellDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverPlanningCellDescription);
                }
            }
        }

        /// <summary>
        /// SlotStartDate does not feed the contract length; only SlotEndDate and RelieverStartDate
        /// are used there.
        /// </summary>
        public DateTime? SlotStartDate
        {
            // Returns null both when the entity has no slot start and when there is no entity at
            // all, so a caller cannot tell those two cases apart from this value.
            get => Entity != null ? Entity.SlotStartDate : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SlotStartDate, value))
                    {
                        Entity.SlotStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SlotStartDate);
                }
            }
        }

        /// <summary>
        /// SlotEndDate is one of the two inputs to getContractLength, which is the only place here
        /// that reads it.
        /// </summary>
        public DateTime? SlotEndDate
        {
            get => Entity != null ? Entity.SlotEndDate : default;
            set
            {
                if (Entity != null)
                {
                    // Changing SlotEndDate does not rerun getContractLength, so LengthOfContract
                    // keeps its earlier value until that method is called again.
                    if (!Equals(Entity.SlotEndDate, value))
                    {
                        Entity.SlotEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SlotEndDate);
                }
            }
        }

        /// <summary>
        /// Stored as given and not recomputed from any other member of this wrapper.
        /// </summary>
        public decimal ObtainableDocumentCost
        {
            get => Entity != null ? Entity.ObtainableDocumentCost : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ObtainableDocumentCost, value))
                    {
                        Entity.ObtainableDocumentCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ObtainableDocumentCost);
                }
            }
        }

        public decimal AssignedRankCost
        {
            get => Entity != null ? Entity.AssignedRankCost : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AssignedRankCost, value))
                    {
                        Entity.AssignedRankCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssignedRankCost);
                }
            }
        }

        /// <summary>
        /// Like the other costs, this is a plain decimal member with 0 as the no-entity default.
        /// </summary>
        public decimal SeafarerDesiredCoeCost
        {
            get => Entity != null ? Entity.SeafarerDesiredCoeCost : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeafarerDesiredCoeCost, value))
                    {
                        Entity.SeafarerDesiredCoeCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeafarerDesiredCoeCost);
                }
            }
        }

        /// <summary>
        /// For doubles, Equals treats NaN as equal to NaN, so writing NaN over NaN does not mark
        /// the record dirty, unlike a comparison with ==.
        /// </summary>
        public double ComplianceRatio
        {
            get => Entity != null ? Entity.ComplianceRatio : default;
            set
            {
                if (Entity != null)
                {
                    // Equals also treats 0.0 and -0.0 as equal, so swapping one for the other does
                    // not mark the record dirty.
                    if (!Equals(Entity.ComplianceRatio, value))
                    {
                        Entity.ComplianceRatio = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComplianceRatio);
                }
            }
        }

        /// <summary>
        /// Set independently of RankId and RankDescription; no lookup ties the three together here.
        /// </summary>
        public string RankShortCode
        {
            get => Entity != null ? Entity.RankShortCode : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        /// <summary>
        /// RelieverStartDate is the start of the inclusive contract-length count and must be
        /// non-null for a length to be computed.
        /// </summary>
        public DateTime? RelieverStartDate
        {
            get => Entity != null ? Entity.RelieverStartDate : default;
            set
            {
                if (Entity != null)
                {
                    // As with SlotEndDate, changing this date does not recompute LengthOfContract
                    // on its own.
                    if (!Equals(Entity.RelieverStartDate, value))
                    {
                        Entity.RelieverStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelieverStartDate);
                }
            }
        }

        /// <summary>
        /// Any text is accepted and written as given; nothing here links it to
        /// CrewChangeLocationCost.
        /// </summary>
        public string LocationDescription
        {
            get => Entity != null ? Entity.LocationDescription : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationDescription, value))
                    {
                        Entity.LocationDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationDescription);
                }
            }
        }

        /// <summary>
        /// Always wraps a newly created, empty OptimiserResponseBerthDetail rather than an entity
        /// passed in by the caller. Callers fill it through the properties below, and
        /// isStartMarkingDirty is handed to the base wrapper unchanged.
        /// </summary>
        public OptimiserResponseBerthDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OptimiserResponseBerthDetail(),
            context, true, isStartMarkingDirty, true)
        {
            // Called last, after the base constructor has received the new entity, so
            // initialisation code can already read the wrapped values.
            OnInitialised();
        }

        /// <summary>
        /// Builds the onboard crew member's display name in the form "Last,First Middle". Each part
        /// is added only when it is neither null nor empty. When all three are missing, the result
        /// is the empty string.
        /// </summary>
        void GetOnboardCrewFullName()
        {
            // fullName is a local, so the combined name becomes visible only at the final property
            // assignment and listeners never see a half-built value.
            var fullName = string.Empty;
            // This assignment replaces the initial empty string outright. The comma is added with
            // no space after it, so "Smith" and "John" give "Smith,John ".
            fullName = !string.IsNullOrEmpty(OnBoardCrewLastName) ? OnBoardCrewLastName + "," : string.Empty;
            // The space after the first name is added even when there is no middle name, which
            // leaves a trailing space in that case.
            fullName += !string.IsNullOrEmpty(OnBoardCrewFirstName) ? OnBoardCrewFirstName + " " : string.Empty;
            // The middle name is appended with nothing after it. For example, "Smith", "John" and
            // "Lee" give "Smith,John Lee"; with only a last name the result is "Smith," with a
            // trailing comma, and with only a middle name it is just "Lee".
            fullName += !string.IsNullOrEmpty(OnBoardCrewMiddleName) ? OnBoardCrewMiddleName : string.Empty;
            // Assigned through the property rather than the field, so whatever that property does
            // on change applies here too.
            OnboardCrewFullName = fullName;
        }


        /// <summary>
        /// Works out the contract length as an inclusive day count from RelieverStartDate to
        /// SlotEndDate. Both dates must be set; if either is null, nothing is written, so
        /// LengthOfContract and LengthOfContractUnit keep whatever they held before rather than
        /// being cleared.
        /// </summary>
        private void getContractLength()
        {
            // The check reads the properties, so with no entity both dates read as null and the
            // method writes nothing. Both results go through their properties and each raises its
            // own notification; the length is written first, so a listener on LengthOfContract
            // sees the new length before the unit is assigned.
            if (SlotEndDate != null && RelieverStartDate != null)
            {
                // The + 1 counts both the first and the last day. For example, a reliever starting
                // 1 March 00:00 with a slot ending 10 March 00:00 gives 9 + 1 = 10 days. TotalDays
                // keeps the time of day, so an end at 10 March 12:00 gives 9.5 + 1 = 10.5. An end
                // date one day before the start gives -1 + 1 = 0.
                LengthOfContract = (SlotEndDate.Value - RelieverStartDate.Value).TotalDays + 1;
                // The unit is set only together with a computed length, so it is never left set
                // while the length is skipped in the same call.
                LengthOfContractUnit = "D";
            }
        }

        /// <summary>
        /// Unlike the entity-backed properties, this setter skips the equality check, so every
        /// assignment notifies even when the value is unchanged, and it never marks the record
        /// dirty.
        /// </summary>
        public string OnboardCrewFullName
        {
            get { return _onboardCrewFullName; }
            set
            {
                // The field is written before the notification, so listeners read the new name.
                _onboardCrewFullName = value;
                RaisePropertyChanged(() => OnboardCrewFullName);
            }
        }

        /// <summary>
        /// A caller can also set the length directly; a later getContractLength run with both dates
        /// set overwrites it, while a run with a missing date leaves it unchanged.
        /// </summary>
        public double? LengthOfContract
        {
            // Returns the last stored value without recomputing, so it can lag behind SlotEndDate
            // and RelieverStartDate after either changes.
            get { return _lengthOfContract; }
            set
            {
                _lengthOfContract = value;
                RaisePropertyChanged(() => LengthOfContract);
            }
        }

        /// <summary>
        /// The unit can be assigned here independently of LengthOfContract, so the two may disagree
        /// if only one of them is set from outside.
        /// </summary>
        public string LengthOfContractUnit
        {
            get { return _lengthOfContractUnit; }
            set
            {
                // Any string is accepted; only getContractLength ties this field to "D".
                _lengthOfContractUnit = value;
                RaisePropertyChanged(() => LengthOfContractUnit);
            }
        }
    }
}
