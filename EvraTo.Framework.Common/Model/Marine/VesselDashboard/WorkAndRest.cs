/*
 * Holds a vessel dashboard's work and rest counts as a data contract. Each is a plain int that
 * reads 0 when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDashboard
{
    [DataContract]
    public class WorkAndRest
    {
        [DataMember]
        public int NotSubmittedCount { get; set; }
        [DataMember]
        public int AlertCount { get; set; }
        [DataMember]
        public int UnsyncedCount { get; set; }
        [DataMember]
        public int SignOffLapsedCount { get; set; }
    }
}
