/*
 * Serializable row for one recent work order history entry: its ids, job type, component and job
 * names, interval, status, responsibility and counter readings. Counter data comes in previous and
 * next groups, each with a date, a meter reading and a counter reading, plus reported values.
 * Every reading and date is nullable, so a missing one arrives as null rather than 0. Only
 * DataMember properties are serialized, under their property names, so renaming a property changes
 * the wire format.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RecentWorkOrderHistoryResponse
    {
        [DataMember]
        public string PwhId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        /// <summary>
        /// Both dates are nullable, so consumers must handle a due date without a work-done date
        /// and the reverse.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public DateTime? ReportWorkDoneDate { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string IntervalTypeId { get; set; }
        /// <summary>
        /// The interval is given three ways: IntervalTypeId as the key, IntervalValue as the
        /// nullable amount, and a short code plus text for display.
        /// </summary>
        [DataMember]
        public int? IntervalValue { get; set; }
        [DataMember]
        public string IntervalTypeShortCode { get; set; }
        [DataMember]
        public string IntervalType { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string ResponsibilityShortCode { get; set; }
        [DataMember]
        public string Responsibility { get; set; }
        [DataMember]
        public int? LeftHours { get; set; }
        [DataMember]
        public DateTime? PreviousCounterReadingDate { get; set; }
        [DataMember]
        public int? PreviousMeterCounterReading { get; set; }
        [DataMember]
        public int? PreviousCounterReading { get; set; }
        [DataMember]
        public int? ReportedCounterReading { get; set; }
        [DataMember]
        public DateTime? NextCounterReadingDate { get; set; }
        [DataMember]
        public int? NextMeterCounterReading { get; set; }
        [DataMember]
        public int? NextCounterReading { get; set; }
        /// <summary>
        /// These five interval fields are strings, not numbers, so any numeric comparison on them
        /// needs parsing first.
        /// </summary>
        [DataMember]
        public string JobIntervalType { get; set; }
        [DataMember]
        public string CalendarInterval { get; set; }
        [DataMember]
        public string RunningHoursInterval { get; set; }
        [DataMember]
        public string RevolutionsInterval { get; set; }
        [DataMember]
        public string EventsInterval { get; set; }
        [DataMember]
        public string WorkOrderIndicationTypeId { get; set; }
        [DataMember]
        public int? ReportedMeterReading { get; set; }
    }
}
