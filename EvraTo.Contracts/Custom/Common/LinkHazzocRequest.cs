using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class LinkHazzocRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string AssociationType { get; set; }
        [DataMember]
        public string RelatedEntity { get; set; }
        [DataMember]
        public string SourceEntity { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public List<string> MappedHazOccs { get; set; }
    }
}
