/*
 * Gives the debit and credit chart accounts, amount, currency, date and reference number needed
 * for a fund request voucher. The class name is spelled Vocuher, and that spelling is also its
 * contract name.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FRDetailsForVocuherResponse
    {
        [DataMember]
        public ChartAccountDetailResponse DebitAccount { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public ChartAccountDetailResponse CreditAccount { get; set; }
        [DataMember]
        public DateTime FundRequestDate { get; set; }
        [DataMember]
        public string RefNumber { get; set; }
    }
}
