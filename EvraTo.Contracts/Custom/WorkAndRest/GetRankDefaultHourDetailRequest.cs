/*
 * Request naming a vessel and a department by string id, spelled DepartmentId here rather than
 * DepId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class GetRankDefaultHourDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
    }
}
