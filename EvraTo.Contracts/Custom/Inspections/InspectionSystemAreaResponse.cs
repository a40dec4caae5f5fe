/*
 * Response that pairs an id string with a display name, and both are sent under their property
 * names.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionSystemAreaResponse
    {
        [DataMember]
        public string NtyId { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
}
