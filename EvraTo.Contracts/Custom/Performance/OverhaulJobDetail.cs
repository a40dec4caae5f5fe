/*
 * Reports an overhaul job's last completion, its running hours and its next due date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Performance
{
    [DataContract]
    public class OverhaulJobDetail
    {
        /// <summary>
        /// Cannot be null, unlike NextDueDate, so an unset value is sent as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime LastCompletedDate { get; set; }
        [DataMember]
        public int? LastRunningHours { get; set; }
        [DataMember]
        public DateTime? NextDueDate { get; set; }
    }
}
