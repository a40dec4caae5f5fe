/*
 * Gathers, for one invoice, the order and invoice amounts used for comparison (in their own
 * currency and in USD), the warnings raised with their priority, the user the invoice is allocated
 * to and that user's role, and the authorisation and variance limits. It holds data only and
 * computes no member from another. Callers must therefore keep related values consistent, such as
 * an amount and its USD form.
 */
#region Namespace
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
#endregion 
namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class ComparatorWarningAndAllocatedUserDetail
    {
        [DataMember]
        public PurchaseOrderStage OrderStage { get; set; }
        [DataMember]
        public PurchaseOrderStatus OrderStatus { get; set; }
        [DataMember]
        public string OrderCurrency { get; set; }
        /// <summary>
        /// Order and invoice amounts are split into goods/service, delivery and packaging parts.
        /// Each is decimal?, so null can mean the part was not given rather than zero.
        /// </summary>
        [DataMember]
        public decimal? OrderGoodsServiceAmount { get; set; }
        [DataMember]
        public decimal? OrderDeliveryAmount { get; set; }
        [DataMember]
        public decimal? OrderPackagingAmount { get; set; }
        [DataMember]
        public string InvoiceCurrency { get; set; }
        [DataMember]
        public decimal? InvoiceGoodsServiceAmount { get; set; }
        [DataMember]
        public decimal? InvoiceDeliveryAmount { get; set; }
        [DataMember]
        public decimal? InvoicePackagingAmount { get; set; }
        /// <summary>
        /// The USD amounts are plain decimals and read 0 when unset, so a missing USD value cannot
        /// be told apart from a zero one.
        /// </summary>
        [DataMember]
        public decimal InvoiceGoodsServiceAmountUSD { get; set; }
        /// <summary>
        /// This property has the DataMember attribute. Under DataContract it is serialised, so a
        /// receiver sees the amount sent. The next property behaves the same way.
        /// </summary>
        [DataMember]
        public decimal InvoiceDeliveryAmountInUSD { get; set; }
        [DataMember]
        public decimal InvoicePackagingAmountInUSD { get; set; }
        [DataMember]
        public decimal FreightLimit { get; set; }
        [DataMember]
        public string FleetManagerName { get; set; }
        [DataMember]
        public string SuperintendentName { get; set; }
        [DataMember]
        public string BuyerName { get; set; }
        [DataMember]
        public string FleetManagerId { get; set; }
        [DataMember]
        public string SuperintendentId { get; set; }
        [DataMember]
        public string BuyerId { get; set; }
        [DataMember]
        public DateTime? SupplierDeliveryDate { get; set; }
        [DataMember]
        public string PurchOrderSupplierId { get; set; }
        [DataMember]
        public string InvoiceSupplierId { get; set; }
        /// <summary>
        /// The overall warning priority is a separate member from WarningList, and nothing here
        /// derives it from the list.
        /// </summary>
        [DataMember]
        public WarningPriority ComparatorWarningType { get; set; }
        /// <summary>
        /// Null unless set: the class has no initializer, and a deserialised payload without this
        /// member leaves it null, so check before iterating.
        /// </summary>
        [DataMember]
        public List<ComparatorWarning> WarningList { get; set; }
        [DataMember]
        public string AllocatedUserId { get; set; }
        [DataMember]
        public string AllocatedUserName { get; set; }
        [DataMember]
        public InvoiceComparatorStatus StatusInComparator { get; set; }
        [DataMember]
        public bool IsAuthorised { get; set; }
        [DataMember]
        public bool IsPartInvoice { get; set; }
        [DataMember]
        public int AuthorisationLevel { get; set; }
        [DataMember]
        public decimal? VesselLimit { get; set; }
        [DataMember]
        public decimal? OfficeLimit { get; set; }
        /// <summary>
        /// Non-nullable enums such as this one and PrevOrderStatus read the enum's 0 value when
        /// unset.
        /// </summary>
        [DataMember]
        public UserSecurityRole AllocatedUserRole { get; set; }
        [DataMember]
        public JournalType? JournalType { get; set; }
        [DataMember]
        public bool IsFinalInvoice { get; set; }
        [DataMember]
        public PurchaseOrderStatus PrevOrderStatus { get; set; }
        [DataMember]
        public string VarianceApproverId { get; set; }
        [DataMember]
        public string VarianceApproverName { get; set; }
        /// <summary>
        /// Three-state flag: true, false, or null when not set.
        /// </summary>
        [DataMember]
        public bool? IsVarianceApprover { get; set; }
        /// <summary>
        /// The variance amounts and limits are plain decimals that default to 0, while Level1Limit
        /// to Level3Limit below are decimal? and may be null.
        /// </summary>
        [DataMember]
        public decimal OrderGoodsServiceAmtInUSD { get; set; }
        [DataMember]
        public decimal OrderDeliveryAmountInUSD { get; set; }
        [DataMember]
        public decimal VarianceGoodsLimit { get; set; }
        [DataMember]
        public decimal VarianceFreightLimit { get; set; }
        [DataMember]
        public decimal? Level1Limit { get; set; }
        [DataMember]
        public decimal? Level2Limit { get; set; }
        [DataMember]
        public decimal? Level3Limit { get; set; }
    }
}
