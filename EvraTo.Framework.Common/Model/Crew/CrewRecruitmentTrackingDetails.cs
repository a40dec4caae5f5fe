/*
 * Holds one recruitment tracking record: the crew member, rank and service it concerns, the
 * recruiter, cell and client handling it, the expected wage and its currency, and the status with
 * its dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewRecruitmentTrackingDetails
    {
        [DataMember]
        public string RecruitmentTrackingId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewRankId { get; set; }
        [DataMember]
        public string CrewServiceId { get; set; }
        /// <summary>
        /// The status description travels alongside the numeric RecruitmentTrackingStatusId at the
        /// end of the class, and this code does not keep the two in step.
        /// </summary>
        [DataMember]
        public string RecruitmentTrackingStatusDesc { get; set; }
        [DataMember]
        public DateTime? StatusUpdatedOn { get; set; }
        [DataMember]
        public DateTime? RecruitmentStartDate { get; set; }
        [DataMember]
        public DateTime? RecruitmentEndDate { get; set; }
        [DataMember]
        public string RecruitmentCellId { get; set; }
        [DataMember]
        public string RecruitmentCellDesc { get; set; }
        [DataMember]
        public string RecruiterId { get; set; }
        [DataMember]
        public string RecruiterName { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public decimal? CrewExpectedWage { get; set; }
        [DataMember]
        public string CrewExpectedWageCur { get; set; }
        /// <summary>
        /// Non-nullable, so a record deserialized without a status gets 0.
        /// </summary>
        [DataMember]
        public int RecruitmentTrackingStatusId { get; set; }
    }
}
