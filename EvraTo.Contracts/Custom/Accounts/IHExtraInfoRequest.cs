/*
 * Serializable request pairing a CoyId with a list of Lookup items for invoice vouchers and an
 * optional promised date.
 */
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
        public System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> InvoiceVoucherIds { get; set; }
        [DataMember]
        public DateTime? InvoicePromisedDate { get; set; }
    }
}
