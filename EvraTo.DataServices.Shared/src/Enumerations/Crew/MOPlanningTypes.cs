/*
 * Planning states numbered from 1, so 0 matches no member. Members 1 to 8 carry keys equal to
 * their value as a string, and 9 to 18 carry no attribute.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum MOPlanningTypes : int
    {
        [DataAttributes.EnumValueData(Name = "NAN Awaiting", KeyValue = "1")]
        NANAwaiting = 1,

        [DataAttributes.EnumValueData(Name = "Due To Expired NAN Awaiting", KeyValue = "2")]
        DueToExpiredNANAwaiting = 2,

        [DataAttributes.EnumValueData(Name = "Expired NAN Awaiting", KeyValue = "3")]
        ExpiredNANAwaiting = 3,

        [DataAttributes.EnumValueData(Name = "Approved Crew", KeyValue = "4")]
        ApprovedCrew = 4,

        [DataAttributes.EnumValueData(Name = "Proposed Crew", KeyValue = "5")]
        ProposedCrew = 5,

        [DataAttributes.EnumValueData(Name = "Approved And Awaiting Acceptance", KeyValue = "6")]
        ApprovedAndAwaitingAcceptance = 6,

        [DataAttributes.EnumValueData(Name = "Approved And Accepted", KeyValue = "7")]
        ApprovedAndAccepted = 7,

        [DataAttributes.EnumValueData(Name = "Released Crew", KeyValue = "8")]
        ReleasedCrew = 8,
        /// <summary>
        /// Values 9 to 18 reuse wording from the keyed members, e.g. Approved (15) against
        /// ApprovedCrew (4) and Released (11) against ReleasedCrew (8). They are separate values
        /// with no key, so code that tests for one form will not match the other.
        /// </summary>
        AwaitingAcceptance = 9,
        CrewApprovedAcceptance = 10,
        Released = 11,
        AwaitingResponseSent = 12,
        DueToExpireSent = 13,
        ExpiredSent = 14,
        Approved = 15,
        ApprovedAwaiting = 16,
        ApprovedAcceptance = 17,
        ProposedSent = 18,
    }
}
