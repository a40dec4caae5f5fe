/*
 * Request contract carrying vessel, PosId, PsfId and SpaId strings, and an IsSeaPassage flag that
 * is false when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PortCallFuelCosumptionRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public bool IsSeaPassage { get; set; }
        [DataMember]
        public string SpaId { get; set; }
    }
}
