/*
 * Gives the crew member for one status-tracker step: CrwId and CrwIdTp, first, middle and last
 * names, and rank id, name and short code. All eight members are strings, so any of them may be
 * null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningStatusTrackerStepDetailResponse
    {
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwIdTp { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string RnkName { get; set; }
        [DataMember]
        public string RnkShortCode { get; set; }
    }
}
