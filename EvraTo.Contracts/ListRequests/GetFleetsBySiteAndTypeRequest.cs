/*
 * Request for fleets filtered by department, fleet type and site, each given as a string id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.ListRequests
{
    [DataContract]
    public class GetFleetsBySiteAndTypeRequest
    {
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string FleetTypeId { get; set; }
        [DataMember]
        public string SiteId { get; set; }
    }
}
