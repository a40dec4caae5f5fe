using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class HobReportsVesselDetailsRequest
    {
        [DataMember]
        public string HobGroupId { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public string ReportStatusIds { get; set; }
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public string HobReportId { get; set; }
        [DataMember]
        public string HvsId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
