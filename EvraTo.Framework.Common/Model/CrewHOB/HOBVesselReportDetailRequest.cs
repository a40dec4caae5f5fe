/*
 * Paged request scoped by CmpCellId. ReportStatusIds is one string despite its plural name, and
 * this class sets no format for joining several ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class HOBVesselReportDetailRequest
    {
        [DataMember]
        public string CmpCellId { get; set; }
        [DataMember]
        public string ReportStatusIds { get; set; }
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
    }
}
