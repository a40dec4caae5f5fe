/*
 * Describes one spare part row tagged with its VesselId and VesselName, with component identity,
 * maker data, stock counts and criticality, as a serializable response.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSSpares
{
    [DataContract]
    public class GlobalSpareSearchResponse
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        /// <summary>
        /// Plain bool, so an unknown criticality is sent as false.
        /// </summary>
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        [DataMember]
        public int? OperationalMinimumStock { get; set; }
        [DataMember]
        public string PartTypeName { get; set; }
        [DataMember]
        public int? PendingOrdersCount { get; set; }
        /// <summary>
        /// Rob is a non-nullable int and always sent, while the minimum stock and pending order
        /// counts are int? and may be null.
        /// </summary>
        [DataMember]
        public int Rob { get; set; }
        [DataMember]
        public int? TechnicalMinimumStock { get; set; }
        [DataMember]
        public string VesselInventoryName { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string PartTypeId { get; set; }
        [DataMember]
        public string ComponentMakerNameId { get; set; }
        [DataMember]
        public string ComponentMakerName { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        /// <summary>
        /// OperationalImpactName and OperationalImpactDesc hold the same kind of pair as
        /// OperationImpactName and OperationImpactDesc on VesselInventoryResponse, but the member
        /// names differ, so the two don't bind to each other by name.
        /// </summary>
        [DataMember]
        public string OperationalImpactName { get; set; }
        [DataMember]
        public string OperationalImpactDesc { get; set; }
    }
}
