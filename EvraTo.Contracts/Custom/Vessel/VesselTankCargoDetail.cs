/*
 * Holds tank and cargo capacity figures, mostly as float?, with CargoQuantity as decimal? and a
 * nullable deleted flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselTankCargoDetail
    {
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public float? Volume { get; set; }
        [DataMember]
        public float? SpecificGravity { get; set; }
        [DataMember]
        public float? Weight { get; set; }
        /// <summary>
        /// CargoQuantity is decimal while its neighbours are float, so combining it with Volume or
        /// Weight needs an explicit cast.
        /// </summary>
        [DataMember]
        public decimal? CargoQuantity { get; set; }
        [DataMember]
        public float? Grain { get; set; }
        [DataMember]
        public float? NumberOfHolds { get; set; }
        [DataMember]
        public float? BarrelCapacity { get; set; }
    }
}
