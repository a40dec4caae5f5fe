/*
 * Holds a vessel id and name, a CoyId, a user id and a responsibility type id, all as strings.
 */
using System.Runtime.Serialization;

namespace Sdcontracts.DtoClasses
{
    [DataContract]
    public class VesselResponsibilityService
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string VesselResponsibilityTypeId { get; set; }
    }
}
