/*
 * Holds a single communication number string as a serializable contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.VesselTypes
{
    [DataContract]
    public class VesselCommunication
    {
        [DataMember]
        public string CommunicationNumber { get; set; }
    }
}
