/*
 * Holds a ScheduleTaskId and a WorkOrderhistoryId, two plain strings sent together in one request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetCbmHistoryParameterDetailsRequest
    {
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string WorkOrderhistoryId { get; set; }
    }
}
