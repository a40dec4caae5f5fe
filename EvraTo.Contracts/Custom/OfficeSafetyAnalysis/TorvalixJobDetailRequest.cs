/*
 * Filters a Torvalix job search by vessel, job name, lists of job type and status ids, and an
 * optional RiskAssessment enum value; RiskType is nullable, so it can be left out.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.OfficeSafetyAnalysis
{
    [DataContract]
    public class TorvalixJobDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public List<string> JobTypeIdList { get; set; }
        [DataMember]
        public List<string> StatusIdList { get; set; }
        [DataMember]
        public RiskAssessment? RiskType { get; set; }
    }
}
