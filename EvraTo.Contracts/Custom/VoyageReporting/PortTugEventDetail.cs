/*
 * Wraps a PortEvent DTO with an IsCargoAddedFromService flag. PortEventDetail stays null unless
 * assigned.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PortTugEventDetail
    {
        [DataMember]
        public bool IsCargoAddedFromService { get; set; }
        [DataMember]
        public PortEvent PortEventDetail { get; set; }
    }
}
