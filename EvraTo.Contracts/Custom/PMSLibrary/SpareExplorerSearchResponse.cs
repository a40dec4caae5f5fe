/*
 * One row of a spare explorer search. It holds vessel, part and component identity, drawing and
 * unit details, nullable minimum stock levels and several flags. Minimum stocks are int?, so a
 * missing level stays null. The four bool flags and TotalRecords read as false and 0 when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PMSLibrary
{
    [DataContract]
    public class SpareExplorerSearchResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string VivName { get; set; }
        [DataMember]
        public string PartId { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string MeasurementUnit { get; set; }
        /// <summary>
        /// Operational and technical minimums are separate values, and nothing here checks one
        /// against the other.
        /// </summary>
        [DataMember]
        public int? OperationalMinimumStock { get; set; }
        [DataMember]
        public int? TechnicalMinimumStock { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public bool IsConsumable { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public bool IsDangerousGoods { get; set; }
        [DataMember]
        public bool IsCertificateRequired { get; set; }
        /// <summary>
        /// Plain int carried on each row; it reads 0 when absent.
        /// </summary>
        [DataMember]
        public int TotalRecords { get; set; }
    }
}
