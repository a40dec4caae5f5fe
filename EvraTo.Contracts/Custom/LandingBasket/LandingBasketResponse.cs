/*
 * Describes one landing basket entry for a vessel. It holds the component or inventory item with
 * its catalogue data, its stock location, condition and available stock, the landing quantity and
 * reason, the source and UI source with their descriptions, and flags for deletion and basket
 * membership. Many members share names with LandingBasketItemResponse, but the two types are
 * separate, so a change to one does not carry over to the other.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingBasket
{
    [DataContract]
    public class LandingBasketResponse
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string MlaIdUISource { get; set; }
        [DataMember]
        public bool? IsReceiveApplicable { get; set; }
        /// <summary>
        /// LandingQuantity and AvailableStock are nullable ints, so an unset value arrives as null,
        /// not zero.
        /// </summary>
        [DataMember]
        public int? LandingQuantity { get; set; }
        [DataMember]
        public string LandingReason { get; set; }
        [DataMember]
        public string MlaIdReason { get; set; }
        [DataMember]
        public string MlaIdSource { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string LfbId { get; set; }
        [DataMember]
        public string UISourceDescription { get; set; }
        [DataMember]
        public string SourceDescription { get; set; }
        [DataMember]
        public string PilId { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string ConditionId { get; set; }
        [DataMember]
        public string Condition { get; set; }
        [DataMember]
        public int? AvailableStock { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        [DataMember]
        public string PartType { get; set; }
        [DataMember]
        public bool IsDangerousGood { get; set; }
        [DataMember]
        public string InventoryName { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// IsAddedToLandingBasket is a plain bool, so an omitted value reads as false.
        /// </summary>
        [DataMember]
        public bool IsAddedToLandingBasket { get; set; }
    }
}
