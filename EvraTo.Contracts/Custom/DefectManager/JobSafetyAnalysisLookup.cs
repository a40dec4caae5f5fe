/*
 * Serializable lookup row of five strings: job name, job id, reference number, status and system
 * area. DefectReportWorkOrderSummary.JSADetail holds one.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class JobSafetyAnalysisLookup
    {
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string RefNo { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
    }
}
