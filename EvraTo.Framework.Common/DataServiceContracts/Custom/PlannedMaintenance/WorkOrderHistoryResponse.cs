using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkOrderHistoryResponse
    {
        [DataMember]
        public string PmsLibraryPjbId { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
    }
}
