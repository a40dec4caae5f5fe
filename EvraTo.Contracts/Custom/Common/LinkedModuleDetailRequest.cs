/*
 * Request contract naming a source side and a related side, each by name, by a single id and by a
 * list of ids, with IsSource as a flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class LinkedModuleDetailRequest
    {
        [DataMember]
        public string AssociationTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string RelatedToName { get; set; }
        [DataMember]
        public string SourceName { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        /// <summary>
        /// A non-nullable bool, so omitting it sends false.
        /// </summary>
        [DataMember]
        public bool IsSource { get; set; }
        [DataMember]
        public string RelatedId { get; set; }
        [DataMember]
        public List<string> SourceIds { get; set; }
        [DataMember]
        public System.Collections.Generic.List<string> RelatedIds { get; set; }
    }
}
