/*
 * Describes one orderable consumable for a component: the vessel inventory item with maker
 * reference and drawing position, QuantityROB, prices, pending order count, dangerous-good
 * details, model, system area and catalogue.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ConsumablesForOrderResponse
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string VesselInventoryId { get; set; }
        [DataMember]
        public string ConsumableName { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MeasurUnit { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public int? QuantityROB { get; set; }
        /// <summary>
        /// EstimatedPrice and LastPurchaseCost are nullable decimals, while UnitCost below is a
        /// string and must be parsed before any arithmetic.
        /// </summary>
        [DataMember]
        public decimal? EstimatedPrice { get; set; }
        [DataMember]
        public decimal? LastPurchaseCost { get; set; }
        [DataMember]
        public int? PendingOrderCount { get; set; }
        [DataMember]
        public bool? IsDangerousGood { get; set; }
        [DataMember]
        public string DangerousGoodType { get; set; }
        [DataMember]
        public string ModelName { get; set; }
        [DataMember]
        public string SystemAreaName { get; set; }
        [DataMember]
        public string CatalogueItemId { get; set; }
        [DataMember]
        public string CatalogueId { get; set; }
        [DataMember]
        public string CatalogueName { get; set; }
        [DataMember]
        public string UnitCost { get; set; }
        /// <summary>
        /// Suppliers is a single string, not a list, so any number of suppliers travels inside one
        /// value.
        /// </summary>
        [DataMember]
        public string Suppliers { get; set; }
    }
}
