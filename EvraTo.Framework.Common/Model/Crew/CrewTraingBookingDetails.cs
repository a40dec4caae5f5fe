/*
 * Holds one training booking for a crew member on a vessel, with optional start and end times and
 * several status values, for transfer as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewTraingBookingDetails
    {
        [DataMember]
        public DateTime? EndDateTime { get; set; }
        [DataMember]
        public DateTime? StartDateTime { get; set; }
        [DataMember]
        public string ServiceStatus { get; set; }
        /// <summary>
        /// Unlike the string BookingStatus, this status is a nullable decimal, and null stands for
        /// no value.
        /// </summary>
        [DataMember]
        public decimal? TraingBookingStatus { get; set; }
        [DataMember]
        public string BookingStatus { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string PlanningStatusId { get; set; }
        [DataMember]
        public string TrainingType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
