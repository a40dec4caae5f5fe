/*
 * One linked part row returned for a linked-part query. It holds two ids, the maker reference
 * number, and the part's name, id and type as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSInventory
{
    [DataContract]
    public class LinkedPartResponse
    {
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string MakerRefNo { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PartId { get; set; }
        [DataMember]
        public string PartType { get; set; }
    }
}
