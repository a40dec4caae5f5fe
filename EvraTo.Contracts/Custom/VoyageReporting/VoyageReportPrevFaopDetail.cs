/*
 * Snapshot of a previous report's quantities: many single-precision Rob and capacity figures,
 * draft readings, engine rating values and an activity date. Every member is nullable, so a
 * missing reading serializes as nil instead of zero.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VoyageReportPrevFaopDetail
    {
        [DataMember]
        public float? FoRob { get; set; }
        [DataMember]
        public float? LsfoRob { get; set; }
        [DataMember]
        public float? DoRob { get; set; }
        [DataMember]
        public float? GoRob { get; set; }
        [DataMember]
        public float? LngRob { get; set; }
        [DataMember]
        public float? LngCargoRob { get; set; }
        [DataMember]
        public float? FwRob { get; set; }
        [DataMember]
        public float? FwTech { get; set; }
        [DataMember]
        public float? ClyLubeOilRob { get; set; }
        [DataMember]
        public float? CrankCaseRob { get; set; }
        [DataMember]
        public float? AuxLubOilRob { get; set; }
        [DataMember]
        public float? GeneralLubOilRob { get; set; }
        /// <summary>
        /// VesMinDrft is double? while FwdDraft, AftDraft and MidDraft are float?. Widening float
        /// to double is implicit, but putting a double value into a float? member needs an explicit
        /// cast and loses precision.
        /// </summary>
        [DataMember]
        public double? VesMinDrft { get; set; }
        /// <summary>
        /// MCR, MCRRevolution, NCR and NCRRevolution are decimal?, and C# has no implicit
        /// conversion between decimal and float. Arithmetic that mixes them with the float? members
        /// therefore needs explicit conversions.
        /// </summary>
        [DataMember]
        public decimal? MCR { get; set; }
        [DataMember]
        public decimal? MCRRevolution { get; set; }
        [DataMember]
        public decimal? NCR { get; set; }
        [DataMember]
        public decimal? NCRRevolution { get; set; }
        /// <summary>
        /// The capacity members start here. Several share a stem with a Rob member, for example
        /// FoCapacity and FoRob, but nothing in the type keeps a Rob at or below its capacity.
        /// </summary>
        [DataMember]
        public float? FoCapacity { get; set; }
        [DataMember]
        public float? LsfoCapacity { get; set; }
        [DataMember]
        public float? GoCapacity { get; set; }
        [DataMember]
        public float? DoCapacity { get; set; }
        [DataMember]
        public float? LngCapacity { get; set; }
        [DataMember]
        public float? LngCargoCapacity { get; set; }
        [DataMember]
        public float? LpgPropaneCapacity { get; set; }
        [DataMember]
        public float? LpgButaneCapacity { get; set; }
        [DataMember]
        public float? FWDomesticCapacity { get; set; }
        [DataMember]
        public float? FWTechnicalCapacity { get; set; }
        [DataMember]
        public float? AuxLuboilCapacity { get; set; }
        [DataMember]
        public float? CLOLuboilCapacity { get; set; }
        [DataMember]
        public float? CrankLuboilCapacity { get; set; }
        [DataMember]
        public float? GeneralLuboilCapacity { get; set; }
        [DataMember]
        public float? SludgeCapacity { get; set; }
        [DataMember]
        public float? SlopCapacity { get; set; }
        [DataMember]
        public float? BilgeCapacity { get; set; }
        [DataMember]
        public float? SewageCapacity { get; set; }
        [DataMember]
        public float? SludgeRob { get; set; }
        [DataMember]
        public float? SlopRob { get; set; }
        [DataMember]
        public float? SewageRob { get; set; }
        [DataMember]
        public float? RobSewageGreyWater { get; set; }
        [DataMember]
        public float? BilgeRob { get; set; }
        [DataMember]
        public float? FwdDraft { get; set; }
        [DataMember]
        public float? AftDraft { get; set; }
        [DataMember]
        public float? MidDraft { get; set; }
        [DataMember]
        public float? VesPropPitch { get; set; }
        [DataMember]
        public float? BallastRob { get; set; }
        /// <summary>
        /// Nullable, so a snapshot with no activity date serializes as nil rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? ActivityDate { get; set; }
        /// <summary>
        /// Declared last, but its place on the wire does not follow source order. Its DataMember
        /// sets no Order, so DataContractSerializer puts members in alphabetical order.
        /// </summary>
        [DataMember]
        public float? SewageCapacityGreyWater { get; set; }
    }
}
