/*
 * Carries two optional values for a vessel as a data contract; either one may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.VesselCrewTabDetailTypes
{
    [DataContract]
    public class VesselExtraInfo
    {
        [DataMember]
        public int? AverageComplement { get; set; }
        [DataMember]
        public string AlternativeVesselId { get; set; }
    }
}
