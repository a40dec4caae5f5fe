/*
 * Records one service entry for a company. It ties CmpId to type and service ids, with category,
 * status, remarks, a vetting flag and an optional date range.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CompanyService
    {
        [DataMember]
        public string CmtId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CmsId { get; set; }
        [DataMember]
        public string CssId { get; set; }
        [DataMember]
        public string CompType { get; set; }
        [DataMember]
        public bool IsVettingRequired { get; set; }
        /// <summary>
        /// Either end of the range may be null, and nothing here checks that StartDate comes before
        /// EndDate.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string Remarks { get; set; }
    }
}
