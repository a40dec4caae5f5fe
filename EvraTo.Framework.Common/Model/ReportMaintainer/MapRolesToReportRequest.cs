/*
 * Request data contract pairing one ReportId with a list of RoleIds, which is null when not sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ReportMaintainer
{
    [DataContract]
    public class MapRolesToReportRequest
    {
        [DataMember]
        public string ReportId { get; set; }
        [DataMember]
        public List<string> RoleIds { get; set; }
    }
}
