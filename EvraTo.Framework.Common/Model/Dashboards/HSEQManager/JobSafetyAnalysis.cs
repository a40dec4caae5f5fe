using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    /// <summary>
    /// Number of job safety analyses at one risk factor, for the HSEQ manager dashboard.
    /// </summary>
    [DataContract]
    public class JobSafetyAnalysis
    {
        [DataMember]
        public string RiskFactorDescription { get; set; }

        [DataMember]
        public int RiskNumber { get; set; }
    }
}
