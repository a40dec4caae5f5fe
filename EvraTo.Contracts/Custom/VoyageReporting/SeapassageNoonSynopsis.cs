/*
 * Carries one noon synopsis row for serialization: effect, course, speed and distance figures as
 * decimal, a FromDate and ToDate span, a TimeDifference and a TypeId string.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class SeapassageNoonSynopsis
    {
        [DataMember]
        public decimal? Effect { get; set; }
        [DataMember]
        public decimal? Course { get; set; }
        [DataMember]
        public decimal? SpeedOverGround { get; set; }
        [DataMember]
        public decimal? MasterOrderedSpeed { get; set; }
        [DataMember]
        public decimal? AvgSpeed { get; set; }
        [DataMember]
        public decimal? DistanceByEngine { get; set; }
        [DataMember]
        public decimal? DistanceOnPassage { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        /// <summary>
        /// TimeDifference is a decimal rather than a TimeSpan and is stored as given; nothing here
        /// computes it from FromDate and ToDate.
        /// </summary>
        [DataMember]
        public decimal? TimeDifference { get; set; }
        [DataMember]
        public string TypeId { get; set; }
    }
}
