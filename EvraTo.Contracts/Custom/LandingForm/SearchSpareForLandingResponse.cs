/*
 * One spare-part result of the landing search. It has the same criteria fields as
 * SearchSpareForLandingRequest, plus component, inventory, unit, part type, condition and stock
 * data. Several of its names (PtrId, VivId, SsnId, PilId, LocationId, ConditionId, AvailableStock)
 * also appear on LandingFormItemDetail.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class SearchSpareForLandingResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string InventoryName { get; set; }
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
        /// <summary>
        /// Nullable, so a result without a stock figure carries null rather than 0.
        /// </summary>
        [DataMember]
        public int? AvailableStock { get; set; }
        /// <summary>
        /// Named IsDangerousGood here but IsDangerousGoods on LandingFormItemDetail. Because wire
        /// names follow property names, copying between the two types has to be mapped by hand.
        /// </summary>
        [DataMember]
        public bool IsDangerousGood { get; set; }
    }
}
