/*
 * Certificate record for a vessel with section numbers, validity and expiry windows, issue and
 * expiry dates, flags and ids. It nests: ChildCertificates holds further instances of this same
 * type, and ParentCertificateId links a child back by id, so a tree can travel in one message.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselCertificateDetail
    {
        [DataMember]
        public int? Section1 { get; set; }
        [DataMember]
        public int? Section2 { get; set; }
        [DataMember]
        public int? Section3 { get; set; }
        [DataMember]
        public int? ExtendedNumber { get; set; }
        [DataMember]
        public bool? AllowDuplicate { get; set; }
        [DataMember]
        public bool? ChildIsMandatory { get; set; }
        [DataMember]
        public int? CertificateValidity { get; set; }
        [DataMember]
        public int? CertificateWindowBeforeExpiry { get; set; }
        [DataMember]
        public int? CertificateWindowAfterExpiry { get; set; }
        [DataMember]
        public bool? AppendCertificateName { get; set; }
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        /// <summary>
        /// Null when the sender omits it, so code walking the tree must handle both a null list and
        /// an empty one.
        /// </summary>
        [DataMember]
        public List<VesselCertificateDetail> ChildCertificates { get; set; }
        [DataMember]
        public string ParentCertificateId { get; set; }
        [DataMember]
        public string VesselCertificateId { get; set; }
        [DataMember]
        public string CertificateId { get; set; }
    }
}
