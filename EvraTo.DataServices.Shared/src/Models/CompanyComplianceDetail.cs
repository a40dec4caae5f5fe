/*
 * Describes one compliance question with a company's answer as a data contract. It holds ids,
 * question text, four flags for answer kinds, and answer fields for applicability, a comment, a
 * date range and document ids. It is the item type of SaveCompanyComplianceRequest.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Models
{
    [DataContract]
    public class CompanyComplianceDetail
    {
        [DataMember]
        public string PcrId { get; set; }
        [DataMember]
        public string PcqId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string PtmId { get; set; }
        [DataMember]
        public string QuestionDescription { get; set; }
        [DataMember]
        public bool IsBoolean { get; set; }
        [DataMember]
        public bool IsFreeText { get; set; }
        [DataMember]
        public bool IsDocument { get; set; }
        [DataMember]
        public bool IsFromToDate { get; set; }
        /// <summary>
        /// Nullable, unlike the four kind flags, so it can stay null rather than default to false.
        /// </summary>
        [DataMember]
        public bool? IsApplicable { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string CloudDocumentId { get; set; }
        [DataMember]
        public string CloudFileName { get; set; }
    }
}
