/*
 * Describes a tank: names and ids, nullable float volume, weight and gravity, nullable decimal
 * barrels, nullable flags and an int IsSlop.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class VesselCargoTankCapacity
    {
        /// <summary>
        /// IsSlop is an int rather than a bool, so it can carry any integer and reads 0 when
        /// omitted, unlike the bool? flags below.
        /// </summary>
        [DataMember]
        public int IsSlop { get; set; }
        [DataMember]
        public float? SpecificGravity { get; set; }
        [DataMember]
        public string TankName { get; set; }
        [DataMember]
        public string ThtId { get; set; }
        [DataMember]
        public string VctId { get; set; }
        [DataMember]
        public string VloIdTankLocation { get; set; }
        [DataMember]
        public float? Volume { get; set; }
        [DataMember]
        public float? Weight { get; set; }
        [DataMember]
        public decimal? Barrels { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VtaId { get; set; }
        [DataMember]
        public bool? VtaPropulsion { get; set; }
        [DataMember]
        public bool? IsBallast { get; set; }
    }
}
