/*
 * Wraps a single Vestype reference, so a vessel type description is read as
 * Vessel.Vestype.VtyDesc, with either level possibly null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.IncidentDetailedAccTypes
{
    [DataContract]
    public class Vessel
    {
        [DataMember]
        public global::EvraTo.Contracts.DtoClasses.IncidentDetailedAccTypes.VesselTypes.Vestype Vestype { get; set; }
    }
}
