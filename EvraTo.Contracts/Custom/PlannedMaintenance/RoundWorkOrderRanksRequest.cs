/*
 * Request contract that carries a list of WorkOrderRank entries against one
 * ParentWorkOrderHistoryId. The list is null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RoundWorkOrderRanksRequest
    {
        [DataMember]
        public string ParentWorkOrderHistoryId { get; set; }
        [DataMember]
        public List<WorkOrderRank> WorkOrderRanks { get; set; }
    }
}
