/*
 * Maps a purchasing attribute to a lookup code, serialized as a data contract. SortOrder is a
 * string, so if it is sorted as text, "10" comes before "9".
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class PurchasingAttributeLookupCodeDetail
    {
        [DataMember]
        public string PatId { get; set; }
        [DataMember]
        public string PatDescription { get; set; }
        [DataMember]
        public string PatName { get; set; }
        [DataMember]
        public string LookupCode { get; set; }
        [DataMember]
        public string SortOrder { get; set; }
    }
}
