/*
 * Serializable summary of noon-report figures: distance travelled, engine totals, a series of ROB
 * quantities, and entry and exit dates. It holds no logic. Data contract serializers carry each
 * [DataMember] property under its property name, so renaming a property changes its wire name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting.Other
{
    [DataContract]
    public class NoonReportSummary
    {
        /// <summary>
        /// Each figure here is float?, so null stays distinct from 0. A float keeps about seven
        /// significant digits, so 123456.78 is held as 123456.78125.
        /// </summary>
        [DataMember]
        public float? TotalDistanceTravelled { get; set; }
        [DataMember]
        public DateTime? RenteviaEntryDate { get; set; }
        [DataMember]
        public DateTime? RenteviaExitDate { get; set; }
        [DataMember]
        public float? TotalMainEngine { get; set; }
        [DataMember]
        public float? TotalDieselEngine { get; set; }
        [DataMember]
        public float? TotalTurboGenerator { get; set; }
        [DataMember]
        public float? TotalShaftenerator { get; set; }
        [DataMember]
        public float? SludgeROB { get; set; }
        [DataMember]
        public float? SlopROB { get; set; }
        [DataMember]
        public float? SewageROB { get; set; }
        [DataMember]
        public float? BilgeROB { get; set; }
        [DataMember]
        public float? FreshWaterROB { get; set; }
        [DataMember]
        public float? FreshWaterTechnicalROB { get; set; }
        [DataMember]
        public float? CloLubOilROB { get; set; }
        [DataMember]
        public float? CrankCaseROB { get; set; }
        [DataMember]
        public float? AuxLubOilROB { get; set; }
        [DataMember]
        public float? FoROB { get; set; }
        [DataMember]
        public float? LsFoROB { get; set; }
        [DataMember]
        public float? GoROB { get; set; }
        [DataMember]
        public float? DoROB { get; set; }
        [DataMember]
        public float? LngROB { get; set; }
        [DataMember]
        public float? SpeedOverGround { get; set; }
        [DataMember]
        public float? DistanceByEngine { get; set; }
        [DataMember]
        public float? LngCargoROB { get; set; }
        /// <summary>
        /// This is the only member that is not nullable, so an unset instance serializes
        /// default(DateTime) rather than null.
        /// </summary>
        [DataMember]
        public DateTime NoonReportDate { get; set; }
    }
}
