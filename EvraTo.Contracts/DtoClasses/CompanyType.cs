/*
 * Describes a company type: its id, description, audit fields and an optional vetting flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CompanyType
    {
        [DataMember]
        public string CmtId { get; set; }
        [DataMember]
        public bool? IsVettingRequired { get; set; }
        [DataMember]
        public string CmtDesc { get; set; }
        /// <summary>
        /// Held as a string rather than a bool, so readers compare text values.
        /// </summary>
        [DataMember]
        public string CmtDeleted { get; set; }
        [DataMember]
        public string CmtUpdatedBy { get; set; }
        [DataMember]
        public DateTime? CmtUpdatedOn { get; set; }
    }
}
