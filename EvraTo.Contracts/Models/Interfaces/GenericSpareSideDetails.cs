/*
 * Describes one spare part for serialization: reference numbers, criticality flags, measurement
 * unit, weight, volume and shelf life. Each measured value is paired with a unit id and a unit
 * text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Models.Interfaces
{
    [DataContract]
    public class GenericSpareSideDetails
    {
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string VesselInventoryName { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        /// <summary>
        /// These flags are nullable, so null stays distinct from false. Nothing here derives
        /// IsCritical from the other two flags.
        /// </summary>
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public bool? IsTechnicalCritical { get; set; }
        [DataMember]
        public bool? IsOperationalCritical { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        [DataMember]
        public decimal? Weight { get; set; }
        [DataMember]
        public string WeightMeasurementUnitId { get; set; }
        [DataMember]
        public string WeightMeasurementUnit { get; set; }
        [DataMember]
        public decimal? Volume { get; set; }
        /// <summary>
        /// No DataMember Name is given, so the property name, spelled Measuement, is also the
        /// serialized name. Renaming the property changes the contract.
        /// </summary>
        [DataMember]
        public string VolumeMeasuementUnitId { get; set; }
        [DataMember]
        public string VolumeMeasuementUnit { get; set; }
        [DataMember]
        public int? ShelfLifeDuration { get; set; }
        [DataMember]
        public string ShelfLifeDurationUnit { get; set; }
    }
}
