/*
 * Holds one Vestype from the IncidentTypes.VesselTypes namespace, picked by its full global path
 * over the other same-named type.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.IncidentTypes
{
    [DataContract]
    public class Vessel
    {
        [DataMember]
        public global::EvraTo.Contracts.DtoClasses.IncidentTypes.VesselTypes.Vestype Vestype { get; set; }
    }
}
