/*
 * Serializable request holding an asset class id string and the IsForVessel flag, which is false
 * unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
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
