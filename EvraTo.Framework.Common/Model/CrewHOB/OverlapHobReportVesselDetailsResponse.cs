/*
 * Lists VesselIds against one ParentHrpId. The list is null, not empty, when the member is absent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewHOB
{
    [DataContract]
    public class OverlapHobReportVesselDetailsResponse
    {
        [DataMember]
        public List<string> VesselIds { get; set; }
        [DataMember]
        public string ParentHrpId { get; set; }
    }
}
