/*
 * Request naming an invoice detail for deletion by CoyId and VoucherNumber.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class DeleteInvoiceDetailRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
    }
}
