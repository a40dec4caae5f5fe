/*
 * Holds one extreme record for a vessel as a data contract: its type and category, the MMSI, pitch
 * and roll, and the receive time. Pitch, roll and the time are nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class AutoLogInemoextremeDetails
    {
        [DataMember]
        public string AieExtremeType { get; set; }
        [DataMember]
        public string AieId { get; set; }
        [DataMember]
        public string AieExtremeCategory { get; set; }
        [DataMember]
        public string AieMmsi { get; set; }
        [DataMember]
        public decimal? AiePitch { get; set; }
        [DataMember]
        public DateTime? AieReceivedDateTime { get; set; }
        [DataMember]
        public decimal? AieRoll { get; set; }
    }
}
