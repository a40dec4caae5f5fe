/*
 * Holds deck, hatch and manifold data: cover and hatch strings, nullable decimal measurements,
 * nullable int counts of decks, cabins, passengers and manifolds, and ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class VesselCargoDeckCapacityHatchAndManofold
    {
        [DataMember]
        public string CoverDescription { get; set; }
        [DataMember]
        public decimal? DeckArea { get; set; }
        [DataMember]
        public int? DeckCapacity { get; set; }
        [DataMember]
        public decimal? DeckStrength { get; set; }
        [DataMember]
        public string Dimensions { get; set; }
        [DataMember]
        public decimal? DistanceFromMidshift { get; set; }
        [DataMember]
        public string HatchCoverType { get; set; }
        [DataMember]
        public decimal? HeightOfDeck { get; set; }
        [DataMember]
        public int? NoOfCabins { get; set; }
        /// <summary>
        /// NoOfManifolds is separate from NoOfForeManifolds and NoOfAftManifolds. Nothing here
        /// keeps it equal to their sum, and under lifted addition a null fore or aft count makes
        /// that sum null.
        /// </summary>
        [DataMember]
        public int? NoOfManifolds { get; set; }
        [DataMember]
        public int? NoOfPassengers { get; set; }
        [DataMember]
        public string VlkIdHoldVentilation { get; set; }
        [DataMember]
        public int? NoOfForeManifolds { get; set; }
        [DataMember]
        public int? NoOfAftManifolds { get; set; }
        [DataMember]
        public int? NoOfDeck { get; set; }
        [DataMember]
        public string VgtId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
