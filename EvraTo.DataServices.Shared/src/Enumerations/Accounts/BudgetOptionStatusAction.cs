/*
 * Defines the status values a budget option can carry. Each status pairs a fixed ordinal with a
 * display Name and a KeyValue through EnumValueData. The ordinals run from 0 to 20 with no gaps.
 * The KeyValue suffix of every member is its ordinal plus one, so New is 0 with suffix 1 and
 * Unlocked is 20 with suffix 21.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    /// <summary>
    /// The numeric values and the KeyValue strings are separate identities. If a member is inserted
    /// or reordered, any value held by ordinal would map to a different status, while its key would
    /// not.
    /// </summary>
    public enum BudgetOptionStatusAction
    {
        [EnumValueData(Name = "New", KeyValue = "GLAS00000001")]
        New = 0,

        [EnumValueData(Name = "Pending", KeyValue = "GLAS00000002")]
        Pending = 1,

        [EnumValueData(Name = "Crew Completed", KeyValue = "GLAS00000003")]
        CrewCompleted = 2,

        [EnumValueData(Name = "Technical Completed", KeyValue = "GLAS00000004")]
        TechnicalCompleted = 3,

        [EnumValueData(Name = "Completed", KeyValue = "GLAS00000005")]
        Completed = 4,

        [EnumValueData(Name = "Revision Pending", KeyValue = "GLAS00000006")]
        RevisionPending = 5,

        /// <summary>
        /// The crew and technical revision requests sit here at 6 and 7. Their completion
        /// counterparts sit at 18 and 19, so ordinal order does not follow the order in which these
        /// steps happen.
        /// </summary>
        [EnumValueData(Name = "Technical Revision Requested", KeyValue = "GLAS00000007")]
        TechnicalRevisionRequested = 6,

        [EnumValueData(Name = "Crew Revision Requested", KeyValue = "GLAS00000008")]
        CrewRevisionRequested = 7,

        [EnumValueData(Name = "Revision Completed", KeyValue = "GLAS00000009")]
        RevisionCompleted = 8,

        [EnumValueData(Name = "Failed Submitting to Salesforce", KeyValue = "GLAS00000010")]
        FailedSubmittingtoSalesforce = 9,

        [EnumValueData(Name = "Approved", KeyValue = "GLAS00000011")]
        Approved = 10,

        [EnumValueData(Name = "Submission in Queue", KeyValue = "GLAS00000012")]
        SubmissionInQueue = 11,

        [EnumValueData(Name = "Submitted", KeyValue = "GLAS00000013")]
        Submitted = 12,

        [EnumValueData(Name = "In Progress", KeyValue = "GLAS00000014")]
        InProgress = 13,

        [EnumValueData(Name = "Rejected", KeyValue = "GLAS00000015")]
        Rejected = 14,

        [EnumValueData(Name = "Locked", KeyValue = "GLAS00000016")]
        Locked = 15,

        /// <summary>
        /// The member name Signoff differs from its display Name "Signed-Off", so text matched
        /// against the member name will not match the display text.
        /// </summary>
        [EnumValueData(Name = "Signed-Off", KeyValue = "GLAS00000017")]
        Signoff = 16,

        /// <summary>
        /// PostedToFinance is displayed as "Budget Comitted". That is the same Name text as
        /// BudgetStatus.BudgetComitted, so display text alone does not show which enum a value came
        /// from.
        /// </summary>
        [EnumValueData(Name = "Budget Comitted", KeyValue = "GLAS00000018")]
        PostedToFinance = 17,

        [EnumValueData(Name = "Crew Revision Completed", KeyValue = "GLAS00000019")]
        CrewRevisionCompleted = 18,

        [EnumValueData(Name = "Technical Revision Completed", KeyValue = "GLAS00000020")]
        TechnicalRevisionCompleted = 19,

        [EnumValueData(Name = "Unlocked", KeyValue = "GLAS00000021")]
        Unlocked = 20,

    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
