/*
 * Data contract for one fixed asset project code row: its FapId, the owning CoyId and CoyName, a
 * short code, description, notes and an Active flag. Only members marked DataMember are
 * serialized, and each takes its property's name, so renaming a property changes the contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Account
{
    [DataContract]
    public class FixedAssetProjectCodeResponse
    {
        [DataMember]
        public string FapId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public bool Active { get; set; }
    }
}
