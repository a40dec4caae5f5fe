/*
 * Holds one attribute lookup row: its HdaId, attribute name, lookup code, detail, short code and
 * description, all strings that are null when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HotelDefectAttributeDetail
    {
        [DataMember]
        public string HdaId { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public string LookupCode { get; set; }
        [DataMember]
        public string AttributeDetail { get; set; }
        [DataMember]
        public string AttributeShortCode { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
