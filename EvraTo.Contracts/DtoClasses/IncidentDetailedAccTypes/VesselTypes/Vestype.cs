/*
 * Holds only the VtyDesc text of a vessel type, null when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.IncidentDetailedAccTypes.VesselTypes
{
    [DataContract]
    public class Vestype
    {
        [DataMember]
        public string VtyDesc { get; set; }
    }
}
