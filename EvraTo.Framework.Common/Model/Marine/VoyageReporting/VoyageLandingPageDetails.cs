/*
 * Collects voyage landing page data for one vessel and position into a single data contract. It
 * covers charter estimates and consumption, port and event dates with statuses, alert flags,
 * counts, Rob and capacity figures, ratings, position, and two nested lists. Nearly every value is
 * nullable so the producer can leave unknown figures empty, while the few plain bool and decimal
 * members default to false and 0 when absent. Member names mix styles, and each is used unchanged
 * as the wire name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class VoyageLandingPageDetails
    {
        /// <summary>
        /// The Charterest consumption fields sit beside the matching DOConsumption, FOConsumption,
        /// GOConsumption and LSFOConsumption values. All are decimal?, so comparing an estimate
        /// with its counterpart needs both to be non-null.
        /// </summary>
        [DataMember]
        public decimal? CharterestLNGCons { get; set; }
        [DataMember]
        public decimal? CharterestDoCons { get; set; }
        [DataMember]
        public decimal? CharterestFoCons { get; set; }
        [DataMember]
        public decimal? CharterestGoCons { get; set; }
        [DataMember]
        public decimal? CharterestLsFoCons { get; set; }
        [DataMember]
        public decimal? DOConsumption { get; set; }
        [DataMember]
        public decimal? FOConsumption { get; set; }
        [DataMember]
        public decimal? GOConsumption { get; set; }
        [DataMember]
        public decimal? LSFOConsumption { get; set; }
        /// <summary>
        /// AvgSpeed and CharterSpeed are both decimal?, so under C# lifted arithmetic any
        /// difference between them is null when either one is missing.
        /// </summary>
        [DataMember]
        public decimal? AvgSpeed { get; set; }
        [DataMember]
        public decimal? CharterSpeed { get; set; }
        [DataMember]
        public DateTime? EospDate { get; set; }
        /// <summary>
        /// HasNextPortAlert, HasToPortAlert and HasFromPortAlert are three-state bool? values; a
        /// test such as == true treats null the same as false.
        /// </summary>
        [DataMember]
        public bool? HasNextPortAlert { get; set; }
        [DataMember]
        public bool? HasToPortAlert { get; set; }
        [DataMember]
        public string NextCntCode { get; set; }
        [DataMember]
        public DateTime? NextPortDate { get; set; }
        [DataMember]
        public string NextPortName { get; set; }
        /// <summary>
        /// PLA_ID, VES_ID and POS_ID use upper-case names with underscores. Data contract member
        /// names are matched case-sensitively, so these do not line up with PlaId, VesId or PosId
        /// on other contracts.
        /// </summary>
        [DataMember]
        public string PLA_ID { get; set; }
        [DataMember]
        public string ToCntCode { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string ToPortName { get; set; }
        /// <summary>
        /// Port ids, names, country codes and priority ids are held separately for the from, to and
        /// next ports, and each group is spread across the class.
        /// </summary>
        [DataMember]
        public string NextPortId { get; set; }
        [DataMember]
        public string ToPortId { get; set; }
        [DataMember]
        public string VES_ID { get; set; }
        [DataMember]
        public decimal? DivisionFactor { get; set; }
        [DataMember]
        public string VesselImoNumber { get; set; }
        [DataMember]
        public bool? IsPortBadWeather { get; set; }
        [DataMember]
        public string CharterId { get; set; }
        [DataMember]
        public string FromPortId { get; set; }
        [DataMember]
        public bool? HasFromPortAlert { get; set; }
        [DataMember]
        public int? Deadweight { get; set; }
        [DataMember]
        public decimal? GrossTonnage { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        /// <summary>
        /// HasDailyOrder, HasVoyageOrder and CIIWithCorrection are plain bools, so a payload that
        /// omits them reads as false, and that cannot be told apart from an explicit false.
        /// </summary>
        [DataMember]
        public bool HasDailyOrder { get; set; }
        [DataMember]
        public bool HasVoyageOrder { get; set; }
        [DataMember]
        public bool CIIWithCorrection { get; set; }
        /// <summary>
        /// The Awt confirmation and sign-off counts are int?, so null stands apart from a count of
        /// zero.
        /// </summary>
        [DataMember]
        public int? AwtVesselConfirmationCount { get; set; }
        [DataMember]
        public int? AwtOfficeConfirmationCount { get; set; }
        [DataMember]
        public string VerifiedByCrwName { get; set; }
        [DataMember]
        public string VerifiedByRnk { get; set; }
        [DataMember]
        public string PortCallSourceName { get; set; }
        [DataMember]
        public string NextPortCallSourceName { get; set; }
        [DataMember]
        public int? AwtSignOffCount { get; set; }
        [DataMember]
        public string AssignedToName { get; set; }
        [DataMember]
        public string AssignedToId { get; set; }
        /// <summary>
        /// DaughterCount sits with the IsDaugher and IsMother flags. Both flags are plain bools,
        /// and nothing here prevents both from being true at once.
        /// </summary>
        [DataMember]
        public int? DaughterCount { get; set; }
        [DataMember]
        public bool IsDaugher { get; set; }
        [DataMember]
        public bool IsMother { get; set; }
        [DataMember]
        public string FromPortPriorityId { get; set; }
        [DataMember]
        public string ToPortPriorityId { get; set; }
        [DataMember]
        public string NextPortPriorityId { get; set; }
        [DataMember]
        public string POS_ID { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public string PosType { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string FromPortName { get; set; }
        [DataMember]
        public string FromCntCode { get; set; }
        [DataMember]
        public string CharterCompany { get; set; }
        [DataMember]
        public string CharterVesselCode { get; set; }
        [DataMember]
        public string CharterNumber { get; set; }
        [DataMember]
        public string CharterType { get; set; }
        [DataMember]
        public int? CharterVoyage { get; set; }
        [DataMember]
        public string CharterSwellLengthDesc { get; set; }
        [DataMember]
        public string CharterWindForceDesc { get; set; }
        [DataMember]
        public int? CharterWindForceScale { get; set; }
        [DataMember]
        public string CharterSwellLengthId { get; set; }
        /// <summary>
        /// Berth, unberth, Faop and Eosp each have a nullable date and a separate status string.
        /// The class does not check that a status agrees with whether its date is set.
        /// </summary>
        [DataMember]
        public DateTime? BerthDate { get; set; }
        [DataMember]
        public DateTime? UnBerthDate { get; set; }
        [DataMember]
        public DateTime? FaopDate { get; set; }
        [DataMember]
        public string EospStatus { get; set; }
        [DataMember]
        public string BerthStatus { get; set; }
        [DataMember]
        public string UnBerthStatus { get; set; }
        [DataMember]
        public string FaopStatus { get; set; }
        /// <summary>
        /// The ME, DG, TG, FWG and SG counts are independent nullable integers, one for each kind.
        /// </summary>
        [DataMember]
        public int? MECount { get; set; }
        [DataMember]
        public int? DGCount { get; set; }
        [DataMember]
        public int? TGCount { get; set; }
        [DataMember]
        public int? FWGCount { get; set; }
        [DataMember]
        public int? SGCount { get; set; }
        /// <summary>
        /// The Rob values and the Capacity values come in matching kinds, all decimal?. Any ratio
        /// of one to the other must handle a null or zero capacity, because decimal division by
        /// zero throws DivideByZeroException.
        /// </summary>
        [DataMember]
        public decimal? DomesticFWRob { get; set; }
        [DataMember]
        public decimal? TechnicalFWRob { get; set; }
        [DataMember]
        public decimal? SludgeRob { get; set; }
        /// <summary>
        /// TotalDistance is a plain decimal that defaults to 0 when omitted. DistanceTravelled is
        /// decimal? and RemainingDistance is float?, so combining RemainingDistance with either
        /// needs an explicit cast between float and decimal.
        /// </summary>
        [DataMember]
        public decimal TotalDistance { get; set; }
        [DataMember]
        public decimal? BilgeRob { get; set; }
        [DataMember]
        public decimal? SlopsRob { get; set; }
        [DataMember]
        public decimal? SewageRob { get; set; }
        [DataMember]
        public float? RemainingDistance { get; set; }
        [DataMember]
        public decimal? DistanceTravelled { get; set; }
        [DataMember]
        public decimal? FWDomesticCapacity { get; set; }
        [DataMember]
        public decimal? FWTechnicalCapacity { get; set; }
        [DataMember]
        public decimal? BilgeCapacity { get; set; }
        [DataMember]
        public decimal? SludgeCapacity { get; set; }
        [DataMember]
        public decimal? SlopCapacity { get; set; }
        [DataMember]
        public decimal? SewageCapacity { get; set; }
        [DataMember]
        public string VesselProfileType { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselDescription { get; set; }
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        [DataMember]
        public bool? IsNextPositionAvailable { get; set; }
        /// <summary>
        /// The Voi, GHG and CII rating groups each carry a value or grade alongside display colours
        /// stored as strings. The colours are passed through as text and are not validated here.
        /// </summary>
        [DataMember]
        public int? VoiRatingValue { get; set; }
        [DataMember]
        public string VoiRatingColor { get; set; }
        [DataMember]
        public string VoiRatingId { get; set; }
        [DataMember]
        public string VoiRatingImpact { get; set; }
        [DataMember]
        public decimal? RightShipValue { get; set; }
        [DataMember]
        public string GHGRating { get; set; }
        [DataMember]
        public string GHGRatingBackgroundColor { get; set; }
        [DataMember]
        public string GHGRatingFontColor { get; set; }
        [DataMember]
        public decimal? CIIRatingValue { get; set; }
        [DataMember]
        public string CIIRatingGrade { get; set; }
        [DataMember]
        public string CIIRatingColor { get; set; }
        [DataMember]
        public decimal? CIIAttainedValue { get; set; }
        [DataMember]
        public string PLKIDRecordType { get; set; }
        [DataMember]
        public DateTime? LastestEventDate { get; set; }
        [DataMember]
        public bool? IsAgentAvailable { get; set; }
        /// <summary>
        /// Position comes as whole-number degree and minute parts plus a direction string for each
        /// axis. Because LantitudeMinute and LongitudeMinute are int?, they cannot hold fractions
        /// of a minute.
        /// </summary>
        [DataMember]
        public int? LantitudeDegree { get; set; }
        [DataMember]
        public int? LantitudeMinute { get; set; }
        [DataMember]
        public string LantitudeDirection { get; set; }
        [DataMember]
        public int? LongitudeDegree { get; set; }
        [DataMember]
        public int? LongitudeMinute { get; set; }
        [DataMember]
        public string LongitudeDirection { get; set; }
        [DataMember]
        public bool? IsDelay { get; set; }
        [DataMember]
        public string SecurityLevel { get; set; }
        [DataMember]
        public decimal? LNGConsumption { get; set; }
        [DataMember]
        public decimal? LNGCargoConsumption { get; set; }
        [DataMember]
        public decimal? FORob { get; set; }
        [DataMember]
        public decimal? LSFORob { get; set; }
        [DataMember]
        public decimal? DORob { get; set; }
        [DataMember]
        public decimal? GORob { get; set; }
        [DataMember]
        public decimal? LNGRob { get; set; }
        [DataMember]
        public decimal? LNGCargoRob { get; set; }
        [DataMember]
        public decimal? FoCapacity { get; set; }
        [DataMember]
        public decimal? LSFOCapacity { get; set; }
        [DataMember]
        public decimal? DOCapacity { get; set; }
        [DataMember]
        public decimal? GOCapacity { get; set; }
        [DataMember]
        public decimal? LNGCapacity { get; set; }
        [DataMember]
        public decimal? LNGCargoCapacity { get; set; }
        [DataMember]
        public DateTime? LastVerifiedEventDate { get; set; }
        [DataMember]
        public DateTime? VerifiedOn { get; set; }
        /// <summary>
        /// FuelConsumptionDetails and WeatherDetail nest element types from the VesselDashboard
        /// model namespace. Those types must themselves be serializable for this contract to
        /// serialize, and either list may be null or empty.
        /// </summary>
        [DataMember]
        public List<VoyageFuelConsumptionDetails> FuelConsumptionDetails { get; set; }
        [DataMember]
        public List<VoyageActivityBadWeatherDetail> WeatherDetail { get; set; }
    }
}
