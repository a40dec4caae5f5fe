/*
 * Paged request that inherits from BasePagedRequest and narrows by HobGroupId, HobReportId, HvsId
 * and VesselId. ReportStatusIds is a single string even when several ids are meant.
 */
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.BaseContracts;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class HobReportsVesselDetailsRequest : BasePagedRequest
    {
        [DataMember]
        public string HobGroupId { get; set; }
        [DataMember]
        public string ReportStatusIds { get; set; }
        [DataMember]
        public string HobReportId { get; set; }
        [DataMember]
        public string HvsId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
