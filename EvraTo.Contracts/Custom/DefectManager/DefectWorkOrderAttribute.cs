/*
 * Serializable attribute row of four strings: LookupCode, DalId, a display name and a short code,
 * each null when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectWorkOrderAttribute
    {
        [DataMember]
        public string LookupCode { get; set; }
        [DataMember]
        public string DalId { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public string AttributeShortCode { get; set; }
    }
}
