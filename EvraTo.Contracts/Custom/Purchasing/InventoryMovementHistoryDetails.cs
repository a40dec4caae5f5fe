/*
 * Describes one inventory movement in its history. It holds the order and reason behind it,
 * adjusted and allocated quantities, and amounts in functional, PO and US dollar terms. It also
 * records who made and posted it and when, the warehouse, credit and debit accounts with
 * descriptions, a GL voucher and auxiliary accounting detail. DataContractSerializer uses each
 * property name, underscores included, as its element name, so renaming one changes the contract.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class InventoryMovementHistoryDetails
    {
        [DataMember]
        public string EPI_ID { get; set; }
        [DataMember]
        public string EIN_ID { get; set; }
        [DataMember]
        public string COY_ID { get; set; }
        [DataMember]
        public string ORD_OrderNo { get; set; }
        [DataMember]
        public string ReasonCodeDescription { get; set; }
        /// <summary>
        /// Quantities are ints and amounts decimals, none nullable, so missing values deserialize
        /// as 0.
        /// </summary>
        [DataMember]
        public int QuantityAdjusted { get; set; }
        [DataMember]
        public int QuantityAllocated { get; set; }
        [DataMember]
        public string OrderReference { get; set; }
        /// <summary>
        /// FunctionalAmount, AmountPO, AmountUSD and MovementTotal are independent fields; nothing
        /// here converts currency or totals them.
        /// </summary>
        [DataMember]
        public decimal FunctionalAmount { get; set; }
        [DataMember]
        public string POCurrency { get; set; }
        [DataMember]
        public decimal AmountPO { get; set; }
        [DataMember]
        public decimal AmountUSD { get; set; }
        [DataMember]
        public decimal MovementTotal { get; set; }
        [DataMember]
        public string MovementType { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public DateTime? OnDate { get; set; }
        [DataMember]
        public string Supplier { get; set; }
        [DataMember]
        public string MovementReason { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string MovementReference { get; set; }
        [DataMember]
        public string ReasonId { get; set; }
        [DataMember]
        public string Reasoncode { get; set; }
        [DataMember]
        public string MovementWarehouse { get; set; }
        [DataMember]
        public string CreditAccId { get; set; }
        [DataMember]
        public string DebitAccId { get; set; }
        [DataMember]
        public DateTime? DatePosted { get; set; }
        [DataMember]
        public string PostedBy { get; set; }
        /// <summary>
        /// AuxCount is sent beside a single AuxiliaryDetail, and nothing here ties the count to
        /// that object.
        /// </summary>
        [DataMember]
        public int AuxCount { get; set; }
        /// <summary>
        /// AuxiliaryDetail comes from the shared accounts contracts, which is why that namespace is
        /// imported.
        /// </summary>
        [DataMember]
        public AuxiliaryDetail AuxiliaryDetail { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesCoyId { get; set; }
        [DataMember]
        public string CreditAccDesc { get; set; }
        [DataMember]
        public string DebitAccDesc { get; set; }
        [DataMember]
        public string GlVoucher { get; set; }
    }
}
