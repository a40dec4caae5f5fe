/*
 * Wraps one crew promotion search result for binding to a view. The entity-backed properties read
 * from and write to the wrapped CrewPromotionSearchResponse, mark the wrapper dirty only when a
 * value really changes, and notify bindings on every set. Two lazily built commands load related
 * data through the crewing data service: the planning-status command fills CrewPlanningPreviewList
 * for a crew id given as the command parameter, and the availability command fills
 * CrewAvailabilityData for this row's CrewId. Display strings such as the full name, the coverage
 * text and the formatted contact date are derived from entity values. Cleanup drops the loaded
 * list, the child view model and the commands before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Contracts.DtoClasses;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewPromotionSearchResponseViewModel : BaseEntityWrapper<CrewPromotionSearchResponse>
    {
        #region Fields 
        private int _serialNumber;
        /// <summary>
        /// Backing field for CrewFullName. It is filled by SetCrewFullName, not read from the
        /// entity, so the name setters do not refresh it.
        /// </summary>
        private string _crewFullName;
        /// <summary>
        /// Backing field for CmsCoverageText. It keeps its last value when SetCmsCoverageText finds
        /// either input null.
        /// </summary>
        private string _cmsCoverageText;
        /// <summary>
        /// Backing field for the planning preview rows. Each GetPlanningStatus call replaces the
        /// whole collection instead of editing it in place. Cleanup clears it and sets it to null.
        /// </summary>
        private SpecialisedObservableCollection<CrewPlanningPreviewViewModel> _crewPlanningPreviewList;
        /// <summary>
        /// Child view model built from the first-availability result. Cleanup calls its own Cleanup
        /// before dropping it.
        /// </summary>
        private CrewAvailabilityNotificationMainViewModel _crewAvailabilityData;
        /// <summary>
        /// Built on first read of GetPlanningStatusCommand and cached here. Cleanup resets it to
        /// null, so a later read builds a new command.
        /// </summary>
        private RelayCommand<string> _getPlanningStatusCommand;
        private RelayCommand _getCrewAvailabilityDetailsCommand;
        #endregion
        #region Constructor(s)
        /// <summary>
        /// Starts from a new, empty CrewPromotionSearchResponse. Until fields are set, each getter
        /// returns null or the default of its type. isStartMarkingDirty is passed to the base
        /// unchanged, together with three fixed true arguments.
        /// </summary>
        public CrewPromotionSearchResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewPromotionSearchResponse(), context, true, isStartMarkingDirty, true)
        {
            // Called last, after the base constructor has set up the wrapper around the new
            // entity.
            OnInitialised();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Custom Property to identify if the crew interview details are present to the crew promotion search response
        /// </summary>
        public bool IsCrewInterviewDetailsPresent
        {
            get
            {
                // Worked out from the entity on every read. A null, empty or whitespace-only id
                // such as " " gives false, and a missing entity gives false too. Nothing in this
                // class raises a change notification for this property, so a bound view sees a new
                // value only when something else notifies it.
                return Entity != null && !string.IsNullOrWhiteSpace(Entity.CrewInterviewDetailsId);
            }
        }

        /// <summary>
        /// Keeps only the date part and formats it with Constants.ApplicationDateFormat. A null
        /// date, which includes a missing entity, gives an empty string rather than null. Setting
        /// LastContactedDate does not raise a notification for this property.
        /// </summary>
        public string FormattedLastContactedDate { get { return LastContactedDate == null ? string.Empty : LastContactedDate.Value.Date.ToString(Constants.ApplicationDateFormat); } }

        #endregion

        #region Properties-Related To Entity
        /// <summary>
        /// The entity property PromotionDetailId
        /// </summary>
        public string PromotionDetailId
        {
            // Every entity property below uses this same pattern. A nullable or reference getter
            // returns null when no entity is wrapped; the three non-nullable ones return their
            // type default.
            get { return Entity?.PromotionDetailId; }
            set
            {
                // A set made while no entity is wrapped is dropped silently. It neither stores the
                // value nor raises a notification.
                if (Entity != null)
                {
                    // object.Equals compares the boxed values. Setting null over null, or the same
                    // text again, counts as no change, and only a real difference calls
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.PromotionDetailId, value))
                    {
                        Entity.PromotionDetailId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bound controls re-read after
                    // every set.
                    RaisePropertyChanged(() => PromotionDetailId);
                }
            }
        }
        /// <summary>
        /// The entity property CrewId
        /// </summary>
        public string CrewId
        {
            // This is the id the availability command sends to the data service. The
            // planning-status command takes its crew id from the command parameter instead.
            get { return Entity?.CrewId; }
            set
            {
                if (Entity != null)
                {
                    // String comparison through object.Equals is ordinal and case-sensitive, so
                    // changing "ab" to "AB" counts as a change and calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }
        /// <summary>
        /// The entity property CrewServiceId
        /// </summary>
        public string CrewServiceId
        {
            get { return Entity?.CrewServiceId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewServiceId, value))
                    {
                        Entity.CrewServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewServiceId);
                }
            }
        }
        /// <summary>
        /// The entity property CrewPCN
        /// </summary>
        public string CrewPCN
        {
            get { return Entity?.CrewPCN; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPCN, value))
                    {
                        Entity.CrewPCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPCN);
                }
            }
        }
        /// <summary>
        /// The entity property CrewFirstName
        /// </summary>
        public string CrewFirstName
        {
            // One of the two inputs of SetCrewFullName. Setting it here does not rebuild
            // CrewFullName; that only happens when SetCrewFullName runs.
            get { return Entity?.CrewFirstName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }
        /// <summary>
        /// The entity property CrewLastName
        /// </summary>
        public string CrewLastName
        {
            // SetCrewFullName decides on this value. If it is null or whitespace, the full name
            // becomes empty even when a first name is set.
            get { return Entity?.CrewLastName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }
        /// <summary>
        /// The entity property CrewMiddleName
        /// </summary>
        public string CrewMiddleName
        {
            // Not part of the text SetCrewFullName builds, which uses only the last and first
            // names.
            get { return Entity?.CrewMiddleName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }
        /// <summary>
        /// The entity property NationalityId
        /// </summary>
        public string NationalityId
        {
            get { return Entity?.NationalityId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityId);
                }
            }
        }
        /// <summary>
        /// The entity property Nationality
        /// </summary>
        public string Nationality
        {
            get { return Entity?.Nationality; }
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
        /// <summary>
        /// The entity property RankCategoryId
        /// </summary>
        public string RankCategoryId
        {
            get { return Entity?.RankCategoryId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankCategoryId, value))
                    {
                        Entity.RankCategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankCategoryId);
                }
            }
        }
        /// <summary>
        /// The entity property RankCategoryName
        /// </summary>
        public string RankCategoryName
        {
            get { return Entity?.RankCategoryName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankCategoryName, value))
                    {
                        Entity.RankCategoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankCategoryName);
                }
            }
        }
        /// <summary>
        /// The entity property PromotionRankId
        /// </summary>
        public string PromotionRankId
        {
            get { return Entity?.PromotionRankId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PromotionRankId, value))
                    {
                        Entity.PromotionRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PromotionRankId);
                }
            }
        }
        /// <summary>
        /// The entity property PromotionRankName
        /// </summary>
        public string PromotionRankName
        {
            get { return Entity?.PromotionRankName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PromotionRankName, value))
                    {
                        Entity.PromotionRankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PromotionRankName);
                }
            }
        }
        /// <summary>
        /// The entity property CMPCellId
        /// </summary>
        public string CMPCellId
        {
            get { return Entity?.CMPCellId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CMPCellId, value))
                    {
                        Entity.CMPCellId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CMPCellId);
                }
            }
        }
        /// <summary>
        /// The entity property CMPCellDesc
        /// </summary>
        public string CMPCellDesc
        {
            get { return Entity?.CMPCellDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CMPCellDesc, value))
                    {
                        Entity.CMPCellDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CMPCellDesc);
                }
            }
        }
        /// <summary>
        /// The entity property PromotionStatusDesc
        /// </summary>
        public string PromotionStatusDesc
        {
            get { return Entity?.PromotionStatusDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PromotionStatusDesc, value))
                    {
                        Entity.PromotionStatusDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PromotionStatusDesc);
                }
            }
        }
        /// <summary>
        /// The entity property PromotionStatusShortCode
        /// </summary>
        public string PromotionStatusShortCode
        {
            get { return Entity?.PromotionStatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PromotionStatusShortCode, value))
                    {
                        Entity.PromotionStatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PromotionStatusShortCode);
                }
            }
        }
        /// <summary>
        /// The entity property PromotionStatusColorCode
        /// </summary>
        public string PromotionStatusColorCode
        {
            get { return Entity?.PromotionStatusColorCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PromotionStatusColorCode, value))
                    {
                        Entity.PromotionStatusColorCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PromotionStatusColorCode);
                }
            }
        }
        /// <summary>
        /// The entity property PromotionMemoCount
        /// </summary>
        public int? PromotionMemoCount
        {
            get { return Entity?.PromotionMemoCount; }
            set
            {
                if (Entity != null)
                {
                    // Nullable count compared as boxed values. 5 against 5 is no change, but null
                    // against 0 is a change and marks the wrapper dirty.
                    if (!object.Equals(Entity.PromotionMemoCount, value))
                    {
                        Entity.PromotionMemoCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PromotionMemoCount);
                }
            }
        }
        /// <summary>
        /// The entity property LatestPromotionMemoDesc
        /// </summary>
        public string LatestPromotionMemoDesc
        {
            get { return Entity?.LatestPromotionMemoDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LatestPromotionMemoDesc, value))
                    {
                        Entity.LatestPromotionMemoDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatestPromotionMemoDesc);
                }
            }
        }
        /// <summary>
        /// The entity property ApproverId
        /// </summary>
        public string ApproverId
        {
            get { return Entity?.ApproverId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApproverId, value))
                    {
                        Entity.ApproverId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverId);
                }
            }
        }
        /// <summary>
        /// The entity property Approver
        /// </summary>
        public string Approver
        {
            get { return Entity?.Approver; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Approver, value))
                    {
                        Entity.Approver = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Approver);
                }
            }
        }
        /// <summary>
        /// The entity property ReviewStartDate
        /// </summary>
        public DateTime? ReviewStartDate
        {
            get { return Entity?.ReviewStartDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks. A value on the same day but at another
                    // time of day counts as a change, while a value that differs only in
                    // DateTimeKind does not.
                    if (!object.Equals(Entity.ReviewStartDate, value))
                    {
                        Entity.ReviewStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReviewStartDate);
                }
            }
        }
        /// <summary>
        /// The entity property ReviewEndDate
        /// </summary>
        public DateTime? ReviewEndDate
        {
            get { return Entity?.ReviewEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewEndDate, value))
                    {
                        Entity.ReviewEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReviewEndDate);
                }
            }
        }
        /// <summary>
        /// The entity property AttachmentCount
        /// </summary>
        public int? AttachmentCount
        {
            get { return Entity?.AttachmentCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }
        /// <summary>
        /// The entity property IsStcwcAvailable
        /// </summary>
        public bool IsStcwcAvailable
        {
            // Non-nullable. Without an entity the getter returns false, so a binding cannot tell a
            // missing entity from a stored false.
            get { return Entity == null ? default(bool) : Entity.IsStcwcAvailable; }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for the comparison. Setting false over the default
                    // false marks nothing dirty but still notifies.
                    if (!object.Equals(Entity.IsStcwcAvailable, value))
                    {
                        Entity.IsStcwcAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsStcwcAvailable);
                }
            }
        }
        /// <summary>
        /// The entity property SeaTimeExperienceInMonth
        /// </summary>
        public int? SeaTimeExperienceInMonth
        {
            get { return Entity?.SeaTimeExperienceInMonth; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SeaTimeExperienceInMonth, value))
                    {
                        Entity.SeaTimeExperienceInMonth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeaTimeExperienceInMonth);
                }
            }
        }
        /// <summary>
        /// The entity property VesselExperienceInMonth
        /// </summary>
        public int? VesselExperienceInMonth
        {
            get { return Entity?.VesselExperienceInMonth; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselExperienceInMonth, value))
                    {
                        Entity.VesselExperienceInMonth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselExperienceInMonth);
                }
            }
        }
        /// <summary>
        /// The entity property EngineExperienceInMonth
        /// </summary>
        public int? EngineExperienceInMonth
        {
            get { return Entity?.EngineExperienceInMonth; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EngineExperienceInMonth, value))
                    {
                        Entity.EngineExperienceInMonth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EngineExperienceInMonth);
                }
            }
        }
        /// <summary>
        /// The entity property CrewInterviewDetailsId
        /// </summary>
        public string CrewInterviewDetailsId
        {
            get { return Entity?.CrewInterviewDetailsId; }
            set
            {
                if (Entity != null)
                {
                    // IsCrewInterviewDetailsPresent is worked out from this value, yet only this
                    // property's own change is raised here.
                    if (!object.Equals(Entity.CrewInterviewDetailsId, value))
                    {
                        Entity.CrewInterviewDetailsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewInterviewDetailsId);
                }
            }
        }
        /// <summary>
        /// The entity property PASCount
        /// </summary>
        public int? PASCount
        {
            get { return Entity?.PASCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PASCount, value))
                    {
                        Entity.PASCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PASCount);
                }
            }
        }
        /// <summary>
        /// The entity property CrewPersonalRankId
        /// </summary>
        public string CrewPersonalRankId
        {
            get { return Entity?.CrewPersonalRankId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPersonalRankId, value))
                    {
                        Entity.CrewPersonalRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPersonalRankId);
                }
            }
        }
        /// <summary>
        /// The entity property CrewPersonalRankDesc
        /// </summary>
        public string CrewPersonalRankDesc
        {
            get { return Entity?.CrewPersonalRankDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPersonalRankDesc, value))
                    {
                        Entity.CrewPersonalRankDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPersonalRankDesc);
                }
            }
        }
        /// <summary>
        /// The entity property InitiatedById
        /// </summary>
        public string InitiatedById
        {
            get { return Entity?.InitiatedById; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InitiatedById, value))
                    {
                        Entity.InitiatedById = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InitiatedById);
                }
            }
        }
        /// <summary>
        /// The entity property InitiatedBy
        /// </summary>
        public string InitiatedBy
        {
            get { return Entity?.InitiatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InitiatedBy, value))
                    {
                        Entity.InitiatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InitiatedBy);
                }
            }
        }
        /// <summary>
        /// The entity property IsCrewExcluded
        /// </summary>
        public bool? IsCrewExcluded
        {
            // Three-state value. Moving from null to false is a change that marks the wrapper
            // dirty, even though both may look unchecked in a view.
            get { return Entity?.IsCrewExcluded; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCrewExcluded, value))
                    {
                        Entity.IsCrewExcluded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewExcluded);
                }
            }
        }
        /// <summary>
        /// The entity property ExcludeCrewRemarks
        /// </summary>
        public string ExcludeCrewRemarks
        {
            get { return Entity?.ExcludeCrewRemarks; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExcludeCrewRemarks, value))
                    {
                        Entity.ExcludeCrewRemarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExcludeCrewRemarks);
                }
            }
        }
        /// <summary>
        /// The entity property NextAssessmentDate
        /// </summary>
        public DateTime? NextAssessmentDate
        {
            get { return Entity?.NextAssessmentDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextAssessmentDate, value))
                    {
                        Entity.NextAssessmentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextAssessmentDate);
                }
            }
        }
        /// <summary>
        /// The entity property CrewPersonalRankShortcode
        /// </summary>
        public string CrewPersonalRankShortcode
        {
            get { return Entity?.CrewPersonalRankShortcode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPersonalRankShortcode, value))
                    {
                        Entity.CrewPersonalRankShortcode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPersonalRankShortcode);
                }
            }
        }
        /// <summary>
        /// The entity property PromotionRankShortcode
        /// </summary>
        public string PromotionRankShortcode
        {
            get { return Entity?.PromotionRankShortcode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PromotionRankShortcode, value))
                    {
                        Entity.PromotionRankShortcode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PromotionRankShortcode);
                }
            }
        }
        /// <summary>
        /// The entity property VesselType
        /// </summary>
        public string VesselType
        {
            get { return Entity?.VesselType; }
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
        /// <summary>
        /// The entity property VesselTypeDesc
        /// </summary>
        public string VesselTypeDesc
        {
            get { return Entity?.VesselTypeDesc; }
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
        /// <summary>
        /// The entity property EngineType
        /// </summary>
        public string EngineType
        {
            get { return Entity?.EngineType; }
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
        /// <summary>
        /// The entity property EngineTypeDesc
        /// </summary>
        public string EngineTypeDesc
        {
            get { return Entity?.EngineTypeDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EngineTypeDesc, value))
                    {
                        Entity.EngineTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EngineTypeDesc);
                }
            }
        }
        /// <summary>
        /// The entity property CrewStatus
        /// </summary>
        public string CrewStatus
        {
            get { return Entity?.CrewStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewStatus, value))
                    {
                        Entity.CrewStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewStatus);
                }
            }
        }
        /// <summary>
        /// The entity property CMSCoverage
        /// </summary>
        public decimal? CMSCoverage
        {
            // Decimal equality ignores scale, so setting 2.00 over 2.0 is not a change. This value
            // and IsCMSNextRank are the inputs of SetCmsCoverageText, which this setter does not
            // call.
            get { return Entity?.CMSCoverage; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CMSCoverage, value))
                    {
                        Entity.CMSCoverage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CMSCoverage);
                }
            }
        }
        /// <summary>
        /// The entity property IsCMSNextRank
        /// </summary>
        public bool? IsCMSNextRank
        {
            // Decides whether SetCmsCoverageText shows the percentage or "N/A". A null value here
            // leaves the coverage text unchanged.
            get { return Entity?.IsCMSNextRank; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCMSNextRank, value))
                    {
                        Entity.IsCMSNextRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCMSNextRank);
                }
            }
        }
        /// <summary>
        /// The entity property StatusEndDate
        /// </summary>
        public DateTime? StatusEndDate
        {
            get { return Entity?.StatusEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusEndDate, value))
                    {
                        Entity.StatusEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusEndDate);
                }
            }
        }
        /// <summary>
        /// The entity property PlanningCellId
        /// </summary>
        public string PlanningCellId
        {
            get { return Entity?.PlanningCellId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlanningCellId, value))
                    {
                        Entity.PlanningCellId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningCellId);
                }
            }
        }
        /// <summary>
        /// The entity property PlanningCellDesc
        /// </summary>
        public string PlanningCellDesc
        {
            get { return Entity?.PlanningCellDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlanningCellDesc, value))
                    {
                        Entity.PlanningCellDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningCellDesc);
                }
            }
        }
        /// <summary>
        /// The entity property PromotionRejectReasonDesc
        /// </summary>
        public string PromotionRejectReasonDesc
        {
            get { return Entity?.PromotionRejectReasonDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PromotionRejectReasonDesc, value))
                    {
                        Entity.PromotionRejectReasonDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PromotionRejectReasonDesc);
                }
            }
        }
        /// <summary>
        /// The entity property PromotionRejectReasonNotes
        /// </summary>
        public string PromotionRejectReasonNotes
        {
            get { return Entity?.PromotionRejectReasonNotes; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PromotionRejectReasonNotes, value))
                    {
                        Entity.PromotionRejectReasonNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PromotionRejectReasonNotes);
                }
            }
        }
        /// <summary>
        /// The entity property AvailabilityId
        /// </summary>
        public string AvailabilityId
        {
            get { return Entity?.AvailabilityId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AvailabilityId, value))
                    {
                        Entity.AvailabilityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AvailabilityId);
                }
            }
        }
        /// <summary>
        /// The entity property AvailabilityFromDate
        /// </summary>
        public DateTime? AvailabilityFromDate
        {
            get { return Entity?.AvailabilityFromDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AvailabilityFromDate, value))
                    {
                        Entity.AvailabilityFromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AvailabilityFromDate);
                }
            }
        }
        /// <summary>
        /// The entity property IsEstimated
        /// </summary>
        public bool IsEstimated
        {
            // Non-nullable, like IsStcwcAvailable. It reads false when no entity is wrapped.
            get { return Entity == null ? default(bool) : Entity.IsEstimated; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsEstimated, value))
                    {
                        Entity.IsEstimated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsEstimated);
                }
            }
        }
        /// <summary>
        /// The entity property NumberOfRecordsPlanned
        /// </summary>
        public int NumberOfRecordsPlanned
        {
            // Reads 0 when no entity is wrapped. The int is boxed for the equality check, so
            // setting 0 over the default raises a notification but marks nothing dirty.
            get { return Entity == null ? default(int) : Entity.NumberOfRecordsPlanned; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NumberOfRecordsPlanned, value))
                    {
                        Entity.NumberOfRecordsPlanned = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfRecordsPlanned);
                }
            }
        }
        /// <summary>
        /// The entity property PlannedVesselName
        /// </summary>
        public string PlannedVesselName
        {
            get { return Entity?.PlannedVesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlannedVesselName, value))
                    {
                        Entity.PlannedVesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedVesselName);
                }
            }
        }
        /// <summary>
        /// The entity property PlannedStartDate
        /// </summary>
        public DateTime? PlannedStartDate
        {
            get { return Entity?.PlannedStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlannedStartDate, value))
                    {
                        Entity.PlannedStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedStartDate);
                }
            }
        }
        /// <summary>
        /// The entity property LastContactedDate
        /// </summary>
        public DateTime? LastContactedDate
        {
            // Source of FormattedLastContactedDate, which this setter does not notify.
            get { return Entity?.LastContactedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastContactedDate, value))
                    {
                        Entity.LastContactedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastContactedDate);
                }
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Created on first read and then reused. The string parameter is the crew id passed to
        /// GetPlanningStatus, so the view must supply it as the command parameter; the CrewId
        /// property is not read. The command has no can-execute check.
        /// </summary>
        public RelayCommand<string> GetPlanningStatusCommand { get { return _getPlanningStatusCommand ?? (_getPlanningStatusCommand = new RelayCommand<string>(GetPlanningStatus)); } }
        /// <summary>
        /// Lazily created and cached in the same way. The command takes no parameter and loads
        /// availability for this row's CrewId property.
        /// </summary>
        public RelayCommand GetCrewAvailabilityDetailsCommand { get { return _getCrewAvailabilityDetailsCommand ?? (_getCrewAvailabilityDetailsCommand = new RelayCommand(GetAvailabilityDetails)); } }
        #endregion

        #region Properties and private methods for internal use
        /// <summary>
        /// Builds "LastName, FirstName" from the two properties. For example, last "Ray" and first
        /// "Kim" give "Ray, Kim". A blank last name gives an empty string even when a first name
        /// exists. A null first name with a last name "Ray" gives "Ray, ".
        /// </summary>
        private void SetCrewFullName()
        {
            // Assigning through the property raises a CrewFullName change every time, even when
            // the text is the same.
            CrewFullName = string.IsNullOrWhiteSpace(CrewLastName) ? string.Empty : CrewLastName + ", " + CrewFirstName;
        }

        private void SetCmsCoverageText()
        {
            // Both values must be present. If either is null, the method returns without touching
            // CmsCoverageText, so an earlier text stays visible.
            if (CMSCoverage.HasValue && IsCMSNextRank.HasValue)
            {
                // With coverage 75.5 and next rank true the text is "75.5%". With next rank false
                // the text is "N/A" whatever the coverage is. decimal.ToString uses the current
                // culture, so the decimal separator follows it.
                CmsCoverageText = IsCMSNextRank.GetValueOrDefault() ? CMSCoverage.ToString() + "%" : "N/A";
            }
        }
        #endregion
        #region Private methods

        /// <summary>
        /// Loads the planning preview rows for the given crew id. It swaps in an empty busy list
        /// while waiting, then either replaces that list with wrapped results or resets it. Because
        /// the method is async void, callers such as the command cannot await it. Only
        /// OperationCanceledException is caught.
        /// </summary>
        private async void GetPlanningStatus(string crewId)
        {
            // The current token is released before a new one is created. The service call below
            // then runs under the newly created token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // An empty list is assigned first, so rows from an earlier crew disappear at once. The
            // busy marker then has a collection to sit on while the call is pending.
            CrewPlanningPreviewList = new SpecialisedObservableCollection<CrewPlanningPreviewViewModel>();
            IList<CrewPlanningPreview> data = null;
            // The busy state is set on the list itself, not on this view model. A view bound to
            // the list can show loading separately from the row.
            CrewPlanningPreviewList.AddIsBusy();
            try
            {
                // If the call is canceled, the exception is swallowed and data stays null. Flow
                // then reaches the Reset branch below.
                data = await VMService.DataService.CrewingDataserviceAPI.GetPlanningDetailsByCrewId(crewId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The null-conditional call matters because Cleanup can set the backing field to
                // null while the call is awaited. The busy state is removed before the results are
                // applied, including on cancellation.
                CrewPlanningPreviewList?.RemoveIsBusy();
            }
            // A null result, from cancellation or from the service, and an empty result are
            // handled the same way.
            if (data != null && data.Any())
            {
                // Each CrewPlanningPreview is wrapped in its own view model with this
                // NavigationContext and false as its last argument. A new collection is then
                // assigned, which raises the list's change notification. For example, three
                // results give a list of three view models.
                CrewPlanningPreviewList = new SpecialisedObservableCollection<CrewPlanningPreviewViewModel>(data.Select(x => new CrewPlanningPreviewViewModel(x, NavigationContext, false)).ToList());
            }
            else
            {
                // Resets the placeholder list assigned above rather than creating another one. The
                // null check covers the field being cleared by Cleanup during the wait.
                CrewPlanningPreviewList?.Reset();
            }

        }
        /// <summary>
        /// Loads the crew's first availability for CrewId into CrewAvailabilityData. This method is
        /// also async void, and it swallows only cancellation.
        /// </summary>
        private async void GetAvailabilityDetails()
        {
            // The busy state is placed on this whole view model. GetPlanningStatus, by contrast,
            // marks only its list.
            AddIsBusy();
            try
            {
                // Uses the token that is already current instead of creating one, unlike
                // GetPlanningStatus. The crew id comes from the CrewId property.
                CrewAvailabilityNotificationMain availabilityData = await VMService.DataService.CrewingDataserviceAPI.GetCrewFirstAvailability(CrewId, GetCurrentCancellationToken());
                // A null result clears the property, so a row with no availability shows nothing
                // instead of an earlier crew's data.
                if (availabilityData != null)
                {
                    // The returned object is wrapped with this NavigationContext and false as its
                    // last argument. The new view model replaces any earlier one.
                    CrewAvailabilityData = new CrewAvailabilityNotificationMainViewModel(availabilityData, NavigationContext, false);
                }
                else
                {
                    // Setting null still raises a change notification, so bound views clear.
                    CrewAvailabilityData = null;
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Runs on success, on a null result and on cancellation alike, so the busy state
                // does not stay set for those paths.
                RemoveIsBusy();
            }
        }



        #endregion
        #region Cleanup and dispose related
        /// <summary>
        /// Releases what this wrapper loaded, then calls base.Cleanup last. The wrapper's own state
        /// is therefore still in place while the child objects are being released.
        /// </summary>
        public override void Cleanup()
        {
            if (_crewPlanningPreviewList != null)
            {
                // Clears the list in place first, so anything still holding that same collection
                // sees it emptied.
                _crewPlanningPreviewList.Clear();
                // The backing field is set directly, so no CrewPlanningPreviewList change
                // notification is raised here.
                _crewPlanningPreviewList = null;
            }
            if (_crewAvailabilityData != null)
            {
                // The child view model is cleaned up before its reference is dropped. The field is
                // then set to null without a notification.
                _crewAvailabilityData.Cleanup();
                _crewAvailabilityData = null;
            }
            // Dropping both commands means the command getters build new instances if they are
            // read after cleanup.
            _getCrewAvailabilityDetailsCommand = null;
            _getPlanningStatusCommand = null;
            // Base cleanup runs after this class has released its own members.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Derived display name. It is set only by SetCrewFullName, not by the entity name
        /// properties.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            // Stores the value and notifies on every set. There is no equality check and no dirty
            // marking, because this value is not kept on the entity.
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// Text form of the coverage for display. It is set by SetCmsCoverageText and is not stored
        /// on the entity.
        /// </summary>
        public string CmsCoverageText
        {
            get { return _cmsCoverageText; }
            set
            {
                _cmsCoverageText = value;
                RaisePropertyChanged(() => CmsCoverageText);
            }
        }

        /// <summary>
        /// Replaced wholesale by GetPlanningStatus. Assigning through this setter does not clear
        /// the previous collection; only Cleanup does that.
        /// </summary>
        public SpecialisedObservableCollection<CrewPlanningPreviewViewModel> CrewPlanningPreviewList
        {
            get { return _crewPlanningPreviewList; }
            set
            {
                _crewPlanningPreviewList = value;
                RaisePropertyChanged(() => CrewPlanningPreviewList);
            }
        }

        /// <summary>
        /// Set by GetAvailabilityDetails. Assigning through this setter does not call Cleanup on
        /// the view model it replaces; only Cleanup on this class does that.
        /// </summary>
        public CrewAvailabilityNotificationMainViewModel CrewAvailabilityData
        {
            get { return _crewAvailabilityData; }
            set
            {
                _crewAvailabilityData = value;
                RaisePropertyChanged(() => CrewAvailabilityData);
            }
        }
    }
}
