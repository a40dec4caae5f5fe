/*
 * Linked claim row with ids, number, type, dates, cost, name and system area.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Insurance
{
    [DataContract]
    public class LinkedInsuranceClaimResponse
    {
        [DataMember]
        public string ClaimId { get; set; }
        [DataMember]
        public string ClaimNumber { get; set; }
        [DataMember]
        public DateTime? ClaimDate { get; set; }
        [DataMember]
        public string ClaimType { get; set; }
        /// <summary>
        /// Cost is a nullable decimal, so "no cost recorded" (null) differs from 0.
        /// </summary>
        [DataMember]
        public decimal? Cost { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public DateTime? OpenDate { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        /// <summary>
        /// ClosedDate is nullable, so a claim that is still open can leave it null.
        /// </summary>
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
