/*
 * Carries four string identifiers in a data contract; each marked property is serialized under its
 * own name and stays null when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class LinkedDryDockReponse
    {
        [DataMember]
        public string VmaRelatedPkId { get; set; }
        [DataMember]
        public string YrdId { get; set; }
        [DataMember]
        public string VdiId { get; set; }
        [DataMember]
        public string VmaId { get; set; }
    }
}
