/*
 * Request naming a company by CoyId together with a voucher number, both sent as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class GetEntityPOInvoiceDetailLinesRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
    }
}
