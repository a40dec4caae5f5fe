/*
 * Carries one vessel ID together with VlkIds strings and a list of VesselSpecificAttributeType
 * enum values; either list deserializes as null if the sender omits it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetVesselSpecificAttributeValuesRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<string> VlkIds { get; set; }
        [DataMember]
        public List<global::EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType> Attributes { get; set; }
    }
}
