/*
 * Bundles, for one VesselId, a list of ProcedureAnnexure items and a list of EmissionSourceDetails
 * items; either list is null when the sender omits it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EmissionSourceRequest
    {
        [DataMember]
        public List<ProcedureAnnexure> ProcedureAnnexure { get; set; }
        [DataMember]
        public List<EmissionSourceDetails> EmissionSourceDetails { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
