/*
 * Carries a report's slip, revolution and power output figures: per-plant power output, RPM, main
 * engine load, propeller pitch and reefer cargo. Every member is nullable and serialized. Most are
 * float, but CargoReefer, MainEngineLoad, SpaAvgBhp and SpaSfoc are decimal.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class NoonReportSlipAndPowerOutput
    {
        [DataMember]
        public decimal? CargoReefer { get; set; }
        /// <summary>
        /// CounterRollover is a nullable byte (0 through 255), while CounterRolloverAt beside it is
        /// a float. TotRev, TotRev1 and TotRev2 are three separate float members.
        /// </summary>
        [DataMember]
        public byte? CounterRollover { get; set; }
        [DataMember]
        public float? CounterRolloverAt { get; set; }
        [DataMember]
        public decimal? MainEngineLoad { get; set; }
        [DataMember]
        public float? ObsSlip { get; set; }
        [DataMember]
        public float? PowerOutputDieselEng { get; set; }
        [DataMember]
        public float? PowerOutputMe { get; set; }
        [DataMember]
        public float? PowerOutputShaftGen { get; set; }
        [DataMember]
        public float? PowerOutputTurbGen { get; set; }
        [DataMember]
        public float? Rpm { get; set; }
        [DataMember]
        public decimal? SpaAvgBhp { get; set; }
        [DataMember]
        public decimal? SpaSfoc { get; set; }
        [DataMember]
        public float? TotRev { get; set; }
        [DataMember]
        public float? TotRev1 { get; set; }
        [DataMember]
        public float? TotRev2 { get; set; }
        [DataMember]
        public float? TrueSlip { get; set; }
        [DataMember]
        public int? VesCountFit { get; set; }
        [DataMember]
        public float? VesPropellerPitch { get; set; }
    }
}
