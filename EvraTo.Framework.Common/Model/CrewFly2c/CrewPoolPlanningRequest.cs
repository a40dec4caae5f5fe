/*
 * Planning request with a BerthIds list, a RelieverServiceId string and two flags,
 * CheckForMobCellAccess and FutureRotation, which are both false unless sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewFly2c
{
    [DataContract]
    public class CrewPoolPlanningRequest
    {
        [DataMember]
        public List<string> BerthIds { get; set; }
        [DataMember]
        public bool CheckForMobCellAccess { get; set; }
        [DataMember]
        public bool FutureRotation { get; set; }
        [DataMember]
        public string RelieverServiceId { get; set; }
    }
}
