/*
 * Carries one memo on an invoice: title and message, the sender's id, name and email, recipient
 * fields, a memo type id, a resolved flag and a source document id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class InvoiceMemo
    {
        [DataMember]
        public string MemoId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserEmail { get; set; }
        /// <summary>
        /// The recipient can be given as ToUserId, AlternateToUserName or ToCompanyId, and the
        /// class requires none of them.
        /// </summary>
        [DataMember]
        public string ToUserId { get; set; }
        [DataMember]
        public string AlternateToUserName { get; set; }
        [DataMember]
        public string ToCompanyId { get; set; }
        [DataMember]
        public string MemoNoteTypeId { get; set; }
        /// <summary>
        /// IsResolved is a plain bool that defaults to false when unset.
        /// </summary>
        [DataMember]
        public bool IsResolved { get; set; }
        [DataMember]
        public string SourceDocumentId { get; set; }
    }
}
