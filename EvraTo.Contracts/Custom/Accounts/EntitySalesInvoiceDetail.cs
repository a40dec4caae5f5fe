/*
 * Holds one sales invoice line as carried by the data contract: account, amounts, quantity, rate,
 * discount, tax and auxiliary state. Money values are nullable decimals, so an unset figure stays
 * distinct from zero, while Quantity is a nullable double.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class EntitySalesInvoiceDetail
    {
        /// <summary>
        /// Non-nullable and emitted even when unset, so a date that was never set serializes as
        /// DateTime.MinValue rather than being left out.
        /// </summary>
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public int LineNumber { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Reference { get; set; }
        /// <summary>
        /// A double, unlike the decimal money members, so fractional quantities are held in binary
        /// floating point.
        /// </summary>
        [DataMember]
        public double? Quantity { get; set; }
        [DataMember]
        public decimal? Rate { get; set; }
        [DataMember]
        public string UnitOfMeasure { get; set; }
        [DataMember]
        public decimal? MultipliedBy { get; set; }
        [DataMember]
        public decimal? DiscountAmount { get; set; }
        [DataMember]
        public decimal? DiscountPercent { get; set; }
        [DataMember]
        public decimal? TaxAmount { get; set; }
        [DataMember]
        public string TaxCode { get; set; }
        /// <summary>
        /// Plain int and bool, so values the sender leaves out read as zero and false.
        /// </summary>
        [DataMember]
        public int AuxCount { get; set; }
        [DataMember]
        public bool AuxMissing { get; set; }
        [DataMember]
        public bool IsTaxLine { get; set; }
        [DataMember]
        public int DetailStatusAttribute { get; set; }
        /// <summary>
        /// Kept separately from Amount; nothing in this class converts one into the other.
        /// </summary>
        [DataMember]
        public decimal? BaseAmount { get; set; }
        [DataMember]
        public bool TaxLine { get; set; }
        /// <summary>
        /// Non-nullable here, whereas EntitySalesInvoiceLineDetail.Rowguid is nullable.
        /// </summary>
        [DataMember]
        public Guid RowGUID { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public string TaxShortCode { get; set; }
        [DataMember]
        public string TaxDescription { get; set; }
    }
}
