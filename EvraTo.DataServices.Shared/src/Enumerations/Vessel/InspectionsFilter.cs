/*
 * Declares inspection filter choices. Values 0 to 5 carry EnumValueData whose KeyValue equals the
 * member name, and values 6 to 54 carry none. Every value from 0 to 54 is used exactly once.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// AllInspections = 0 is the default value, so an unset filter selects all inspections.
    /// </summary>
    public enum InspectionsFilter
    {
        [EnumValueData(Name = "All", KeyValue = "AllInspections")]
        AllInspections = 0,
        [EnumValueData(Name = "Inspection With Finding Outstanding", KeyValue = "Outstanding")]
        Outstanding = 1,
        [EnumValueData(Name = "Inspection With Finding Overdue", KeyValue = "Overdue")]
        Overdue = 2,
        /// <summary>
        /// The display name reads Pending Closure while the member and key are Complete.
        /// </summary>
        [EnumValueData(Name = "Pending Closure", KeyValue = "Complete")]
        Complete = 3,
        [EnumValueData(Name = "Closed", KeyValue = "Closed")]
        Closed = 4,
        [EnumValueData(Name = "Deleted", KeyValue = "Deleted")]
        Deleted = 5,
        /// <summary>
        /// All = 6 is distinct from AllInspections = 0, even though the display name All belongs to
        /// AllInspections; All itself has no attribute.
        /// </summary>
        All = 6,
        AllOutStanding = 7,
        /// <summary>
        /// AllOutstanding differs from AllOutStanding only in letter case, yet the two are separate
        /// values, 8 and 7; a case-sensitive name parse picks the one whose case matches exactly.
        /// </summary>
        AllOutstanding = 8,
        AllOverDue = 9,
        AllOverDues = 10,
        Company = 11,
        ConcernItem = 12,
        Conducted = 13,
        /// <summary>
        /// Delete = 14 is separate from Deleted = 5.
        /// </summary>
        Delete = 14,
        Due = 15,
        DueForAttendance = 16,
        DueIn7Days = 17,
        DueSeven = 18,
        FindingsOutstanding = 19,
        FindingsOverdue = 20,
        InProgress = 21,
        InspectionsAndFindings = 22,
        InspectionsWithOutstanding = 23,
        Landing = 24,
        Me = 25,
        New = 26,
        None = 27,
        Office = 28,
        OnDate = 29,
        Open = 30,
        OutStandingFindingsWithOverdue = 31,
        OutstandingClosure = 32,
        OutstandingFinding = 33,
        OutstandingFindings = 34,
        OutstandingOverdue = 35,
        /// <summary>
        /// OverDue = 36 is separate from Overdue = 2 and has no attribute.
        /// </summary>
        OverDue = 36,
        OverdueFinding = 37,
        OverdueWOOnly = 38,
        Pending = 39,
        PendingClosure = 40,
        PortState = 41,
        SEARCH = 42,
        ShowAllOpenInspecitons = 43,
        ShowAllOverdueInspections = 44,
        Third_Party = 45,
        This = 46,
        TotalsOutstanding = 47,
        TotalsOverdue = 48,
        TotalsOverdues = 49,
        Verified = 50,
        VesselDue = 51,
        WithInTime = 52,
        Active = 53,
        HasValue = 54,
    }
}
