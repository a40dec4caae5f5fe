/*
 * Carries three string ids, for job, vessel and schedule task, as one serializable request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Job
{
    [DataContract]
    public class MappedToolsAndJigsWithScheduleTaskRequest
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
    }
}
