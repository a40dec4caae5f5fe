/*
 * Carries the data an invoice process uses for one order. It holds the accounting company, order
 * number, journal type and invoice date, order and invoice amounts split into goods, freight and
 * packaging, and dispute, limit, stage and final-invoice flags.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class InvoiceProcessDetail
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public JournalType? JournalType { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        /// <summary>
        /// Non-nullable decimals, so a missing amount reads as 0. No total is held here, so a
        /// reader adding goods 100, freight 20 and packaging 5 computes 125 itself.
        /// </summary>
        [DataMember]
        public decimal OrderGoodsAmount { get; set; }
        [DataMember]
        public decimal OrderFreightAmount { get; set; }
        [DataMember]
        public decimal OrderPackagingAmount { get; set; }
        [DataMember]
        public decimal InvoiceGoodsAmount { get; set; }
        [DataMember]
        public decimal InvoiceFreightAmount { get; set; }
        [DataMember]
        public decimal InvoicePackagingAmount { get; set; }
        [DataMember]
        public bool IsDisputed { get; set; }
        [DataMember]
        public bool IsComparatorLimitExceed { get; set; }
        /// <summary>
        /// A non-nullable enum, so an absent stage takes the enum's zero value.
        /// </summary>
        [DataMember]
        public PurchaseOrderStage OrderStage { get; set; }
        [DataMember]
        public bool IsFinalInvoice { get; set; }
    }
}
