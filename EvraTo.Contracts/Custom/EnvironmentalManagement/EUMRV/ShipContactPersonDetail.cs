/*
 * Carries one ship contact person's name, job title, email, telephone and address as plain strings
 * in a data contract that DataContractSerializer can send and receive.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class ShipContactPersonDetail
    {
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public string JobTitle { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Telephone { get; set; }
        [DataMember]
        public string Address { get; set; }
    }
}
