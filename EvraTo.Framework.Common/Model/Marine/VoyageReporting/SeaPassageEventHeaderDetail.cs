/*
 * Header data for a sea-passage event as a data contract. BusinessTime, SteamTime and Utc are
 * strings, so their format is whatever the producer writes, and nothing here parses or checks
 * them.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class SeaPassageEventHeaderDetail
    {
        [DataMember]
        public string BusinessTime { get; set; }
        [DataMember]
        public string EventName { get; set; }
        /// <summary>
        /// IsIdl is a plain bool, so a payload without it reads as false.
        /// </summary>
        [DataMember]
        public bool IsIdl { get; set; }
        [DataMember]
        public decimal? NewShipTime { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public DateTime? PreviousEventDate { get; set; }
        [DataMember]
        public string SecurityLevel { get; set; }
        [DataMember]
        public DateTime? SpaDate { get; set; }
        [DataMember]
        public string SteamTime { get; set; }
        [DataMember]
        public decimal? TimeZoneClock { get; set; }
        [DataMember]
        public string Utc { get; set; }
    }
}
