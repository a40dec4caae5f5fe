/*
 * Describes one crew member's work record for a period: names, rank, department, regime and team
 * identifiers, fixed start and end dates, status flags, and a nested CrewMonthHistoryResponse.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class CrewDailyHoursResponse
    {
        /// <summary>
        /// Holds a single CrewMonthHistoryResponse, not a list. That type's HourCount slots, errors
        /// and comments serialize nested inside this object.
        /// </summary>
        [DataMember]
        public CrewMonthHistoryResponse CrewMonthHistory { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string Department { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        /// <summary>
        /// StartDate and EndDate are non-nullable here, unlike in ClearCrewHoursResponse, so an
        /// unset value arrives as DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public bool IsSyncedCrewMember { get; set; }
        /// <summary>
        /// IsWeekError is bool?, while IsSyncedCrewMember and IsActive are plain bool. Only
        /// IsWeekError can carry an unset state.
        /// </summary>
        [DataMember]
        public bool? IsWeekError { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RegimeName { get; set; }
        [DataMember]
        public string RgmId { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string Surname { get; set; }
        [DataMember]
        public string WrkId { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string SvlId { get; set; }
        [DataMember]
        public string TeamName { get; set; }
    }
}
