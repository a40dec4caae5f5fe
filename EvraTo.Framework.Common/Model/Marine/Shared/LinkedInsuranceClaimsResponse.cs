/*
 * Describes one insurance claim linked to a record: ids, name, number, type, cost, open and report
 * dates, system area, VmaId and VlkId. Cost is a nullable decimal, so a claim with no cost is
 * null, not 0.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Shared
{
    [DataContract]
    public class LinkedInsuranceClaimsResponse
    {
        [DataMember]
        public string ClaimId { get; set; }
        [DataMember]
        public string ClaimName { get; set; }
        [DataMember]
        public string ClaimNumber { get; set; }
        [DataMember]
        public string ClaimType { get; set; }
        [DataMember]
        public decimal? Cost { get; set; }
        [DataMember]
        public DateTime? OpenDate { get; set; }
        [DataMember]
        public DateTime? ReportDate { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string VlkId { get; set; }
    }
}
