/*
 * Carries a single text member, VtyDesc, which stays null unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.IncidentDetailedPerAccTypes.VesselTypes
{
    [DataContract]
    public class Vestype
    {
        [DataMember]
        public string VtyDesc { get; set; }
    }
}
