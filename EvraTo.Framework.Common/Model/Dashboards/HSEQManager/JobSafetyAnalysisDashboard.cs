/*
 * Holds six residual-risk counts, from very low to very high, as serializable integers. Unlike
 * JobSafetyAnalysisCountResponse, it includes the low and medium levels and has no status counts.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class JobSafetyAnalysisDashboard
    {
        [DataMember]
        public int ResidualRiskHighCount { get; set; }
        [DataMember]
        public int ResidualRiskLowCount { get; set; }
        [DataMember]
        public int ResidualRiskMediumCount { get; set; }
        [DataMember]
        public int ResidualRiskSignificantCount { get; set; }
        [DataMember]
        public int ResidualRiskVeryHighCount { get; set; }
        [DataMember]
        public int ResidualRiskVeryLowCount { get; set; }
    }
}
