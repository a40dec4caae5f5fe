/*
 * Describes one marine tree node mapping: its MtnId, source id and source type, category, sub
 * category and parent. MarineVesselMappingDetail carries lists of these. MtnIsDeleted is a plain
 * bool that reads false when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Shared
{
    [DataContract]
    public class MarineTreeNodeMappingResponse
    {
        [DataMember]
        public string MtnSubCategory { get; set; }
        [DataMember]
        public string VlkIdCategory { get; set; }
        [DataMember]
        public bool MtnIsDeleted { get; set; }
        [DataMember]
        public string MtnId { get; set; }
        [DataMember]
        public string MtnSourceId { get; set; }
        [DataMember]
        public string VlkIdSourceType { get; set; }
        [DataMember]
        public string ParentId { get; set; }
    }
}
