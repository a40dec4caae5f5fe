/*
 * One incoterm from a search: code, name, description, ItsId and an active flag that reads false
 * when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class IncoTermsDetailSearchResponse
    {
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string ItsId { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
}
