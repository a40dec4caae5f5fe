/*
 * Describes one charter list entry: start and end dates, identifiers, a nested Company reference,
 * and consumption and speed figures for ballast, loaded and economic conditions. Every member is
 * either nullable or a reference type, so any of them may be absent after deserialization, and
 * callers must handle null before doing arithmetic.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DataServices.Queries.VesselOperations
{
    [DataContract]
    public class CharterCruiseListItem
    {
        /// <summary>
        /// Ballast and loaded figures are float, while economic figures are decimal. C# has no
        /// implicit conversion between the two, so summing BallastFoConsumption with
        /// EconomicFoConsumption needs an explicit cast. A float such as 0.1 is also not held
        /// exactly.
        /// </summary>
        [DataMember]
        public float? BallastDoConsumption { get; set; }
        [DataMember]
        public float? BallastFoConsumption { get; set; }
        [DataMember]
        public float? BallastGoConsumption { get; set; }
        [DataMember]
        public float? BallastLngConsumption { get; set; }
        [DataMember]
        public float? BallastLsfoConsumption { get; set; }
        [DataMember]
        public decimal? EconomicDoConsumption { get; set; }
        [DataMember]
        public decimal? EconomicFoConsumption { get; set; }
        [DataMember]
        public decimal? EconomicGoConsumption { get; set; }
        [DataMember]
        public decimal? EconomicLngConsumption { get; set; }
        [DataMember]
        public decimal? EconomicLsfoConsumption { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public bool? HasDocuments { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public float? LoadedDoConsumption { get; set; }
        [DataMember]
        public float? LoadedGoConsumption { get; set; }
        /// <summary>
        /// The property name is also the serialized member name, so this exact spelling must stay
        /// to keep matching existing payloads.
        /// </summary>
        [DataMember]
        public float? LoadedlFoConsumption { get; set; }
        [DataMember]
        public float? LoadedlLngConsumption { get; set; }
        [DataMember]
        public float? LoadedLsfoConsumption { get; set; }
        [DataMember]
        public float? MinAvgBallastSpeed { get; set; }
        [DataMember]
        public decimal? MinAvgEconomicSpeed { get; set; }
        [DataMember]
        public float? MinAvgLoadedSpeed { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string ChtId { get; set; }
        [DataMember]
        public string ChtChartererRef { get; set; }
        [DataMember]
        public string CharterType { get; set; }
        [DataMember]
        public EvraTo.Contracts.DataServices.Queries.VesselOperations.CharterCruiseListItemTypes.Company Company { get; set; }
    }
}
