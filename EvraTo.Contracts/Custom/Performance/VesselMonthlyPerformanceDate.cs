/*
 * Describes one monthly performance entry with its load indicator, id, date and cargo type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Performance
{
    [DataContract]
    public class VesselMonthlyPerformanceDate
    {
        [DataMember]
        public decimal LoadIndicator { get; set; }
        [DataMember]
        public string MonthlyPerformanceId { get; set; }
        /// <summary>
        /// The date is carried as a string, not a DateTime, so it needs parsing before it can be
        /// sorted or compared chronologically.
        /// </summary>
        [DataMember]
        public string MonthPerformanceDate { get; set; }
        [DataMember]
        public string CargoType { get; set; }
    }
}
