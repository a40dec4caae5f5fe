/*
 * Request that carries an inspection type id and a vessel id as two serialized string members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionSystemAreaRequest
    {
        [DataMember]
        public string InspectionTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
