/*
 * Names the three ids a comparison query is made for; all are plain strings that this type does
 * not check.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderHistoryForCompareRequest
    {
        [DataMember]
        public string CjpId { get; set; }
        [DataMember]
        public string PwhId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
    }
}
