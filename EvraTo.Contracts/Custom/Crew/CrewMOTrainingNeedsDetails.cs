/*
 * Data contract for one training need of a crew member. It holds names, the need with its due and
 * raised dates, whether it is mandatory, a validation status as id, description and colour, an
 * overall status text, and a lock flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewMOTrainingNeedsDetails
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string ForeName { get; set; }
        [DataMember]
        public string SurName { get; set; }
        [DataMember]
        public string TrainingNeedName { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public bool? IsMandatory { get; set; }
        [DataMember]
        public DateTime? RaisedOnDate { get; set; }
        [DataMember]
        public bool IsCrewLock { get; set; }
        [DataMember]
        public int? ValidationStatusId { get; set; }
        [DataMember]
        public string ValidationStatusDescription { get; set; }
        [DataMember]
        public string ValidationStatusColorCode { get; set; }
        [DataMember]
        public string TrainingNeedsStatus { get; set; }
    }
}
