/*
 * Vessel setup values as a data contract. Several figures appear twice: int? members such as Mcr,
 * Ncr and ServiceConsumptionSpeed sit beside decimal? counterparts prefixed New. The rest are
 * equipment counts, drafts and pitch settings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VoyageSetupDetails
    {
        /// <summary>
        /// The New-prefixed members are decimal? while their plain-named twins are int?. Copying a
        /// New value into the int? member needs an explicit cast that truncates toward zero, for
        /// example 85.7 becomes 85.
        /// </summary>
        [DataMember]
        public decimal? NewDailyFuelConsump { get; set; }
        [DataMember]
        public int? ServiceConsumption { get; set; }
        /// <summary>
        /// DataMember sets no Name, so the exact spelling DesignconsumptionSpeed, with its
        /// lowercase c, is the wire element name. Renaming the property breaks existing payloads.
        /// </summary>
        [DataMember]
        public float? DesignconsumptionSpeed { get; set; }
        [DataMember]
        public decimal? NewElectricalLoad { get; set; }
        [DataMember]
        public decimal? NewMcr { get; set; }
        [DataMember]
        public decimal? NewMcrRpm { get; set; }
        [DataMember]
        public decimal? NewNcr { get; set; }
        [DataMember]
        public decimal? NewNcrRpm { get; set; }
        [DataMember]
        public decimal? NewServiceConsumptionSpeed { get; set; }
        [DataMember]
        public float? DesignConsumption { get; set; }
        /// <summary>
        /// Equipment counts are int?, so null means not supplied, while 0 is a stated count.
        /// </summary>
        [DataMember]
        public int? NumberOfBoilerGenerator { get; set; }
        [DataMember]
        public int? NumberOfDieselGenerator { get; set; }
        [DataMember]
        public int? NumberOfFreshWaterGenerator { get; set; }
        [DataMember]
        public int? NumberOfMainEngine { get; set; }
        [DataMember]
        public int? NumberOfShaftGenerator { get; set; }
        [DataMember]
        public int? NumberOfTurboGenerator { get; set; }
        [DataMember]
        public int? ElectricalLoad { get; set; }
        [DataMember]
        public bool? IsProjectCargoRequired { get; set; }
        [DataMember]
        public int? Mcr { get; set; }
        [DataMember]
        public int? McrRpm { get; set; }
        [DataMember]
        public float? MeanPitch { get; set; }
        [DataMember]
        public int? Ncr { get; set; }
        [DataMember]
        public int? NcrRpm { get; set; }
        [DataMember]
        public int? NumberOfIncinerationGenerator { get; set; }
        [DataMember]
        public int? ServiceConsumptionSpeed { get; set; }
        /// <summary>
        /// The drafts here are double?, whereas VoyageReportPrevFaopDetail holds its forward, aft
        /// and mid drafts as float?. Values move from float to double implicitly but need a cast
        /// the other way.
        /// </summary>
        [DataMember]
        public double? SummerDraft { get; set; }
        [DataMember]
        public double? TropicalDraft { get; set; }
        [DataMember]
        public double? VesMinDrft { get; set; }
        [DataMember]
        public int? VesNumOfIgs { get; set; }
        [DataMember]
        public string PitchType { get; set; }
    }
}
