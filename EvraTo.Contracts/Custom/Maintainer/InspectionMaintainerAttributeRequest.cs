using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class InspectionMaintainerAttributeRequest
    {
        [DataMember]
        public string LookupCode { get; set; }
        [DataMember]
        public string SearchTag { get; set; }
    }
}
