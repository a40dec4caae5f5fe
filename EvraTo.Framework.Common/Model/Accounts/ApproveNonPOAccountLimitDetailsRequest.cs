/*
 * A request contract that names an AccountId and a CoyId, with an InvoiceDate that is nullable and
 * may be left unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class ApproveNonPOAccountLimitDetailsRequest
    {
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
    }
}
