/*
 * Data contract of integer counts per VesselId for ordered, in-progress, on-the-way and received
 * states, plus AllCount.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DryDock
{
    [DataContract]
    public class DryDockOrderLinkStatistics
    {
        /// <summary>
        /// AllCount is sent as given and not summed here; every count reads 0 when omitted.
        /// </summary>
        [DataMember]
        public int AllCount { get; set; }
        [DataMember]
        public int DeliveryOnWayCount { get; set; }
        [DataMember]
        public int InProgressCount { get; set; }
        [DataMember]
        public int OrderedCount { get; set; }
        [DataMember]
        public int RecievedCount { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
