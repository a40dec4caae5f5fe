/*
 * HOB report summary row: HrpId and CplId with the IsHobReportActive and IsReportForExtraCrew
 * flags, each false when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class HobGroupReportsDetailsResponse
    {
        [DataMember]
        public string HrpId { get; set; }
        [DataMember]
        public bool IsHobReportActive { get; set; }
        [DataMember]
        public string CplId { get; set; }
        [DataMember]
        public bool IsReportForExtraCrew { get; set; }
    }
}
