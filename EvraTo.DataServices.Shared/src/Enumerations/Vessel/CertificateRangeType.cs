/*
 * Numbers the ranges a certificate's due state can fall into. Members 0 to 8 carry keys and
 * display names, and members 9 to 30 carry none. Several of the unkeyed members repeat a keyed
 * name with other casing or spelling at a different number.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Keys are the display names without spaces and symbols; several values combine others, such
    /// as in range plus overdue.
    /// </summary>
    public enum CertificateRangeType
    {
        [EnumValueData(Name = "Overdue", KeyValue = "Overdue")]
        OverDue = 0,

        [EnumValueData(Name = "Due", KeyValue = "Due")]
        IsDue = 1,

        [EnumValueData(Name = "In Range", KeyValue = "InRange")]
        IsInRange = 2,

        [EnumValueData(Name = "All Due", KeyValue = "AllDue")]
        AllDue = 3,

        [EnumValueData(Name = "In Range & Overdue", KeyValue = "InRangeAndOverdue")]
        InRangeAndOverdue = 4,

        [EnumValueData(Name = "Due Now", KeyValue = "DueNow")]
        DueNow = 5,

        [EnumValueData(Name = "Within Survey Range", KeyValue = "WithinSurveyRange")]
        WithinSurveyRange = 6,

        [EnumValueData(Name = "Total", KeyValue = "Total")]
        Total = 7,

        [EnumValueData(Name = "Unsynced", KeyValue = "Unsynced")]
        Unsynced = 8,
        /// <summary>
        /// Names here can differ from keyed ones only by case. OverDue (0), OVERDUE (20) and
        /// Overdue (23) are three different values, and the key "Due" belongs to IsDue (1), not to
        /// Due (11), so parse names with case kept.
        /// </summary>
        All = 9,
        ClassNeedsAttention = 10,
        Due = 11,
        Due30DaysAndOverdue = 12,
        EXPIREDWITHINSURVEYRANGE = 13,
        EXPIRINGIN30DAYS = 14,
        ExpiringActual = 15,
        ExpiringInThirtyDays = 16,
        InProgress = 17,
        InRange = 18,
        Missing = 19,
        OVERDUE = 20,
        OutOfDate = 21,
        OutOfRange = 22,
        Overdue = 23,
        Past = 24,
        StatutoryNeedsAttention = 25,
        TOTALCERTIFICATES = 26,
        UNSYNCED = 27,
        UnSynced = 28,
        UpComing = 29,
        Upcoming = 30,
    }
}
