/*
 * Serializable set of four scheduled-contact counts: overdue, due today, due within the week and
 * all. Nothing here ties the narrower counts to the all count.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MOScheduledContactSummary
    {
        [DataMember]
        public int OverdueScheduledContactsCount { get; set; }
        [DataMember]
        public int DueTodayScheduledContactsCount { get; set; }
        [DataMember]
        public int DueWeekScheduledContactsCount { get; set; }
        [DataMember]
        public int DueAllScheduledContactsCount { get; set; }
    }
}
