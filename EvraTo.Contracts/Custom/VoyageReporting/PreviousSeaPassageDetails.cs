/*
 * Values from the previous sea passage. They cover distances and charter speed, ROB quantities for
 * oils, waste and water, per-fuel quantities and capacities, engine rating figures, sulphur
 * values, drafts, an ETA and the passage date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PreviousSeaPassageDetails
    {
        /// <summary>
        /// Member types differ: distances, fuels and capacities are float?, most ROBs and engine
        /// figures are decimal?, and VesMinDrft is double?. C# has no implicit conversion between
        /// decimal and float or double, so arithmetic across these groups needs explicit casts.
        /// </summary>
        [DataMember]
        public float? DistanceTravelled { get; set; }
        [DataMember]
        public float? CharterSpeed { get; set; }
        [DataMember]
        public float? TotalDistance { get; set; }
        [DataMember]
        public float? DistanceToGo { get; set; }
        /// <summary>
        /// These ROB values are decimal?, while FwTech is float?. Adding FwRob and FwTech needs a
        /// cast, such as FwRob + (decimal?)FwTech.
        /// </summary>
        [DataMember]
        public decimal? ClyLubeOilRob { get; set; }
        [DataMember]
        public decimal? CrankCaseRob { get; set; }
        [DataMember]
        public decimal? AuxLubOilRob { get; set; }
        [DataMember]
        public decimal? GeneralLubOilRob { get; set; }
        [DataMember]
        public decimal? SludgeRob { get; set; }
        [DataMember]
        public decimal? SlopRob { get; set; }
        [DataMember]
        public decimal? BilgeRob { get; set; }
        [DataMember]
        public decimal? SewageRob { get; set; }
        [DataMember]
        public decimal? FwRob { get; set; }
        [DataMember]
        public float? FwTech { get; set; }
        [DataMember]
        public float? TotalRev { get; set; }
        [DataMember]
        public DateTime? SpaDate { get; set; }
        [DataMember]
        public float? VesPropellerPitch { get; set; }
        [DataMember]
        public decimal? AtmosphericPressure { get; set; }
        /// <summary>
        /// Fo, Lsfo, Go and Do are float?, while Lng and LngCargo are decimal?. Each of these names
        /// reappears below with a Capacity suffix.
        /// </summary>
        [DataMember]
        public float? Fo { get; set; }
        [DataMember]
        public float? Lsfo { get; set; }
        [DataMember]
        public float? Go { get; set; }
        [DataMember]
        public float? Do { get; set; }
        [DataMember]
        public decimal? Lng { get; set; }
        [DataMember]
        public decimal? LngCargo { get; set; }
        /// <summary>
        /// Capacities are float?, which keeps about seven significant digits, so a capacity of
        /// 123456.78 is held as 123456.78125.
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
        public float? LpgPropaneCapacity { get; set; }
        [DataMember]
        public float? LpgButaneCapacity { get; set; }
        [DataMember]
        public float? LngCargoCapacity { get; set; }
        [DataMember]
        public float? BilgeCapacity { get; set; }
        [DataMember]
        public float? SludgeCapacity { get; set; }
        [DataMember]
        public float? SlopCapacity { get; set; }
        [DataMember]
        public float? SewageCapacity { get; set; }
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
        public decimal? DistByEngine { get; set; }
        /// <summary>
        /// VesMinDrft is the only double? member. Float values widen to double implicitly, but
        /// mixing it with decimal? members needs a cast.
        /// </summary>
        [DataMember]
        public double? VesMinDrft { get; set; }
        /// <summary>
        /// MCR, NCR and their Revolution members are decimal? and are only carried here, not
        /// computed.
        /// </summary>
        [DataMember]
        public decimal? MCR { get; set; }
        [DataMember]
        public decimal? MCRRevolution { get; set; }
        [DataMember]
        public decimal? NCR { get; set; }
        [DataMember]
        public decimal? NCRRevolution { get; set; }
        [DataMember]
        public decimal? ElectricalLoad { get; set; }
        [DataMember]
        public float? TotalTimeSailedD { get; set; }
        /// <summary>
        /// Sulphur values are float? per fuel and stay null when not supplied, separate from 0.
        /// </summary>
        [DataMember]
        public float? FoSulphur { get; set; }
        [DataMember]
        public float? GoSulphur { get; set; }
        [DataMember]
        public float? DoSulphur { get; set; }
        [DataMember]
        public float? LsfoSulphur { get; set; }
        /// <summary>
        /// These drafts are float?, while PortDraftDetail holds its drafts as decimal?, so copying
        /// between the two needs an explicit cast.
        /// </summary>
        [DataMember]
        public float? FwdDraft { get; set; }
        [DataMember]
        public float? AftDraft { get; set; }
        [DataMember]
        public float? MidDraft { get; set; }
        [DataMember]
        public DateTime? EtaDate { get; set; }
        /// <summary>
        /// The grey water ROB is decimal? and its capacity is float?. A ratio such as 30 over 120,
        /// giving 0.25, needs a cast before dividing.
        /// </summary>
        [DataMember]
        public decimal? RobSewageGreyWater { get; set; }
        [DataMember]
        public float? SewageCapacityGreyWater { get; set; }
    }
}
