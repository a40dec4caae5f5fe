/*
 * A request for the prepayment lines of a CoyId between FromDate and ToDate, filtered by whether a
 * voucher was generated.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class EntityPrepaymentLineDetailRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public bool IsVoucherGenerated { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
    }
}
