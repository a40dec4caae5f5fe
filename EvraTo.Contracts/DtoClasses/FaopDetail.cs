/*
 * Gathers the quantities reported for a passage position into one data contract. These are drafts,
 * latitude and longitude with direction strings, and remaining-on-board amounts for fuels, lubes,
 * water and waste. It also holds cargo and ballast quantities and counts of people and containers.
 * The members mix float? and decimal? even within the Rob family, so code that sums them has to
 * cast between the two types.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FaopDetail
    {
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Aft and Fore are float? while DraftMean, MeanDraft and Mid are decimal?. The class does
        /// not compute a mean from Aft and Fore, so each mean member holds only what was set.
        /// </summary>
        [DataMember]
        public float? Aft { get; set; }
        [DataMember]
        public bool? SpaRouteChanged { get; set; }
        [DataMember]
        public decimal? DraftMean { get; set; }
        [DataMember]
        public float? Fore { get; set; }
        /// <summary>
        /// Degrees and minutes are decimal? here, so fractional minutes such as 30.5 are kept. The
        /// hemisphere comes separately as free strings in LatDirection and LongDirection, with no
        /// check on their values.
        /// </summary>
        [DataMember]
        public decimal? LatDegree { get; set; }
        [DataMember]
        public decimal? LatMinute { get; set; }
        [DataMember]
        public decimal? LongDegree { get; set; }
        [DataMember]
        public decimal? LongMinute { get; set; }
        [DataMember]
        public decimal? Mid { get; set; }
        [DataMember]
        public decimal? RobAuxLubeOil { get; set; }
        [DataMember]
        public decimal? RobClo { get; set; }
        [DataMember]
        public decimal? RobCrankCase { get; set; }
        [DataMember]
        public float? RobDo { get; set; }
        [DataMember]
        public decimal? RobDomestic { get; set; }
        [DataMember]
        public float? RobFo { get; set; }
        [DataMember]
        public float? RobGo { get; set; }
        [DataMember]
        public decimal? RobLng { get; set; }
        [DataMember]
        public float? RobLsfo { get; set; }
        [DataMember]
        public float? RobTechnical { get; set; }
        [DataMember]
        public decimal? RobSewage { get; set; }
        [DataMember]
        public decimal? RobBilge { get; set; }
        [DataMember]
        public decimal? RobSlops { get; set; }
        [DataMember]
        public decimal? RobSludge { get; set; }
        [DataMember]
        public decimal? RobLngCargo { get; set; }
        [DataMember]
        public DateTime? SpaDate { get; set; }
        [DataMember]
        public float? TotRev2 { get; set; }
        [DataMember]
        public decimal? MeanDraft { get; set; }
        [DataMember]
        public decimal? SpaBallastQty { get; set; }
        [DataMember]
        public decimal? SpaCargoQty { get; set; }
        [DataMember]
        public decimal? SpaGeneralLubeOilRob { get; set; }
        [DataMember]
        public decimal? Dwt { get; set; }
        /// <summary>
        /// Counts are int?, so null and 0 differ on the wire: a zero count goes out as 0, and an
        /// unreported one as nil.
        /// </summary>
        [DataMember]
        public int? ReeferCount { get; set; }
        [DataMember]
        public int? NonReeferCount { get; set; }
        [DataMember]
        public int? TotalNoOfPassengers { get; set; }
        [DataMember]
        public int? TotalNoOfCrew { get; set; }
        [DataMember]
        public int? NoOfSupernumeraries { get; set; }
        [DataMember]
        public decimal? RobSewageGreyWater { get; set; }
        [DataMember]
        public string LatDirection { get; set; }
        [DataMember]
        public string LongDirection { get; set; }
    }
}
