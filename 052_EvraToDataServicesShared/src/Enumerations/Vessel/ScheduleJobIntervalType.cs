using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Keys skip 14 and jump from 18 to 23, so do not compute a key from the enum value.
    /// </summary>
    public enum ScheduleJobIntervalType
    {
        [EnumValueData(Name = "Counter Based", KeyValue = "GLAS00000011")]
        CounterBased = 0,

        /// <summary>
        /// The display name is spelled "Calender", while the member name is spelled CalendarBased.
        /// </summary>
        [EnumValueData(Name = "Calender Based", KeyValue = "GLAS00000012")]
        CalendarBased = 1,

        [EnumValueData(Name = "Calendar or Single Counter", KeyValue = "GLAS00000013")]
        CalendarOrSingleCounter = 2,

        [EnumValueData(Name = "Calendar or Multiple Counters", KeyValue = "GLAS00000015")]
        CalendarOrMultipleCounters = 3,

        [EnumValueData(Name = "Multiple Counters", KeyValue = "GLAS00000016")]
        MultipleCounters = 4,

        [EnumValueData(Name = "Continuous Monitoring", KeyValue = "GLAS00000017")]
        ContinuousMonitoring = 5,

        [EnumValueData(Name = "Running Hours Range", KeyValue = "GLAS00000018")]
        RunningHoursRange = 6,

        /// <summary>
        /// The member is TriggerBased, but its display Name is "Standing". Code that matches on
        /// Name must use "Standing".
        /// </summary>
        [EnumValueData(Name = "Standing", KeyValue = "GLAS00000023")]
        TriggerBased = 7,

        [EnumValueData(Name = "Calendar Range", KeyValue = "GLAS00000024")]
        CalendarRange = 8
    }
}
