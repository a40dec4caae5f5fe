/*
 * Describes one sewage holding tank on a vessel: compartment name, specific gravity, volume,
 * weight, a tank type id and flags, identified by VshId together with VesId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class VesselSewageHoldingTank
    {
        [DataMember]
        public string CompartName { get; set; }
        [DataMember]
        public decimal? SpecificGravity { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public decimal? Volume { get; set; }
        [DataMember]
        public decimal? Weight { get; set; }
        [DataMember]
        public bool? IsIoppTank { get; set; }
        [DataMember]
        public string VlkIdTankType { get; set; }
        /// <summary>
        /// IsDeleted is a plain bool that defaults to false, while IsIoppTank above is nullable and
        /// can be absent.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string VshId { get; set; }
    }
}
