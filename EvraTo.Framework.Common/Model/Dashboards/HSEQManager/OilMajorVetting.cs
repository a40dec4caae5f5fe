/*
 * Holds oil major vetting figures: overall and six-month rolling findings per inspection, and
 * total inspections. Each is nullable, so a missing figure stays null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class OilMajorVetting
    {
        [DataMember]
        public double? AverageFindingsPerInspection { get; set; }
        [DataMember]
        public double? SixMonthRollingAverageFindingsPerInspection { get; set; }
        [DataMember]
        public int? TotalInspections { get; set; }
    }
}
