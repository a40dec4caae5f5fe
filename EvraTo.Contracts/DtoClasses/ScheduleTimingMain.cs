/*
 * Holds schedule timing data: three non-nullable ints, two strings, a nullable quarter start date
 * and a nullable DateOfMonth.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class ScheduleTimingMain
    {
        [DataMember]
        public int Attribute { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int Frequency { get; set; }
        [DataMember]
        public int Interval { get; set; }
        [DataMember]
        public string InvoiceScheduleId { get; set; }
        [DataMember]
        public DateTime? QuarterStart { get; set; }
        /// <summary>
        /// byte? allows 0 to 255 or null, and nothing in this class narrows that range to the days
        /// of a month.
        /// </summary>
        [DataMember]
        public byte? DateOfMonth { get; set; }
    }
}
