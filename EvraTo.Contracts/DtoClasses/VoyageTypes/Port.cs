/*
 * Start-port part of a voyage, holding the port's name and country id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.VoyageTypes
{
    [DataContract]
    public class Port
    {
        [DataMember]
        public string StartPortCountryId { get; set; }
        [DataMember]
        public string StartPortName { get; set; }
    }
}
