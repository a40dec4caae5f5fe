/*
 * Returns one auxiliary code entry as five strings: identifier, description, short code, a type
 * and a company id. Each is serialized as a data member.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class AuxiliaryResponse
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string CoyID { get; set; }
    }
}
