/*
 * Exposes a crew appraisal preview record to views by wrapping the entity held by the base class
 * and forwarding each property to the member of the same name on it. Getters read straight from
 * the entity and fall back to null or the type's default when no entity is set, so bindings never
 * dereference a missing entity. A setter writes to the entity only when an entity exists and the
 * new value differs from the stored one under object.Equals, and only then calls
 * AddConditionalIsDirty. A change notification for the property follows any assignment made while
 * an entity is present, whether or not the value changed. The entity must be assigned through the
 * base wrapper before any setter has an effect.
 */
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The generic argument fixes the type of Entity to the crew appraisal preview contract, and
    /// each property below reads and writes one member of it that has the same name and type.
    /// </summary>
    public class CrewAppraisalPreviewViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Crew.CrewAppraisalPreview>
    {
        private string _appraisalTypeString;
        /// <summary>
        /// The string comparison in this setter is ordinal and case-sensitive, so changing "a1" to
        /// "A1" counts as a change and calls AddConditionalIsDirty.
        /// </summary>
        public string AppraisalId
        {
            // The null-conditional read gives a binding null rather than an exception while no
            // entity is attached.
            get { return Entity?.AppraisalId; }
            set
            {
                // With no entity the assigned value is dropped and no notification is raised, so a
                // view bound before the entity arrives keeps showing null.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal but null and an empty string as
                    // different, so replacing a null with "" is stored and counts as a change.
                    if (!object.Equals(Entity.AppraisalId, value))
                    {
                        Entity.AppraisalId = value;
                        AddConditionalIsDirty();
                    }
                    // This call sits outside the inequality check, so listeners are notified even
                    // when the same value is assigned again.
                    RaisePropertyChanged(() => AppraisalId);
                }
            }
        }

        /// <summary>
        /// The onboard identifier is stored independently of AppraisalId; setting one never updates
        /// or notifies for the other.
        /// </summary>
        public string OnboardAppraisalId
        {
            get { return Entity?.OnboardAppraisalId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardAppraisalId, value))
                    {
                        Entity.OnboardAppraisalId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardAppraisalId);
                }
            }
        }

        /// <summary>
        /// The date is non-nullable, unlike most of the other dates in this class, so there is no
        /// way to represent "no report date" on an attached entity.
        /// </summary>
        public DateTime AppraisalReportDate
        {
            // The fallback default(DateTime) is DateTime.MinValue, so a view cannot tell a missing
            // entity from an entity that holds that minimum date.
            get { return Entity != null ? Entity.AppraisalReportDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    // Boxed DateTime values compare by ticks only and ignore Kind, so 10:00 Local
                    // and 10:00 Utc with equal ticks count as equal and the entity keeps its
                    // existing value.
                    if (!object.Equals(Entity.AppraisalReportDate, value))
                    {
                        Entity.AppraisalReportDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraisalReportDate);
                }
            }
        }
        /// <summary>
        /// The vessel name is kept separately from VesselId, and neither setter touches the other,
        /// so a view showing both must listen to both notifications.
        /// </summary>
        public string VesselName
        {
            get { return Entity?.VesselName; }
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
        /// The appraisal type is a free string with no check against a fixed set of values here;
        /// any text, including null, is stored as given.
        /// </summary>
        public string AppraisalType
        {
            get { return Entity?.AppraisalType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraisalType, value))
                    {
                        Entity.AppraisalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraisalType);
                }
            }
        }
        /// <summary>
        /// The short code is not kept in step with RankId or RankDescription, so changing one rank
        /// field leaves the others as they were.
        /// </summary>
        public string RankShortCode
        {
            get { return Entity?.RankShortCode; }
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
        /// <summary>
        /// The description is stored independently of CrewPromotedId, so the two can disagree after
        /// a set.
        /// </summary>
        public string CrewPromotedDescription
        {
            get { return Entity?.CrewPromotedDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPromotedDescription, value))
                    {
                        Entity.CrewPromotedDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPromotedDescription);
                }
            }
        }
        /// <summary>
        /// The flag is held as a string rather than a boolean, so the comparison is textual and
        /// replacing "True" with "true" counts as a change.
        /// </summary>
        public string isCrewReemploy
        {
            get { return Entity?.isCrewReemploy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.isCrewReemploy, value))
                    {
                        Entity.isCrewReemploy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => isCrewReemploy);
                }
            }
        }
        /// <summary>
        /// default(int?) is null, so with no entity the version reads as absent, exactly like an
        /// attached entity whose version is null.
        /// </summary>
        public int? AppraisalVersion
        {
            get { return Entity != null ? Entity.AppraisalVersion : default(int?); }
            set
            {
                if (Entity != null)
                {
                    // Boxing a nullable int gives either null or a boxed int, so null against null
                    // and 3 against 3 are equal, while null against 0 differs and is stored as a
                    // change.
                    if (!object.Equals(Entity.AppraisalVersion, value))
                    {
                        Entity.AppraisalVersion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraisalVersion);
                }
            }
        }
        /// <summary>
        /// The value is nullable, so assigning null over a stored date is a change and calls
        /// AddConditionalIsDirty.
        /// </summary>
        public DateTime? CMNotified
        {
            get { return Entity != null ? Entity.CMNotified : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CMNotified, value))
                    {
                        Entity.CMNotified = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CMNotified);
                }
            }
        }
        /// <summary>
        /// This is one of five rating totals; the setter stores the value as given with no range
        /// check and no check of its sum against the others, so a negative count is accepted.
        /// </summary>
        public int? TotalExceptionalRating
        {
            get { return Entity != null ? Entity.TotalExceptionalRating : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalExceptionalRating, value))
                    {
                        Entity.TotalExceptionalRating = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalExceptionalRating);
                }
            }
        }
        /// <summary>
        /// Setting this total raises a notification only for itself, so a view showing a figure
        /// combined from several totals must listen to each of them.
        /// </summary>
        public int? TotalGoodRating
        {
            get { return Entity != null ? Entity.TotalGoodRating : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalGoodRating, value))
                    {
                        Entity.TotalGoodRating = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalGoodRating);
                }
            }
        }
        /// <summary>
        /// Assigning the count it already holds still raises the notification, because
        /// RaisePropertyChanged sits outside the inequality check.
        /// </summary>
        public int? TotalSatisfactoryRating
        {
            get { return Entity != null ? Entity.TotalSatisfactoryRating : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalSatisfactoryRating, value))
                    {
                        Entity.TotalSatisfactoryRating = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalSatisfactoryRating);
                }
            }
        }
        /// <summary>
        /// Clearing the total to null is a change from any stored number, including 0.
        /// </summary>
        public int? TotalImprovementNeededRating
        {
            get { return Entity != null ? Entity.TotalImprovementNeededRating : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalImprovementNeededRating, value))
                    {
                        Entity.TotalImprovementNeededRating = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalImprovementNeededRating);
                }
            }
        }
        /// <summary>
        /// The fallback default(int?) is null rather than 0, so an empty view shows no value
        /// instead of a zero count.
        /// </summary>
        public int? TotalPoorRating
        {
            get { return Entity != null ? Entity.TotalPoorRating : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalPoorRating, value))
                    {
                        Entity.TotalPoorRating = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalPoorRating);
                }
            }
        }
        /// <summary>
        /// The text is stored without trimming or a length limit here, so a single trailing space
        /// makes the value differ and counts as a change.
        /// </summary>
        public string Comments
        {
            get { return Entity?.Comments; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }
        /// <summary>
        /// None of the setters in this class consult this flag, so a true value does not stop any
        /// property from being written through the wrapper.
        /// </summary>
        public bool? IsLock
        {
            // The fallback default(bool?) is null, so a missing entity reads the same as an entity
            // with no stored lock state.
            get { return Entity != null ? Entity.IsLock : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsLock, value))
                    {
                        Entity.IsLock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLock);
                }
            }
        }
        /// <summary>
        /// The status is a plain string and is not derived from IsLock or AppraiserStatusId; each
        /// of them changes only when it is assigned directly.
        /// </summary>
        public string AppraisalStatus
        {
            get { return Entity?.AppraisalStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraisalStatus, value))
                    {
                        Entity.AppraisalStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraisalStatus);
                }
            }
        }
        /// <summary>
        /// The count lives on the entity and is not computed from any attachment list here, so it
        /// changes only when it is assigned.
        /// </summary>
        public int? NoOfAttachment
        {
            get { return Entity != null ? Entity.NoOfAttachment : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoOfAttachment, value))
                    {
                        Entity.NoOfAttachment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfAttachment);
                }
            }
        }
        /// <summary>
        /// The template identifier is separate from AppraisalFormTemplate, and this class does not
        /// keep the two in step.
        /// </summary>
        public string AppraisalTemplateId
        {
            get { return Entity?.AppraisalTemplateId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraisalTemplateId, value))
                    {
                        Entity.AppraisalTemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraisalTemplateId);
                }
            }
        }
        /// <summary>
        /// The description is not looked up from RankId; it holds whatever text was last assigned.
        /// </summary>
        public string RankDescription
        {
            get { return Entity?.RankDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        /// <summary>
        /// The company name is passed through as text, so comparison and change detection are
        /// case-sensitive.
        /// </summary>
        public string CompanyName
        {
            get { return Entity?.CompanyName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }
        /// <summary>
        /// The name parts are held separately and no combined name is built here, so a view that
        /// joins them must listen to all three notifications.
        /// </summary>
        public string MasterForename
        {
            get { return Entity?.MasterForename; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MasterForename, value))
                    {
                        Entity.MasterForename = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MasterForename);
                }
            }
        }
        /// <summary>
        /// A surname that differs only in letter case is stored and counts as a change.
        /// </summary>
        public string MasterSurname
        {
            get { return Entity?.MasterSurname; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MasterSurname, value))
                    {
                        Entity.MasterSurname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MasterSurname);
                }
            }
        }
        /// <summary>
        /// Middle names are often absent; null and "" are different values here, so switching
        /// between them counts as a change.
        /// </summary>
        public string MasterMiddleName
        {
            get { return Entity?.MasterMiddleName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MasterMiddleName, value))
                    {
                        Entity.MasterMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MasterMiddleName);
                }
            }
        }
        /// <summary>
        /// The rank identifier is stored without any refresh of RankShortCode, RankDescription or
        /// RankSequenceNumber.
        /// </summary>
        public string RankId
        {
            get { return Entity?.RankId; }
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
        /// <summary>
        /// The crew identifier is a string, so its equality is ordinal, and leading zeros or case
        /// differences make values distinct.
        /// </summary>
        public string CrewId
        {
            get { return Entity?.CrewId; }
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
        /// Decimal equality compares numeric value and not scale, so assigning 2.00 over a stored
        /// 2.0 is treated as equal: the entity keeps 2.0 and AddConditionalIsDirty is not called,
        /// though the notification is still raised.
        /// </summary>
        public decimal? RankSequenceNumber
        {
            get { return Entity != null ? Entity.RankSequenceNumber : default(decimal?); }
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
        /// The nullable creation date has no link to AppraisalReportDate, so either can be set
        /// without the other.
        /// </summary>
        public DateTime? AppraisalCreatedDate
        {
            get { return Entity != null ? Entity.AppraisalCreatedDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraisalCreatedDate, value))
                    {
                        Entity.AppraisalCreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraisalCreatedDate);
                }
            }
        }
        /// <summary>
        /// The reviewer is stored as free text and is not checked against AppraiserId or
        /// AppraiserDisplayName.
        /// </summary>
        public string ReviewedBy
        {
            get { return Entity?.ReviewedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewedBy, value))
                    {
                        Entity.ReviewedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReviewedBy);
                }
            }
        }
        /// <summary>
        /// The vessel identifier is stored without updating VesselName, so the two can refer to
        /// different vessels after a set.
        /// </summary>
        public string VesselId
        {
            get { return Entity?.VesselId; }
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
        /// <summary>
        /// The reason text follows the same ordinal, case-sensitive change detection as the other
        /// strings.
        /// </summary>
        public string Reason
        {
            get { return Entity?.Reason; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }
        /// <summary>
        /// ReviewedFrom is non-nullable while ReviewedTo is nullable, so an open-ended period is
        /// expressed by leaving ReviewedTo null; no order between the two is enforced, and a To
        /// earlier than From is stored as given.
        /// </summary>
        public DateTime ReviewedFrom
        {
            // With no entity this reads as DateTime.MinValue, not null.
            get { return Entity != null ? Entity.ReviewedFrom : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewedFrom, value))
                    {
                        Entity.ReviewedFrom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReviewedFrom);
                }
            }
        }
        public DateTime? ReviewedTo
        {
            // With no entity this reads as null, the same as an open-ended period on an attached
            // entity.
            get { return Entity != null ? Entity.ReviewedTo : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewedTo, value))
                    {
                        Entity.ReviewedTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReviewedTo);
                }
            }
        }
        /// <summary>
        /// The promotion identifier is stored without updating CrewPromotedDescription.
        /// </summary>
        public string CrewPromotedId
        {
            get { return Entity?.CrewPromotedId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPromotedId, value))
                    {
                        Entity.CrewPromotedId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPromotedId);
                }
            }
        }
        /// <summary>
        /// The appraiser identifier is independent of the appraiser display fields below, and
        /// setting it leaves them unchanged.
        /// </summary>
        public string AppraiserId
        {
            get { return Entity?.AppraiserId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraiserId, value))
                    {
                        Entity.AppraiserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraiserId);
                }
            }
        }
        /// <summary>
        /// Boxing a nullable enum gives the enum value or null, so members compare by type and
        /// underlying value, and null differs from every member.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Vessel.ApparisalSourceType? ApparisalSourceType
        {
            // The fallback is a null enum rather than the member with value zero, so "no entity"
            // is not confused with a real source type.
            get { return Entity != null ? Entity.ApparisalSourceType : default(EvraTo.DataServices.Shared.Enumerations.Vessel.ApparisalSourceType?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApparisalSourceType, value))
                    {
                        Entity.ApparisalSourceType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApparisalSourceType);
                }
            }
        }
        /// <summary>
        /// The form template is a separate string from AppraisalTemplateId, and neither setter
        /// reads the other.
        /// </summary>
        public string AppraisalFormTemplate
        {
            get { return Entity?.AppraisalFormTemplate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraisalFormTemplate, value))
                    {
                        Entity.AppraisalFormTemplate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraisalFormTemplate);
                }
            }
        }
        /// <summary>
        /// The onboard type is held apart from AppraisalType, and a change to one raises no
        /// notification for the other.
        /// </summary>
        public string OnboardAppraisalType
        {
            get { return Entity?.OnboardAppraisalType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnboardAppraisalType, value))
                    {
                        Entity.OnboardAppraisalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardAppraisalType);
                }
            }
        }
        /// <summary>
        /// The display name is stored directly rather than composed from other fields, so it keeps
        /// its old text until it is assigned.
        /// </summary>
        public string AppraiserDisplayName
        {
            get { return Entity?.AppraiserDisplayName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraiserDisplayName, value))
                    {
                        Entity.AppraiserDisplayName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraiserDisplayName);
                }
            }
        }
        /// <summary>
        /// The appraiser's rank code is kept separately from the appraisee's RankShortCode.
        /// </summary>
        public string AppraiserRankShortCode
        {
            get { return Entity?.AppraiserRankShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraiserRankShortCode, value))
                    {
                        Entity.AppraiserRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraiserRankShortCode);
                }
            }
        }
        /// <summary>
        /// The rank description is free text, not looked up from AppraiserRankShortCode.
        /// </summary>
        public string AppraiserRankDesc
        {
            get { return Entity?.AppraiserRankDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraiserRankDesc, value))
                    {
                        Entity.AppraiserRankDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraiserRankDesc);
                }
            }
        }
        /// <summary>
        /// The status id is nullable; null against 0 counts as a change, while equal numbers leave
        /// the entity untouched but still raise the notification.
        /// </summary>
        public int? AppraiserStatusId
        {
            get { return Entity != null ? Entity.AppraiserStatusId : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraiserStatusId, value))
                    {
                        Entity.AppraiserStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraiserStatusId);
                }
            }
        }
    }
}
