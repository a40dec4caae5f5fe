/*
 * Reports the lock state of one record: its kind, the planning cell and manager returned with it,
 * and its status. Both enum members are nullable, so either may be absent.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class OptimisedRecordLockResponse
    {
        [DataMember]
        public OptimiserLockObjectType? RecordType { get; set; }
        [DataMember]
        public string PlanningCell { get; set; }
        [DataMember]
        public string PlanningCellManager { get; set; }
        [DataMember]
        public OptimiserLockingStatus? RecordLockStatus { get; set; }
    }
}
