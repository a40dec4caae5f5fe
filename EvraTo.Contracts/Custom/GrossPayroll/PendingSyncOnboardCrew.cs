/*
 * Describes one onboard crew member pending sync: crew and service ids, name, rank and department
 * labels, day and overtime counts, and earnings and deduction totals.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PendingSyncOnboardCrew
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        /// <summary>
        /// The day and hour counts are nullable, but TotalEarnings and TotalDeductions are not, so
        /// missing totals read as 0 rather than null.
        /// </summary>
        [DataMember]
        public decimal? OnboardDays { get; set; }
        [DataMember]
        public decimal? TravelDays { get; set; }
        [DataMember]
        public decimal? OvertimeHours { get; set; }
        [DataMember]
        public decimal TotalEarnings { get; set; }
        [DataMember]
        public decimal TotalDeductions { get; set; }
    }
}
