/*
 * A record holding one description string, VtyDesc.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.IncidentDetailedIncTypes.VesselTypes
{
    [DataContract]
    public class Vestype
    {
        [DataMember]
        public string VtyDesc { get; set; }
    }
}
