/*
 * Request contract selecting document details by source id, SsmId and DctId, either singly or as
 * lists of DctIds and source ids, with a vessel-view flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Document
{
    [DataContract]
    public class DocumentDetailRequest
    {
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public string DctId { get; set; }
        [DataMember]
        public bool IsVeselView { get; set; }
        [DataMember]
        public List<string> DctIds { get; set; }
        [DataMember]
        public System.Collections.Generic.List<string> DocumentSourceIds { get; set; }
    }
}
