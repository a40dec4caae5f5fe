/*
 * One category with a string id, a name, a ParentId string and an Image string; nothing here
 * checks that ParentId matches any CategoryId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Belvito
{
    [DataContract]
    public class BelvitoCategoryDetail
    {
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        [DataMember]
        public string Image { get; set; }
    }
}
