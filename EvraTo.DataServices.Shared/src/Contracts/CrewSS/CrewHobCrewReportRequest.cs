/*
 * Identifies a report by CplId, HrpId and UsrId and narrows it to a list of vessel ids. Every id
 * travels as a string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.CrewSS
{
    [DataContract]
    public class CrewHobCrewReportRequest
    {
        [DataMember]
        public string CplId { get; set; }
        [DataMember]
        public string HrpId { get; set; }
        [DataMember]
        public string UsrId { get; set; }
        [DataMember]
        public List<string> VesselIds { get; set; }
    }
}
