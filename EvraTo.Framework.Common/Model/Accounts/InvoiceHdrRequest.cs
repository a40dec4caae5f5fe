/*
 * Carries a CoyId and a Voucher string as a serializable request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class InvoiceHdrRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string Voucher { get; set; }
    }
}
