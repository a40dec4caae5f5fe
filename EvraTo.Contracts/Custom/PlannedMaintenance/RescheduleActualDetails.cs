/*
 * Reschedule values for one PstId, as from and to pairs. IntervalValue pairs with IntervalToValue
 * and DueDate with ToDueDate. All four are nullable, so either pair can be left unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RescheduleActualDetails
    {
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string DueDateIntervalTypeId { get; set; }
        [DataMember]
        public string IntervalTypeShortName { get; set; }
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public int? IntervalToValue { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public DateTime? ToDueDate { get; set; }
    }
}
