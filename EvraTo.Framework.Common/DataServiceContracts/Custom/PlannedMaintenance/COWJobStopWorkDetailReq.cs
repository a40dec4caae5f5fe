/*
 * Request contract identifying a stop-work action by vessel, PpwId, and a source id with its
 * source type id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class COWJobStopWorkDetailReq
    {
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string SourceTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
