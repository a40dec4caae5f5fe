/*
 * Holds one crew member's identity, rank, department, station and sign-on and sign-off dates.
 * Every member here also exists with the same name and type on CrewTimesheetTrackerDetails, which
 * adds the day values, status and payscale list.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ZENNOZA
{
    [DataContract]
    public class TimesheetTrackerMissingCrewDetails
    {
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewSurName { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        /// <summary>
        /// SignOffDate and SignOnDate are nullable, so a missing date stays null. The class does
        /// not require SignOnDate to come before SignOffDate.
        /// </summary>
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public string Station { get; set; }
    }
}
