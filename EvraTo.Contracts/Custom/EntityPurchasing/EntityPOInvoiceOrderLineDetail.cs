/*
 * Describes one purchase order line sent inside EntityInvoiceRequest.OrderLineDetails. It pairs
 * ordered, received and invoiced quantities and amounts with account, recharge and recovery
 * details. It also holds a nested AuxiliaryDetail and a list of RecoveryEditEntityResponse
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityPOInvoiceOrderLineDetail
    {
        [DataMember]
        public string OrderTypeId { get; set; }
        [DataMember]
        public string IedId { get; set; }
        [DataMember]
        public string InvoiceText { get; set; }
        [DataMember]
        public int LineNumber { get; set; }
        [DataMember]
        public string POAccType { get; set; }
        [DataMember]
        public string PsoId { get; set; }
        [DataMember]
        public string PsoDescription { get; set; }
        [DataMember]
        public string EolId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string ProductName { get; set; }
        [DataMember]
        public string UnitOfMeasurement { get; set; }
        /// <summary>
        /// OrderedQuantity, QuantityReceived and QuantityAlreadyInvoiced are plain ints defaulting
        /// to 0. QuantityInvoiced is int?, so it can be null when not supplied.
        /// </summary>
        [DataMember]
        public int OrderedQuantity { get; set; }
        [DataMember]
        public int QuantityReceived { get; set; }
        [DataMember]
        public decimal? ReceivedUnitPrice { get; set; }
        [DataMember]
        public int QuantityAlreadyInvoiced { get; set; }
        [DataMember]
        public int? QuantityInvoiced { get; set; }
        /// <summary>
        /// Each amount is an independent value, and none is derived here from price and quantity.
        /// For example, a QuantityReceived of 3 with a ReceivedUnitPrice of 10 leaves
        /// TotalReceivedAmount null unless the caller sets it to 30.
        /// </summary>
        [DataMember]
        public decimal? TotalReceivedAmount { get; set; }
        [DataMember]
        public decimal? InvoiceAmount { get; set; }
        [DataMember]
        public decimal? TotalAmountInoviced { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public decimal? Discount { get; set; }
        [DataMember]
        public string InvoiceDetailId { get; set; }
        [DataMember]
        public bool GRNICreated { get; set; }
        [DataMember]
        public AuxiliaryDetail AuxiliaryDetail { get; set; }
        [DataMember]
        public string OrderPriorityId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public decimal? TotalAlreadyInvoicedAmount { get; set; }
        /// <summary>
        /// OldestReceiptAmt is a plain decimal, so it reads 0 when omitted, unlike the nullable
        /// amounts above.
        /// </summary>
        [DataMember]
        public decimal OldestReceiptAmt { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string ReceiptId { get; set; }
        [DataMember]
        public string RovId { get; set; }
        /// <summary>
        /// IsRecharge and IsRecovery are separate bools. Nothing here stops both from being true,
        /// and neither is tied to RechargeType or RecoveryDetails.
        /// </summary>
        [DataMember]
        public bool IsRecharge { get; set; }
        [DataMember]
        public bool IsRecovery { get; set; }
        [DataMember]
        public string RechargeType { get; set; }
        [DataMember]
        public string RechargeCodeId { get; set; }
        [DataMember]
        public string RechargeShortCode { get; set; }
        [DataMember]
        public string RechargeCodeDescription { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        /// <summary>
        /// Null until assigned. Each entry is a RecoveryEditEntityResponse.
        /// </summary>
        [DataMember]
        public List<RecoveryEditEntityResponse> RecoveryDetails { get; set; }
    }
}
