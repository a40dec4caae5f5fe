/*
 * One sign-off remark row: a header plus the reviewer's name, role, remarks and date. The
 * camel-case property names are the wire names, so renaming any of them changes the contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class SignOffRemarkListResponse
    {
        [DataMember]
        public string remarkHeader { get; set; }
        [DataMember]
        public DateTime? reviewerDate { get; set; }
        [DataMember]
        public string reviewerName { get; set; }
        [DataMember]
        public string reviewerRemarks { get; set; }
        [DataMember]
        public string reviewerRole { get; set; }
    }
}
