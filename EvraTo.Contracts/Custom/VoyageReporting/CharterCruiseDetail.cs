/*
 * Describes one charter or cruise for a vessel: charterer and company, start and end dates, ports
 * and time zones, crew and passenger counts, and fuel consumption and minimum speed figures for
 * ballast, loaded and economic running. It nests a Company item type and a list of
 * PosCharterHistory entries from shared model namespaces. Every member is nullable or a reference
 * type, so any value may be absent on the wire.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class CharterCruiseDetail
    {
        [DataMember]
        public string AuxCode { get; set; }
        /// <summary>
        /// Ballast and loaded consumptions are float?, while the economic consumptions are
        /// decimal?, so summing across the three modes needs an explicit float-to-decimal
        /// conversion.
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
        public decimal? BudgetDistance { get; set; }
        [DataMember]
        public string CharterType { get; set; }
        [DataMember]
        public string ChtCharterer { get; set; }
        [DataMember]
        public string ChtChartererRef { get; set; }
        [DataMember]
        public DateTime? ChtCpendDate { get; set; }
        [DataMember]
        public decimal? ChtCplRpm { get; set; }
        [DataMember]
        public string ChtId { get; set; }
        /// <summary>
        /// Crew, ChtProjectCrew, Pax and SuperNum are separate nullable counts; none is derived
        /// from the others here.
        /// </summary>
        [DataMember]
        public int? ChtProjectCrew { get; set; }
        [DataMember]
        public string Comments { get; set; }
        /// <summary>
        /// The type is fully qualified, so this member is the Company nested under
        /// CharterCruiseListItemTypes even if another Company type is in scope, and that type's
        /// shape is part of this contract.
        /// </summary>
        [DataMember]
        public EvraTo.Contracts.DataServices.Queries.VesselOperations.CharterCruiseListItemTypes.Company Company { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime? CpDate { get; set; }
        [DataMember]
        public int? Crew { get; set; }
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
        public string EndPort { get; set; }
        /// <summary>
        /// EndTimeZone and StartTimeZone are decimal?, so non-integer values such as 5.5 pass
        /// through serialization exactly.
        /// </summary>
        [DataMember]
        public decimal? EndTimeZone { get; set; }
        [DataMember]
        public bool? HasDocuments { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public float? LoadedDoConsumption { get; set; }
        [DataMember]
        public float? LoadedGoConsumption { get; set; }
        [DataMember]
        public float? LoadedlFoConsumption { get; set; }
        [DataMember]
        public float? LoadedlLngConsumption { get; set; }
        [DataMember]
        public float? LoadedLsfoConsumption { get; set; }
        /// <summary>
        /// The speeds follow the same split as the consumptions: the economic minimum is decimal?,
        /// while the ballast and loaded minimums are float?.
        /// </summary>
        [DataMember]
        public float? MinAvgBallastSpeed { get; set; }
        [DataMember]
        public decimal? MinAvgEconomicSpeed { get; set; }
        [DataMember]
        public float? MinAvgLoadedSpeed { get; set; }
        [DataMember]
        public string Number { get; set; }
        [DataMember]
        public int? Pax { get; set; }
        [DataMember]
        public decimal? Rpm { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string StartPort { get; set; }
        [DataMember]
        public decimal? StartTimeZone { get; set; }
        [DataMember]
        public int? SuperNum { get; set; }
        [DataMember]
        public string SwlId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public int? VoyageNumber { get; set; }
        [DataMember]
        public string WindForce { get; set; }
        [DataMember]
        public string UniqueIdentifier { get; set; }
        /// <summary>
        /// PosCharterHistories stays null unless it is filled. Its items are shared model objects,
        /// so changing PosCharterHistory also changes this contract.
        /// </summary>
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.VoyageReporting.PosCharterHistory> PosCharterHistories { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
    }
}
