/*
 * Wraps a CrewApprovalsDetailsResponse entity as a bindable view model. Each wrapped property
 * reads from and writes to the entity held by the base wrapper. Every wrapped setter compares the
 * incoming value with the stored one, and only when they differ does it write the entity and call
 * AddConditionalIsDirty; it then raises a change notification. The constructor passes a new entity
 * to the base and then runs OnInitialised, which works out two display values: a surname-first
 * full name and a KPI level for the days-to-join count. Those two values live in fields of this
 * class, so later edits to the entity do not update them.
 */
using System;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewApprovalsDetailsResponseViewModel : BaseEntityWrapper<CrewApprovalsDetailsResponse>
    {
        #region Constructor
        /// <summary>
        /// The base wrapper always receives a newly created entity, so Entity is non-null when
        /// OnInitialised runs. OnInitialised must stay after the base call because it reads
        /// properties that go through Entity.
        /// </summary>
        public CrewApprovalsDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewApprovalsDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion
        #region Inherited Properties
        /// <summary>
        /// Every wrapped property in this region follows the same rule. The getter returns the
        /// type's default when there is no Entity. The setter does nothing at all when there is no
        /// Entity, so it neither stores the value nor raises a change.
        /// </summary>
        public string ServiceId
        {
            get
            {
                // For a string property, default(string) is null, so a caller cannot tell a
                // missing Entity apart from a ServiceId that is stored as null.
                return Entity != null ? Entity.ServiceId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the old and new values, and both can be null. Writing
                    // the same value again does not call AddConditionalIsDirty, so re-binding an
                    // unchanged value does not mark the screen as having unsaved changes.
                    if (!object.Equals(Entity.ServiceId, value))
                    {
                        // The entity holds the new value before AddConditionalIsDirty is called.
                        // The notification below also comes after both steps, so a handler
                        // reacting to it reads the updated entity.
                        Entity.ServiceId = value;
                        // Dirty tracking runs once for each real change. Writing "A" and then "B"
                        // calls AddConditionalIsDirty twice, while writing "A" twice in a row
                        // calls it only for the first write.
                        AddConditionalIsDirty();
                    }
                    // The change notification is raised even when the value is unchanged, as long
                    // as Entity exists. This keeps a bound control in step after it pushes back a
                    // value equal to the stored one.
                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }

        /// <summary>
        /// object.Equals on two strings uses string equality, which is ordinal and case sensitive.
        /// Changing "c01" to "C01" therefore counts as a change, so the entity is updated and
        /// AddConditionalIsDirty is called.
        /// </summary>
        public string CrewId
        {
            get
            {
                return Entity != null ? Entity.CrewId : default(string);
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

        /// <summary>
        /// Only SetCrewFullName, run from OnInitialised, folds this value into CrewFullName. It
        /// keeps the forename exactly as stored, including any leading or trailing spaces.
        /// </summary>
        public string CrewForeName
        {
            get
            {
                return Entity != null ? Entity.CrewForeName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewForeName, value))
                    {
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }

        /// <summary>
        /// This value decides whether CrewFullName is empty. A surname of "   " is stored here as
        /// given, yet SetCrewFullName treats it as blank and produces an empty full name.
        /// </summary>
        public string CrewSurName
        {
            get
            {
                return Entity != null ? Entity.CrewSurName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewSurName, value))
                    {
                        Entity.CrewSurName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewSurName);
                }
            }
        }

        public string PersonalCompanyNumber
        {
            get
            {
                return Entity != null ? Entity.PersonalCompanyNumber : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Null and empty string are different values here. Setting "" over a stored
                    // null makes object.Equals return false, so the entity receives "" and the
                    // model is marked dirty.
                    if (!object.Equals(Entity.PersonalCompanyNumber, value))
                    {
                        Entity.PersonalCompanyNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PersonalCompanyNumber);
                }
            }
        }

        /// <summary>
        /// BudgetedRank, BudgetedRankId and BudgetedRankDescription are three separate entity
        /// fields. Setting one does not change or check the others, so a caller that edits one must
        /// keep the rest consistent.
        /// </summary>
        public string BudgetedRank
        {
            get
            {
                return Entity != null ? Entity.BudgetedRank : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetedRank, value))
                    {
                        Entity.BudgetedRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetedRank);
                }
            }
        }

        public string BudgetedRankId
        {
            get
            {
                return Entity != null ? Entity.BudgetedRankId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetedRankId, value))
                    {
                        Entity.BudgetedRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetedRankId);
                }
            }
        }
        /// <summary>
        /// NationalityId and Nationality are written independently. Assigning a new id leaves the
        /// stored name as it was, and each raises only its own notification.
        /// </summary>
        public string NationalityId
        {
            get
            {
                return Entity != null ? Entity.NationalityId : default(string);
            }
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

        public string Nationality
        {
            get
            {
                return Entity != null ? Entity.Nationality : default(string);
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
        /// <summary>
        /// VesselId and VesselName are separate pass-through fields. Nothing here looks up one from
        /// the other.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// RankCategoryId and RankCategoryName follow the same pattern: each one changes only its
        /// own entity field.
        /// </summary>
        public string RankCategoryId
        {
            get
            {
                return Entity != null ? Entity.RankCategoryId : default(string);
            }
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

        public string RankCategoryName
        {
            get
            {
                return Entity != null ? Entity.RankCategoryName : default(string);
            }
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
        /// A nullable DateTime compared through object.Equals is boxed. Null equals null, and two
        /// set values compare by their date and time value.
        /// </summary>
        public DateTime? PlannedToJoinOn
        {
            get
            {
                return Entity != null ? Entity.PlannedToJoinOn : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares only the ticks. Two values with the same ticks
                    // but a different Kind count as equal, so that write neither changes the
                    // stored Kind nor marks the model dirty.
                    if (!object.Equals(Entity.PlannedToJoinOn, value))
                    {
                        Entity.PlannedToJoinOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedToJoinOn);
                }
            }
        }

        /// <summary>
        /// This value is not recalculated from PlannedToJoinOn anywhere in this class. The overdue
        /// colour set in OnInitialised reads this number, not the date.
        /// </summary>
        public int? PlannedToJoinInDays
        {
            get
            {
                return Entity != null ? Entity.PlannedToJoinInDays : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed nullable ints compare by value. Writing 5 over 5 is no change. Writing
                    // 0 over null, or null over 0, is a change, because a boxed null never equals
                    // a boxed 0.
                    if (!object.Equals(Entity.PlannedToJoinInDays, value))
                    {
                        Entity.PlannedToJoinInDays = value;
                        AddConditionalIsDirty();
                    }
                    // Only this property's notification is raised here. DaysForegroundColor keeps
                    // the level chosen in OnInitialised, so assigning -2 after construction leaves
                    // it at KPI.Ok if it started there.
                    RaisePropertyChanged(() => PlannedToJoinInDays);
                }
            }
        }

        public string CrewPlannedBy
        {
            get
            {
                return Entity != null ? Entity.CrewPlannedBy : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPlannedBy, value))
                    {
                        Entity.CrewPlannedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPlannedBy);
                }
            }
        }

        /// <summary>
        /// With no Entity this returns null, the same as a stored date that is missing. The setter
        /// compares dates by ticks, as PlannedToJoinOn does.
        /// </summary>
        public DateTime? CrewPlannedOn
        {
            get
            {
                return Entity != null ? Entity.CrewPlannedOn : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPlannedOn, value))
                    {
                        Entity.CrewPlannedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPlannedOn);
                }
            }
        }

        /// <summary>
        /// The planning status id, code and description are three independent strings. Changing the
        /// id does not look up or refresh the code or description.
        /// </summary>
        public string CrewPlanningStatusId
        {
            get
            {
                return Entity != null ? Entity.CrewPlanningStatusId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPlanningStatusId, value))
                    {
                        Entity.CrewPlanningStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPlanningStatusId);
                }
            }
        }

        public string CrewPlanningStatusCode
        {
            get
            {
                return Entity != null ? Entity.CrewPlanningStatusCode : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPlanningStatusCode, value))
                    {
                        Entity.CrewPlanningStatusCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPlanningStatusCode);
                }
            }
        }

        public string CrewPlanningStatusDesc
        {
            get
            {
                return Entity != null ? Entity.CrewPlanningStatusDesc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPlanningStatusDesc, value))
                    {
                        Entity.CrewPlanningStatusDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPlanningStatusDesc);
                }
            }
        }

        /// <summary>
        /// This colour is text stored on the entity. It has no link to the KPI value in
        /// DaysForegroundColor, which this class sets on its own in OnInitialised.
        /// </summary>
        public string CrewPlanningStatusColor
        {
            get
            {
                return Entity != null ? Entity.CrewPlanningStatusColor : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPlanningStatusColor, value))
                    {
                        Entity.CrewPlanningStatusColor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPlanningStatusColor);
                }
            }
        }

        /// <summary>
        /// CrewApproverTypes is one string on the entity. It is not split or parsed into separate
        /// items here.
        /// </summary>
        public string CrewApproverTypes
        {
            get
            {
                return Entity != null ? Entity.CrewApproverTypes : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewApproverTypes, value))
                    {
                        Entity.CrewApproverTypes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewApproverTypes);
                }
            }
        }

        /// <summary>
        /// CrewApprovers also stays a single string. Any list it may encode is handled outside this
        /// class.
        /// </summary>
        public string CrewApprovers
        {
            get
            {
                return Entity != null ? Entity.CrewApprovers : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewApprovers, value))
                    {
                        Entity.CrewApprovers = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewApprovers);
                }
            }
        }

        /// <summary>
        /// CrewServiceUpdatedBy and CrewServiceUpdatedOn are not filled in automatically when other
        /// properties change. They keep whatever the entity holds until they are assigned directly.
        /// </summary>
        public string CrewServiceUpdatedBy
        {
            get
            {
                return Entity != null ? Entity.CrewServiceUpdatedBy : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewServiceUpdatedBy, value))
                    {
                        Entity.CrewServiceUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewServiceUpdatedBy);
                }
            }
        }

        public DateTime? CrewServiceUpdatedOn
        {
            get
            {
                return Entity != null ? Entity.CrewServiceUpdatedOn : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewServiceUpdatedOn, value))
                    {
                        Entity.CrewServiceUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewServiceUpdatedOn);
                }
            }
        }

        public int? CrewServiceMemoCount
        {
            get
            {
                return Entity != null ? Entity.CrewServiceMemoCount : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    // Because the count is nullable, null and 0 are different states. Setting 0
                    // over a null count marks the model dirty even though no memo was added.
                    if (!object.Equals(Entity.CrewServiceMemoCount, value))
                    {
                        Entity.CrewServiceMemoCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewServiceMemoCount);
                }
            }
        }

        /// <summary>
        /// The last memo description is not derived from CrewServiceMemoCount, and changing the
        /// count does not clear or change it.
        /// </summary>
        public string CrewServiceLastMemoDesc
        {
            get
            {
                return Entity != null ? Entity.CrewServiceLastMemoDesc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewServiceLastMemoDesc, value))
                    {
                        Entity.CrewServiceLastMemoDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewServiceLastMemoDesc);
                }
            }
        }

        /// <summary>
        /// Each of the four ApprovalType properties is its own string. Nothing in this class limits
        /// them to particular values or keeps them mutually exclusive.
        /// </summary>
        public string ApprovalTypeNewHire
        {
            get
            {
                return Entity != null ? Entity.ApprovalTypeNewHire : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovalTypeNewHire, value))
                    {
                        Entity.ApprovalTypeNewHire = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovalTypeNewHire);
                }
            }
        }

        public string ApprovalTypePromotion
        {
            get
            {
                return Entity != null ? Entity.ApprovalTypePromotion : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovalTypePromotion, value))
                    {
                        Entity.ApprovalTypePromotion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovalTypePromotion);
                }
            }
        }

        public string ApprovalTypeNewClient
        {
            get
            {
                return Entity != null ? Entity.ApprovalTypeNewClient : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovalTypeNewClient, value))
                    {
                        Entity.ApprovalTypeNewClient = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovalTypeNewClient);
                }
            }
        }

        public string ApprovalTypeNewTech
        {
            get
            {
                return Entity != null ? Entity.ApprovalTypeNewTech : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApprovalTypeNewTech, value))
                    {
                        Entity.ApprovalTypeNewTech = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovalTypeNewTech);
                }
            }
        }

        public string BudgetedRankDescription
        {
            get
            {
                return Entity != null ? Entity.BudgetedRankDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BudgetedRankDescription, value))
                    {
                        Entity.BudgetedRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetedRankDescription);
                }
            }
        }

        public bool? IsNANProcessRequired
        {
            get
            {
                return Entity != null ? Entity.IsNANProcessRequired : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    // This nullable flag has three states. Writing false over null is a change,
                    // because a boxed null does not equal a boxed false, so AddConditionalIsDirty
                    // is called. A binding that turns an unset value into false on first display
                    // would therefore mark the model dirty.
                    if (!object.Equals(Entity.IsNANProcessRequired, value))
                    {
                        Entity.IsNANProcessRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNANProcessRequired);
                }
            }
        }

        public bool? IsRestrictNAN
        {
            get
            {
                // Being nullable, this returns null when there is no Entity, unlike the plain bool
                // properties in this class, which return false.
                return Entity != null ? Entity.IsRestrictNAN : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRestrictNAN, value))
                    {
                        Entity.IsRestrictNAN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRestrictNAN);
                }
            }
        }

        /// <summary>
        /// CrewPersonalRank is stored apart from the budgeted rank fields. The two ranks are never
        /// compared or synchronised here.
        /// </summary>
        public string CrewPersonalRank
        {
            get
            {
                return Entity != null ? Entity.CrewPersonalRank : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPersonalRank, value))
                    {
                        Entity.CrewPersonalRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPersonalRank);
                }
            }
        }

        /// <summary>
        /// ServiceEndDate has no effect on PlannedToJoinInDays or on any derived value in this
        /// class. It is a plain pass-through.
        /// </summary>
        public DateTime? ServiceEndDate
        {
            get
            {
                return Entity != null ? Entity.ServiceEndDate : default(DateTime?);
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
        /// This property is a non-nullable bool, so it reads false with no Entity, and that cannot
        /// be told apart from a stored false.
        /// </summary>
        public bool IsCrewTPA
        {
            get
            {
                return Entity != null ? Entity.IsCrewTPA : false;
            }
            set
            {
                if (Entity != null)
                {
                    // For plain bools, object.Equals compares the boxed values. Writing true over
                    // true skips dirty tracking but still raises the notification, because of the
                    // shared setter pattern.
                    if (!object.Equals(Entity.IsCrewTPA, value))
                    {
                        Entity.IsCrewTPA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewTPA);
                }
            }
        }

        /// <summary>
        /// CrewWagesContractId and CrewContractDetailId are separate ids. Neither one is checked
        /// against the other here.
        /// </summary>
        public string CrewWagesContractId
        {
            get
            {
                return Entity != null ? Entity.CrewWagesContractId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewWagesContractId, value))
                    {
                        Entity.CrewWagesContractId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewWagesContractId);
                }
            }
        }

        public string CrewContractDetailId
        {
            get
            {
                return Entity != null ? Entity.CrewContractDetailId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewContractDetailId, value))
                    {
                        Entity.CrewContractDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewContractDetailId);
                }
            }
        }

        /// <summary>
        /// WageScaleRequiredType is a nullable int with no range check. Any int value, negative
        /// ones included, is stored as given.
        /// </summary>
        public int? WageScaleRequiredType
        {
            get
            {
                return Entity != null ? Entity.WageScaleRequiredType : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WageScaleRequiredType, value))
                    {
                        Entity.WageScaleRequiredType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WageScaleRequiredType);
                }
            }
        }

        /// <summary>
        /// IsWageScaleSettingRequired is set independently of WageScaleRequiredType. Changing one
        /// does not change the other.
        /// </summary>
        public bool? IsWageScaleSettingRequired
        {
            get
            {
                return Entity != null ? Entity.IsWageScaleSettingRequired : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsWageScaleSettingRequired, value))
                    {
                        Entity.IsWageScaleSettingRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsWageScaleSettingRequired);
                }
            }
        }

        public bool IsUserTPA
        {
            get
            {
                // The literal false here gives the same result as default(bool). With no Entity
                // the getter reports false.
                return Entity != null ? Entity.IsUserTPA : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsUserTPA, value))
                    {
                        Entity.IsUserTPA = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsUserTPA);
                }
            }
        }

        /// <summary>
        /// This access flag is an ordinary entity field. Its setter stores a new value and marks
        /// the model dirty like any other field, and nothing in this class checks who assigns it.
        /// </summary>
        public bool HasAccessForPlanOnBerth
        {
            get
            {
                return Entity != null ? Entity.HasAccessForPlanOnBerth : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasAccessForPlanOnBerth, value))
                    {
                        Entity.HasAccessForPlanOnBerth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasAccessForPlanOnBerth);
                }
            }
        }

        /// <summary>
        /// This reads 0 with no Entity, which is the same as a stored count of zero.
        /// </summary>
        public int BerthPlannedCount
        {
            get
            {
                return Entity != null ? Entity.BerthPlannedCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed ints compare by value. Writing 2 over 2 calls no dirty tracking, while
                    // writing 3 over 2 updates the entity and calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.BerthPlannedCount, value))
                    {
                        Entity.BerthPlannedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthPlannedCount);
                }
            }
        }

        public bool HasVesselEditPermission
        {
            get
            {
                return Entity != null ? Entity.HasVesselEditPermission : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasVesselEditPermission, value))
                    {
                        Entity.HasVesselEditPermission = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasVesselEditPermission);
                }
            }
        }

        /// <summary>
        /// The notification carries the property name as written here, CrewrMobilisationCellId. A
        /// binding path must use that exact spelling.
        /// </summary>
        public string CrewrMobilisationCellId
        {
            get
            {
                return Entity != null ? Entity.CrewrMobilisationCellId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewrMobilisationCellId, value))
                    {
                        Entity.CrewrMobilisationCellId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewrMobilisationCellId);
                }
            }
        }

        public string BerthId
        {
            get
            {
                return Entity != null ? Entity.BerthId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BerthId, value))
                    {
                        Entity.BerthId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthId);
                }
            }
        }

        /// <summary>
        /// IsBerthExpired is a stored flag. It is not worked out from any date in this class.
        /// </summary>
        public bool IsBerthExpired
        {
            get
            {
                return Entity != null ? Entity.IsBerthExpired : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsBerthExpired, value))
                    {
                        Entity.IsBerthExpired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBerthExpired);
                }
            }
        }

        /// <summary>
        /// LOIStatus is stored as free text. Any string, including empty, is accepted.
        /// </summary>
        public string LOIStatus
        {
            get
            {
                return Entity != null ? Entity.LOIStatus : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LOIStatus, value))
                    {
                        Entity.LOIStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LOIStatus);
                }
            }
        }

        /// <summary>
        /// ContractDays is a whole-number count and ContractLengthUnits is a separate string. No
        /// conversion between them happens here.
        /// </summary>
        public int? ContractDays
        {
            get
            {
                return Entity != null ? Entity.ContractDays : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractDays, value))
                    {
                        Entity.ContractDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractDays);
                }
            }
        }

        public string ContractLengthUnits
        {
            get
            {
                return Entity != null ? Entity.ContractLengthUnits : default(string);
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

        /// <summary>
        /// ElapsedHoursToApprove is read from the entity. It is not calculated from CrewPlannedOn
        /// or any other timestamp in this class.
        /// </summary>
        public int? ElapsedHoursToApprove
        {
            get
            {
                return Entity != null ? Entity.ElapsedHoursToApprove : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ElapsedHoursToApprove, value))
                    {
                        Entity.ElapsedHoursToApprove = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ElapsedHoursToApprove);
                }
            }
        }

        /// <summary>
        /// RequirementId is an opaque string that is passed straight through to the entity.
        /// </summary>
        public string RequirementId
        {
            get
            {
                return Entity != null ? Entity.RequirementId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequirementId, value))
                    {
                        Entity.RequirementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequirementId);
                }
            }
        }

        /// <summary>
        /// CanAccessDispute is stored and edited like the other flags. Setting it changes the
        /// entity and can mark the model dirty.
        /// </summary>
        public bool CanAccessDispute
        {
            get
            {
                return Entity != null ? Entity.CanAccessDispute : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CanAccessDispute, value))
                    {
                        Entity.CanAccessDispute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CanAccessDispute);
                }
            }
        }

        /// <summary>
        /// ApproverTypes and CrewApproverTypes are separate entity fields with separate
        /// notifications. Writing one leaves the other unchanged.
        /// </summary>
        public string ApproverTypes
        {
            get
            {
                return Entity != null ? Entity.ApproverTypes : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApproverTypes, value))
                    {
                        Entity.ApproverTypes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverTypes);
                }
            }
        }

        public string StatusNotes
        {
            get
            {
                return Entity != null ? Entity.StatusNotes : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // Notes compare as exact strings. Adding a trailing space or changing a
                    // letter's case is a change, so it marks the model dirty.
                    if (!object.Equals(Entity.StatusNotes, value))
                    {
                        Entity.StatusNotes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusNotes);
                }
            }
        }



        #endregion
        #region Additional Properties

        /// <summary>
        /// This is a backing field for state kept only in the view model. It is not copied to the
        /// entity, and changing it never goes through AddConditionalIsDirty.
        /// </summary>
        private int _serialNumber;
        /// <summary>
        /// This field is written only through the CrewFullName setter. It is null until
        /// OnInitialised calls SetCrewFullName, and after that it holds either an empty string or a
        /// "surname, forename" string.
        /// </summary>
        private string _crewFullName;
        /// <summary>
        /// This field holds the KPI level that the DaysForegroundColor property exposes for
        /// colouring the days-to-join value.
        /// </summary>
        private KPI _daysForegroundColor;
        #endregion
        #region Private Methods
        /// <summary>
        /// The full name and the days colour are worked out only here, once, from the values the
        /// entity holds at construction. The setters for CrewSurName, CrewForeName and
        /// PlannedToJoinInDays in this file do not recompute them.
        /// </summary>
        private void OnInitialised()
        {
            // This assigns through the CrewFullName property, not the _crewFullName field, so
            // bindings are notified in the same way as any other property change.
            SetCrewFullName();
            // A negative PlannedToJoinInDays means the joining date has passed, so it shows as
            // KPI.Error. Null or zero or more shows as KPI.Ok. For example, -3 gives Error, while
            // 0 and null both give Ok.
            DaysForegroundColor = (!PlannedToJoinInDays.HasValue || PlannedToJoinInDays.Value >= 0) ? KPI.Ok : KPI.Error ;
        }

        /// <summary>
        /// The surname and forename are read through the wrapped getters. With no Entity both are
        /// null, so the name comes out empty.
        /// </summary>
        private void SetCrewFullName()
        {
            // The name is written surname first, for example "Smith, John". A null, empty or
            // whitespace surname gives an empty name even when a forename is set. A null forename
            // with surname "Smith" gives "Smith, " because string concatenation treats null as
            // empty.
            CrewFullName = string.IsNullOrWhiteSpace(CrewSurName) ? string.Empty : CrewSurName + ", " + CrewForeName;
        }

        #endregion

        /// <summary>
        /// Unlike the wrapped properties, this setter has no equality check and no dirty tracking.
        /// Every assignment, even of the same text, stores the value and raises a notification, and
        /// the name is never written back to the entity.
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
        /// This value is also kept only in the view model. Assigning it always raises a
        /// notification and never calls AddConditionalIsDirty, so changing the colour does not make
        /// the screen look edited.
        /// </summary>
        public KPI DaysForegroundColor
        {
            get { return _daysForegroundColor; }
            set
            {
                // Code that changes PlannedToJoinInDays after construction has to assign this
                // value itself, using the same rule as OnInitialised, if the colour is to follow
                // the new number.
                _daysForegroundColor = value;
                RaisePropertyChanged(() => DaysForegroundColor);
            }
        }
    }
}
