/*
 * Wraps one nested Vestype, named by its full global path so the same-named IncidentTypes version
 * cannot be picked.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.IncidentDetailedPerAccTypes
{
    [DataContract]
    public class Vessel
    {
        [DataMember]
        public global::EvraTo.Contracts.DtoClasses.IncidentDetailedPerAccTypes.VesselTypes.Vestype Vestype { get; set; }
    }
}
