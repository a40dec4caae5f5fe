/*
 * Holds a cargo hold record: a hold name and ids, nullable decimal and float dimensions, nullable
 * container counts, an IsDeleted flag and an int IsUpperWingTankFeeding.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class VesselCargoContainerHoldsAndCapacityDimension
    {
        [DataMember]
        public decimal? Breadth { get; set; }
        [DataMember]
        public string HoldName { get; set; }
        [DataMember]
        public float? Bale { get; set; }
        [DataMember]
        public float? Grain { get; set; }
        [DataMember]
        public decimal? Length { get; set; }
        /// <summary>
        /// Contain20 and Contain40 are short?, capped at 32767, while Contain45 is int?.
        /// </summary>
        [DataMember]
        public short? Contain20 { get; set; }
        [DataMember]
        public short? Contain40 { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        /// <summary>
        /// An int rather than a bool, so any integer can be carried, and an omitted value reads 0.
        /// </summary>
        [DataMember]
        public int IsUpperWingTankFeeding { get; set; }
        [DataMember]
        public string UniqueIdentifier { get; set; }
        [DataMember]
        public string VchId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public int? Contain45 { get; set; }
        [DataMember]
        public int? ReeferPlugs { get; set; }
        [DataMember]
        public float? VchVolume { get; set; }
    }
}
