/*
 * Report count for one ImsId and status as a serializable row; TotalReports defaults to 0 when
 * absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccStatistics
    {
        [DataMember]
        public string ImsId { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public int TotalReports { get; set; }
    }
}
