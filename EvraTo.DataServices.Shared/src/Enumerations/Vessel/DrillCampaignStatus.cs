/*
 * Numbers the statuses of a drill campaign. Members 0 to 7 carry lookup-code keys and display
 * names, and members 8 to 20 carry none.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The keys do not follow the enum order; later statuses take codes from further along the
    /// lookup range.
    /// </summary>
    public enum DrillCampaignStatus
    {
        #region Status

        [EnumValueData(Name = "Active", KeyValue = "GLAS00000003")]
        Active = 0,

        [EnumValueData(Name = "Reschedule", KeyValue = "GLAS00000004")]
        Reschedule = 1,
        [EnumValueData(Name = "Completed", KeyValue = "GLAS00000005")]
        Completed = 2,
        [EnumValueData(Name = "Activate", KeyValue = "GLAS00000028")]
        Activate = 3,
        [EnumValueData(Name = "De-Activate", KeyValue = "GLAS00000029")]
        DeActivate = 4,
        [EnumValueData(Name = "Draft", KeyValue = "GLAS00000030")]
        Draft = 5,
        [EnumValueData(Name = "In Progress", KeyValue = "GLAS00000111")]
        InProgress = 6,
        [EnumValueData(Name = "Inactive", KeyValue = "GLAS00000113")]
        Inactive = 7,
        /// <summary>
        /// The unkeyed past-tense forms are separate numbers from the keyed ones: Activated (8) is
        /// not Activate (3), and Rescheduled (18) is not Reschedule (1). Only the keyed forms have
        /// a key to match.
        /// </summary>
        Activated = 8,
        Cancelled = 9,
        Confirmed = 10,
        Deleted = 11,
        NotStarted = 12,
        OutStanding = 13,
        PartiallyCompleted = 14,
        PendingApproval = 15,
        Prioritised = 16,
        Rejected = 17,
        Rescheduled = 18,
        Submitted = 19,
        ToBeReviewed = 20,

        #endregion
    }
}
