/*
 * Describes a reusable invoice line item for an accounting company, with its default description,
 * quantity, rate, unit, reference, currency and account code.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InvoiceBasicServiceItemMain
    {
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public bool IsFavourite { get; set; }
        [DataMember]
        public string LineItemDescription { get; set; }
        /// <summary>
        /// LineItemQuantity is double? while LineItemRate is decimal?. C# has no implicit
        /// conversion between them, so a line total needs an explicit cast; for example
        /// (decimal)2.5 * 100m gives 250m.
        /// </summary>
        [DataMember]
        public double? LineItemQuantity { get; set; }
        [DataMember]
        public decimal? LineItemRate { get; set; }
        [DataMember]
        public string LineItemReference { get; set; }
        [DataMember]
        public string LineItemUom { get; set; }
        [DataMember]
        public string LineItemId { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string CurrencyType { get; set; }
        /// <summary>
        /// RowIdentifier is Guid?, so an item with no identifier (null) is a distinct state from
        /// one with an identifier set.
        /// </summary>
        [DataMember]
        public Guid? RowIdentifier { get; set; }
    }
}
