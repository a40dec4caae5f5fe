/*
 * Request for conditionally triggered jobs, keyed by PstId and PtrId; either one is null when
 * omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetConditionalTriggeredJobsRequest
    {
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
    }
}
