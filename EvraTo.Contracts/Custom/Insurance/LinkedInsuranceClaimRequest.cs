/*
 * Search request for linked claims by vessel, claim number and type, an optional open and closed
 * date, and a hazard occurrence id.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Insurance
{
    [DataContract]
    public class LinkedInsuranceClaimRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ClaimNumber { get; set; }
        [DataMember]
        public string ClaimType { get; set; }
        /// <summary>
        /// Nullable dates leave each filter bound optional.
        /// </summary>
        [DataMember]
        public DateTime? OpenDate { get; set; }
        [DataMember]
        public DateTime? ClosedDate { get; set; }
        [DataMember]
        public string HazOccId { get; set; }
    }
}
