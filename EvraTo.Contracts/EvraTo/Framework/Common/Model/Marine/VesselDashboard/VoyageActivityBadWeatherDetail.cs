/*
 * Distances, a bad-weather flag and a passage-break flag for one voyage activity entry, identified
 * by SpaId and SpaDate, as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDashboard
{
    [DataContract]
    public class VoyageActivityBadWeatherDetail
    {
        /// <summary>
        /// Both distances are nullable, so a missing value is null, not 0.
        /// </summary>
        [DataMember]
        public decimal? DistanceOnPassage { get; set; }
        [DataMember]
        public decimal? DistanceLog { get; set; }
        [DataMember]
        public bool BadWeatherAlert { get; set; }
        [DataMember]
        public bool IsBreakInPassage { get; set; }
        [DataMember]
        public DateTime? SpaDate { get; set; }
        [DataMember]
        public string SpaId { get; set; }
    }
}
