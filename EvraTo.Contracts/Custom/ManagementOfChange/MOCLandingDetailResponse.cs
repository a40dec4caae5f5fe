/*
 * One row of landing data for a change record keyed by ModId and VesselId: its objective, reason
 * and detail text, dates and risk factor. It also carries the status as Id, short code,
 * description and colour code, the reviewer's name and role name, and counts of expired permits,
 * open orders and pending tasks.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MOCLandingDetailResponse
    {
        [DataMember]
        public string DetailOfChange { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// The counts are plain ints and read 0 when unset.
        /// </summary>
        [DataMember]
        public int ExpiredPermitCount { get; set; }
        [DataMember]
        public bool IsEscalated { get; set; }
        [DataMember]
        public string MOCType { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string Objective { get; set; }
        [DataMember]
        public int OpenOrdersCount { get; set; }
        [DataMember]
        public int PendingTaskCount { get; set; }
        [DataMember]
        public string ReasonOfChange { get; set; }
        /// <summary>
        /// Nullable here while ManagementOfChangeDetail.ReferenceNumber is a plain int, so this one
        /// can be null where the other reads 0.
        /// </summary>
        [DataMember]
        public int? ReferenceNumber { get; set; }
        [DataMember]
        public string ReviewerFirstName { get; set; }
        [DataMember]
        public string ReviewerLastName { get; set; }
        /// <summary>
        /// Nullable int paired with RiskFactorDescripton; null means no value was sent, which
        /// differs from 0.
        /// </summary>
        [DataMember]
        public int? RiskFactor { get; set; }
        /// <summary>
        /// The serialized name follows this exact spelling, so renaming the property changes the
        /// contract that clients read.
        /// </summary>
        [DataMember]
        public string RiskFactorDescripton { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string StatusColorCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
