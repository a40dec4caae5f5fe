using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class IHExtraInfoRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InvoiceVoucherIds { get; set; }
        [DataMember]
        public DateTime? InvoicePromisedDate { get; set; }
    }
}
