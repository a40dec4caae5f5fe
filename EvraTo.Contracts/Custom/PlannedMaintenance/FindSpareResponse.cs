/*
 * Describes one spare part found by a search: its identifiers, reference numbers, measurement
 * unit, remaining quantity and source.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class FindSpareResponse
    {
        [DataMember]
        public string PartId { get; set; }
        [DataMember]
        public string VesselInventoryId { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PlateSheetNumber { get; set; }
        [DataMember]
        public string MappedComponents { get; set; }
        [DataMember]
        public string MeasurementUnitDesc { get; set; }
        /// <summary>
        /// RemainingOnBoard is nullable, so a missing count stays null instead of reading as zero.
        /// </summary>
        [DataMember]
        public int? RemainingOnBoard { get; set; }
        /// <summary>
        /// Source is a nullable enum from the shared vessel enumerations, and null means no source
        /// was set.
        /// </summary>
        [DataMember]
        public SpareSource? Source { get; set; }
        [DataMember]
        public string MeasurementUnitId { get; set; }
    }
}
