/*
 * Incident vessel data, holding only the nested Vestype record with its VtyDesc.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.IncidentDetailedIncTypes
{
    [DataContract]
    public class Vessel
    {
        [DataMember]
        public global::EvraTo.Contracts.DtoClasses.IncidentDetailedIncTypes.VesselTypes.Vestype Vestype { get; set; }
    }
}
