/*
 * Groups, under one VesselId, a verifier record with lists of emission sources and monitoring
 * methods, so a single message carries a vessel's verifier and monitoring setup together.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class VerifierAndMonitoringMethods
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public VerifierInformation VerifierDetails { get; set; }
        [DataMember]
        public List<EmissionSources> EmissionSourceDetails { get; set; }
        [DataMember]
        public List<MonitoringMethods> MonitoringMethods { get; set; }
    }
}
