/*
 * Carries a vessel ID plus attribute types given both as enum values in AttributeType and as
 * string IDs in AttributeTypeIds; either list may be null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetVesselSpecificAttributesRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<global::EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType> AttributeType { get; set; }
        [DataMember]
        public List<string> AttributeTypeIds { get; set; }
    }
}
