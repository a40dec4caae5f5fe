/*
 * Gathers a vessel's voyage snapshot into one serializable response. It holds vessel identity and
 * charter details, the from, to and next ports with dates and alert flags, and berth and arrival
 * milestones. It also carries distance travelled against total distance, ratings from several
 * schemes with display colours, a position split into degrees, minutes and direction, and counts
 * of landing forms and items. Weather details travel as a list of VoyageActivityBadWeatherDetail
 * items from the vessel dashboard model. Most dates and flags are nullable, while distances and
 * counts are plain values that read 0 when absent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;

namespace EvraTo.Framework.Common.Model.Marine.PMSInventory
{
    [DataContract]
    public class LandingFormOverviewResponse
    {
        [DataMember]
        public string CharterCompany { get; set; }
        [DataMember]
        public string CharterNumber { get; set; }
        [DataMember]
        public string CharterType { get; set; }
        [DataMember]
        public string CharterVesselCode { get; set; }
        [DataMember]
        public int? CharterVoyage { get; set; }
        [DataMember]
        public string FromCntCode { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string FromPortName { get; set; }
        [DataMember]
        public bool? IsDelay { get; set; }
        /// <summary>
        /// Spelled LastestEventDate. The serialized name follows the property name, so correcting
        /// the spelling changes the contract.
        /// </summary>
        [DataMember]
        public DateTime? LastestEventDate { get; set; }
        /// <summary>
        /// PLA_ID and POS_ID keep their underscore names as serialized member names.
        /// </summary>
        [DataMember]
        public string PLA_ID { get; set; }
        [DataMember]
        public string POS_ID { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        [DataMember]
        public string VesselDescription { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
        [DataMember]
        public DateTime? BerthDate { get; set; }
        /// <summary>
        /// DistanceTravelled and TotalDistance are both plain decimals that read 0 when absent, so
        /// a TotalDistance of 0 can reach consumers.
        /// </summary>
        [DataMember]
        public decimal DistanceTravelled { get; set; }
        [DataMember]
        public DateTime? EospDate { get; set; }
        [DataMember]
        public DateTime? FaopDate { get; set; }
        /// <summary>
        /// Plain bool beside the nullable next-port fields; it is false whenever the sender leaves
        /// it out.
        /// </summary>
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
        [DataMember]
        public bool? IsPortBadWeather { get; set; }
        [DataMember]
        public string NextCntCode { get; set; }
        [DataMember]
        public string NextPortName { get; set; }
        [DataMember]
        public string ToCntCode { get; set; }
        [DataMember]
        public string ToPortName { get; set; }
        [DataMember]
        public decimal TotalDistance { get; set; }
        [DataMember]
        public DateTime? UnBerthDate { get; set; }
        /// <summary>
        /// May be null when no weather details are sent.
        /// </summary>
        [DataMember]
        public List<VoyageActivityBadWeatherDetail> WeatherDetail { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselImoNumber { get; set; }
        /// <summary>
        /// The VoiRating value, colour, id and impact travel as separate fields; the colour is a
        /// plain string with no format enforced here.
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
        /// <summary>
        /// The GHG rating grade comes with separate background and font colour strings.
        /// </summary>
        [DataMember]
        public string GHGRating { get; set; }
        [DataMember]
        public string GHGRatingBackgroundColor { get; set; }
        [DataMember]
        public string GHGRatingFontColor { get; set; }
        /// <summary>
        /// The CII rating value, grade, colour and attained value are separate fields, so this
        /// class does not compute the grade from the value.
        /// </summary>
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
        public string VesselProfileType { get; set; }
        /// <summary>
        /// Four plain int counts that read 0 when omitted.
        /// </summary>
        [DataMember]
        public int LandingFormWithPortCount { get; set; }
        [DataMember]
        public int LandingFormWithoutPortCount { get; set; }
        [DataMember]
        public int LandingBasketItemCount { get; set; }
        [DataMember]
        public int ExpectedReceiveItemCount { get; set; }
        /// <summary>
        /// The position is split into nullable degree and minute ints plus a direction string. For
        /// example, 12 degrees 30 minutes arrives as LatitudeDegree 12 and LatitudeMinute 30, with
        /// no range check on minutes.
        /// </summary>
        [DataMember]
        public int? LatitudeDegree { get; set; }
        [DataMember]
        public int? LatitudeMinute { get; set; }
        [DataMember]
        public string LatitudeDirection { get; set; }
        [DataMember]
        public int? LongitudeDegree { get; set; }
        [DataMember]
        public int? LongitudeMinute { get; set; }
        [DataMember]
        public string LongitudeDirection { get; set; }
        /// <summary>
        /// Port ids sit beside the port names and country codes above; nothing here keeps an id and
        /// its name in step.
        /// </summary>
        [DataMember]
        public string FromPortId { get; set; }
        [DataMember]
        public string ToPortId { get; set; }
        [DataMember]
        public string NextPortId { get; set; }
        [DataMember]
        public DateTime? NextPortDate { get; set; }
        /// <summary>
        /// One nullable alert flag per port, matching from, to and next.
        /// </summary>
        [DataMember]
        public bool? HasFromPortAlert { get; set; }
        [DataMember]
        public bool? HasToPortAlert { get; set; }
        [DataMember]
        public bool? HasNextPortAlert { get; set; }
        [DataMember]
        public bool? IsAgentAvailable { get; set; }
        /// <summary>
        /// Milestone statuses are strings, each beside its nullable date earlier in the class.
        /// </summary>
        [DataMember]
        public string BerthStatus { get; set; }
        [DataMember]
        public string UnBerthStatus { get; set; }
        [DataMember]
        public string FaopStatus { get; set; }
        [DataMember]
        public string EospStatus { get; set; }
        [DataMember]
        public string PosType { get; set; }
    }
}
