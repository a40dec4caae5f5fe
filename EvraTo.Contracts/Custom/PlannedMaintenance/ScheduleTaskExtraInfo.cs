/*
 * Extra settings for a schedule task, carried in ScheduleTask.ExtraInfo: an optional
 * external-contractor flag, several identifiers with GrdName, and a job survey code.
 * ExternalContractorRequired is bool?, so null stays distinct from false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ScheduleTaskExtraInfo
    {
        [DataMember]
        public bool? ExternalContractorRequired { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string GrdId { get; set; }
        [DataMember]
        public string MlaSourceId { get; set; }
        [DataMember]
        public string TtcId { get; set; }
        [DataMember]
        public string GrdName { get; set; }
        [DataMember]
        public string CbtId { get; set; }
        [DataMember]
        public string JobSurveyCode { get; set; }
    }
}
