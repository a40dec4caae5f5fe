/*
 * Describes one received payment recorded against a fund request detail.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FunReqDetRecPaymentDetails
    {
        [DataMember]
        public decimal? Amount { get; set; }
        /// <summary>
        /// AmountUSD is non-nullable, unlike Amount, so it reads as zero when absent. VoucherNumber
        /// is a nullable int rather than a string.
        /// </summary>
        [DataMember]
        public decimal AmountUSD { get; set; }
        [DataMember]
        public DateTime? ReceivedOn { get; set; }
        [DataMember]
        public int? VoucherNumber { get; set; }
    }
}
