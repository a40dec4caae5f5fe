/*
 * Carries CPLId, HobReportId and IsHobReportActive. It matches MarkHobReportDetailsRequest except
 * that CPLId takes the place of HobGroupId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class SyncHOBGroupReportDetailsRequest
    {
        [DataMember]
        public string CPLId { get; set; }
        [DataMember]
        public string HobReportId { get; set; }
        [DataMember]
        public bool IsHobReportActive { get; set; }
    }
}
