/*
 * Carries a voyage summary of fuel, emission, speed, slip, trim, utilisation, hours and
 * design-target figures. Every numeric member is nullable, so an unset figure stays null and is
 * not confused with a measured zero. The members mix float and decimal types.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class VoyageSummarySeemp
    {
        [DataMember]
        public string PlaId { get; set; }
        /// <summary>
        /// SvsCerificateEEDI is a decimal, while most of the Svs figures are floats.
        /// </summary>
        [DataMember]
        public decimal? SvsCerificateEEDI { get; set; }
        /// <summary>
        /// The SvsDer and SvsDes members mostly come in pairs (Mesfoc, Slip, Trim, Aeutilise, Co2,
        /// Eeoi, El, ShftUtilise, TurbUtilise), but the pairs do not always share a type.
        /// </summary>
        [DataMember]
        public float? SvsDerMesfoc { get; set; }
        [DataMember]
        public decimal? CO2Emission { get; set; }
        [DataMember]
        public decimal? DesignTargetCO2Emission { get; set; }
        [DataMember]
        public decimal? DesignTargetEEOI { get; set; }
        [DataMember]
        public decimal? EEOIRollingAverage { get; set; }
        [DataMember]
        public float? SvsDerSlip { get; set; }
        [DataMember]
        public float? SvsDerTrim { get; set; }
        [DataMember]
        public float? SvsDesMesfoc { get; set; }
        [DataMember]
        public float? SvsDesSlip { get; set; }
        [DataMember]
        public float? SvsVoyHrs { get; set; }
        [DataMember]
        public float? CharterSpeed { get; set; }
        [DataMember]
        public decimal? MCR { get; set; }
        [DataMember]
        public float? SvdEngineLoad { get; set; }
        /// <summary>
        /// The five Svd consumption members are floats, while SvdLNGCargoConsumption further down
        /// is a decimal.
        /// </summary>
        [DataMember]
        public float? SvdHFOConsumption { get; set; }
        [DataMember]
        public float? SvdLFOConsumption { get; set; }
        [DataMember]
        public float? SvdLNGConsumption { get; set; }
        [DataMember]
        public float? SvdMDOConsumption { get; set; }
        [DataMember]
        public float? SvdMGOConsumption { get; set; }
        [DataMember]
        public float? SvsAncHrs { get; set; }
        [DataMember]
        public float? SvsCargo { get; set; }
        [DataMember]
        public float? SvsDerAeutilise { get; set; }
        [DataMember]
        public float? SvsDerCo2 { get; set; }
        [DataMember]
        public float? SvsDerEeoi { get; set; }
        [DataMember]
        public float? SvsDerEl { get; set; }
        [DataMember]
        public float? SvsDerShftUtilise { get; set; }
        [DataMember]
        public float? SvsDerSludge { get; set; }
        [DataMember]
        public float? SvsDerTurbUtilise { get; set; }
        [DataMember]
        public float? SvsDesAeutilise { get; set; }
        [DataMember]
        public float? SvsDesCo2 { get; set; }
        [DataMember]
        public float? SvsDesEeoi { get; set; }
        /// <summary>
        /// SvsDesEl, SvsDesShftUtilise and SvsDesTurbUtilise are decimals, but their SvsDer
        /// partners are floats, so copying between them needs an explicit cast either way. A float
        /// keeps only about seven significant digits: 1234567.89 stored as a float becomes
        /// 1234567.875.
        /// </summary>
        [DataMember]
        public decimal? SvsDesEl { get; set; }
        [DataMember]
        public decimal? SvsDesShftUtilise { get; set; }
        [DataMember]
        public float? SvsDesTrim { get; set; }
        [DataMember]
        public decimal? SvsDesTurbUtilise { get; set; }
        [DataMember]
        public float? SvsShaftHrs { get; set; }
        [DataMember]
        public float? SvsSludge { get; set; }
        [DataMember]
        public float? SvsSpeed { get; set; }
        [DataMember]
        public float? SvsTurbHrs { get; set; }
        [DataMember]
        public decimal? SvsWndDir { get; set; }
        [DataMember]
        public decimal? SvsWndFrce { get; set; }
        [DataMember]
        public decimal? NCR { get; set; }
        /// <summary>
        /// This LNG member is a decimal, unlike the float SvdLNGConsumption above.
        /// </summary>
        [DataMember]
        public decimal? SvdLNGCargoConsumption { get; set; }
        [DataMember]
        public float? SvsBoilCons { get; set; }
        [DataMember]
        public float? SvsDerCo2Pm { get; set; }
        /// <summary>
        /// SvsEmissionAsPerDist and SvsTransportation are decimals, like CO2Emission.
        /// </summary>
        [DataMember]
        public decimal? SvsEmissionAsPerDist { get; set; }
        [DataMember]
        public decimal? SvsTransportation { get; set; }
    }
}
