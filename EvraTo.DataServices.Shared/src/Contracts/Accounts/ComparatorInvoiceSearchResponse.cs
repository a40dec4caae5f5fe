/*
 * Carries one row of an invoice-comparator search result: invoice amounts and dates, the linked
 * order's stage, status and amounts, limits, and the people tied to the invoice. It is a plain
 * property bag with no logic, so every value comes from whoever builds the response.
 */
#region Namespace
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
#endregion 
namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    public class ComparatorInvoiceSearchResponse
    {
        /// <summary>
        /// The property shares its name with its enum type, and C# resolves JournalType to the type
        /// or the property by context. Being nullable, it can stay null when no journal type is
        /// set.
        /// </summary>
        [DataMember]
        public JournalType? JournalType { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        /// <summary>
        /// Non-nullable, so an unset date reads as DateTime.MinValue, not null. CreatedDate and
        /// DueDate behave the same way, while SupplierDeliveryDate can be null.
        /// </summary>
        [DataMember]
        public DateTime SupplierInvoiceDate { get; set; }
        /// <summary>
        /// Null here means no amount was given, which differs from zero. The other decimal? amounts
        /// below follow the same rule.
        /// </summary>
        [DataMember]
        public decimal? LocalAmount { get; set; }
        [DataMember]
        public string InvoiceCurrency { get; set; }
        [DataMember]
        public InvoiceComparatorStatus ComparatorInvoiceStatus { get; set; }
        [DataMember]
        public string InvoiceComparatorId { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public decimal? VesselLimit { get; set; }
        [DataMember]
        public decimal? OfficeLimit { get; set; }
        [DataMember]
        public string SuperintendentName { get; set; }
        [DataMember]
        public string BuyerName { get; set; }
        [DataMember]
        public string FleetManagerName { get; set; }
        [DataMember]
        public string SuperintendentId { get; set; }
        [DataMember]
        public string BuyerId { get; set; }
        [DataMember]
        public string FleetManagerId { get; set; }
        /// <summary>
        /// Non-nullable enums: an unset value reads as the enum's underlying 0, never null.
        /// </summary>
        [DataMember]
        public PurchaseOrderStage OrderStage { get; set; }
        [DataMember]
        public PurchaseOrderStatus OrderStatus { get; set; }
        [DataMember]
        public string OrderCurrency { get; set; }
        [DataMember]
        public decimal? OrderGoodsServiceAmount { get; set; }
        [DataMember]
        public decimal? OrderDeliveryAmount { get; set; }
        [DataMember]
        public decimal? InvoiceGoodsServiceAmount { get; set; }
        [DataMember]
        public decimal? InvoiceDeliveryAmount { get; set; }
        [DataMember]
        public decimal? InvoiceTaxAmount { get; set; }
        [DataMember]
        public bool IsAuthorised { get; set; }
        [DataMember]
        public bool IsPartInvoice { get; set; }
        /// <summary>
        /// Defaults to 0 when unset, just as the bool flags above default to false.
        /// </summary>
        [DataMember]
        public int AuthorisationLevel { get; set; }
        public decimal InvoiceDeliveryAmountInUSD { get; set; }
        /// <summary>
        /// The USD amounts and FreightLimit are plain decimals, so they read 0 when unset, whereas
        /// the invoice amounts above can be null.
        /// </summary>
        [DataMember]
        public decimal InvoiceGoodsServiceAmountUSD { get; set; }
        [DataMember]
        public decimal FreightLimit { get; set; }
        [DataMember]
        public DateTime? SupplierDeliveryDate { get; set; }
        [DataMember]
        public bool IsOrderExists { get; set; }
        [DataMember]
        public DateTime CreatedDate { get; set; }
        [DataMember]
        public DateTime DueDate { get; set; }
        [DataMember]
        public Int32 AgedDays { get; set; }
        [DataMember]
        public decimal? InvoicePackagingAmount { get; set; }
        /// <summary>
        /// Nullable bool, so it has three states: true, false, and null for not set.
        /// </summary>
        [DataMember]
        public bool? IsProforma { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string OrderProjectDescription { get; set; }
    }
}
