/*
 * Data contract of one schedule entry: VlkId with its description, VseId, detail and reference
 * strings, a nullable ScheduleDate and an IsDeleted flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionScheduleDetail
    {
        [DataMember]
        public string VlkDescription { get; set; }
        [DataMember]
        public string VlkId { get; set; }
        [DataMember]
        public string VseId { get; set; }
        [DataMember]
        public string ScheduleDetail { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public DateTime? ScheduleDate { get; set; }
        /// <summary>
        /// Plain bool, false when omitted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
