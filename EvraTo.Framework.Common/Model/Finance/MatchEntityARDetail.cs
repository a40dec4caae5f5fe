/*
 * Entity AR payment detail: a payment date, an accounting company, and the voucher numbers held
 * together in one string.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class MatchEntityARDetail
    {
        [DataMember]
        public DateTime? PaymentDate { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VoucherNumbers { get; set; }
    }
}
