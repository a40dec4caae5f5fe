/*
 * Carries the company, short code, description, and active and vessel flags used to define a fixed
 * asset project code.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class FixedAssetProjectCodeRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        public bool IsForVessel { get; set; }
    }
}
