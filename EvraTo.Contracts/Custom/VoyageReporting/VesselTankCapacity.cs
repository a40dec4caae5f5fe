/*
 * Lists a vessel's tank capacities for serialization, one float? per fuel, fresh-water and
 * lube-oil tank and for the Bilge, Sewage, Sludge, Slop and SewageGreyWater tanks. A null means no
 * capacity was given, which is distinct from a capacity of 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VesselTankCapacity
    {
        /// <summary>
        /// Each fuel capacity, including the separate LpgPropane and LpgButane entries and LngCargo
        /// beside Lng, is set on its own; no total is kept.
        /// </summary>
        [DataMember]
        public float? FoCapacity { get; set; }
        [DataMember]
        public float? LsFoCapacity { get; set; }
        [DataMember]
        public float? GoCapacity { get; set; }
        [DataMember]
        public float? DoCapacity { get; set; }
        [DataMember]
        public float? LngCapacity { get; set; }
        [DataMember]
        public float? LpgPropaneCapacity { get; set; }
        [DataMember]
        public float? LpgButaneCapacity { get; set; }
        [DataMember]
        public float? LngCargoCapacity { get; set; }
        [DataMember]
        public float? FreshWaterDomesticCapacity { get; set; }
        [DataMember]
        public float? FreshWaterTechnicalCapacity { get; set; }
        /// <summary>
        /// The lube-oil members drop the Capacity suffix and spell the oil as LubeOil or LubOil;
        /// those spellings are the serialized element names.
        /// </summary>
        [DataMember]
        public float? AuxLubeOil { get; set; }
        [DataMember]
        public float? CrankCaseLubOil { get; set; }
        [DataMember]
        public float? CloLubOil { get; set; }
        [DataMember]
        public float? GeneralLubOil { get; set; }
        [DataMember]
        public float? Bilge { get; set; }
        [DataMember]
        public float? Sewage { get; set; }
        [DataMember]
        public float? Sludge { get; set; }
        [DataMember]
        public float? Slop { get; set; }
        [DataMember]
        public float? SewageGreyWater { get; set; }
    }
}
