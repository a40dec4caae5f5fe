/*
 * Request naming one inspection and one vessel by id, both as plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class GetFindingDescriptionRequest
    {
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
