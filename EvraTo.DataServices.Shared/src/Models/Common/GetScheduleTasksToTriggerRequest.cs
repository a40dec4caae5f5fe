/*
 * Request contract carrying two string ids, PstId and TcmId.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Models.Common
{
    [DataContract]
    public class GetScheduleTasksToTriggerRequest
    {
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string TcmId { get; set; }
    }
}
