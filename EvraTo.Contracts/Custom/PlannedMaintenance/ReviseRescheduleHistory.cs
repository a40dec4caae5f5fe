/*
 * One revisit entry of a reschedule's history, holding the comment, its PorId, and who updated it
 * and when. UpdatedDate is non-nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ReviseRescheduleHistory
    {
        [DataMember]
        public string RevisitComment { get; set; }
        [DataMember]
        public string PorId { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime UpdatedDate { get; set; }
    }
}
