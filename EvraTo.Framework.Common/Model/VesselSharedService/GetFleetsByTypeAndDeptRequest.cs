/*
 * Serializable request for fleets filtered by a department id and a fleet type id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselSharedService
{
    [DataContract]
    public class GetFleetsByTypeAndDeptRequest
    {
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string FleetTypeId { get; set; }
    }
}
