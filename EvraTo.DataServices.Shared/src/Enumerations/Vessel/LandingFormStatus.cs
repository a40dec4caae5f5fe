/*
 * Declares landing form statuses. Values 0 to 3 carry an EnumValueData Name and SYST KeyValue, and
 * values 4 to 23 carry none, with no gaps or aliases.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Keys skip SYST00000133, and Cancelled jumps to 000246.
    /// </summary>
    public enum LandingFormStatus
    {
        [EnumValueData(Name = "Draft", KeyValue = "SYST00000131")]
        Draft = 0,
        [EnumValueData(Name = "Landed", KeyValue = "SYST00000132")]
        Landed = 1,
        [EnumValueData(Name = "Received", KeyValue = "SYST00000134")]
        Received = 2,
        [EnumValueData(Name = "Cancelled", KeyValue = "SYST00000246")]
        Cancelled = 3,
        /// <summary>
        /// Accepted and the members after it have no attribute; Completed = 9 and LandingCompleted
        /// = 13 are separate values.
        /// </summary>
        Accepted = 4,
        ApprovedDraft = 5,
        Awaiting = 6,
        BeingPrepared = 7,
        Closed = 8,
        Completed = 9,
        Confirm = 10,
        ConfirmedFinal = 11,
        Duplicate = 12,
        LandingCompleted = 13,
        New = 14,
        Open = 15,
        Pending = 16,
        PendingSignOff = 17,
        Review = 18,
        Sent = 19,
        SignedOff = 20,
        Transmitted = 21,
        UnderUtilisation = 22,
        Verified = 23,
    }
}
