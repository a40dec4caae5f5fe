/*
 * One linked component row returned for a linked-component query: two ids, the maker and the
 * component name, all strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSComponent
{
    [DataContract]
    public class LinkedComponentResponse
    {
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
    }
}
