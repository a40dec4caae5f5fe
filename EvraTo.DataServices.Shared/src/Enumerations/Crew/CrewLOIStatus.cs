/*
 * Statuses of a crew LOI; members prefixed NAN sit beside the plain statuses, and all number from
 * 0, Rejected first, to 17 for Seen.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewLOIStatus
    {
        Rejected,
        Accepted,
        Awaiting,
        Read,
        Acknowledged,
        Issued,
        None,
        ReadyForSign,
        NAN,
        NANAccepted,
        NANIssued,
        NANRead,
        NANRejected,
        NanSent,
        NanSentUnverifiedHavingLegacyPayScaleId,
        NoResponse,
        PendingResponse,
        Seen,
    }
}
