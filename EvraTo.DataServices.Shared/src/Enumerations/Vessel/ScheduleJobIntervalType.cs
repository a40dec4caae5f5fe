/*
 * Maps schedule interval types to integers, with display text and a GLAS key on the members valued
 * 0 to 8. Many later members are aliases that assign one of those nine values and copy the
 * matching attribute text, so one integer can have several names; value 1 alone has five
 * (CalendarBased, CALENDAR, Calendar, Calender, CalenderBased). The remaining members carry their
 * own numbers up to 166 and no attribute. Each alias sits where the next number would fall, and
 * the explicit numbers that follow skip that number.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Keys skip 14 and jump from 18 to 23, so do not compute a key from the enum value.
    /// </summary>
    public enum ScheduleJobIntervalType
    {
        /// <summary>
        /// COUNTER and Counter further down are aliases for this value 0 and carry the same
        /// attribute. Enum.Parse on any of the three names gives 0, and ToString on 0 may return
        /// any of them.
        /// </summary>
        [EnumValueData(Name = "Counter Based", KeyValue = "GLAS00000011")]
        CounterBased = 0,

        /// <summary>
        /// The display name is spelled "Calender", while the member name is spelled CalendarBased.
        /// </summary>
        [EnumValueData(Name = "Calender Based", KeyValue = "GLAS00000012")]
        CalendarBased = 1,

        /// <summary>
        /// CALENDAR_VS_SINGLE_COUNTER and CalendarVsSingleCounter alias this value 2.
        /// CalanderVsSingleCounter (28) and DateOrSingleCounter (66) are separate values with no
        /// attribute.
        /// </summary>
        [EnumValueData(Name = "Calendar or Single Counter", KeyValue = "GLAS00000013")]
        CalendarOrSingleCounter = 2,

        /// <summary>
        /// CalendarOrMultipleCounter, without the s, aliases this value 3.
        /// CalanderVsMultipleCounter (27) is its own value with no KeyValue.
        /// </summary>
        [EnumValueData(Name = "Calendar or Multiple Counters", KeyValue = "GLAS00000015")]
        CalendarOrMultipleCounters = 3,

        [EnumValueData(Name = "Multiple Counters", KeyValue = "GLAS00000016")]
        MultipleCounters = 4,

        [EnumValueData(Name = "Continuous Monitoring", KeyValue = "GLAS00000017")]
        ContinuousMonitoring = 5,

        /// <summary>
        /// RUNNING_HOURS_RANGE and RunningHrsRange alias this value 6. RunningHourRange (137) and
        /// RunningHrRange (144) do not, so parsing those names yields values with no attribute.
        /// </summary>
        [EnumValueData(Name = "Running Hours Range", KeyValue = "GLAS00000018")]
        RunningHoursRange = 6,

        /// <summary>
        /// The member is TriggerBased, but its display Name is "Standing". Code that matches on
        /// Name must use "Standing".
        /// </summary>
        [EnumValueData(Name = "Standing", KeyValue = "GLAS00000023")]
        TriggerBased = 7,

        /// <summary>
        /// CalendarBasedRange and Calendar_Range alias 8. CalenderRange (47), CalendarDateRange
        /// (31) and FixedCalendarRange (81) are separate values.
        /// </summary>
        [EnumValueData(Name = "Calendar Range", KeyValue = "GLAS00000024")]
        CalendarRange = 8,
        AbsoluteCounters = 9,
        AbsoluteDateAndTime = 10,
        AbsoluteRunningHours = 11,
        Adhoc = 12,
        AlarmParameterSet = 13,
        Always = 14,
        AutoGenerate = 15,
        Both = 16,
        BothDaysAndCounter = 17,
        ByCalendarMonths = 18,
        ByPortStay = 19,
        /// <summary>
        /// This alias sits where 20 would fall and the next one where 21 would, and CLoad resumes
        /// at 22. As a result, no member has 20 or 21, and Enum.IsDefined returns false for those
        /// integers.
        /// </summary>
        [EnumValueData(Name = "Calender Based", KeyValue = "GLAS00000012")]
        CALENDAR = CalendarBased,
        [EnumValueData(Name = "Calendar or Single Counter", KeyValue = "GLAS00000013")]
        CALENDAR_VS_SINGLE_COUNTER = CalendarOrSingleCounter,
        CLoad = 22,
        CONDITIONBASED_HOURLYINTERVAL = 23,
        CONDITIONBASED_RPMINTERVAL = 24,
        [EnumValueData(Name = "Counter Based", KeyValue = "GLAS00000011")]
        COUNTER = CounterBased,
        CalDA_InitialFreq = 26,
        CalanderVsMultipleCounter = 27,
        CalanderVsSingleCounter = 28,
        [EnumValueData(Name = "Calender Based", KeyValue = "GLAS00000012")]
        Calendar = CalendarBased,
        [EnumValueData(Name = "Calendar Range", KeyValue = "GLAS00000024")]
        CalendarBasedRange = CalendarRange,
        CalendarDateRange = 31,
        CalendarDayPlusRange = 32,
        CalendarDays = 33,
        CalendarInterval = 34,
        [EnumValueData(Name = "Calendar or Multiple Counters", KeyValue = "GLAS00000015")]
        CalendarOrMultipleCounter = CalendarOrMultipleCounters,
        CalendarRunningHourRange = 36,
        CalendarTimeBased = 37,
        [EnumValueData(Name = "Calendar or Single Counter", KeyValue = "GLAS00000013")]
        CalendarVsSingleCounter = CalendarOrSingleCounter,
        Calendar_Days_RunningHrs = 39,
        [EnumValueData(Name = "Calendar Range", KeyValue = "GLAS00000024")]
        Calendar_Range = CalendarRange,
        Calendar_Revision_Or_Event_Or_Running_Hours = 41,
        Calendaranddoubleintervals = 42,
        Calendarfrom_to = 43,
        [EnumValueData(Name = "Calender Based", KeyValue = "GLAS00000012")]
        Calender = CalendarBased,
        [EnumValueData(Name = "Calender Based", KeyValue = "GLAS00000012")]
        CalenderBased = CalendarBased,
        CalenderHrsRange = 46,
        CalenderRange = 47,
        ClaendarBasedAndRunningHours = 48,
        Condition = 49,
        ConditionBased = 50,
        ConsecutiveDaysRange = 51,
        CountbasedIntervalOnly = 52,
        [EnumValueData(Name = "Counter Based", KeyValue = "GLAS00000011")]
        Counter = CounterBased,
        CounterConditionalTrigger = 54,
        CounterContinius = 55,
        CounterDays = 56,
        CounterHour = 57,
        CounterInterval = 58,
        CounterWithCalendar = 59,
        Counter_Revision_Or_Event_Or_Running_Hours = 60,
        Cumulative = 61,
        CycleInterval = 62,
        Date = 63,
        DateBased = 64,
        DateOrMultipleCounters = 65,
        DateOrSingleCounter = 66,
        DateRange = 67,
        DateToDate = 68,
        Day = 69,
        Days = 70,
        DaysOrRunningHoursRange = 71,
        DeckRunning = 72,
        Distance = 73,
        EachEvent = 74,
        Engine = 75,
        EngineRunningHourRange = 76,
        EngineRunningHourRangeandRevolutions = 77,
        Events = 78,
        EventsAndRevolutionRunningHours = 79,
        ExternalEvent = 80,
        FixedCalendarRange = 81,
        FromToCalendar = 82,
        /// <summary>
        /// HOURS (83) and Hours (87) differ only by letter case, so a case-insensitive Enum.Parse
        /// cannot choose between them by text. Parse case-sensitively to keep them distinct.
        /// </summary>
        HOURS = 83,
        HOURS_RANGE = 84,
        HourInterval = 85,
        HourRange = 86,
        Hours = 87,
        IndividualCounter = 88,
        JobOnRunningDay = 89,
        JobOnRunningDayMonth = 90,
        JobOnRunningHour = 91,
        LastCompletionPlusRange = 92,
        MULTIPLE_CALENDAR_COUNTER = 93,
        /// <summary>
        /// MULTIPLE_COUNTER and MultipleCounter below alias value 4. MULTIPLE_CALENDAR_COUNTER (93)
        /// and MultipleCounterWithoutCalendar (102) are separate values.
        /// </summary>
        [EnumValueData(Name = "Multiple Counters", KeyValue = "GLAS00000016")]
        MULTIPLE_COUNTER = MultipleCounters,
        Meter = 95,
        MeterBased = 96,
        Miscellaneous = 97,
        MonthRange = 98,
        Monthly = 99,
        Months = 100,
        [EnumValueData(Name = "Multiple Counters", KeyValue = "GLAS00000016")]
        MultipleCounter = MultipleCounters,
        MultipleCounterWithoutCalendar = 102,
        MustBeStarted = 103,
        NewCalender = 104,
        OPERATIONAL_HOURS = 105,
        OnceOnlyAtFixedDate = 106,
        OneTime = 107,
        OperatingHoursAndEvents = 108,
        OperatingHoursAndRevolution = 109,
        OperatingHoursBased = 110,
        Other = 111,
        PERIOD_RANGE = 112,
        Periodic = 113,
        Preventive = 114,
        Quarterly = 115,
        REVOLUTIONS_DAYS = 116,
        RH_IntialFreq = 117,
        RUNNING_HOURS_DAYS = 118,
        [EnumValueData(Name = "Running Hours Range", KeyValue = "GLAS00000018")]
        RUNNING_HOURS_RANGE = RunningHoursRange,
        RUNNING_HOURS_REVOLUTIONS = 120,
        RUNNING_H_CALENDAR_BASED = 121,
        Range = 122,
        ReOccuring = 123,
        Reactive = 124,
        Revolution = 125,
        RevolutionAndCalendar = 126,
        Revolutions = 127,
        RevolutionsEventMonth = 128,
        RevolutionsMonth = 129,
        RevolutionsRange = 130,
        Rolling = 131,
        RunHour = 132,
        Rundays = 133,
        Running = 134,
        RunningHour = 135,
        RunningHourCalendarMonth = 136,
        RunningHourRange = 137,
        RunningHours = 138,
        RunningHoursAndCalendar = 139,
        RunningHoursBaseRange = 140,
        RunningHoursJobs = 141,
        RunningHoursMonth = 142,
        RunningHoursRevolutionsMonths = 143,
        RunningHrRange = 144,
        RunningHrs = 145,
        [EnumValueData(Name = "Running Hours Range", KeyValue = "GLAS00000018")]
        RunningHrsRange = RunningHoursRange,
        RunningMonth = 147,
        RuntimeHours = 148,
        ShutDownParameterSet = 149,
        SpecificDay = 150,
        SpecificWeek = 151,
        SpecificYear = 152,
        StandingWorkOrder = 153,
        TestRoundsBased = 154,
        TimeBaseRange = 155,
        TimeBased = 156,
        TimebasedIntervalOnly = 157,
        TimebasedandCountbased = 158,
        TotalCounter = 159,
        TotalRunningHours = 160,
        /// <summary>
        /// TriggerBasedOnException (161) and Triggered (162) are not aliases of TriggerBased (7),
        /// whose display text is Standing. StandingWorkOrder (153) is separate too.
        /// </summary>
        TriggerBasedOnException = 161,
        Triggered = 162,
        UnPlanned = 163,
        Usage = 164,
        WorkSurveyCODE = 165,
        /// <summary>
        /// CalanderHourRange (166) is the highest value. CalenderHrsRange (46) and
        /// CalendarRunningHourRange (36) are different members.
        /// </summary>
        CalanderHourRange = 166,
    }
}
