/*
 * Request with a vessel id and two flags; the underscore in Ves_Id is part of the wire name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionTypeDetailRequest
    {
        [DataMember]
        public string Ves_Id { get; set; }
        [DataMember]
        public bool IsManualCreation { get; set; }
        [DataMember]
        public bool IsVesselMappingEnabled { get; set; }
    }
}
