/*
 * Carries the code type, short code, description and active flag for a general auxiliary code. It
 * has no id of its own.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class GeneralAuxiliaryRequest
    {
        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        public string CodeTypeId { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public string AuxiliaryDescription { get; set; }
    }
}
