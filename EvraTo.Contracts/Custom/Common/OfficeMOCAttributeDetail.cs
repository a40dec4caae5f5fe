/*
 * Pairs an attribute id with its description text as a two-string data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class OfficeMOCAttributeDetail
    {
        [DataMember]
        public string MoaId { get; set; }
        [DataMember]
        public string AttributeDescription { get; set; }
    }
}
