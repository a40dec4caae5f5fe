/*
 * Describes one part line in an ODS gas supply or landing. It carries the part's identity, gas
 * type, spare part lookup result, received quantity and mass, and two serial number lists of
 * different types.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class ODSGasSupplytoShipDetail
    {
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string VivId { get; set; }
        /// <summary>
        /// ODS-specific serial records. SerialNumberDetail below uses a separate type, and neither
        /// list is filled from the other.
        /// </summary>
        [DataMember]
        public List<ODSGasPartSerialNumberDetail> PartSerialNumberDetail { get; set; }
        [DataMember]
        public List<UniqueIdentifierSerialNumberDetail> SerialNumberDetail { get; set; }
        [DataMember]
        public string OdsGasTypeId { get; set; }
        [DataMember]
        public SearchSparePartResponse SparePartDetail { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string OdsGasType { get; set; }
        /// <summary>
        /// Nullable, so null means not recorded. TotalBottleDrumCount below is non-nullable and
        /// reads 0 when unset.
        /// </summary>
        [DataMember]
        public int? QuantityReceived { get; set; }
        [DataMember]
        public string SubstanceName { get; set; }
        [DataMember]
        public string LfdId { get; set; }
        [DataMember]
        public string RodId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsNewEntity { get; set; }
        /// <summary>
        /// Per-line mass. TotalMass is a separate field and is not summed from Mass or from the
        /// serial records here.
        /// </summary>
        [DataMember]
        public decimal? Mass { get; set; }
        [DataMember]
        public string SsnId { get; set; }
        [DataMember]
        public int TotalBottleDrumCount { get; set; }
        [DataMember]
        public decimal? TotalMass { get; set; }
    }
}
