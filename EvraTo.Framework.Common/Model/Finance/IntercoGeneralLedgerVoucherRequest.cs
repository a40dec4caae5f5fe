/*
 * Inter-company GL voucher request: parent company id and name, voucher type, number and status, a
 * rejection reason, and the detail lines.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class IntercoGeneralLedgerVoucherRequest
    {
        /// <summary>
        /// No using imports it, so GeneralLedgerIntercoVoucherDetail comes from this namespace or
        /// an enclosing one.
        /// </summary>
        [DataMember]
        public List<GeneralLedgerIntercoVoucherDetail> TransactionDetails { get; set; }
        [DataMember]
        public string ParentCoyId { get; set; }
        [DataMember]
        public string VoucherType { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string ParentCoyName { get; set; }
        [DataMember]
        public string ReasonForRejection { get; set; }
    }
}
