/*
 * Pairs a component ID with a job ID, both strings, in one serializable request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetScheduleTaskByComponentRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string JobId { get; set; }
    }
}
