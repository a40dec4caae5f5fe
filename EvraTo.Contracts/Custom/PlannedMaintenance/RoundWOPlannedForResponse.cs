/*
 * Groups RoundWOPlannedForDetail rows under one due date or due interval, a requested planned-for
 * date, and the job's description and guideline text. DueDate and DueInterval are both nullable,
 * so either can be absent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RoundWOPlannedForResponse
    {
        [DataMember]
        public List<RoundWOPlannedForDetail> ScheduleTasks { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public int? DueInterval { get; set; }
        [DataMember]
        public DateTime? RequestedPlannedForDate { get; set; }
        [DataMember]
        public string JobDescription { get; set; }
        [DataMember]
        public string GuidelineText { get; set; }
    }
}
