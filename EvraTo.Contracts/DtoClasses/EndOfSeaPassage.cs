/*
 * Holds the figures for the end of a sea passage in one data contract. They cover fuel used by
 * consumer and fuel grade, remaining fuel and fresh water, running hours, power outputs, position,
 * drafts, distances, speed and slip, waste quantities and totals. It is a passive record: no
 * member computes another, so whoever fills it sets the totals and per-consumer figures
 * independently. Almost every value is nullable, so an unreported reading can be sent as nil
 * rather than zero.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class EndOfSeaPassage
    {
        /// <summary>
        /// Most readings are float, which holds about seven significant digits. For example,
        /// 123456.78 stored in a float reads back as 123456.78125, so values of that size are no
        /// longer exact at the second decimal place.
        /// </summary>
        [DataMember]
        public float? AverageSpeed { get; set; }
        /// <summary>
        /// The Boiler, BreakConsumption, CargoHeat, DieselGenerator, MainEngine, Other and
        /// RemainingOnBoard groups each repeat the same four grades: DieselOil, FuelOil, GasOil and
        /// LowSulphurFuelOil. No collection ties them together, so adding a grade means adding a
        /// member to every group.
        /// </summary>
        [DataMember]
        public float? BoilerDieselOil { get; set; }
        [DataMember]
        public float? BoilerFuelOil { get; set; }
        [DataMember]
        public float? BoilerGasOil { get; set; }
        [DataMember]
        public float? BoilerLowSulphurFuelOil { get; set; }
        [DataMember]
        public float? BreakConsumptionDieselOil { get; set; }
        [DataMember]
        public float? BreakConsumptionFuelOil { get; set; }
        [DataMember]
        public float? BreakConsumptionGasOil { get; set; }
        [DataMember]
        public float? BreakConsumptionLowSulphurFuelOil { get; set; }
        [DataMember]
        public float? CargoHeatDieselOil { get; set; }
        [DataMember]
        public float? CargoHeatFuelOil { get; set; }
        [DataMember]
        public float? CargoHeatGasOil { get; set; }
        [DataMember]
        public float? CargoHeatLowSulphurFuelOil { get; set; }
        /// <summary>
        /// Clock is a decimal? while its neighbouring readings are float?. Moving a value between
        /// them needs an explicit cast in C#, and only decimal keeps exact base-10 digits.
        /// </summary>
        [DataMember]
        public decimal? Clock { get; set; }
        /// <summary>
        /// A byte holds only 0 to 255. An int of 256 cast to byte wraps to 0 in an unchecked
        /// context and throws OverflowException in a checked one.
        /// </summary>
        [DataMember]
        public byte? CounterRollover { get; set; }
        [DataMember]
        public float? Course { get; set; }
        [DataMember]
        public float? DieselGeneratorConsumptionDieselOil { get; set; }
        [DataMember]
        public float? DieselGeneratorConsumptionFuelOil { get; set; }
        [DataMember]
        public float? DieselGeneratorConsumptionGasOil { get; set; }
        [DataMember]
        public float? DieselGeneratorConsumptionLowSulphurFuelOil { get; set; }
        [DataMember]
        public float? DistanceDuringBreak { get; set; }
        [DataMember]
        public float? DistanceOnLog { get; set; }
        [DataMember]
        public float? DistanceOnPassage { get; set; }
        [DataMember]
        public float? DistanceToGo { get; set; }
        [DataMember]
        public float? DraftAftOnDeparture { get; set; }
        [DataMember]
        public float? DraftForeOnDeparture { get; set; }
        [DataMember]
        public float? FreshWaterConsumptionDomestic { get; set; }
        [DataMember]
        public float? FreshWaterConsumptionTechnical { get; set; }
        [DataMember]
        public float? FreshWaterProductionDomestic { get; set; }
        [DataMember]
        public float? FreshWaterProductionTechnical { get; set; }
        /// <summary>
        /// FreshWaterRemainingOnBoardDomestic is decimal? while its Technical counterpart is
        /// float?, so code that treats the pair alike must convert one of them.
        /// </summary>
        [DataMember]
        public decimal? FreshWaterRemainingOnBoardDomestic { get; set; }
        [DataMember]
        public float? FreshWaterRemainingOnBoardTechnical { get; set; }
        /// <summary>
        /// Degrees and minutes are separate whole-number shorts, so fractional minutes cannot be
        /// carried. An explicit cast of 30.5 minutes to short truncates it to 30.
        /// </summary>
        [DataMember]
        public short? LatitudeDegrees { get; set; }
        [DataMember]
        public short? LatitudeMinutes { get; set; }
        [DataMember]
        public short? LongitudeDegrees { get; set; }
        [DataMember]
        public short? LongitudeMinutes { get; set; }
        [DataMember]
        public float? MainEngineConsumptionDieselOil { get; set; }
        [DataMember]
        public float? MainEngineConsumptionFuelOil { get; set; }
        [DataMember]
        public float? MainEngineConsumptionGasOil { get; set; }
        [DataMember]
        public float? MainEngineConsumptionLowSulphurFuelOil { get; set; }
        [DataMember]
        public float? ObservedSlip { get; set; }
        [DataMember]
        public float? OtherDieselOil { get; set; }
        [DataMember]
        public float? OtherFuelOil { get; set; }
        [DataMember]
        public float? OtherGasOil { get; set; }
        [DataMember]
        public float? OtherLowSulphurFuelOil { get; set; }
        [DataMember]
        public float? PowerOutputDieselEngine { get; set; }
        [DataMember]
        public float? PowerOutputMainEngine { get; set; }
        [DataMember]
        public float? PowerOutputShaftGenerator { get; set; }
        [DataMember]
        public float? PowerOutputTurboGenerator { get; set; }
        [DataMember]
        public float? RemainingOnBoardDieselOil { get; set; }
        [DataMember]
        public float? RemainingOnBoardFuelOil { get; set; }
        [DataMember]
        public float? RemainingOnBoardGasOil { get; set; }
        [DataMember]
        public float? RemainingOnBoardLowSulphurFuelOil { get; set; }
        [DataMember]
        public float? RevolutionsTotal { get; set; }
        [DataMember]
        public float? Rpm { get; set; }
        /// <summary>
        /// Running hours come in Daily and Total pairs for the same machines. The class does not
        /// check that a daily figure stays within its total.
        /// </summary>
        [DataMember]
        public float? RunningHoursDailyDieselGeneratorFour { get; set; }
        [DataMember]
        public float? RunningHoursDailyDieselGeneratorOne { get; set; }
        [DataMember]
        public float? RunningHoursDailyDieselGeneratorThree { get; set; }
        [DataMember]
        public float? RunningHoursDailyDieselGeneratorTwo { get; set; }
        [DataMember]
        public float? RunningHoursDailyFreshWaterGenerator { get; set; }
        [DataMember]
        public float? RunningHoursDailyMainEngineOne { get; set; }
        [DataMember]
        public float? RunningHoursDailyMainEngineTwo { get; set; }
        [DataMember]
        public float? RunningHoursDailyShaftGenerator { get; set; }
        [DataMember]
        public float? RunningHoursDailyTurboGenerator { get; set; }
        [DataMember]
        public float? RunningHoursTotalDieselGeneratorFour { get; set; }
        [DataMember]
        public float? RunningHoursTotalDieselGeneratorOne { get; set; }
        [DataMember]
        public float? RunningHoursTotalDieselGeneratorThree { get; set; }
        [DataMember]
        public float? RunningHoursTotalDieselGeneratorTwo { get; set; }
        [DataMember]
        public float? RunningHoursTotalFreshWaterGenerator { get; set; }
        [DataMember]
        public float? RunningHoursTotalMainEngineOne { get; set; }
        [DataMember]
        public float? RunningHoursTotalMainEngineTwo { get; set; }
        [DataMember]
        public float? RunningHoursTotalShaftGenerator { get; set; }
        [DataMember]
        public float? RunningHoursTotalTurboGenerator { get; set; }
        [DataMember]
        public DateTime? SeaPassageActivityDate { get; set; }
        [DataMember]
        public bool? SpaRouteChanged { get; set; }
        [DataMember]
        public float? TrueSlip { get; set; }
        /// <summary>
        /// The Total members are plain values, not sums of the per-consumer fuel figures above.
        /// Nothing here recalculates them when those figures change.
        /// </summary>
        [DataMember]
        public float? TotalFO { get; set; }
        [DataMember]
        public float? TotalLSFO { get; set; }
        [DataMember]
        public float? TotalGO { get; set; }
        [DataMember]
        public float? TotalDO { get; set; }
        [DataMember]
        public float? TotalLNG { get; set; }
        [DataMember]
        public float? CLO { get; set; }
        [DataMember]
        public float? Sludge { get; set; }
        [DataMember]
        public float? BilgeWater { get; set; }
        [DataMember]
        public float? Slops { get; set; }
        [DataMember]
        public float? TotalDistance { get; set; }
        /// <summary>
        /// DataContractSerializer writes a TimeSpan as an XML duration; for example, two and a half
        /// hours becomes PT2H30M.
        /// </summary>
        [DataMember]
        public TimeSpan? OffHireDuration { get; set; }
        [DataMember]
        public float? CargoQty { get; set; }
        /// <summary>
        /// CalculatedEOSP and TransportWork are not nullable. An instance that never sets them
        /// still sends DateTime.MinValue and 0 rather than nil.
        /// </summary>
        [DataMember]
        public DateTime CalculatedEOSP { get; set; }
        [DataMember]
        public float TransportWork { get; set; }
    }
}
