/*
 * Holds a nullable overtime hours total for one month, with the month and year as plain ints. The
 * class does not limit TransactionMonth to 1–12, and a missing month or year reads as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Announcement
{
    [DataContract]
    public class MonthlyOvertimeDetails
    {
        [DataMember]
        public decimal? OvertimeHoursCount { get; set; }
        [DataMember]
        public int TransactionMonth { get; set; }
        [DataMember]
        public int TransactionYear { get; set; }
    }
}
