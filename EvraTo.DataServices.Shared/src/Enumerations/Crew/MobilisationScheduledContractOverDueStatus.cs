namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// The values start at 1 and each key equals its value. Member names say "Contacts" while the
    /// display names omit the word. DueToday, OverDue, DueThisWeek and All are the scheduled
    /// activity screen's names for the first four and carry their keys "1" to "4".
    /// </summary>
    public enum MobilisationScheduledContractOverDueStatus : int
    {
        [DataAttributes.EnumValueData(Name = "Due Today", KeyValue = "1")]
        ScheduleContactsDueToday = 1,

        [DataAttributes.EnumValueData(Name = "OverDue", KeyValue = "2")]
        ScheduleContactsOverDue = 2,

        [DataAttributes.EnumValueData(Name = "Due This Week", KeyValue = "3")]
        ScheduleContactsDueWeekly = 3,

        /// <summary>
        /// All is value 4, not 0, so code that treats the default as All matches no member here.
        /// </summary>
        [DataAttributes.EnumValueData(Name = "All", KeyValue = "4")]
        ScheduleContactsAll = 4,

        [DataAttributes.EnumValueData(Name = "Due", KeyValue = "5")]
        ScheduleContactsDue = 5,
        [DataAttributes.EnumValueData(KeyValue = "4")]
        All = 6,
        [DataAttributes.EnumValueData(KeyValue = "3")]
        DueThisWeek = 7,
        [DataAttributes.EnumValueData(KeyValue = "1")]
        DueToday = 8,
        [DataAttributes.EnumValueData(KeyValue = "2")]
        OverDue = 9,
    }
}
