/*
 * Carries the class id, subclass name, and active and vessel flags for a fixed asset subclass.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class FixedAssetSubclassRequest
    {
        [DataMember]
        public string FaClassId { get; set; }
        [DataMember]
        public string FaSubclassName { get; set; }
        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        public bool IsForVessel { get; set; }
    }
}
