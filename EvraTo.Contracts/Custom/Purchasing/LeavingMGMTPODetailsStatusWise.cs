/*
 * Describes one purchase order in a leaving-management view. It holds order ids and title, and
 * entered, order and expected dates. It also carries expected port and warehouse agent, type,
 * account, priority, supplier, status, company type and currency. Current and proposed balances
 * are given for amount, freight and packaging.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class LeavingMGMTPODetailsStatusWise
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public DateTime? EnteredDate { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public DateTime? ExpectedDate { get; set; }
        [DataMember]
        public string ExpectedPort { get; set; }
        [DataMember]
        public string ExpWareHouseAgent { get; set; }
        /// <summary>
        /// Type, Priority and OrderStatus are nullable shared purchasing enums named via global::,
        /// so each can be nil on the wire instead of falling back to a zero member.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType? Type { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AccountDesc { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? Priority { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? OrderStatus { get; set; }
        [DataMember]
        public string CompanyType { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// Each balance has a current and a Proposed field, all independent nullable decimals;
        /// nothing here computes one from the other or compares them.
        /// </summary>
        [DataMember]
        public decimal? AmountBalance { get; set; }
        [DataMember]
        public decimal? FreightBalance { get; set; }
        [DataMember]
        public decimal? AmountBalanceProposed { get; set; }
        [DataMember]
        public decimal? FreightBalanceProposed { get; set; }
        [DataMember]
        public decimal? PackagingBalance { get; set; }
        [DataMember]
        public decimal? PackagingBalanceProposed { get; set; }
    }
}
