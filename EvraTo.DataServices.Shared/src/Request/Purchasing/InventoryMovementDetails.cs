/*
 * Describes one inventory movement as a data contract. It holds the product, company, vessel,
 * office and warehouse ids, the movement reference and reason, the CrAccountId and DrAccountId
 * account ids with an AuxiliaryDetail, a journal date, a unit cost and quantity figures.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.DataServices.Shared.Request.Purchasing
{
    [DataContract]
    public class InventoryMovementDetails
    {
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string ProductName { get; set; }
        [DataMember]
        public string MakersRef { get; set; }
        [DataMember]
        public string InventoryHistoryReasonId { get; set; }
        [DataMember]
        public decimal? UnitCost { get; set; }
        [DataMember]
        public string WarehouseId { get; set; }
        [DataMember]
        public string MovementRef { get; set; }
        [DataMember]
        public string MovementReason { get; set; }
        [DataMember]
        public string CrAccountId { get; set; }
        [DataMember]
        public string DrAccountId { get; set; }
        [DataMember]
        public AuxiliaryDetail AccAuxiliaries { get; set; }
        [DataMember]
        public string InventoryHistoryDescription { get; set; }
        [DataMember]
        public string CoyIdVes { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public DateTime? JournalDate { get; set; }
        /// <summary>
        /// Allocated, OnHandBalance, Quantity and Attribute are plain ints that become 0 when
        /// omitted, so a receiver cannot tell an absent value from zero.
        /// </summary>
        [DataMember]
        public int Allocated { get; set; }
        [DataMember]
        public int OnHandBalance { get; set; }
        [DataMember]
        public int Quantity { get; set; }
        [DataMember]
        public int Attribute { get; set; }
        /// <summary>
        /// Not nullable, unlike JournalDate, so an omitted expiry date arrives as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime ExpiryDate { get; set; }
    }
}
