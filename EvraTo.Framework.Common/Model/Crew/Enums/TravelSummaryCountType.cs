/*
 * Names the travel summary counts for off-signers, on-signers, overall totals and upcoming travel.
 * None has an explicit value, so they number 0 to 15 in declared order.
 */
namespace EvraTo.Framework.Common.Model.Crew.Enums
{
    public enum TravelSummaryCountType
    {
        OffSignerAccepted,
        OffSignerAwaitingAcceptance,
        OffSignerMissing,
        OnSignerAccepted,
        OnSignerAwaitingAcceptance,
        OnSignerMissing,
        TotalOffSigner,
        TotalOnsigner,
        Accepted,
        AwaitingAcceptance,
        Missing,
        Total,
        UpcomingTravelAccepted,
        UpcomingTravelAwaiting,
        UpcomingTravelMissing,
        UpcomingTravelTotal,
    }
}
