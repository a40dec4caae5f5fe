using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class OilMajorVetting
    {
        [DataMember]
        public string AverageFindingsPerInspection { get; set; }
        [DataMember]
        public string SixMonthRollingAverageFindingsPerInspection { get; set; }
        [DataMember]
        public string TotalInspections { get; set; }
    }
}
