/*
 * Serializable data contract that carries only the identifier of a vessel performance trial.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselPerformanceTrialDate
    {
        [DataMember]
        public string TrialId { get; set; }
    }
}
