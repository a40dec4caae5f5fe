/*
 * Holds one stock-verification history entry as a serializable data contract. Only members marked
 * [DataMember] are serialized, each under its property name, so renaming a property changes what
 * callers receive.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class InventoryStockVerificationHistoryResponse
    {
        [DataMember]
        public string PilId { get; set; }
        [DataMember]
        public string ConditionName { get; set; }
        [DataMember]
        public string LocationName { get; set; }
        [DataMember]
        public int RowNumber { get; set; }
        [DataMember]
        public int StockQuantity { get; set; }
        [DataMember]
        public string VerifiedBy { get; set; }
        [DataMember]
        public string VerifiedByRole { get; set; }
        /// <summary>
        /// Nullable, so an entry with no verification time serializes as nil instead of
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? VerifiedOn { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string VshId { get; set; }
    }
}
