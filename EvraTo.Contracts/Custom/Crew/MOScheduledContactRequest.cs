/*
 * Serializable request scoped by crew pool, planning cell and supply office, with an optional due
 * id and a my-contacts flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MOScheduledContactRequest
    {
        [DataMember]
        public string CrewPoolId { get; set; }
        [DataMember]
        public string PlanningCellId { get; set; }
        [DataMember]
        public string SupplyOfficeId { get; set; }
        [DataMember]
        public int? ScheduleContactDueId { get; set; }
        [DataMember]
        public bool IsMyContacts { get; set; }
    }
}
