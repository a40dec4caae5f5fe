/*
 * Pairs a waste discharge detail with garbage-specific values: volume, voyage, category, distance
 * from land, incineration, and berth.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class GarbageDischargeDetail
    {
        [DataMember]
        public WasteDischargeDetail WasteDischargeDetail { get; set; }
        /// <summary>
        /// Volume and distance are nullable decimals, so missing values stay null instead of 0.
        /// </summary>
        [DataMember]
        public decimal? DischargeVolume { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public decimal? DistanceFromNearestLand { get; set; }
        /// <summary>
        /// This nullable bool has three states: true, false, or null when it is not set.
        /// </summary>
        [DataMember]
        public bool? IsIncinerated { get; set; }
        [DataMember]
        public string EgdId { get; set; }
        [DataMember]
        public string EntId { get; set; }
        [DataMember]
        public string CategoryDescription { get; set; }
        [DataMember]
        public string BerthName { get; set; }
    }
}
