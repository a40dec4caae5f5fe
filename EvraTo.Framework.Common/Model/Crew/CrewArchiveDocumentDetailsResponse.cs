/*
 * Data contract for an archived document record: status, dates, approver, reviewer and archiver
 * identifiers, plus nested status, type, user and vaccine objects. Nested objects are serialized
 * as child contracts and are null when not supplied.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewArchiveDocumentDetailsResponse
    {
        /// <summary>
        /// Plain int, so it reads as 0 when not set; nothing in this class ties it to a list of
        /// attachments.
        /// </summary>
        [DataMember]
        public int NoOfAttachments { get; set; }
        [DataMember]
        public string CRAStatusDescription { get; set; }
        [DataMember]
        public string CadId { get; set; }
        [DataMember]
        public string CdaId { get; set; }
        [DataMember]
        public string CrdApprovedBy { get; set; }
        [DataMember]
        public string CrdArchivedBy { get; set; }
        [DataMember]
        public DateTime? CrdArchivedOn { get; set; }
        /// <summary>
        /// CrdCancelled, CrdCanUnarchieve and CrdIsPrimaryDocument are plain bools that default to
        /// false, unlike the nullable dates around them.
        /// </summary>
        [DataMember]
        public bool CrdCancelled { get; set; }
        [DataMember]
        public bool CrdCanUnarchieve { get; set; }
        [DataMember]
        public string CrdComments { get; set; }
        [DataMember]
        public string CrdCountry { get; set; }
        /// <summary>
        /// A nullable numeric status carried next to the text in CRAStatusDescription; the two are
        /// set independently.
        /// </summary>
        [DataMember]
        public int? CrdCraStatus { get; set; }
        [DataMember]
        public DateTime? CrdExpiry { get; set; }
        [DataMember]
        public string CrdId { get; set; }
        [DataMember]
        public string CrdIdCra { get; set; }
        [DataMember]
        public bool CrdIsPrimaryDocument { get; set; }
        [DataMember]
        public DateTime? CrdIssued { get; set; }
        [DataMember]
        public string CrdNumber { get; set; }
        [DataMember]
        public string CrdPlace { get; set; }
        [DataMember]
        public DateTime? CrdRevalid { get; set; }
        [DataMember]
        public string CrdReviewedBy { get; set; }
        [DataMember]
        public DateTime? CrdReviewedOn { get; set; }
        [DataMember]
        public string CrdStatus { get; set; }
        [DataMember]
        public string CrdSupersededBy { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string DocId { get; set; }
        [DataMember]
        public string DstId { get; set; }
        /// <summary>
        /// Member names such as CrewDocumentStatu and CRWCovidVaccine are the wire names as
        /// written, so renaming them changes what serializers expect.
        /// </summary>
        [DataMember]
        public CrewDocumentStatusDetials CrewDocumentStatu { get; set; }
        [DataMember]
        public CrewDocumentTypeDetails CrewDocumentType { get; set; }
        /// <summary>
        /// global:: makes the compiler resolve EvraTo from the root namespace instead of inside the
        /// enclosing EvraTo.Framework namespaces; the referenced type must itself be serializable
        /// by the same serializer.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Contracts.Purchasing.UserDetails UserDetail { get; set; }
        [DataMember]
        public CrewCovidVaccineDocumentDetails CRWCovidVaccine { get; set; }
    }
}
