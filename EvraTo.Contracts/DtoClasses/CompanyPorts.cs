/*
 * Links a company (CmpId) to a port (PrtId) and carries the port's name and country text next to
 * their ids. All members are strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CompanyPorts
    {
        [DataMember]
        public string PortCountryDesc { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CpoId { get; set; }
        [DataMember]
        public string PortCountryId { get; set; }
        [DataMember]
        public string PrtId { get; set; }
    }
}
