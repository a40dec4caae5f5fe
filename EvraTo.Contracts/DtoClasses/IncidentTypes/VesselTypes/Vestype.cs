/*
 * Carries one text member, VtyDesc; same shape as the other Vestype but a separate type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.IncidentTypes.VesselTypes
{
    [DataContract]
    public class Vestype
    {
        [DataMember]
        public string VtyDesc { get; set; }
    }
}
