/*
 * Describes one item in a vessel's landing basket. It brings together the item's catalogue data,
 * the order line and supplier it came from, its stock location and condition, the landing quantity
 * and reason, any landing form it sits on, and component details. RejectLandingRequest reuses this
 * type for both its basket items and its order lines, so changing a member here changes both
 * payloads.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingBasket
{
    [DataContract]
    public class LandingBasketItemResponse
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        /// <summary>
        /// MlaIdLandingItemSource and the later MlaIdLandingBasketSource are separate members, each
        /// bound by its own name, so a value set on one is not seen through the other.
        /// </summary>
        [DataMember]
        public string MlaIdLandingItemSource { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string ItemName { get; set; }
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
        /// <summary>
        /// IsReceiveApplicable is nullable, giving an unset state besides true and false, unlike
        /// the plain bool flags at the end.
        /// </summary>
        [DataMember]
        public bool? IsReceiveApplicable { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string OrderLineId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        /// <summary>
        /// DamagedOrIncorrectQty, AvailableStock and LandingQuantity are nullable ints, so a
        /// missing count arrives as null rather than zero, and any arithmetic on them must handle
        /// null first.
        /// </summary>
        [DataMember]
        public int? DamagedOrIncorrectQty { get; set; }
        [DataMember]
        public string SsnId { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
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
        public int? LandingQuantity { get; set; }
        [DataMember]
        public string MlaIdReason { get; set; }
        [DataMember]
        public string LandingReason { get; set; }
        [DataMember]
        public string MlaIdLandingBasketSource { get; set; }
        [DataMember]
        public string ItemType { get; set; }
        [DataMember]
        public string LandingBasketSourceId { get; set; }
        [DataMember]
        public string LandingFormId { get; set; }
        [DataMember]
        public string LandingFormItemId { get; set; }
        [DataMember]
        public string LandingFormReferenceNumber { get; set; }
        [DataMember]
        public string ComponentPosition { get; set; }
        [DataMember]
        public string ComponentMaker { get; set; }
        [DataMember]
        public string ComponentModel { get; set; }
        [DataMember]
        public DateTime? ComponentWarrantyDate { get; set; }
        [DataMember]
        public string ComponentClassCode { get; set; }
        [DataMember]
        public string LandingComponentId { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public bool IsDangerousGood { get; set; }
        [DataMember]
        public bool IsIncorrectItem { get; set; }
        [DataMember]
        public bool IsDamagedGood { get; set; }
        /// <summary>
        /// IsDeleted and IsComponentActive are independent flags that both default to false when
        /// absent, so an omitted IsComponentActive reads as inactive.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsComponentActive { get; set; }
    }
}
