/*
 * Carries the full detail of one spare part: its locations, mapped components and inventory values
 * as lists; identification and criticality; costs; order, reconciliation and work order
 * quantities; weight, volume and shelf life with their units; and the part image as bytes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SparePartDetail
    {
        [DataMember]
        public List<VesselInventoryLocation> Locations { get; set; }
        [DataMember]
        public List<MappedComponentDetail> MappedComponents { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string VesselInventoryName { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public List<VesselInventoryValueDetail> VesselInventoryValues { get; set; }
        /// <summary>
        /// Entity is static and has no [DataMember], so it is never serialized with a
        /// SparePartDetail. A single value is shared by every instance in the process.
        /// </summary>
        public static string Entity { get; set; }
        [DataMember]
        public decimal? EstimatedCost { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public bool? IsOperationalCritical { get; set; }
        [DataMember]
        public bool? IsTechnicalCritical { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public decimal? AverageCost { get; set; }
        [DataMember]
        public decimal? LastPurchaseCost { get; set; }
        [DataMember]
        public DateTime? LastPurchaseDate { get; set; }
        /// <summary>
        /// ReceivedOrderQuantity, ReconciledQuantity and WorkOrderQuantity are plain int and read
        /// as 0 when unset, unlike the nullable cost and measure fields.
        /// </summary>
        [DataMember]
        public int ReceivedOrderQuantity { get; set; }
        [DataMember]
        public int ReconciledQuantity { get; set; }
        [DataMember]
        public int WorkOrderQuantity { get; set; }
        [DataMember]
        public decimal? Weight { get; set; }
        [DataMember]
        public decimal? Volume { get; set; }
        [DataMember]
        public int? ShelfLifeDuration { get; set; }
        [DataMember]
        public string WeightMeasurementUnitId { get; set; }
        [DataMember]
        public string WeightMeasurementUnit { get; set; }
        [DataMember]
        public string VolumeMeasuementUnitId { get; set; }
        [DataMember]
        public string VolumeMeasuementUnit { get; set; }
        [DataMember]
        public string ShelfLifeDurationUnit { get; set; }
        /// <summary>
        /// PartImageByteData is a byte array, which DataContractSerializer writes as base64 text. A
        /// large image therefore grows the message by about a third.
        /// </summary>
        [DataMember]
        public byte[] PartImageByteData { get; set; }
        [DataMember]
        public string PartImageEttId { get; set; }
    }
}
