/*
 * Result of an invoice delete: a success flag, a failure reason and the ids that failed.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class DeleteInvoiceResponse
    {
        /// <summary>
        /// Typed as List&lt;object&gt;, so the ids are not constrained to strings.
        /// </summary>
        [DataMember]
        public List<object> FailedInvoiceIds { get; set; }
        [DataMember]
        public string FailureReason { get; set; }
        [DataMember]
        public bool IsSuccessullyDeleted { get; set; }
    }
}
