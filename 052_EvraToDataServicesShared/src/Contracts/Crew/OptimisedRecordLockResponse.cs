using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class OptimisedRecordLockResponse
    {
        [DataMember]
        public string RecordType { get; set; }
        [DataMember]
        public string PlanningCell { get; set; }
        [DataMember]
        public string PlanningCellManager { get; set; }
        [DataMember]
        public string RecordLockStatus { get; set; }
    }
}
