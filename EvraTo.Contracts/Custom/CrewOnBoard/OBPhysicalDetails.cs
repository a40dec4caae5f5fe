/*
 * A serializable record of a crew member's size data: the CrwId value, HeightCM, WeightKG and
 * Shoesize as nullable ints, and a nullable ClothingSize.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBPhysicalDetails
    {
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public int? HeightCM { get; set; }
        [DataMember]
        public int? WeightKG { get; set; }
        [DataMember]
        public int? Shoesize { get; set; }
        /// <summary>
        /// Nullable, so no size serializes as nil rather than as the enum's zero value.
        /// </summary>
        [DataMember]
        public ClothingSize? BoilerSuit { get; set; }
    }
}
