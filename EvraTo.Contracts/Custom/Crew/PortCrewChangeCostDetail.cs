/*
 * Pairs a port's id and name with a port extension id and the decimal cost of a crew change at
 * that port.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class PortCrewChangeCostDetail
    {
        [DataMember]
        public decimal PortCrewChangeCost { get; set; }
        [DataMember]
        public string PortExtensionID { get; set; }
        [DataMember]
        public string PortID { get; set; }
        [DataMember]
        public string PortName { get; set; }
    }
}
