/*
 * Exposes the status, planning, vaccination, NTBR, promotion and recruitment-tracking values of
 * the wrapped CrewListDetail as bindable properties, and builds the derived display state when a
 * view model is constructed. Every property in the public region follows one pattern. Its getter
 * reads the entity, or gives the type's default (null for strings and nullable types) when Entity
 * is null. Its setter writes through only when the value differs, then calls
 * AddConditionalIsDirty, then raises change notification. Both entity-taking constructors end in
 * OnInitialised, whose steps run in a fixed order because later steps read values set by earlier
 * ones.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Telerik.Windows.Controls.TreeView;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Crew;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Framework.Common.Model.Crew;
    using EvraTo.Contracts.DtoClasses;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using StringComparison = System.StringComparison;

    public partial class CrewListDetailViewModel : BaseEntityWrapper<CrewListDetail>, IDragData
    {
        #region Public Properties

        /// <summary>
        /// Count of vaccine documents on the entity. OnInitialised reads it once to set
        /// IsCrewVaccinated and IsCrewPartiallyVaccinated.
        /// </summary>
        public int CovidVaccineDocCount
        {
            // The property pattern matches any non-null Entity and binds the field, so the
            // conditional only separates a present entity from a missing one. A missing entity
            // reads as 0.
            get => Entity is { CovidVaccineDocCount: var covidVaccineDocCount }
                ? covidVaccineDocCount
                : default;
            set
            {
                // With no entity the setter does nothing at all. No value is stored, nothing is
                // marked dirty and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals boxes both ints and compares their values, so writing the
                    // current value back is treated as no change.
                    if (!Equals(Entity.CovidVaccineDocCount, value))
                    {
                        Entity.CovidVaccineDocCount = value;
                        // Reached only on a real change, so re-assigning an equal value never
                        // counts as an edit.
                        AddConditionalIsDirty();
                    }

                    // Raised whenever an entity exists, even if the value was equal. A binding
                    // that pushes an unchanged value still gets a notification back.
                    RaisePropertyChanged(() => CovidVaccineDocCount);
                }
            }
        }

        /// <summary>
        /// Nullable date: reads as null both when the entity has no date and when Entity itself is
        /// null, and those two cases can't be told apart here.
        /// </summary>
        public DateTime? CrewVaccinationDate
        {
            get => Entity is { CrewVaccinationDate: var crewVaccinationDate }
                ? crewVaccinationDate
                : default;
            set
            {
                if (Entity != null)
                {
                    // Two nulls compare equal, so clearing an already empty date does not mark the
                    // wrapper dirty. Null against a date counts as a change.
                    if (!Equals(Entity.CrewVaccinationDate, value))
                    {
                        Entity.CrewVaccinationDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewVaccinationDate);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern as above. A missing entity reads as false.
        /// </summary>
        public bool IsOnboardCrewContractExpired
        {
            get => Entity is { IsOnboardCrewContractExpired: var isOnboardCrewContractExpired }
                ? isOnboardCrewContractExpired
                : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOnboardCrewContractExpired, value))
                    {
                        Entity.IsOnboardCrewContractExpired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOnboardCrewContractExpired);
                }
            }
        }

        /// <summary>
        /// Same pattern as the onboard flag above. The two expiry flags are stored independently,
        /// and neither setter touches the other.
        /// </summary>
        public bool IsRelieverCrewContractExpired
        {
            get => Entity is { IsRelieverCrewContractExpired: var isRelieverCrewContractExpired }
                ? isRelieverCrewContractExpired
                : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRelieverCrewContractExpired, value))
                    {
                        Entity.IsRelieverCrewContractExpired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsRelieverCrewContractExpired);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern. The value is held on the entity, so a change here marks the
        /// wrapper dirty like any data edit.
        /// </summary>
        public bool IsUserHavePlanningCellAccess
        {
            get => Entity is { IsUserHavePlanningCellAccess: var isUserHavePlanningCellAccess }
                ? isUserHavePlanningCellAccess
                : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsUserHavePlanningCellAccess, value))
                    {
                        Entity.IsUserHavePlanningCellAccess = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsUserHavePlanningCellAccess);
                }
            }
        }
        /// <summary>
        /// Nullable enum, so the default for a missing entity is null, not the enum's first member.
        /// Boxing a null nullable gives null, so Equals treats null against null as unchanged.
        /// </summary>
        public CrewServiceDetailsChangedSource? ServiceDetailChangedSource
        {
            get => Entity is { ServiceDetailChangedSource: var serviceDetailChangedSource }
                ? serviceDetailChangedSource
                : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceDetailChangedSource, value))
                    {
                        Entity.ServiceDetailChangedSource = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ServiceDetailChangedSource);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern. A missing entity reads as false.
        /// </summary>
        public bool CanAccessDisputeStatus
        {
            get => Entity is { CanAccessDisputeStatus: var canAccessDisputeStatus }
                ? canAccessDisputeStatus
                : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CanAccessDisputeStatus, value))
                    {
                        Entity.CanAccessDisputeStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CanAccessDisputeStatus);
                }
            }
        }
        /// <summary>
        /// Same write-through pattern. A missing entity reads as false.
        /// </summary>
        public bool IsUserIsCellManager
        {
            get => Entity is { IsUserIsCellManager: var isUserIsCellManager }
                ? isUserIsCellManager
                : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsUserIsCellManager, value))
                    {
                        Entity.IsUserIsCellManager = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsUserIsCellManager);
                }
            }
        }
        /// <summary>
        /// String comparison through Equals is ordinal and case-sensitive. Changing only the case,
        /// for example "a" to "A", counts as a change. Null and an empty string are also different
        /// values here.
        /// </summary>
        public string RankDuty
        {
            get => Entity?.RankDuty;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDuty, value))
                    {
                        Entity.RankDuty = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDuty);
                }
            }
        }
        /// <summary>
        /// Three-state flag. Null may come from the entity or from a missing Entity, and it is
        /// distinct from false when compared in the setter.
        /// </summary>
        public bool? IsPlanningApplicable
        {
            get => Entity is { IsPlanningApplicable: var isPlanningApplicable }
                ? isPlanningApplicable
                : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPlanningApplicable, value))
                    {
                        Entity.IsPlanningApplicable = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsPlanningApplicable);
                }
            }
        }
        /// <summary>
        /// Same three-state pattern as IsPlanningApplicable.
        /// </summary>
        public bool? IsForwardPlanning
        {
            get => Entity is { IsForwardPlanning: var isForwardPlanning }
                ? isForwardPlanning
                : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsForwardPlanning, value))
                    {
                        Entity.IsForwardPlanning = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsForwardPlanning);
                }
            }
        }

        /// <summary>
        /// Same three-state pattern. A missing entity reads as null.
        /// </summary>
        public bool? IsLOCMismatch
        {
            get => Entity is { IsLOCMismatch: var isLOCMismatch }
                ? isLOCMismatch
                : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsLOCMismatch, value))
                    {
                        Entity.IsLOCMismatch = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsLOCMismatch);
                }
            }
        }

        /// <summary>
        /// Kept separately from IsLOCMismatch. Each setter writes only its own field.
        /// </summary>
        public bool? IsOnBoardLOCMismatch
        {
            get => Entity is { IsOnBoardLOCMismatch: var isOnBoardLOCMismatch }
                ? isOnBoardLOCMismatch
                : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOnBoardLOCMismatch, value))
                    {
                        Entity.IsOnBoardLOCMismatch = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOnBoardLOCMismatch);
                }
            }
        }

        /// <summary>
        /// OnInitialised compares this id with the MustNotLose key to pick NotToBeReEmployedIcon.
        /// The setter writes only the id and does not touch the icon.
        /// </summary>
        public string NTBRStatusId
        {
            get => Entity?.NTBRStatusId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NTBRStatusId, value))
                    {
                        Entity.NTBRStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NTBRStatusId);
                }
            }
        }

        /// <summary>
        /// The NTBR short code, description and colour are separate entity fields. Setting one
        /// leaves the others, and NTBRStatusId, as they were.
        /// </summary>
        public string NTBRShortCode
        {
            get => Entity?.NTBRShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NTBRShortCode, value))
                    {
                        Entity.NTBRShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NTBRShortCode);
                }
            }
        }

        public string NTBRStatusDesc
        {
            get => Entity?.NTBRStatusDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NTBRStatusDesc, value))
                    {
                        Entity.NTBRStatusDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NTBRStatusDesc);
                }
            }
        }

        /// <summary>
        /// Stored as the raw string from the entity. No format check is made here.
        /// </summary>
        public string NTBRColorCode
        {
            get => Entity?.NTBRColorCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NTBRColorCode, value))
                    {
                        Entity.NTBRColorCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NTBRColorCode);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern. A missing entity reads as false.
        /// </summary>
        public bool IsOnBoardCrewRankTemporary
        {
            get => Entity is { IsOnBoardCrewRankTemporary: var isOnBoardCrewRankTemporary }
                ? isOnBoardCrewRankTemporary
                : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOnBoardCrewRankTemporary, value))
                    {
                        Entity.IsOnBoardCrewRankTemporary = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOnBoardCrewRankTemporary);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern for a string id. A missing entity reads as null.
        /// </summary>
        public string RecruitmentCellId
        {
            get => Entity?.RecruitmentCellId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecruitmentCellId, value))
                    {
                        Entity.RecruitmentCellId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecruitmentCellId);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern. A missing entity reads as false.
        /// </summary>
        public bool IsPromotionExcluded
        {
            get => Entity is { IsPromotionExcluded: var isPromotionExcluded }
                ? isPromotionExcluded
                : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPromotionExcluded, value))
                    {
                        Entity.IsPromotionExcluded = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsPromotionExcluded);
                }
            }
        }

        /// <summary>
        /// The promotion short code, colour and description are independent entity fields. Each
        /// setter writes only its own.
        /// </summary>
        public string PromotionStsShortCode
        {
            get => Entity?.PromotionStsShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PromotionStsShortCode, value))
                    {
                        Entity.PromotionStsShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PromotionStsShortCode);
                }
            }
        }

        public string PromotionStsColorCode
        {
            get => Entity?.PromotionStsColorCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PromotionStsColorCode, value))
                    {
                        Entity.PromotionStsColorCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PromotionStsColorCode);
                }
            }
        }

        public string PromotionStsDesc
        {
            get => Entity?.PromotionStsDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PromotionStsDesc, value))
                    {
                        Entity.PromotionStsDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PromotionStsDesc);
                }
            }
        }

        /// <summary>
        /// Recruitment-tracking status values follow the same rule: code, colour and description
        /// are written separately.
        /// </summary>
        public string RecTrkngStsShortCode
        {
            get => Entity?.RecTrkngStsShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecTrkngStsShortCode, value))
                    {
                        Entity.RecTrkngStsShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecTrkngStsShortCode);
                }
            }
        }

        public string RecTrkngStsColorCode
        {
            get => Entity?.RecTrkngStsColorCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecTrkngStsColorCode, value))
                    {
                        Entity.RecTrkngStsColorCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecTrkngStsColorCode);
                }
            }
        }

        public string RecTrkngStsDesc
        {
            get => Entity?.RecTrkngStsDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecTrkngStsDesc, value))
                    {
                        Entity.RecTrkngStsDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecTrkngStsDesc);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern. A missing entity reads as false.
        /// </summary>
        public bool IsOnboardCrewNewHireToClient
        {
            get => Entity is { IsOnboardCrewNewHireToClient: var isOnboardCrewNewHireToClient }
                ? isOnboardCrewNewHireToClient
                : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOnboardCrewNewHireToClient, value))
                    {
                        Entity.IsOnboardCrewNewHireToClient = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOnboardCrewNewHireToClient);
                }
            }
        }

        /// <summary>
        /// Plain string pass-through. Comparison is case-sensitive, as with the other string
        /// properties.
        /// </summary>
        public string SignOffReason
        {
            get => Entity?.SignOffReason;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SignOffReason, value))
                    {
                        Entity.SignOffReason = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SignOffReason);
                }
            }
        }

        /// <summary>
        /// String id pass-through. A missing entity reads as null.
        /// </summary>
        public string SourceLineupId
        {
            get => Entity?.SourceLineupId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceLineupId, value))
                    {
                        Entity.SourceLineupId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SourceLineupId);
                }
            }
        }

        #endregion Public Properties

        #region Fields

        /// <summary>
        /// The two lock flags and the drag flag start true, so an instance shows both locks and
        /// allows dragging until other code changes them. The parameterless constructor keeps these
        /// initial values.
        /// </summary>
        private bool _isCrewOnboardLockVisible = true;
        private bool _isCrewRelieverLockVisible = true;
        private bool _canDragRow = true;
        /// <summary>
        /// Explicitly false, the same as the bool default. OnInitialised overwrites the vaccination
        /// state from the document count.
        /// </summary>
        private bool _isCrewVaccinated = false;

        #endregion Fields

        #region Internal Properties

        /// <summary>
        /// Uses only the first initial of the first name when the last name has at least two
        /// non-blank characters; an empty or whitespace first name then gives an empty string. When
        /// the last name is blank or a single character, the full first name is returned unchanged,
        /// which may be null.
        /// </summary>
        public string CrewFirstNameByLastName => !string.IsNullOrWhiteSpace(CrewLastName) && CrewLastName.Length >= 2 ? string.IsNullOrWhiteSpace(CrewFirstName) ? string.Empty : CrewFirstName.Substring(0, 1) : CrewFirstName;

        /// <summary>
        /// Reads Entity directly without a null check, so this throws if the wrapper was built with
        /// the parameterless constructor and no entity was set.
        /// </summary>
        public string DragTitle => $"{Entity.CrewLastName}, {Entity.CrewFirstName}";

        #endregion Internal Properties

        /// <summary>
        /// Compares calendar dates only, so the time of day is ignored. A relief due yesterday
        /// gives -1 and one due today gives 0. With no due relief date the result is 0, the same as
        /// a relief due today.
        /// </summary>
        public int DaysLeft => CrewDueRelief.HasValue ? (CrewDueRelief.Value.Date - DateTime.Today.Date).Days : 0;

        /// <summary>
        /// Convert.ToDateTime turns a null RequestedEndDate into DateTime.MinValue, which is never
        /// later than the due relief date, so a missing requested end gives 0 rather than a
        /// negative count. Example: due relief on the 10th and requested end on the 25th give 15.
        /// Times of day are not stripped here, so partial days are truncated by TimeSpan.Days.
        /// </summary>
        public int DaysExtended => CrewDueRelief != null && Convert.ToDateTime(RequestedEndDate) > Convert.ToDateTime(CrewDueRelief) ? (Convert.ToDateTime(RequestedEndDate) - Convert.ToDateTime(CrewDueRelief)).Days : 0;

        /// <summary>
        /// Zero days left counts as positive; only an overdue relief is negative.
        /// </summary>
        public KPI DaysForegroundColor => DaysLeft < 0 ? KPI.Negative : KPI.Positive;





        /// <summary>
        /// Handlers receive the view model the change belongs to and a flag value.
        /// </summary>
        public event Action<CrewListDetailViewModel, bool> IsCrewLineupAttachmentPopupOpenChanged;

        /// <summary>
        /// Wraps an existing entity. The third base argument is false here and true in the
        /// constructor below, which creates a new entity.
        /// </summary>
        public CrewListDetailViewModel(
            CrewListDetail entity,
            INavigationContext context,
            bool isDirty)
            : base(entity, context, false, isDirty, true)
        {
            // Runs after the base constructor has stored the entity and context, so every step in
            // OnInitialised can read Entity.
            OnInitialised();
        }

        /// <summary>
        /// Creates a fresh CrewListDetail and passes true as the base's third argument. The
        /// caller's flag goes into the same slot that carries isDirty in the constructor above.
        /// </summary>
        public CrewListDetailViewModel(
            INavigationContext context,
            bool isStartMarkingDirty)
            : base(new CrewListDetail(), context, true, isStartMarkingDirty, true)
        {
            // The same initialisation runs on the new, unfilled entity, so each step works with
            // whatever defaults a new CrewListDetail holds.
            OnInitialised();
        }



        #region Cons

        /// <summary>
        /// Runs no initialisation, so Entity-dependent members such as DragTitle must not be used
        /// on an instance built this way.
        /// </summary>
        public CrewListDetailViewModel()
        {
        }

        /// <summary>
        /// Order matters: later steps read values that earlier steps set, such as full names,
        /// status codes and visibilities. Validation is created only after the derived values are
        /// in place.
        /// </summary>
        private void OnInitialised()
        {
            // Stores the reliever id as it was when loaded, before any edits, for later
            // comparison.
            _relieverIdForNanStatus = RelieverId;
            // Full names are composed first, ahead of the status, colour and visibility steps that
            // follow.
            SetRelieverAndCrewFullName();
            SetStatusShortCode();
            SetPcnForegroundColor();
            SetResponseStatusDescription();
            SetPlanningSearchTypeBackground();
            // Called as a statement. Any value it returns is discarded here.
            GetNationalityTypeDescription();
            // The constant pattern needs a non-null Entity whose flag is true. Otherwise
            // CrewMobileDetails is left as it was.
            if (Entity is { IsCrewDigitalPresent: true })
            {
                // The created and updated dates are parsed from the digital description fields.
                // Convert.ToDateTime throws on text that is not a date, and turns null into
                // DateTime.MinValue.
                CrewMobileDetails = new CrewMobileDetailViewModel(NavigationContext, false)
                {
                    UserEmail = Entity.CrewDigitalIdentifier,
                    CreatedOn = Convert.ToDateTime(Entity.CrewDigitalDescription),
                    UpdatedOn = Convert.ToDateTime(Entity.CrewDigitalLongDescription),
                    LastLogin = Entity.CrewLastLogin
                };
            }
            // Runs after the optional CrewMobileDetails assignment, so the icon colour is set with
            // the mobile details already in place.
            SetCrewMobileIconColor();
            // IsNullOrEmpty lets a whitespace-only id through to the lookup below.
            if (!string.IsNullOrEmpty(CrewContractStatusId))
            {
                // The stored key is mapped back to an enum name and parsed. Enum.Parse throws if
                // the key has no matching CrewContractStatus member.
                var crewContractStatus = (CrewContractStatus)Enum.Parse(typeof(CrewContractStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(CrewContractStatus), CrewContractStatusId));
                // Identifier and Description both come from the parsed enum member, so the lookup
                // stays consistent with itself whatever text the entity held.
                CrewContractStatus = new Lookup()
                {
                    Identifier = EnumsHelper.GetKeyValue(crewContractStatus),
                    Description = EnumsHelper.GetDescription(crewContractStatus)
                };
            }
            // An expired berth overrides whatever berth type came with the entity.
            if (IsBerthExpired)
            {
                // Key and description are taken from the same BERTH_EXPIRED member, so they always
                // match each other.
                BerthType = EnumsHelper.GetKeyValue(CrewStatus.BERTH_EXPIRED);
                BerthTypeDescription = EnumsHelper.GetDescription(CrewStatus.BERTH_EXPIRED);
            }
            // Recruitment status and the draft-recruitment planned crew are set before the column
            // visibilities, which follow in sequence.
            SetRecruitmentStatus();
            SetPlannedCrewForDraftRecruitment();
            SetRelieverColumnVisibilities();
            SetStatusColumnVisibilities();
            // Validation is created after both visibility steps and before the lock visibility is
            // set.
            CreateValidation();
            // The lock flags are set after validation exists. Their initial true values stay in
            // place until this step runs.
            SetLockVisiblility();
            // A berth assignment with no crew yet is what makes a suggested recruitment apply.
            IsShowSuggestedRecruitment = BerthAssignmentId != null && CrewId == null;
            // Sets the office after the suggested-recruitment flag has been decided.
            SetOffice();
            // Equals on the counts means zero agreed out of zero total also counts as all signed.
            IsAllPolicySigned = AgreedPolicyCount.Equals(TotalPolicyCount);
            // The entity itself is passed here. Both entity-taking constructors supply one, so it
            // is set by this point.
            TpaIcon = GetIcons(Entity);
            // The travel flags and employment entity details come after the icon and policy state.
            SetTravelFlagsToShowStatus();
            SetCrewEmploymentEntityDetails();
            // Only the MustNotLose status gets the authorised icon; every other value, including
            // null, gets the ignored icon.
            NotToBeReEmployedIcon = NTBRStatusId == EnumsHelper.GetKeyValue(CrewNTBRStatus.MustNotLose) ? "AuthorisedGeometry" : "MarkAsIgnoredGeometry";
            // One document means partial vaccination; two or more count as vaccinated but not
            // partial. Zero, or a missing entity, means neither.
            IsCrewVaccinated = CovidVaccineDocCount > 0;
            IsCrewPartiallyVaccinated = CovidVaccineDocCount == 1;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sign-on and due relief depend on each other, so each change handler raises the other
        /// property to refresh the bindings.
        /// </summary>
        private void OnCrewSignOnChanged()
        {
            // The shared external changes are raised first, and then the partner property, so
            // bindings on due relief re-read it after a sign-on change.
            RaiseExternalChanges();
            RaisePropertyChanged(() => CrewDueRelief);
        }

        private void OnCrewDueReliefChanged()
        {
            RaiseExternalChanges();
            // Mirror of the sign-on handler: after a due-relief change the sign-on binding is
            // refreshed.
            RaisePropertyChanged(() => CrewSignOn);
        }

        #endregion
    }
}
