using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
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
