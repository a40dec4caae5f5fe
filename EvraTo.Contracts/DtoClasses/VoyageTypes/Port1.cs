/*
 * End-port part of a voyage, holding the port's name and country id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.VoyageTypes
{
    [DataContract]
    public class Port1
    {
        [DataMember]
        public string EndPortCountryId { get; set; }
        [DataMember]
        public string EndPortName { get; set; }
    }
}
