/*
 * One entry made of a day-of-week string and a nullable TimeSpan; the day is free text, not a
 * DayOfWeek value.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class ChaseStartTimeDetailResponse
    {
        [DataMember]
        public string ChsDayOfWeek { get; set; }
        [DataMember]
        public string ChsId { get; set; }
        [DataMember]
        public TimeSpan? ChsTime { get; set; }
    }
}
