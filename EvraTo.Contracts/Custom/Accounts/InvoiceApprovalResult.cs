/*
 * Serializable approval outcome for one invoice header: an approved flag plus a list of validation
 * error messages, which stays null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceApprovalResult
    {
        [DataMember]
        public bool IsInvoiceApproved { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public List<string> ValidationErrors { get; set; }
    }
}
