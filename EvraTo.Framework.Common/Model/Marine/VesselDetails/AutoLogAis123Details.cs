/*
 * Holds one received AIS position record for a vessel as a data contract, with each report field
 * as its own nullable member next to the MMSI, a record id and the receive time. Coded fields such
 * as navigational status, maneuver indicator, sync state and RAIM flag stay raw ints. This type
 * gives them no meaning and does not check their ranges.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class AutoLogAis123Details
    {
        [DataMember]
        public string AisId { get; set; }
        [DataMember]
        public decimal? AisCourseOverGround { get; set; }
        [DataMember]
        public decimal? AisLatitude { get; set; }
        [DataMember]
        public decimal? AisLongitude { get; set; }
        [DataMember]
        public int? AisManeuverIndicator { get; set; }
        [DataMember]
        public int? AisMessageType { get; set; }
        /// <summary>
        /// Held as a string, not a number, so leading zeros are kept as sent.
        /// </summary>
        [DataMember]
        public string AisMmsi { get; set; }
        [DataMember]
        public int? AisNavigationalStatus { get; set; }
        [DataMember]
        public int? AisPositionAccuracy { get; set; }
        [DataMember]
        public int? AisRaimflag { get; set; }
        [DataMember]
        public int? AisRateOfTurn { get; set; }
        [DataMember]
        public DateTime? AisReceivedDateTime { get; set; }
        [DataMember]
        public int? AisRepeatIndicator { get; set; }
        [DataMember]
        public int? AisSlotTimeout { get; set; }
        [DataMember]
        public int? AisSpare { get; set; }
        [DataMember]
        public decimal? AisSpeedOverGround { get; set; }
        [DataMember]
        public string AisSubmessage { get; set; }
        [DataMember]
        public int? AisSyncState { get; set; }
        [DataMember]
        public int? AisTrueHeading { get; set; }
    }
}
