/*
 * Identifies one step of a work plan's status tracker by vessel id, PpwId and step id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningStatusTrackerStepDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string StepId { get; set; }
    }
}
