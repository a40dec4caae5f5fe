/*
 * One TORVALIX job summary for a vessel: status description, job details id, and a MaxRiskCount
 * that is nullable, so a missing value stays distinct from 0.
 */
using System.Runtime.Serialization;

namespace Sdcontracts.Custom.OfficeSafetyAnalysis
{
    [DataContract]
    public class TORVALIXDetailSummary
    {
        [DataMember]
        public string TorvalixStatusDescription { get; set; }
        [DataMember]
        public string JobDetailsId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public int? MaxRiskCount { get; set; }
    }
}
