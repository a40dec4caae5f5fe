/*
 * Exposes fields of the wrapped CrewListDetail entity as bindable properties that read from Entity
 * and write back to it, keeping no state of their own. Every property follows the same path. The
 * getter null-propagates on Entity and falls back to null, false or 0. The setter does nothing
 * when Entity is null. Otherwise it writes the value and calls AddConditionalIsDirty only when
 * object.Equals reports a difference, then raises PropertyChanged whether or not anything changed.
 * Entity must therefore be assigned before any setter has an effect; values set while it is null
 * are dropped, not held for later.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewListDetailViewModel : BaseEntityWrapper<CrewListDetail>, IDragData
    {
        /// <summary>
        /// With no entity the getter yields null, which a binding cannot tell apart from an entity
        /// whose department id is null.
        /// </summary>
        public string RankDepartmentId
        {
            get { return Entity?.RankDepartmentId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by content, so
                    // assigning null over null, or a separate string instance with the same
                    // characters, skips both the write and the dirty call.
                    if (!object.Equals(Entity.RankDepartmentId, value))
                    {
                        Entity.RankDepartmentId = value;
                        // Reached only on a real change, so rebinding an unchanged value never
                        // triggers the conditional dirty step.
                        AddConditionalIsDirty();
                    }
                    // Runs after every assignment while an entity exists, including ones that
                    // changed nothing, so listeners can hear about the same value repeatedly; it
                    // does not run at all when Entity is null.
                    RaisePropertyChanged(() => this.RankDepartmentId);
                }
            }
        }

        /// <summary>
        /// Nothing here keeps the name in step with RankDepartmentId; each setter writes only its
        /// own entity field, so a caller changing the department assigns both.
        /// </summary>
        public string RankDepartmentName
        {
            get { return Entity?.RankDepartmentName; }
            set
            {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive, so a name that differs
                    // only in letter case counts as a change and marks the entity.
                    if (!object.Equals(Entity.RankDepartmentName, value))
                    {
                        Entity.RankDepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankDepartmentName);
                }
            }
        }

        /// <summary>
        /// The category id and name follow the same split as the department pair, each with its own
        /// change check, dirty call and notification.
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
                    RaisePropertyChanged(() => this.RankCategoryId);
                }
            }
        }

        /// <summary>
        /// Without an entity this reads null, and assigning to it then does nothing, not even a
        /// notification.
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
                    RaisePropertyChanged(() => this.RankCategoryName);
                }
            }
        }

        /// <summary>
        /// Stored as text; no check against any set of allowed types happens before the value
        /// reaches the entity.
        /// </summary>
        public string RankDepartmentType
        {
            get { return Entity?.RankDepartmentType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDepartmentType, value))
                    {
                        Entity.RankDepartmentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankDepartmentType);
                }
            }
        }

        /// <summary>
        /// Nullable in both the view model and the getter, so an absent entity and an entity with
        /// no extension both read as null.
        /// </summary>
        public int? Extension
        {
            get { return Entity?.Extension; }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed for the comparison: null boxes to null and 3 boxes to
                    // an int, so going from null to 3 counts as a change, while 3 to 3 does not.
                    if (!object.Equals(Entity.Extension, value))
                    {
                        Entity.Extension = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Extension);
                }
            }
        }

        /// <summary>
        /// Kept separate from Extension; changing only the unit passes its own equality check
        /// without touching the number.
        /// </summary>
        public string ExtensionUnit
        {
            get { return Entity?.ExtensionUnit; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExtensionUnit, value))
                    {
                        Entity.ExtensionUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ExtensionUnit);
                }
            }
        }

        public int ServiceActiveStatusId
        {
            // The ?? 0 makes a binding see 0 both when no entity is loaded and when the entity
            // holds 0.
            get { return Entity?.ServiceActiveStatusId ?? 0; }
            set
            {
                if (Entity != null)
                {
                    // Two boxed ints compare by value, so assigning 2 when the entity already
                    // holds 2 skips the write and only re-raises the notification.
                    if (!object.Equals(Entity.ServiceActiveStatusId, value))
                    {
                        Entity.ServiceActiveStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ServiceActiveStatusId);
                }
            }
        }

        public string PersonalCompanyNumber
        {
            // The parentheses around the null-conditional read change nothing for a string; the
            // getter still returns null without an entity.
            get { return (Entity?.PersonalCompanyNumber); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PersonalCompanyNumber, value))
                    {
                        Entity.PersonalCompanyNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PersonalCompanyNumber);
                }
            }
        }

        /// <summary>
        /// The reliever id is written independently of the reliever contract fields below; no
        /// cross-check ties them together.
        /// </summary>
        public string RelieverServiceId
        {
            get { return (Entity?.RelieverServiceId); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RelieverServiceId, value))
                    {
                        Entity.RelieverServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RelieverServiceId);
                }
            }
        }

        /// <summary>
        /// Same read-through and compare-then-write path; a null assignment over a non-null id is a
        /// change and is stored.
        /// </summary>
        public string RelieverContractDetailId
        {
            get { return (Entity?.RelieverContractDetailId); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RelieverContractDetailId, value))
                    {
                        Entity.RelieverContractDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RelieverContractDetailId);
                }
            }
        }

        /// <summary>
        /// Entity?.IsBerthExpired becomes a nullable bool, and GetValueOrDefault maps the no-entity
        /// case to false, so bindings never receive null for this flag.
        /// </summary>
        public bool IsBerthExpired
        {
            get { return (Entity?.IsBerthExpired).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    // Setting false on an entity already false skips the write and the dirty call
                    // and only repeats the notification.
                    if (!object.Equals(Entity.IsBerthExpired, value))
                    {
                        Entity.IsBerthExpired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsBerthExpired);
                }
            }
        }

        /// <summary>
        /// Holds the crew's contract detail id, separate from RelieverContractDetailId; setting one
        /// leaves the other untouched.
        /// </summary>
        public string CrewContractDetailId
        {
            get { return (Entity?.CrewContractDetailId); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewContractDetailId, value))
                    {
                        Entity.CrewContractDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewContractDetailId);
                }
            }
        }
        public bool IsBerthDeleted
        {
            // As with IsBerthExpired, a missing entity reads as false rather than null.
            get { return (Entity?.IsBerthDeleted).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    // Both flags are checked separately, so IsBerthDeleted and IsBerthExpired can
                    // both be true at once; nothing here rules that out.
                    if (!object.Equals(Entity.IsBerthDeleted, value))
                    {
                        Entity.IsBerthDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsBerthDeleted);
                }
            }
        }

        public int RankSequenceNumber
        {
            // Without an entity this reads 0, and a consumer ordering by it cannot tell that case
            // from a stored 0.
            get { return (Entity?.RankSequenceNumber).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    // No range check: a negative sequence number is compared and stored like any
                    // other value.
                    if (!object.Equals(Entity.RankSequenceNumber, value))
                    {
                        Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankSequenceNumber);
                }
            }
        }


        /// <summary>
        /// The crew and reliever contract statuses are independent strings; updating one never
        /// touches the other.
        /// </summary>
        public string CrewContractStatusId
        {
            get { return (Entity?.CrewContractStatusId); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewContractStatusId, value))
                    {
                        Entity.CrewContractStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewContractStatusId);
                }
            }
        }

        /// <summary>
        /// Compared by content like the other string ids, so re-sending the same status text only
        /// raises the notification.
        /// </summary>
        public string RelieverContractStatusId
        {
            get { return (Entity?.RelieverContractStatusId); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RelieverContractStatusId, value))
                    {
                        Entity.RelieverContractStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RelieverContractStatusId);
                }
            }
        }

        /// <summary>
        /// A null value is a legal assignment; going from an id to null is a change and marks the
        /// entity through AddConditionalIsDirty.
        /// </summary>
        public string BerthIdPlanned
        {
            get { return (Entity?.BerthIdPlanned); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BerthIdPlanned, value))
                    {
                        Entity.BerthIdPlanned = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BerthIdPlanned);
                }
            }
        }

        /// <summary>
        /// Reads null both with no entity and with an entity that has no travel id.
        /// </summary>
        public string TravelId
        {
            get { return (Entity?.TravelId); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TravelId, value))
                    {
                        Entity.TravelId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TravelId);
                }
            }
        }

        /// <summary>
        /// Stored as free text with ordinal, case-sensitive comparison, so a status differing only
        /// in case counts as a change.
        /// </summary>
        public string LOIStatus
        {
            get { return (Entity?.LOIStatus); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LOIStatus, value))
                    {
                        Entity.LOIStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LOIStatus);
                }
            }
        }
        /// <summary>
        /// Follows the same compare, write, dirty, notify order as the other setters.
        /// </summary>
        public string AssignmentNotificationId
        {
            get { return (Entity?.AssignmentNotificationId); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AssignmentNotificationId, value))
                    {
                        Entity.AssignmentNotificationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AssignmentNotificationId);
                }
            }
        }
        public int TotalTaskCount
        {
            // GetValueOrDefault turns the no-entity case into 0 rather than null.
            get { return (Entity?.TotalTaskCount).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalTaskCount, value))
                    {
                        Entity.TotalTaskCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalTaskCount);
                }
            }
        }

        /// <summary>
        /// Nothing here ties this count to TotalTaskCount; assigning 5 completed against 3 total is
        /// stored as given.
        /// </summary>
        public int CompletedTaskCount
        {
            // Reads 0 without an entity, the same as a real zero count.
            get { return (Entity?.CompletedTaskCount).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompletedTaskCount, value))
                    {
                        Entity.CompletedTaskCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompletedTaskCount);
                }
            }
        }
        #region Update Crew Main
        public bool IsCrewRankUpdateRequired
        {
            // Falls back to false when no entity is loaded, so a binding shows the flag as cleared
            // in that case.
            get { return (Entity?.IsCrewRankUpdateRequired).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCrewRankUpdateRequired, value))
                    {
                        Entity.IsCrewRankUpdateRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCrewRankUpdateRequired);
                }
            }
        }

        /// <summary>
        /// Kept as a nullable number, apart from CrewRequirementStatusDescription further down;
        /// setting one does not update the other.
        /// </summary>
        public int? CrewRequirementStatus
        {
            get { return (Entity?.CrewRequirementStatus); }
            set
            {
                if (Entity != null)
                {
                    // Boxed nullable comparison: 1 against 1 is equal, null against 1 is not, and
                    // null against null is equal.
                    if (!object.Equals(Entity.CrewRequirementStatus, value))
                    {
                        Entity.CrewRequirementStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewRequirementStatus);
                }
            }
        }

        /// <summary>
        /// A string id, so null and a non-null id compare as different and the assignment is
        /// stored.
        /// </summary>
        public string CrewRequirementId
        {
            get { return (Entity?.CrewRequirementId); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRequirementId, value))
                    {
                        Entity.CrewRequirementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewRequirementId);
                }
            }
        }

        /// <summary>
        /// Nullable, so the getter can return null from the entity itself as well as when no entity
        /// exists.
        /// </summary>
        public int? PlanningSearchType
        {
            get { return (Entity?.PlanningSearchType); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlanningSearchType, value))
                    {
                        Entity.PlanningSearchType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlanningSearchType);
                }
            }
        }

        /// <summary>
        /// No lookup or validation happens here; whatever text is assigned reaches the entity once
        /// it differs.
        /// </summary>
        public string SubStatus
        {
            get { return (Entity?.SubStatus); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SubStatus, value))
                    {
                        Entity.SubStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SubStatus);
                }
            }
        }

        public int AllTrainingCount
        {
            // Reads 0 without an entity, and any int, including negatives, is stored when it
            // differs.
            get { return (Entity?.AllTrainingCount).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AllTrainingCount, value))
                    {
                        Entity.AllTrainingCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AllTrainingCount);
                }
            }
        }

        /// <summary>
        /// No relation to AllTrainingCount is enforced; a mandatory count larger than the total is
        /// stored unchanged.
        /// </summary>
        public int MandatoryTrainingCount
        {
            get { return (Entity?.MandatoryTrainingCount).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MandatoryTrainingCount, value))
                    {
                        Entity.MandatoryTrainingCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MandatoryTrainingCount);
                }
            }
        }

        public bool IsRecruitmentRequirementCritical
        {
            // GetValueOrDefault maps the no-entity case to false.
            get { return (Entity?.IsRecruitmentRequirementCritical).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRecruitmentRequirementCritical, value))
                    {
                        Entity.IsRecruitmentRequirementCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsRecruitmentRequirementCritical);
                }
            }
        }
        #endregion
        #region CrewTravelDetails
        public string TravelBookingRef
        {
            // Returns null with no entity; the setter compares by content before writing.
            get { return (Entity?.TravelBookingRef); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TravelBookingRef, value))
                    {
                        Entity.TravelBookingRef = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TravelBookingRef);
                }
            }
        }

        public int TravelHotelDetailsCount
        {
            // Each travel count reads 0 when no entity is present, so an unloaded row shows the
            // same counts as a row with no bookings.
            get { return (Entity?.TravelHotelDetailsCount).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TravelHotelDetailsCount, value))
                    {
                        Entity.TravelHotelDetailsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TravelHotelDetailsCount);
                }
            }
        }

        public int TravelFlightDetailsCount
        {
            // Set independently of the hotel and transfer counts; no total across them is kept
            // here.
            get { return (Entity?.TravelFlightDetailsCount).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TravelFlightDetailsCount, value))
                    {
                        Entity.TravelFlightDetailsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TravelFlightDetailsCount);
                }
            }
        }

        public int TravelTransferDetailsCount
        {
            // Same pattern as the other counts: the notification fires even when the count is
            // reassigned unchanged.
            get { return (Entity?.TravelTransferDetailsCount).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TravelTransferDetailsCount, value))
                    {
                        Entity.TravelTransferDetailsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TravelTransferDetailsCount);
                }
            }
        }
        #endregion
        #region CrewDigitalDetails
        public bool IsCrewDigitalPresent
        {
            // Nothing links this flag to CrewDigitalIdentifier; the flag can be false while an
            // identifier is set.
            get { return (Entity?.IsCrewDigitalPresent).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCrewDigitalPresent, value))
                    {
                        Entity.IsCrewDigitalPresent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCrewDigitalPresent);
                }
            }
        }

        public string CrewDigitalIdentifier
        {
            // A null identifier is a valid value and replaces a previous one as a change.
            get { return (Entity?.CrewDigitalIdentifier); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewDigitalIdentifier, value))
                    {
                        Entity.CrewDigitalIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewDigitalIdentifier);
                }
            }
        }

        public string CrewDigitalDescription
        {
            // Short and long descriptions are stored in separate entity fields and compared
            // separately.
            get { return (Entity?.CrewDigitalDescription); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewDigitalDescription, value))
                    {
                        Entity.CrewDigitalDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewDigitalDescription);
                }
            }
        }

        public string CrewDigitalLongDescription
        {
            // Compared by full string content, so long text is checked character by character
            // before it is written.
            get { return (Entity?.CrewDigitalLongDescription); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewDigitalLongDescription, value))
                    {
                        Entity.CrewDigitalLongDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewDigitalLongDescription);
                }
            }
        }


        public DateTime? CrewLastLogin
        {
            // The getter returns null both without an entity and when the entity has no login
            // time.
            get { return (Entity?.CrewLastLogin); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value with the same ticks but a
                    // different Kind counts as equal and the new Kind is not written.
                    if (!object.Equals(Entity.CrewLastLogin, value))
                    {
                        Entity.CrewLastLogin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewLastLogin);
                }
            }
        }
        #endregion

        public DateTime? EstReadinessDate
        {
            // Any tick difference, even under a millisecond, is a change and goes through the
            // dirty call.
            get { return (Entity?.EstReadinessDate); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EstReadinessDate, value))
                    {
                        Entity.EstReadinessDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EstReadinessDate);
                }
            }
        }

        public string CrewCoordinatorName
        {
            // Plain text copied to the entity; the coordinator is not resolved from an id here.
            get { return (Entity?.CrewCoordinatorName); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewCoordinatorName, value))
                    {
                        Entity.CrewCoordinatorName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewCoordinatorName);
                }
            }
        }

        public int? RankExperience
        {
            // Nullable, so zero experience and unknown experience stay distinct while an entity is
            // loaded.
            get { return (Entity?.RankExperience); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankExperience, value))
                    {
                        Entity.RankExperience = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankExperience);
                }
            }
        }

        public int? VesselExperience
        {
            // Same boxed nullable comparison as RankExperience: 12 against 12 skips the write,
            // null against 12 does not.
            get { return (Entity?.VesselExperience); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselExperience, value))
                    {
                        Entity.VesselExperience = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselExperience);
                }
            }
        }

        public int? CompanyExperience
        {
            // No range check: negative values are stored as given.
            get { return (Entity?.CompanyExperience); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyExperience, value))
                    {
                        Entity.CompanyExperience = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyExperience);
                }
            }
        }

        public decimal? ManningFactor
        {
            // Null without an entity, since the decimal stays nullable through the getter.
            get { return (Entity?.ManningFactor); }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so setting 1.50 over 1.5 is seen as
                    // unchanged; the entity keeps 1.5 and only the notification fires.
                    if (!object.Equals(Entity.ManningFactor, value))
                    {
                        Entity.ManningFactor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ManningFactor);
                }
            }
        }

        public int? NationalityType
        {
            // Nullable int, so null and 0 compare as different values.
            get { return (Entity?.NationalityType); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalityType, value))
                    {
                        Entity.NationalityType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NationalityType);
                }
            }
        }

        /// <summary>
        /// The assignment id and BerthAssignmentServiceId are written by separate setters; nothing
        /// keeps them consistent.
        /// </summary>
        public string BerthAssignmentId
        {
            get { return (Entity?.BerthAssignmentId); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BerthAssignmentId, value))
                    {
                        Entity.BerthAssignmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BerthAssignmentId);
                }
            }
        }
        public string BerthAssignmentServiceId
        {
            // Reads null without an entity; a setter call then changes nothing and raises no
            // notification.
            get { return (Entity?.BerthAssignmentServiceId); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BerthAssignmentServiceId, value))
                    {
                        Entity.BerthAssignmentServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BerthAssignmentServiceId);
                }
            }
        }

        public bool IsOfficerRankCategory
        {
            // Independent of IsOfficer below; both flags are stored as given, even when they
            // disagree.
            get { return (Entity?.IsOfficerRankCategory).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOfficerRankCategory, value))
                    {
                        Entity.IsOfficerRankCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsOfficerRankCategory);
                }
            }
        }

        public bool IsOfficer
        {
            // Falls back to false with no entity.
            get { return (Entity?.IsOfficer).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOfficer, value))
                    {
                        Entity.IsOfficer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsOfficer);
                }
            }
        }

        public string CrewRequirementStatusDescription
        {
            // Not derived from CrewRequirementStatus; the text must be assigned on its own to
            // match a status change.
            get { return (Entity?.CrewRequirementStatusDescription); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewRequirementStatusDescription, value))
                    {
                        Entity.CrewRequirementStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewRequirementStatusDescription);
                }
            }
        }

        public int PlanningHorizonCriticalWeeks
        {
            // Reads 0 without an entity; any int, including negatives, is stored once it differs.
            get { return (Entity?.PlanningHorizonCriticalWeeks).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlanningHorizonCriticalWeeks, value))
                    {
                        Entity.PlanningHorizonCriticalWeeks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlanningHorizonCriticalWeeks);
                }
            }
        }

        public bool IsRelieverNotRequired
        {
            // A missing entity reads as false.
            get { return (Entity?.IsRelieverNotRequired).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRelieverNotRequired, value))
                    {
                        Entity.IsRelieverNotRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsRelieverNotRequired);
                }
            }
        }

        public bool IsCancelledRequirmentRequest
        {
            // GetValueOrDefault turns the no-entity case into false, and the setter follows the
            // same compare, write, dirty, notify order as every other property here.
            get { return (Entity?.IsCancelledRequirmentRequest).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCancelledRequirmentRequest, value))
                    {
                        Entity.IsCancelledRequirmentRequest = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCancelledRequirmentRequest);
                }
            }
        }

    }
}
