/*
 * Request that names a ledger document by company id, GLT id and voucher id, with a description
 * and a delete flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetLedgerDocumentAuditLogRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string DocumentDescription { get; set; }
        [DataMember]
        public string GltId { get; set; }
        /// <summary>
        /// If this is left out of a message, it reads false.
        /// </summary>
        [DataMember]
        public bool IsDelete { get; set; }
        [DataMember]
        public string VoucherId { get; set; }
    }
}
