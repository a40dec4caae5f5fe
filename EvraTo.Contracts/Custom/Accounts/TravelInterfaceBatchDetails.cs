/*
 * Describes one batch line: voucher references, invoice number, GL id, currency, account, and an
 * amount with a separate USD base amount.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class TravelInterfaceBatchDetails
    {
        [DataMember]
        public string TravelVoucher { get; set; }
        [DataMember]
        public string InhVoucher { get; set; }
        [DataMember]
        public string InvoiceNo { get; set; }
        [DataMember]
        public string GltId { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string Account { get; set; }
        /// <summary>
        /// Amount and BaseAmountUsd are nullable, so a missing value is null and not zero; in C#,
        /// adding a null decimal? into a decimal? sum makes the whole sum null.
        /// </summary>
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public decimal? BaseAmountUsd { get; set; }
    }
}
