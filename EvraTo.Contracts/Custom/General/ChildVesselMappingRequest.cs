/*
 * Links a source, given by SourceId and VlkIdSourceType, to a list of child DmIds. An absent list
 * deserializes as null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.General
{
    [DataContract]
    public class ChildVesselMappingRequest
    {
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VlkIdSourceType { get; set; }
        [DataMember]
        public List<string> ChildDmIds { get; set; }
    }
}
