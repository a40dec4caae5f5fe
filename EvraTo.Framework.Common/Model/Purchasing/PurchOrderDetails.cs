/*
 * Carries the full field set of one purchase order as a serializable contract. Almost every value
 * is nullable, so the caller can tell a missing value from a zero or false one. Stage, status,
 * previous status, type and the order status use shared purchasing enums instead of strings. Each
 * property name is its serialized name, including the lower-case refetchAfterSave.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class PurchOrderDetails
    {
        [DataMember]
        public string OrdOrderNo { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// Not nullable, so it serializes as 0 when not set.
        /// </summary>
        [DataMember]
        public int OrdDeleted { get; set; }
        [DataMember]
        public string OrdNotes { get; set; }
        [DataMember]
        public int? AuthLevel { get; set; }
        /// <summary>
        /// Nullable; this type neither sets nor converts the UTC value.
        /// </summary>
        [DataMember]
        public DateTime? LastModifiedOnUtc { get; set; }
        [DataMember]
        public bool? LongTermStorage { get; set; }
        [DataMember]
        public int? OrdAccessoryWork { get; set; }
        [DataMember]
        public int? OrdAmosDeptNo { get; set; }
        /// <summary>
        /// The amount, freight and packaging figures each come as a balance and a proposed balance,
        /// all nullable decimals stored independently.
        /// </summary>
        [DataMember]
        public decimal? OrdAmountBalance { get; set; }
        [DataMember]
        public decimal? OrdAmountBalanceProposed { get; set; }
        [DataMember]
        public decimal? OrdAmountBase { get; set; }
        [DataMember]
        public decimal? OrdAmountCurr { get; set; }
        [DataMember]
        public bool? OrdApplicableForDryDock { get; set; }
        [DataMember]
        public decimal? OrdBalanceCurr { get; set; }
        [DataMember]
        public int? OrdBudgetReason { get; set; }
        /// <summary>
        /// Several integer flags such as this one are nullable ints, so any integer or null can
        /// pass through.
        /// </summary>
        [DataMember]
        public int? OrdCollected { get; set; }
        [DataMember]
        public DateTime? OrdCollectedDate { get; set; }
        [DataMember]
        public DateTime? OrdDateAuthorised { get; set; }
        [DataMember]
        public DateTime? OrdDateConfirmed { get; set; }
        [DataMember]
        public DateTime? OrdDateEntered { get; set; }
        [DataMember]
        public DateTime? OrdDateExpectDelivery { get; set; }
        [DataMember]
        public DateTime? OrdDateOriginated { get; set; }
        [DataMember]
        public DateTime? OrdDatePreviousExpectDelivery { get; set; }
        [DataMember]
        public DateTime? OrdDateReceived { get; set; }
        [DataMember]
        public DateTime? OrdDateStatus { get; set; }
        [DataMember]
        public DateTime? OrdDateSupplierDelivered { get; set; }
        [DataMember]
        public bool? OrdDefectWorkOrderLinked { get; set; }
        [DataMember]
        public DateTime? OrdDelivery { get; set; }
        [DataMember]
        public DateTime? OrdDeliveryEnd { get; set; }
        [DataMember]
        public DateTime? OrdEnteredBy { get; set; }
        [DataMember]
        public decimal? OrdEstimate { get; set; }
        [DataMember]
        public bool? OrdExcludeBudget { get; set; }
        [DataMember]
        public int? OrdExported { get; set; }
        [DataMember]
        public decimal? OrdFreightBalance { get; set; }
        [DataMember]
        public decimal? OrdFreightBalanceProposed { get; set; }
        [DataMember]
        public decimal? OrdFreightCurr { get; set; }
        [DataMember]
        public bool? OrdIsProformaRequested { get; set; }
        [DataMember]
        public bool? OrdMaterialDeclaration { get; set; }
        [DataMember]
        public DateTime? OrdOrderDate { get; set; }
        /// <summary>
        /// A nullable enum, so null is sent when it is unset rather than the enum's zero value.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? OrdOrderStatus { get; set; }
        [DataMember]
        public decimal? OrdPackagingBalance { get; set; }
        [DataMember]
        public decimal? OrdPackagingBalanceProposed { get; set; }
        [DataMember]
        public decimal? OrdPackagingCurr { get; set; }
        [DataMember]
        public int? OrdPieces { get; set; }
        [DataMember]
        public decimal? OrdPrevBalance { get; set; }
        /// <summary>
        /// Holds the previous status in the same status enum as OrdStatus.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? OrdPrevstatus { get; set; }
        [DataMember]
        public bool? OrdRequestAdditionalInfo { get; set; }
        [DataMember]
        public bool? OrdRollingPo { get; set; }
        /// <summary>
        /// A nullable stage enum, null when no stage is set.
        /// </summary>
        [DataMember]
        public PurchaseOrderStage? OrdStage { get; set; }
        [DataMember]
        public int? OrdStock { get; set; }
        [DataMember]
        public decimal? OrdTotalCbm { get; set; }
        [DataMember]
        public bool? OrdTracked { get; set; }
        [DataMember]
        public int? OrdTransNo { get; set; }
        /// <summary>
        /// A nullable type enum, null when no type is set.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType? OrdType { get; set; }
        [DataMember]
        public bool? OrdTypeAppCerRec { get; set; }
        [DataMember]
        public bool? OrdTypeAppCerReq { get; set; }
        [DataMember]
        public decimal? OrdWeight { get; set; }
        [DataMember]
        public int? PaymentTerm { get; set; }
        /// <summary>
        /// Not nullable, unlike OrdAmountBase, so it reads 0 when not supplied.
        /// </summary>
        [DataMember]
        public decimal BaseCurrencyAmount { get; set; }
        /// <summary>
        /// The lower-case name is the serialized member name, and the value is false unless set.
        /// </summary>
        [DataMember]
        public bool refetchAfterSave { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string OrdAuxgen1 { get; set; }
        [DataMember]
        public string OrdAuxgen3 { get; set; }
        [DataMember]
        public string OrdAuxvessel { get; set; }
        [DataMember]
        public string OrdClaims { get; set; }
        [DataMember]
        public string OrdNationality { get; set; }
        [DataMember]
        public string OrdOrderName { get; set; }
        [DataMember]
        public string OrdPriorityJustification { get; set; }
        [DataMember]
        public string PatIdPriorityReason { get; set; }
        [DataMember]
        public string OrdSeasonal { get; set; }
        [DataMember]
        public string OrdRank { get; set; }
        /// <summary>
        /// A nullable status enum, null when no status is set.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? OrdStatus { get; set; }
    }
}
