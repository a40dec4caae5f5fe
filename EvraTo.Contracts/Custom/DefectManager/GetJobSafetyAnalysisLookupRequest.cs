/*
 * Serializable query input of JobName and VesselId. JobSafetyAnalysisLookup has a JobName field of
 * the same name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class GetJobSafetyAnalysisLookupRequest
    {
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
