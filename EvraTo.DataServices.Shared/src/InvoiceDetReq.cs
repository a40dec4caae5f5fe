/*
 * Request contract with CoyId, Voucher and an IsForAR flag that is false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared
{
    [DataContract]
    public class InvoiceDetReq
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string Voucher { get; set; }
        [DataMember]
        public bool IsForAR { get; set; }
    }
}
