/*
 * Serializable response describing a scheduled task. It gives the last completion date and counter
 * readings, the next and range due dates, the interval values, and flags showing which counter
 * types apply.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.CustomViewModels
{
    [DataContract]
    public class ScheduleTaskDetailForPushingUpdatesToVesselRes
    {
        [DataMember]
        public DateTime? LastCompletedDate { get; set; }
        [DataMember]
        public string JobIntervalTypeId { get; set; }
        /// <summary>
        /// The last readings are nullable, so null means no reading rather than zero.
        /// </summary>
        [DataMember]
        public int? LastRunningHours { get; set; }
        [DataMember]
        public int? LastRevolution { get; set; }
        [DataMember]
        public int? LastEvent { get; set; }
        [DataMember]
        public DateTime? NextDueDate { get; set; }
        [DataMember]
        public DateTime? FromRangeDueDate { get; set; }
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue> TaskIntervalValues { get; set; }
        /// <summary>
        /// These are three independent booleans. Nothing here stops more than one counter type from
        /// being true at once.
        /// </summary>
        [DataMember]
        public bool IsRunningHoursCounter { get; set; }
        [DataMember]
        public bool IsEventCounter { get; set; }
        [DataMember]
        public bool IsRevolutionCounter { get; set; }
    }
}
