/*
 * Holds seven non-nullable bool flags in one serializable response; each is always present on the
 * wire and defaults to false, so an unset flag looks the same as an explicit false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSJobs
{
    [DataContract]
    public class WorkOrderRequiredFlagsResponse
    {
        [DataMember]
        public bool ApproverRequired { get; set; }
        [DataMember]
        public bool CertificationAndTrainingRequired { get; set; }
        [DataMember]
        public bool HSEAssessmentRequired { get; set; }
        [DataMember]
        public bool IsJsaPermitRequired { get; set; }
        [DataMember]
        public bool IsJsaRequired { get; set; }
        [DataMember]
        public bool OfficeApprovalRequired { get; set; }
        [DataMember]
        public bool ToolsAndJigsRequired { get; set; }
    }
}
