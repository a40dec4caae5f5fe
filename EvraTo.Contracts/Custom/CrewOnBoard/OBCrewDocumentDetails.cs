/*
 * A serializable display record for one crew document. It shares CrdId, DocId, DocumentNumber, the
 * dates, ApprovedBy and IsPrimary with OBCrewDocument, but uses DocumentName, CountryShortCode and
 * a text Status where that class has DocName, Country and a status id. Any mapping between the two
 * must therefore pair these members by hand, not by name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBCrewDocumentDetails
    {
        [DataMember]
        public string CrdId { get; set; }
        [DataMember]
        public string DocId { get; set; }
        [DataMember]
        public string DocumentGroupName { get; set; }
        [DataMember]
        public string DocumentName { get; set; }
        [DataMember]
        public string DocumentNumber { get; set; }
        [DataMember]
        public string CountryShortCode { get; set; }
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string ApprovedBy { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public bool IsPrimary { get; set; }
    }
}
