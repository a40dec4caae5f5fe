using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class GetFixedAssetSubclassRequest
    {
        [DataMember]
        public string AssetClassId { get; set; }
        [DataMember]
        public bool IsForVessel { get; set; }
    }
}
