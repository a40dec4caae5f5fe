/*
 * Serializable row describing one checklist question. It holds the question text, reference number
 * and hint, linked items as strings, several requirement flags, risk text, the creator and
 * creation date, and a count of mapped vessel types.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Marine.COWDocumentManagement
{
    [DataContract]
    public class COWChecklistMaintainerResponse
    {
        [DataMember]
        public string QudId { get; set; }
        [DataMember]
        public string QuestionDescription { get; set; }
        [DataMember]
        public string RefNo { get; set; }
        /// <summary>
        /// RequiredLinks, RequiredPermits and LinkedPermitDetail are single strings, not
        /// collections, so whatever they hold arrives as one value.
        /// </summary>
        [DataMember]
        public string RequiredLinks { get; set; }
        [DataMember]
        public string QuestionHint { get; set; }
        [DataMember]
        public bool IsJsaRequired { get; set; }
        [DataMember]
        public bool IsHseRequired { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string RequiredPermits { get; set; }
        [DataMember]
        public string VlkIdAttribute { get; set; }
        /// <summary>
        /// A plain int, so it reads 0 both when no vessel type is mapped and when the producer
        /// never set it.
        /// </summary>
        [DataMember]
        public int MappedVesselTypeCount { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string RiskFactor { get; set; }
        [DataMember]
        public string RiskDescription { get; set; }
        [DataMember]
        public string RiskDetails { get; set; }
        [DataMember]
        public bool IsOfficeApprovalRequired { get; set; }
        [DataMember]
        public string LinkedPermitDetail { get; set; }
    }
}
