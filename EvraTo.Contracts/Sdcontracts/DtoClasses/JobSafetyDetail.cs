/*
 * Carries a job's start and end times, its vessel and its Id.
 */
using System;
using System.Runtime.Serialization;

namespace Sdcontracts.DtoClasses
{
    [DataContract]
    public class JobSafetyDetail
    {
        [DataMember]
        public DateTime? EndDateTime { get; set; }
        [DataMember]
        public DateTime? StartDateTime { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Id { get; set; }
        /// <summary>
        /// MeetingDate, Name and Reason are static and lack DataMember, so they are shared
        /// process-wide and never serialized. VesselId below is serialized.
        /// </summary>
        public static DateTime? MeetingDate { get; set; }
        public static string Name { get; set; }
        public static string Reason { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
