/*
 * Serializable bank account summary. It holds the account id and type, bank name, account number,
 * sort code, beneficiary name and currency, with opening, closing, bank and account balances over
 * an optional date range.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class BkAccDetails
    {
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AccType { get; set; }
        /// <summary>
        /// Balances are nullable decimals, so null means no figure rather than zero.
        /// </summary>
        [DataMember]
        public decimal? AccountBal { get; set; }
        [DataMember]
        public string BankAccNo { get; set; }
        [DataMember]
        public decimal? BankBal { get; set; }
        [DataMember]
        public string BankName { get; set; }
        [DataMember]
        public string BenificiaryName { get; set; }
        [DataMember]
        public decimal? ClosingBal { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// Either bound of the range can be null on its own.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public decimal? OpeningBal { get; set; }
        [DataMember]
        public string SortCode { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}
